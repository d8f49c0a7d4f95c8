/*
 * Serializes MOD.Item_ChangeLifeState for Easy Save 3 as three named properties: an ELifeState
 * enum, a bool and a string. Writing emits them in a fixed order, and reading matches them by key,
 * so the order in the data does not matter. A new object is built by the parameterless ReadObject
 * and filled through the in-place one. The array serializer wraps this element serializer through
 * Instance.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("LifeState", "EnableFracture", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeLifeState : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeLifeState() : base(typeof(MOD.Item_ChangeLifeState))
        {
            // Instance is overwritten each time this constructor runs, so the array type picks up
            // the most recently built serializer.
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_ChangeLifeState)obj;
            
            writer.WriteProperty("LifeState", instance.LifeState, ES3Type_enum.Instance);
            writer.WriteProperty("EnableFracture", instance.EnableFracture, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeLifeState)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "LifeState":
                        instance.LifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
                        break;
                    case "EnableFracture":
                        // When EnableFracture is absent from the data, the field keeps its
                        // existing value instead of being reset to false.
                        instance.EnableFracture = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_ChangeLifeState();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeLifeStateArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Item_ChangeLifeStateArray() : base(typeof(MOD.Item_ChangeLifeState[]), ES3UserType_MOD_Item_ChangeLifeState.Instance)
        {
            Instance = this;
        }
    }
}
