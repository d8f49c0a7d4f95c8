/*
 * Round-trips Initiative_BuffCheck: six public members go through typed serializers, and the
 * private _baseKey goes through reflection by field name. The keyed ReadObject assigns whichever
 * of the seven keys are present and skips others. ReadObject<T>(reader) builds a new instance
 * first.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BuffId", "CheckBuffType", "BuffType", "BuffEffectType", "CheckAllAlly", "IsExist", "_baseKey")]
	public class ES3UserType_Initiative_BuffCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_BuffCheck() : base(typeof(Initiative_BuffCheck))
		{ Instance = this; priority = 1;}

		
		/// <summary>
		/// Six fields and the inherited _baseKey are written.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Initiative_BuffCheck)obj;
			
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("CheckBuffType", instance.CheckBuffType, ES3Type_bool.Instance);
			// BuffType and BuffEffectType share the generic enum serializer; their concrete types,
			// MOD.EBuffType and MOD.EBuffEffectType, are named only in the read cases.
			writer.WriteProperty("BuffType", instance.BuffType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("CheckAllAlly", instance.CheckAllAlly, ES3Type_bool.Instance);
			writer.WriteProperty("IsExist", instance.IsExist, ES3Type_bool.Instance);
			// WritePrivateField locates _baseKey by name on the instance, so renaming that field
			// affects both this call and SetPrivateField below.
			writer.WritePrivateField("_baseKey", instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Initiative_BuffCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckBuffType":
						instance.CheckBuffType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BuffType":
						instance.BuffType = reader.Read<MOD.EBuffType>(ES3Type_enum.Instance);
						break;
					case "BuffEffectType":
						instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
						break;
					case "CheckAllAlly":
						instance.CheckAllAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsExist":
						instance.IsExist = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						// The value is read as a string with no explicit serializer and then
						// assigned by reflection, so _baseKey must stay a string field named
						// exactly _baseKey.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Initiative_BuffCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Initiative_BuffCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// ES3UserType_Initiative_BuffCheck.Instance is captured here and must already be set.
		/// </summary>
		public ES3UserType_Initiative_BuffCheckArray() : base(typeof(Initiative_BuffCheck[]), ES3UserType_Initiative_BuffCheck.Instance)
		{
			Instance = this;
		}
	}
}
