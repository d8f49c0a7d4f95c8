/*
 * Serializes BattleSkillEvent.AIStrategyKeyCheck, made up of an int CharacterId, a List<string>
 * StrategyKeys and a bool Not. On each write, the list's handler is looked up through
 * ES3TypeMgr.GetES3Type, while the scalar fields use the built-in int and bool handlers directly.
 * Reading matches stored names to fields and skips the rest. The parameterless ReadObject<T> makes
 * a new object before filling it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CharacterId", "StrategyKeys", "Not")]
	public class ES3UserType_BattleSkillEvent_AIStrategyKeyCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_AIStrategyKeyCheck() : base(typeof(BattleSkillEvent.AIStrategyKeyCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.AIStrategyKeyCheck)obj;
			
				writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
				// The List<string> handler is fetched from the type manager on every call rather
				// than held in a field.
				writer.WriteProperty("StrategyKeys", instance.StrategyKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
				writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.AIStrategyKeyCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "StrategyKeys":
						// Uses the generic Read with no explicit handler, unlike the int and bool
						// fields. This pairs with the type-manager lookup on the write side.
						instance.StrategyKeys = reader.Read<System.Collections.Generic.List<System.String>>();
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
		/// Builds a new check with its parameterless constructor, then fills it by name, so fields
		/// missing from the data keep their defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.AIStrategyKeyCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_AIStrategyKeyCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_BattleSkillEvent_AIStrategyKeyCheck.Instance having been set
		/// before this constructor runs.
		/// </summary>
		public ES3UserType_BattleSkillEvent_AIStrategyKeyCheckArray() : base(typeof(BattleSkillEvent.AIStrategyKeyCheck[]), ES3UserType_BattleSkillEvent_AIStrategyKeyCheck.Instance)
		{
			Instance = this;
		}
	}
}
