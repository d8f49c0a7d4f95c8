/*
 * Saves and restores MOD.Buff_AddTraitOption for Easy Save as four named properties: an enum
 * target type, a nested target-data object, an int TraitId and a SourceKey string. The nested
 * object is written and read through the serializer for
 * MOD.BaseBuffOption.BuffTargetAdditionalData, while the other properties use built-in
 * serializers. The one-argument ReadObject creates the object and fills it through the
 * name-matching overload.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "TargetType", "TargetAddData", "TraitId", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AddTraitOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AddTraitOption() : base(typeof(MOD.Buff_AddTraitOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AddTraitOption)obj;
			
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// TargetAddData is written with the same target-data serializer that the read case
			// uses, so both sides must keep using that one serializer.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AddTraitOption)obj;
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
					case "TraitId":
						// TraitId is read as a 32-bit int through ES3Type_int, matching how it was
						// written.
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			var instance = new MOD.Buff_AddTraitOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AddTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddTraitOptionArray() : base(typeof(MOD.Buff_AddTraitOption[]), ES3UserType_MOD_Buff_AddTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
