/*
 * Saves and loads MOD.Buff_BuffChangeCheck through ES3 as an int Id, bools CheckBuffEffectType and
 * IsAdd, and a MOD.EBuffEffectType enum. WriteObject emits the four by name. The filling
 * ReadObject assigns matching names and skips others, and the creating ReadObject wraps it around
 * a new object. The array type reuses this serializer's Instance.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Id", "CheckBuffEffectType", "BuffEffectType", "IsAdd"})]
	public class ES3UserType_MOD_Buff_BuffChangeCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BuffChangeCheck() : base(typeof(MOD.Buff_BuffChangeCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BuffChangeCheck)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("CheckBuffEffectType", instance.CheckBuffEffectType, ES3Type_bool.Instance);
			// Enum values go through the shared ES3Type_enum.Instance; the reader's type argument
			// restores the concrete enum type.
			writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BuffChangeCheck)obj;
			// Example: data with only Id = 12 and IsAdd = true sets those two and leaves
			// CheckBuffEffectType and BuffEffectType unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckBuffEffectType":
						instance.CheckBuffEffectType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BuffEffectType":
						instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
						break;
					case "IsAdd":
						instance.IsAdd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Starting values for missing properties come from this constructor call.
			var instance = new MOD.Buff_BuffChangeCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BuffChangeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BuffChangeCheckArray() : base(typeof(MOD.Buff_BuffChangeCheck[]), ES3UserType_MOD_Buff_BuffChangeCheck.Instance)
		{
			Instance = this;
		}
	}
}
