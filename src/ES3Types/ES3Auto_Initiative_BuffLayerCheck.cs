/*
 * Serializes Initiative_BuffLayerCheck as a buff id, a comparison enum and an int comparison
 * value, plus the private _baseKey stored and restored by field name through reflection. Reading
 * assigns each key it recognises and skips the rest. The parameterless ReadObject constructs a
 * fresh object before filling it.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BuffId", "CompareType", "CompareValue", "_baseKey")]
	public class ES3UserType_Initiative_BuffLayerCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_BuffLayerCheck() : base(typeof(Initiative_BuffLayerCheck))
		{ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Initiative_BuffLayerCheck)obj;
			
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			// CompareType goes through the generic enum serializer; its concrete type,
			// MOD.ECompareType, is named only on read.
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Initiative_BuffLayerCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						// _baseKey is set by reflection from a string read, so it must remain a
						// string field with this exact name.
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
			var instance = new Initiative_BuffLayerCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Initiative_BuffLayerCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer must be constructed first, or the captured Instance is null.
		/// </summary>
		public ES3UserType_Initiative_BuffLayerCheckArray() : base(typeof(Initiative_BuffLayerCheck[]), ES3UserType_Initiative_BuffLayerCheck.Instance)
		{
			Instance = this;
		}
	}
}
