/*
 * Saves and loads MOD.Buff_BattleTriggerKeyCheck through ES3 as a string Key and a bool Not, with
 * an array type built on this serializer. Reading walks the names present in the data, assigns the
 * two known ones and skips the rest.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Key", "Not"})]
	public class ES3UserType_MOD_Buff_BattleTriggerKeyCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleTriggerKeyCheck() : base(typeof(MOD.Buff_BattleTriggerKeyCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleTriggerKeyCheck)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleTriggerKeyCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Skip consumes the unknown value before the loop reads the next name.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Fields absent from the data keep the values set by the parameterless constructor.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleTriggerKeyCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleTriggerKeyCheckArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer's Instance must already be set when this runs.
		/// </summary>
		public ES3UserType_MOD_Buff_BattleTriggerKeyCheckArray() : base(typeof(MOD.Buff_BattleTriggerKeyCheck[]), ES3UserType_MOD_Buff_BattleTriggerKeyCheck.Instance)
		{
			Instance = this;
		}
	}
}
