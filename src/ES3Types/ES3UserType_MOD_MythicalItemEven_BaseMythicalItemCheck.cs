/*
 * Handles BaseMythicalItemCheck objects, which have no saved members of their own. The property
 * list is empty, WriteObject writes no properties, and ReadObject skips every name it meets. A
 * loaded check is therefore always a freshly constructed object.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_MOD_MythicalItemEven_BaseMythicalItemCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_BaseMythicalItemCheck() : base(typeof(MOD.MythicalItemEven.BaseMythicalItemCheck))
        {
            Instance = this;
            priority = 1;
        }

        // Nothing is written, so any state a check holds at runtime is lost and comes back as the
        // parameterless constructor sets it.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemEven.BaseMythicalItemCheck)obj;

        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemEven.BaseMythicalItemCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    // With no case labels, every property in the stream is skipped, so loading
                    // still moves past any values stored for this type.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MythicalItemEven.BaseMythicalItemCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
