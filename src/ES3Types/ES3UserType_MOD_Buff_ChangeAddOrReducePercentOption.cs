/*
 * Maps the twelve settings of a MOD.Buff_ChangeAddOrReducePercentOption to and from Easy Save 3
 * data. The settings are a target enum with nested target data, two mode flags, a buff id, a float
 * percent, two integers, a list of damage types, a hit-type enum, a removal flag and a source key.
 * WriteObject emits them in ES3Properties order. ReadObject matches names in any order and skips
 * unknown ones. Nested target data is handled by ES3UserType_MOD_BuffTargetAdditionalData, so that
 * serializer must already hold its Instance before a write or read here.
 */
using UnityEngine;
using System.Collections.Generic;
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] { "TargetType", "TargetAddData", "ChangeByValue", "ChangeByBuff", "BuffId", "Percent", "FloorValue", "ChangeValue", "DamageTypes", "ChangeType", "IsRemove", "SourceKey"})]
	public class ES3UserType_MOD_Buff_ChangeAddOrReducePercentOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ChangeAddOrReducePercentOption() : base(typeof(MOD.Buff_ChangeAddOrReducePercentOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_ChangeAddOrReducePercentOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // Delegates the nested object to another serializer's static Instance. That Instance
            // is null if that type has not been constructed.
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("ChangeByValue", instance.ChangeByValue, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeByBuff", instance.ChangeByBuff, ES3Type_bool.Instance);
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            // Percent is the only float here and is saved at single precision.
            writer.WriteProperty("Percent", instance.Percent, ES3Type_float.Instance);
            writer.WriteProperty("FloorValue", instance.FloorValue, ES3Type_int.Instance);
            writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
            // The damage type list is written through the serializer ES3TypeMgr finds for
            // List<Game.SkillData.EDamageType>.
            writer.WriteProperty("DamageTypes", instance.DamageTypes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.EDamageType>)));
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_ChangeAddOrReducePercentOption)obj;
            // Example: a save with "Percent" and "IsRemove" updates just those two fields. Any
            // extra name it holds is skipped.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {                    
                    case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
                    case "TargetAddData":
						// The nested target data is read with the same serializer used to write
						// it.
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
                    case "ChangeByValue":
						instance.ChangeByValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "ChangeByBuff":
						instance.ChangeByBuff = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "Percent":
						instance.Percent = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
                    case "FloorValue":
						instance.FloorValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "ChangeValue":
						instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "DamageTypes":
						// The reader resolves the list serializer from the generic argument.
						instance.DamageTypes = reader.Read<System.Collections.Generic.List<Game.SkillData.EDamageType>>();
						break;
                    case "ChangeType":
						// EHitType is nested in the option class itself. The generic argument
						// tells the shared enum serializer which enum to produce.
						instance.ChangeType = reader.Read<MOD.Buff_ChangeAddOrReducePercentOption.EHitType>(ES3Type_enum.Instance);
						break;
                    case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
            // The object starts from its parameterless constructor, so missing properties keep its
            // defaults.
            var instance = new MOD.Buff_ChangeAddOrReducePercentOption();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}

	public class ES3UserType_MOD_Buff_ChangeAddOrReducePercentOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read once, here, at construction.
		/// </summary>
		public ES3UserType_MOD_Buff_ChangeAddOrReducePercentOptionArray() : base(typeof(MOD.Buff_ChangeAddOrReducePercentOption[]), ES3UserType_MOD_Buff_ChangeAddOrReducePercentOption.Instance)
		{
			Instance = this;
		}
	}
}
