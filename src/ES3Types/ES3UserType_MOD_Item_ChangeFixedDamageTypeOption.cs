/*
 * Saves and loads MOD.Item_ChangeFixedDamageTypeOption through Easy Save 3 as two named
 * properties, an enum and a string. The in-place ReadObject assigns each key it recognises, and
 * the allocating overload creates the object and delegates to it. The array type uses this
 * serializer through the static Instance set in the constructor.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("DamageType", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeFixedDamageTypeOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeFixedDamageTypeOption() : base(typeof(MOD.Item_ChangeFixedDamageTypeOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_ChangeFixedDamageTypeOption)obj;
            
            // DamageType goes through the generic enum serializer and is read back as
            // Game.SkillData.EDamageType.
            writer.WriteProperty("DamageType", instance.DamageType, ES3Type_enum.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeFixedDamageTypeOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "DamageType":
                        instance.DamageType = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Anything other than the two known keys is skipped, so a stored object
                        // with extra properties still loads both fields.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_ChangeFixedDamageTypeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeFixedDamageTypeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// ES3UserType_MOD_Item_ChangeFixedDamageTypeOption.Instance is read at construction time,
        /// so that type must already exist.
        /// </summary>
        public ES3UserType_MOD_Item_ChangeFixedDamageTypeOptionArray() : base(typeof(MOD.Item_ChangeFixedDamageTypeOption[]), ES3UserType_MOD_Item_ChangeFixedDamageTypeOption.Instance)
        {
            Instance = this;
        }
    }
}
