/*
 * Serializes MOD.Buff_RoleAttrResultCheck for Easy Save as ten named properties: three enums and
 * seven booleans. WriteObject writes all ten under fixed names. ReadObject matches each name found
 * in the stored data to its field and skips anything else. The reader-only overload creates the
 * check with its parameterless constructor and fills it through the populating overload.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckAttr", "IncludeAllAttr", "CheckSkill", "IncludeAllSkill", "CheckEx", "IncludeAllExtraAttr", "CheckValueChangeType", "IsAdd", "CheckChangeTarget", "IsAlly")]
	public class ES3UserType_MOD_Buff_RoleAttrResultCheck : ES3ObjectType
	{
        /// <summary>
        /// The most recently constructed converter. The array converter reads it when that
        /// converter is built.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleAttrResultCheck() : base(typeof(MOD.Buff_RoleAttrResultCheck)) 
        {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// The property strings are the stored keys. Changing one here without changing the
        /// matching read case leaves that field at its default after load.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_RoleAttrResultCheck)obj;
            
            // Enum fields share ES3Type_enum. The concrete enum type is supplied only on the read
            // side, through Read<T>.
            writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
            writer.WriteProperty("IncludeAllAttr", instance.IncludeAllAttr, ES3Type_bool.Instance);
            writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
            writer.WriteProperty("IncludeAllSkill", instance.IncludeAllSkill, ES3Type_bool.Instance);
            writer.WriteProperty("CheckEx", instance.CheckEx, ES3Type_enum.Instance);
            writer.WriteProperty("IncludeAllExtraAttr", instance.IncludeAllExtraAttr, ES3Type_bool.Instance);
            writer.WriteProperty("CheckValueChangeType", instance.CheckValueChangeType, ES3Type_bool.Instance);
            writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
            writer.WriteProperty("CheckChangeTarget", instance.CheckChangeTarget, ES3Type_bool.Instance);
            writer.WriteProperty("IsAlly", instance.IsAlly, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_RoleAttrResultCheck)obj;
            // Properties may arrive in any order, and any field not present in the data keeps its
            // current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CheckAttr":
                        // CheckAttr is read as EHeroAttribute, through the same enum converter
                        // WriteObject used.
                        instance.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "IncludeAllAttr":
                        instance.IncludeAllAttr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckSkill":
                        instance.CheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "IncludeAllSkill":
                        instance.IncludeAllSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckEx":
                        instance.CheckEx = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "IncludeAllExtraAttr":
                        instance.IncludeAllExtraAttr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckValueChangeType":
                        instance.CheckValueChangeType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsAdd":
                        instance.IsAdd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckChangeTarget":
                        instance.CheckChangeTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsAlly":
                        instance.IsAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skip consumes the value of an unrecognised name so the loop can continue
                    // with the next property.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// A fresh object filled by the populating overload lets the constructor's defaults cover
        /// any gaps in the data.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_RoleAttrResultCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
