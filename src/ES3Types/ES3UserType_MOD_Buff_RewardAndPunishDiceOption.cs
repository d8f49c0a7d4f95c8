/*
 * Saves and loads MOD.Buff_RewardAndPunishDiceOption objects for Easy Save as eleven named
 * properties. WriteObject writes each field under its name, in the order of the ES3Properties
 * list. ReadObject walks the property names found in the stored data, assigns the matching field
 * and skips unknown names. The reader-only overload constructs a fresh option and delegates to the
 * populating overload, so both load paths share one field mapping. The nested target data goes
 * through the BuffTargetAdditionalData converter's static Instance, and the three lists go through
 * converters looked up by list type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TargetType", "TargetAddData", "ChangeType", "DiceType", "DiceCount", "GetByNotActionEnemy", "AddType", "Attributes", "Skills", "ExtraAttrs", "SourceKey")]
	public class ES3UserType_MOD_Buff_RewardAndPunishDiceOption : ES3ObjectType
	{
        /// <summary>
        /// The constructor sets this to the latest instance. The array converter reads it when it
        /// is built, so this type has to be constructed before that one.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RewardAndPunishDiceOption() : base(typeof(MOD.Buff_RewardAndPunishDiceOption)) 
        {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// Every field is written unconditionally. If a property string here is renamed without
        /// changing the matching case in ReadObject, that field falls to the default branch on load
        /// and keeps its prior value.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_RewardAndPunishDiceOption)obj;
            
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
            writer.WriteProperty("DiceCount", instance.DiceCount, ES3Type_int.Instance);
            writer.WriteProperty("GetByNotActionEnemy", instance.GetByNotActionEnemy, ES3Type_bool.Instance);
            writer.WriteProperty("AddType", instance.AddType, ES3Type_enum.Instance);
            // List fields resolve their converter through ES3TypeMgr by the closed list type on
            // each write, rather than through a cached Instance.
            writer.WriteProperty("Attributes", instance.Attributes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EHeroAttribute>)));
            writer.WriteProperty("Skills", instance.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.EExploreSkill>)));
            writer.WriteProperty("ExtraAttrs", instance.ExtraAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleExtraAttribute>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_RewardAndPunishDiceOption)obj;
            // Matching does not depend on order: each stored name is handled on its own, and a
            // field absent from the data keeps the value the object already had.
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
                    case "ChangeType":
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "DiceType":
                        instance.DiceType = reader.Read<MOD.Buff_RewardAndPunishDiceOption.EDiceType>(ES3Type_enum.Instance);
                        break;
                    case "DiceCount":
                        instance.DiceCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "GetByNotActionEnemy":
                        instance.GetByNotActionEnemy = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "AddType":
                        instance.AddType = reader.Read<MOD.Buff_RewardAndPunishDiceOption.EDiceAddType>(ES3Type_enum.Instance);
                        break;
                    case "Attributes":
                        // No converter is passed here, so the reader picks one from the generic
                        // list type, mirroring the lookup used when writing.
                        instance.Attributes = reader.Read<System.Collections.Generic.List<EHeroAttribute>>();
                        break;
                    case "Skills":
                        instance.Skills = reader.Read<System.Collections.Generic.List<GamePlayEvent.EExploreSkill>>();
                        break;
                    case "ExtraAttrs":
                        instance.ExtraAttrs = reader.Read<System.Collections.Generic.List<ERoleExtraAttribute>>();
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Names not mapped in this switch are skipped, so the remaining properties
                    // still load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the option with its parameterless constructor and fills it through the other
        /// overload, so that constructor's defaults remain for any missing properties.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_RewardAndPunishDiceOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
