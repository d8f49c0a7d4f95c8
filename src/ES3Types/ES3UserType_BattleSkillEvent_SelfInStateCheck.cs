/*
 * Converts BattleSkillEvent.SelfInStateCheck to and from Easy Save 3 data as one bool keyed
 * "InBattle", and registers an array converter for it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("InBattle")]
	public class ES3UserType_BattleSkillEvent_SelfInStateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfInStateCheck() : base(typeof(BattleSkillEvent.SelfInStateCheck))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// The key "InBattle" written here is the one the switch in ReadObject matches. Changing
		/// one spelling without the other sends saved values to the default branch, where they are
		/// skipped.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.SelfInStateCheck)obj;
			
			writer.WriteProperty("InBattle", instance.InBattle, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.SelfInStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "InBattle":
						instance.InBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Fields without a key in the stream keep the parameterless constructor's values.
            var instance = new BattleSkillEvent.SelfInStateCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_SelfInStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfInStateCheckArray() : base(typeof(BattleSkillEvent.SelfInStateCheck[]), ES3UserType_BattleSkillEvent_SelfInStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
