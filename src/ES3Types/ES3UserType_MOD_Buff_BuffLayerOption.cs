/*
 * Saves and loads MOD.Buff_BuffLayerOption through ES3 as nine named properties. Two of them are
 * nested values handled by other user types: TargetAddData, and LayerCount, which is a
 * MOD.MODValue. WriteObject writes all nine by name. The filling ReadObject assigns whichever
 * names the data holds and skips the rest, and the creating ReadObject builds a new object and
 * fills it. The array type captures this serializer's Instance at construction.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"IsSelf", "TargetType", "TargetAddData", "BuffId", "LayerCount", "ChangeToSpecLayer", "SpecLayer", "IgnoreLayerChangeOnFirstRound", "SourceKey"})]
	public class ES3UserType_MOD_Buff_BuffLayerOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BuffLayerOption() : base(typeof(MOD.Buff_BuffLayerOption))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BuffLayerOption)obj;
			
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// TargetAddData and LayerCount use static Instance fields of other serializers, read
			// at call time, so those types must be constructed before this one writes or reads.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("LayerCount", instance.LayerCount, ES3UserType_MOD_MODValue.Instance);
			writer.WriteProperty("ChangeToSpecLayer", instance.ChangeToSpecLayer, ES3Type_bool.Instance);
			// SpecLayer is written whether or not ChangeToSpecLayer is set; the two are saved and
			// restored independently.
			writer.WriteProperty("SpecLayer", instance.SpecLayer, ES3Type_int.Instance);
			writer.WriteProperty("IgnoreLayerChangeOnFirstRound", instance.IgnoreLayerChangeOnFirstRound, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BuffLayerOption)obj;
			// Example: data with ChangeToSpecLayer = true and SpecLayer = 2 but no LayerCount sets
			// those two and leaves LayerCount as the object already had it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "LayerCount":
						// Uses the same MODValue serializer as the write, so the nested value
						// reads back in the form it was saved.
						instance.LayerCount = reader.Read<MOD.MODValue>(ES3UserType_MOD_MODValue.Instance);
						break;
					case "ChangeToSpecLayer":
						instance.ChangeToSpecLayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SpecLayer":
						instance.SpecLayer = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IgnoreLayerChangeOnFirstRound":
						instance.IgnoreLayerChangeOnFirstRound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new MOD.Buff_BuffLayerOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BuffLayerOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BuffLayerOptionArray() : base(typeof(MOD.Buff_BuffLayerOption[]), ES3UserType_MOD_Buff_BuffLayerOption.Instance)
		{
			Instance = this;
		}
	}
}
