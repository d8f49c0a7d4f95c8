/*
 * Serializes MOD.Buff_TriggerRoleConceptTraitEffect for ES3 as an enum target type, a nested
 * additional-data object and the SourceKey string. The nested object is handed to the
 * ES3UserType_MOD_BuffTargetAdditionalData serializer, so this type relies on that one too.
 * Reading creates an empty object and fills it by property name, skipping unknown names.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"TargetType", "TargetAddData", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerRoleConceptTraitEffect : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_TriggerRoleConceptTraitEffect() : base(typeof(MOD.Buff_TriggerRoleConceptTraitEffect))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerRoleConceptTraitEffect)obj;
			
			// The generic ES3Type_enum serializer is used for writing; on reading, the concrete
			// enum MOD.BaseBuffOption.EBuffOptionTargetType is given as Read's type argument.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// The nested serializer is taken from another class's static Instance at call time, so
			// that serializer must already have been constructed when this object is saved or
			// loaded.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerRoleConceptTraitEffect)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						// Reads the nested data as a whole object and assigns it to the field.
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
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
			var instance = new MOD.Buff_TriggerRoleConceptTraitEffect();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerRoleConceptTraitEffectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes this file's element Instance, captured when the array type is constructed.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerRoleConceptTraitEffectArray() : base(typeof(MOD.Buff_TriggerRoleConceptTraitEffect[]), ES3UserType_MOD_Buff_TriggerRoleConceptTraitEffect.Instance)
		{
			Instance = this;
		}
	}
}
