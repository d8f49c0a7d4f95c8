/*
 * Converts BattleSkillEvent.SelfAllyCheck to and from Easy Save 3 data as one bool keyed "Not",
 * and registers an array converter for it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Not")]
	public class ES3UserType_BattleSkillEvent_SelfAllyCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfAllyCheck() : base(typeof(BattleSkillEvent.SelfAllyCheck))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// Writes Not on every call, including when it is false, so a saved object carries the key.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.SelfAllyCheck)obj;
			
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.SelfAllyCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
            // The fresh instance is passed to the two-argument ReadObject, which holds all key
            // matching, so both read paths share one mapping.
            var instance = new BattleSkillEvent.SelfAllyCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_SelfAllyCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfAllyCheckArray() : base(typeof(BattleSkillEvent.SelfAllyCheck[]), ES3UserType_BattleSkillEvent_SelfAllyCheck.Instance)
		{
			Instance = this;
		}
	}
}
