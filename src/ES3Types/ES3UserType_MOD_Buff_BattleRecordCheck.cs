/*
 * Saves and loads MOD.Buff_BattleRecordCheck through ES3 as five named properties: a string Key,
 * two bools, an ECompareType enum and an int CompareValue. WriteObject writes them in attribute
 * order, while reading matches by name, so the order in the data does not matter.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Key", "IsCompareValue", "CompareType", "CompareValue", "Not"})]
	public class ES3UserType_MOD_Buff_BattleRecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleRecordCheck() : base(typeof(MOD.Buff_BattleRecordCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleRecordCheck)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("IsCompareValue", instance.IsCompareValue, ES3Type_bool.Instance);
			// Enums share ES3Type_enum.Instance; on read, the generic argument MOD.ECompareType
			// supplies the concrete enum type.
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleRecordCheck)obj;
			// Example: data holding Key, CompareValue = 3 and an unknown name fills Key and
			// CompareValue, skips the unknown one, and leaves IsCompareValue, CompareType and Not
			// unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsCompareValue":
						instance.IsCompareValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleRecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Passes the element serializer's Instance as it stands when this constructor runs; if the
		/// element type has not been constructed yet, that value is null.
		/// </summary>
		public ES3UserType_MOD_Buff_BattleRecordCheckArray() : base(typeof(MOD.Buff_BattleRecordCheck[]), ES3UserType_MOD_Buff_BattleRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
