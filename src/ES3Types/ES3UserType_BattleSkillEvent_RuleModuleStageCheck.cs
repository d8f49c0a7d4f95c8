/*
 * Converts BattleSkillEvent.RuleModuleStageCheck to and from Easy Save 3 data as two keyed
 * properties, a string StageKey and a bool Not, and registers an array converter for it.
 * ReadObject assigns whichever of the two keys it finds, in any order, and skips the rest. The
 * parameterless overload starts from a new instance, so a missing key leaves the constructor's
 * value.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("StageKey", "Not")]
	public class ES3UserType_BattleSkillEvent_RuleModuleStageCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_RuleModuleStageCheck() : base(typeof(BattleSkillEvent.RuleModuleStageCheck))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.RuleModuleStageCheck)obj;
			
			writer.WriteProperty("StageKey", instance.StageKey, ES3Type_string.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		/// <summary>
		/// Unlike the parameterless overload, this one changes the object it is given, so keys
		/// absent from the stream keep whatever that object already held.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.RuleModuleStageCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StageKey":
						instance.StageKey = reader.Read<System.String>(ES3Type_string.Instance);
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
            var instance = new BattleSkillEvent.RuleModuleStageCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_RuleModuleStageCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array converter takes the element converter's Instance as it is at this moment.
		/// </summary>
		public ES3UserType_BattleSkillEvent_RuleModuleStageCheckArray() : base(typeof(BattleSkillEvent.RuleModuleStageCheck[]), ES3UserType_BattleSkillEvent_RuleModuleStageCheck.Instance)
		{
			Instance = this;
		}
	}
}
