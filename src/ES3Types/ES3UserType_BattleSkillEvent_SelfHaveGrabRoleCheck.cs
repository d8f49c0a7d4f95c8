/*
 * Converts BattleSkillEvent.SelfHaveGrabRoleCheck to and from Easy Save 3 data as one bool keyed
 * "Not", and registers a converter for arrays of it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class. The attribute names "Not",
	/// the one key that WriteObject writes and ReadObject matches.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Not")]
	public class ES3UserType_BattleSkillEvent_SelfHaveGrabRoleCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfHaveGrabRoleCheck() : base(typeof(BattleSkillEvent.SelfHaveGrabRoleCheck))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.SelfHaveGrabRoleCheck)obj;
			
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.SelfHaveGrabRoleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// An unknown key is skipped, which moves the reader past its value so the next
					// key in the loop is read correctly.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new BattleSkillEvent.SelfHaveGrabRoleCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_SelfHaveGrabRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfHaveGrabRoleCheckArray() : base(typeof(BattleSkillEvent.SelfHaveGrabRoleCheck[]), ES3UserType_BattleSkillEvent_SelfHaveGrabRoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
