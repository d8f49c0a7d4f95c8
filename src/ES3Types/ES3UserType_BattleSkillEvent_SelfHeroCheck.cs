/*
 * Converts BattleSkillEvent.SelfHeroCheck to and from Easy Save 3 data through a single bool keyed
 * "Not", and registers a matching array converter.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Not")]
	public class ES3UserType_BattleSkillEvent_SelfHeroCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfHeroCheck() : base(typeof(BattleSkillEvent.SelfHeroCheck))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.SelfHeroCheck)obj;
			
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		/// <summary>
		/// Assigns Not only if the key is present; otherwise the given object's existing value
		/// stays, since nothing else in the loop writes to it.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.SelfHeroCheck)obj;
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
            var instance = new BattleSkillEvent.SelfHeroCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_SelfHeroCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element converter's static Instance at this moment, which is null if that
		/// converter has not been constructed yet.
		/// </summary>
		public ES3UserType_BattleSkillEvent_SelfHeroCheckArray() : base(typeof(BattleSkillEvent.SelfHeroCheck[]), ES3UserType_BattleSkillEvent_SelfHeroCheck.Instance)
		{
			Instance = this;
		}
	}
}
