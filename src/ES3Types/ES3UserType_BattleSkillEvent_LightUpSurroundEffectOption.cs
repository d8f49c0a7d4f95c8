/*
 * Saves and loads BattleSkillEvent.LightUpSurroundEffectOption through Easy Save with a single int
 * property, BuffId, written and read by that exact name.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"BuffId"})]
	public class ES3UserType_BattleSkillEvent_LightUpSurroundEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_LightUpSurroundEffectOption() : base(typeof(BattleSkillEvent.LightUpSurroundEffectOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.LightUpSurroundEffectOption)obj;
			
			// Renaming this key without changing the matching case below would cause saved values
			// to be skipped on load.
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.LightUpSurroundEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Skipping unknown names lets loading continue for data with additional
						// properties.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// If BuffId is missing, the field keeps the value set by the parameterless
			// constructor.
			var instance = new BattleSkillEvent.LightUpSurroundEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_LightUpSurroundEffectOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array serializer takes the element's Instance at construction, so the element
		/// serializer must already exist.
		/// </summary>
		public ES3UserType_BattleSkillEvent_LightUpSurroundEffectOptionArray() : base(typeof(BattleSkillEvent.LightUpSurroundEffectOption[]), ES3UserType_BattleSkillEvent_LightUpSurroundEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
