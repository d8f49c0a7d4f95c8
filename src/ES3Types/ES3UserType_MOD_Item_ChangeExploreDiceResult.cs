/*
 * Stores MOD.Item_ChangeExploreDiceResult in Easy Save 3 as eight named properties: four enums,
 * three bools and a string. WriteObject writes every field under its own key. The in-place
 * ReadObject switches on each stored key and reads the value with the matching serializer, and the
 * allocating ReadObject creates the object before delegating. Unknown keys are skipped and missing
 * ones leave fields untouched, so data written with a different set of fields still loads. The
 * array serializer below reuses this one through its static Instance.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("ChangeReult", "IsSetTarSkill", "SaveToCombat", "SetTarSkillReult", "CheckAttr", "CheckSkillId", "CheckExtraId", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeExploreDiceResult : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeExploreDiceResult() : base(typeof(MOD.Item_ChangeExploreDiceResult))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_ChangeExploreDiceResult)obj;
            
            // All four enum fields share ES3Type_enum. The concrete enum type comes only from the
            // generic argument given to reader.Read on the load side.
            writer.WriteProperty("ChangeReult", instance.ChangeReult, ES3Type_enum.Instance);
            writer.WriteProperty("IsSetTarSkill", instance.IsSetTarSkill, ES3Type_bool.Instance);
            writer.WriteProperty("SaveToCombat", instance.SaveToCombat, ES3Type_bool.Instance);
            writer.WriteProperty("SetTarSkillReult", instance.SetTarSkillReult, ES3Type_bool.Instance);
            writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
            writer.WriteProperty("CheckSkillId", instance.CheckSkillId, ES3Type_enum.Instance);
            writer.WriteProperty("CheckExtraId", instance.CheckExtraId, ES3Type_enum.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeExploreDiceResult)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // This key string must match the one in WriteObject. If they differ, the value
                    // goes to the default branch and is skipped.
                    case "ChangeReult":
                        instance.ChangeReult = reader.Read<EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "IsSetTarSkill":
                        instance.IsSetTarSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SaveToCombat":
                        instance.SaveToCombat = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SetTarSkillReult":
                        instance.SetTarSkillReult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckAttr":
                        instance.CheckAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "CheckSkillId":
                        // CheckSkillId is read as the nested enum GamePlayEvent.EExploreSkill,
                        // while CheckAttr and CheckExtraId use EHeroAttribute and
                        // ERoleExtraAttribute. Each generic argument must match the field's
                        // declared type.
                        instance.CheckSkillId = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "CheckExtraId":
                        instance.CheckExtraId = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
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
            var instance = new MOD.Item_ChangeExploreDiceResult();
            ReadObject<T>(reader, instance);
            // Any field whose key is absent keeps the value set by the parameterless constructor
            // of MOD.Item_ChangeExploreDiceResult.
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeExploreDiceResultArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// ES3UserType_MOD_Item_ChangeExploreDiceResult must be constructed first so that its
        /// Instance is not null here.
        /// </summary>
        public ES3UserType_MOD_Item_ChangeExploreDiceResultArray() : base(typeof(MOD.Item_ChangeExploreDiceResult[]), ES3UserType_MOD_Item_ChangeExploreDiceResult.Instance)
        {
            Instance = this;
        }
    }
}
