/*
 * Stores an AddMagicOption as two named properties, the MagicPool list of ints and the _baseKey
 * string, and restores it from them. The list serializer is looked up by type when writing, and is
 * inferred from the generic argument when reading. Loading constructs a fresh object, assigns only
 * the names it recognises and skips the rest.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "MagicPool", "_baseKey" })]
    public class ES3UserType_MOD_MythicalItemEven_AddMagicOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_AddMagicOption() : base(typeof(MOD.MythicalItemEven.AddMagicOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemEven.AddMagicOption)obj;

            // MagicPool and _baseKey are the only members written, so these two keys are all the
            // saved data holds for this option.
            writer.WriteProperty("MagicPool", instance.MagicPool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemEven.AddMagicOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "MagicPool":
                        // If MagicPool appears twice in the stream, the second list replaces the
                        // first, because each case assigns the member outright.
                        instance.MagicPool = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // A stream with no matching names returns the object exactly as its parameterless
        // constructor built it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MythicalItemEven.AddMagicOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
