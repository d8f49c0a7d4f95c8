/*
 * Maps MOD.Buff_RoleAttrOption to and from Easy Save data as fourteen named properties.
 * WriteObject writes each field under the name listed in the ES3Properties attribute. ReadObject
 * loops over the names found in the stored data, assigns the field with the same name and skips
 * any name it does not know. The reader-only ReadObject creates a new option and hands it to the
 * populating overload, so every load runs through the same switch. Enum fields use the shared enum
 * converter, the nested target data uses its own converter's Instance, and the Datas list uses a
 * converter resolved by its list type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TargetType", "TargetAddData", "IsBuffLayer", "IsBuffType", "BuffEffectType", "MaxCount", "ChangeByBuffLayerChange", "ChangeByMaxGoodAtSkillCount", "ChangeToMax", "MaxRatio", "Datas", "CannnotRecoverOnRemove", "IsRemove", "SourceKey")]
	public class ES3UserType_MOD_Buff_RoleAttrOption : ES3ObjectType
	{
        /// <summary>
        /// Holds the most recently built converter. The Buff_RoleAttrOption array converter
        /// captures it in its constructor.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleAttrOption() : base(typeof(MOD.Buff_RoleAttrOption)) 
        {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// Field names are the on-disk keys. The strings here, the ES3Properties list and the read
        /// cases must stay spelled alike, including CannnotRecoverOnRemove exactly as it is.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_RoleAttrOption)obj;
            
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("IsBuffLayer", instance.IsBuffLayer, ES3Type_bool.Instance);
            writer.WriteProperty("IsBuffType", instance.IsBuffType, ES3Type_bool.Instance);
            writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
            writer.WriteProperty("MaxCount", instance.MaxCount, ES3Type_int.Instance);
            writer.WriteProperty("ChangeByBuffLayerChange", instance.ChangeByBuffLayerChange, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeByMaxGoodAtSkillCount", instance.ChangeByMaxGoodAtSkillCount, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeToMax", instance.ChangeToMax, ES3Type_bool.Instance);
            // MaxRatio is a float and goes through the float converter; reading it back uses
            // System.Single, the same type.
            writer.WriteProperty("MaxRatio", instance.MaxRatio, ES3Type_float.Instance);
            // The list converter is looked up by its closed generic type each time this runs.
            writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ChangeAttrData>)));
            writer.WriteProperty("CannnotRecoverOnRemove", instance.CannnotRecoverOnRemove, ES3Type_bool.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_RoleAttrOption)obj;
            // Each stored property is handled regardless of order, and fields missing from the
            // data keep their current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "IsBuffLayer":
                        instance.IsBuffLayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsBuffType":
                        instance.IsBuffType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "BuffEffectType":
                        instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
                        break;
                    case "MaxCount":
                        instance.MaxCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ChangeByBuffLayerChange":
                        instance.ChangeByBuffLayerChange = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeByMaxGoodAtSkillCount":
                        instance.ChangeByMaxGoodAtSkillCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeToMax":
                        instance.ChangeToMax = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "MaxRatio":
                        instance.MaxRatio = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "Datas":
                        // Read without an explicit converter, which lets the reader resolve one
                        // from List<ChangeAttrData>.
                        instance.Datas = reader.Read<System.Collections.Generic.List<MOD.ChangeAttrData>>();
                        break;
                    case "CannnotRecoverOnRemove":
                        instance.CannnotRecoverOnRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skipping keeps the reader moving past values for names not mapped here, so
                    // later properties still load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the parameterless constructor, so its defaults remain for any property the data
        /// lacks.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_RoleAttrOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
