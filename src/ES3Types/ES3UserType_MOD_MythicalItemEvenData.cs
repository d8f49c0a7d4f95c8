/*
 * Saves and loads a MythicalItemEvenData as two named properties: the TriggerTiming enum and the
 * Opts list. The enum goes through the shared enum serializer. The list's serializer is looked up
 * by type through the type manager each time the object is written. Loading creates a fresh object
 * and fills it by matching names, skipping any it does not know.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "TriggerTiming", "Opts" })]
    public class ES3UserType_MOD_MythicalItemEvenData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEvenData() : base(typeof(MOD.MythicalItemEvenData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemEvenData)obj;

            writer.WriteProperty("TriggerTiming", instance.TriggerTiming, ES3Type_enum.Instance);
            // The option list type has no Instance field of its own here, so its serializer is
            // fetched from the type manager on every write.
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.MythicalItemEven.MythicalItemOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemEvenData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TriggerTiming":
                        instance.TriggerTiming = reader.Read<global::EGameEvent_GamePlay>(ES3Type_enum.Instance);
                        break;
                    case "Opts":
                        // With no serializer passed in, the reader resolves one from the generic
                        // list type, the same type the write side looks up.
                        instance.Opts = reader.Read<System.Collections.Generic.List<MOD.MythicalItemEven.MythicalItemOption>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Data without an Opts entry returns an object whose list is whatever the
            // parameterless constructor leaves.
            var instance = new MOD.MythicalItemEvenData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
