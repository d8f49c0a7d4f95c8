/*
 * Translates MOD.Item_ChangeAttackRewardDiceCountOption to and from Easy Save 3 as five named
 * properties: three bools, an int and a string. WriteObject emits each field under its own key.
 * The in-place ReadObject dispatches on each stored key to the matching field, and the allocating
 * ReadObject creates the object and runs the in-place path on it. The array serializer at the end
 * reuses this one through the shared static Instance.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("IsRemove", "AddOnce", "Count", "IsTemp", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeAttackRewardDiceCountOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeAttackRewardDiceCountOption() : base(typeof(MOD.Item_ChangeAttackRewardDiceCountOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_ChangeAttackRewardDiceCountOption)obj;
            
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("AddOnce", instance.AddOnce, ES3Type_bool.Instance);
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            writer.WriteProperty("IsTemp", instance.IsTemp, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeAttackRewardDiceCountOption)obj;
            // The loop iterates the property names stored for this object. With five keys saved,
            // the switch runs five times, once per key, in whatever order the keys were written.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "AddOnce":
                        instance.AddOnce = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IsTemp":
                        instance.IsTemp = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Keys from other data, such as one that is no longer in the switch, are
                        // skipped so the remaining properties still load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_ChangeAttackRewardDiceCountOption();
            ReadObject<T>(reader, instance);
            // The instance returned is the same object the in-place overload filled.
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeAttackRewardDiceCountOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Item_ChangeAttackRewardDiceCountOptionArray() : base(typeof(MOD.Item_ChangeAttackRewardDiceCountOption[]), ES3UserType_MOD_Item_ChangeAttackRewardDiceCountOption.Instance)
        {
            Instance = this;
        }
    }
}
