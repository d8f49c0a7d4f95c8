/*
 * Serializes BattleSkillEvent.BattleRecordCheck: a string Key, a bool IsCompareValue, a
 * MOD.ECompareType CompareType, an int CompareValue and a bool Not. Every field goes through a
 * built-in ES3 handler. CompareType uses the shared ES3Type_enum handler, and the concrete enum
 * type is supplied by the type argument on read. Reading matches stored names to fields in any
 * order, skips unknown names, and leaves absent fields unchanged. The one-argument ReadObject
 * creates a check before filling it.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key", "IsCompareValue", "CompareType", "CompareValue", "Not")]
	public class ES3UserType_BattleSkillEvent_BattleRecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_BattleRecordCheck() : base(typeof(BattleSkillEvent.BattleRecordCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.BattleRecordCheck)obj;
			
				writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
				writer.WriteProperty("IsCompareValue", instance.IsCompareValue, ES3Type_bool.Instance);
				// The enum is written through the general-purpose enum handler rather than one
				// specific to MOD.ECompareType.
				writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
				writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
				writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.BattleRecordCheck)obj;
			// Each recognised name sets exactly one field. For example, data holding only Key and
			// Not leaves IsCompareValue, CompareType and CompareValue at their current values.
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
						// The type argument MOD.ECompareType tells the shared enum handler which
						// enum to produce.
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
		
		/// <summary>
		/// Builds a fresh check and delegates to the name-matching overload.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.BattleRecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_BattleRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element handler's Instance once, at construction.
		/// </summary>
		public ES3UserType_BattleSkillEvent_BattleRecordCheckArray() : base(typeof(BattleSkillEvent.BattleRecordCheck[]), ES3UserType_BattleSkillEvent_BattleRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
