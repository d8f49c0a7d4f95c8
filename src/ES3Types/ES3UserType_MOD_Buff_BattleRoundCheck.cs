/*
 * Saves and loads MOD.Buff_BattleRoundCheck through ES3 as an ECompareType enum named CompareType
 * and an int named Value, plus an array type for it. WriteObject writes both names, and reading
 * matches names in any order and skips anything else.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"CompareType", "Value"})]
	public class ES3UserType_MOD_Buff_BattleRoundCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleRoundCheck() : base(typeof(MOD.Buff_BattleRoundCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleRoundCheck)obj;
			
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleRoundCheck)obj;
			// Example: data with Value = 5 but no CompareType sets Value to 5 and leaves
			// CompareType as it was on the object passed in.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// A new object from the parameterless constructor supplies the starting values for any
		// property the data lacks.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleRoundCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleRoundCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleRoundCheckArray() : base(typeof(MOD.Buff_BattleRoundCheck[]), ES3UserType_MOD_Buff_BattleRoundCheck.Instance)
		{
			Instance = this;
		}
	}
}
