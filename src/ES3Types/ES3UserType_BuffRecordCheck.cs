/*
 * Converts MOD.BuffRecordCheck to and from ES3 data with six keys: a string Key, a comparison
 * enum, an int CompareValue and three bool flags. WriteObject writes all six every time.
 * ReadObject assigns each key it finds to the same-named field and skips the rest, so absent keys
 * leave fields unchanged. The parameterless ReadObject starts from a new BuffRecordCheck, and the
 * array serializer captures the element serializer's Instance when constructed.
 */
using UnityEngine;
using System;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.Scripting;
using MOD;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Key", "IsCompareValue", "CompareType", "CompareValue", "CompareWithBattleRound", "Not"})]
	public class ES3UserType_MOD_BuffRecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_BuffRecordCheck() : base(typeof(MOD.BuffRecordCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BuffRecordCheck)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("IsCompareValue", instance.IsCompareValue, ES3Type_bool.Instance);
			// CompareType is written through the shared enum serializer, and the read case
			// supplies ECompareType so the value is restored as that enum.
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			// CompareValue is written even when IsCompareValue is false, since WriteObject has no
			// conditions.
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WriteProperty("CompareWithBattleRound", instance.CompareWithBattleRound, ES3Type_bool.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BuffRecordCheck)obj;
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
						instance.CompareType = reader.Read<ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareWithBattleRound":
						instance.CompareWithBattleRound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Skip consumes the value of an unknown key so the loop can carry on with
						// the next property.
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BuffRecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_BuffRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes ES3UserType_MOD_BuffRecordCheck.Instance as the element serializer, so that class
		/// must be constructed before this one.
		/// </summary>
		public ES3UserType_MOD_BuffRecordCheckArray() : base(typeof(MOD.BuffRecordCheck[]), ES3UserType_MOD_BuffRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
