/*
 * Saves and loads a buff-change option through Easy Save 3 by writing four named fields and
 * reading them back by name, and adds an array serializer built on the single-object one.
 * WriteObject and ReadObject must use the same serializer for each field. The overload that takes
 * only a reader constructs a fresh option and hands it to the overload that fills an existing one.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"ChangeType", "BuffId", "LayerCount", "TargetType"})]
	public class ES3UserType_MOD_DamageAttrInteraction_BuffChangeOption : ES3ObjectType
	{
		// Set by the constructor and read by the array serializer below, so this type must be
		// constructed first or the array type receives a null element serializer.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_DamageAttrInteraction_BuffChangeOption() : base(typeof(MOD.DamageAttrInteraction_BuffChangeOption))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DamageAttrInteraction_BuffChangeOption)obj;

			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("LayerCount", instance.LayerCount, ES3UserType_MOD_MODValue.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DamageAttrInteraction_BuffChangeOption)obj;
			// Fields are matched by name, so their order in the data does not matter, and fields
			// absent from the data keep the values the option already has.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChangeType":
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "LayerCount":
						instance.LayerCount = reader.Read<MOD.MODValue>(ES3UserType_MOD_MODValue.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.DamageAttrInteractionBaseOption.ETargetType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DamageAttrInteraction_BuffChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DamageAttrInteraction_BuffChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DamageAttrInteraction_BuffChangeOptionArray() : base(typeof(MOD.DamageAttrInteraction_BuffChangeOption[]), ES3UserType_MOD_DamageAttrInteraction_BuffChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
