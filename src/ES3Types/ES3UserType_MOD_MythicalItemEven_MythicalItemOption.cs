/*
 * Saves a MythicalItemOption as one named string, _baseKey, and restores it by constructing a new
 * option and assigning that string when the key is present. Any other property name in the data is
 * skipped, so the option's other members come back as the constructor sets them.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "_baseKey" })]
    public class ES3UserType_MOD_MythicalItemEven_MythicalItemOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_MythicalItemOption() : base(typeof(MOD.MythicalItemEven.MythicalItemOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemEven.MythicalItemOption)obj;

            // Only this key is written. Any other member the option has is not saved by this
            // serializer.
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemEven.MythicalItemOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "_baseKey":
                        // The key is read with the same string serializer used on write, so its
                        // value round-trips as written.
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // If the data has no _baseKey entry, the returned option keeps whatever key its
        // parameterless constructor gives it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MythicalItemEven.MythicalItemOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
