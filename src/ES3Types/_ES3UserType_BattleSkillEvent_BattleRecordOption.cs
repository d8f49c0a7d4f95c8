/*
 * ES3 handler for BattleSkillEvent.BattleRecordOption, which stores a bool IsAddRecord, a string
 * Key, an int Count and a float Value, each through the matching built-in handler. WriteObject
 * emits them in a fixed order. ReadObject assigns them by name in whatever order they were stored
 * and skips unknown names. The one-argument ReadObject first creates a new option, and the Array
 * class wraps this handler for arrays.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsAddRecord", "Key", "Count", "Value")]
	public class ES3UserType_BattleSkillEvent_BattleRecordOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_BattleRecordOption() : base(typeof(BattleSkillEvent.BattleRecordOption))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.BattleRecordOption)obj;
			
				writer.WriteProperty("IsAddRecord", instance.IsAddRecord, ES3Type_bool.Instance);
				writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
				writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
				// Value is stored as a float (System.Single), while Count is a separate int.
				writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.BattleRecordOption)obj;
			// Fields missing from the data keep the values already on the object.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsAddRecord":
						instance.IsAddRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					// Skip moves past the value of an unknown name so reading stays aligned.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates a new option with its parameterless constructor, then fills it by name.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.BattleRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_BattleRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Null element handler if ES3UserType_BattleSkillEvent_BattleRecordOption has not been
		/// constructed first.
		/// </summary>
		public ES3UserType_BattleSkillEvent_BattleRecordOptionArray() : base(typeof(BattleSkillEvent.BattleRecordOption[]), ES3UserType_BattleSkillEvent_BattleRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
