/*
 * Lets Easy Save 3 save and load BattleSkillEvent.CriticalAttackOption, whose single saved field
 * is an integer Id, along with arrays of it.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Id"})]
	public class ES3UserType_BattleSkillEvent_CriticalAttackOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_CriticalAttackOption():base(typeof(BattleSkillEvent.CriticalAttackOption))
		{ 
			// Stores this object in the static Instance so the array type and other serializers
			// can reach it.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.CriticalAttackOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.CriticalAttackOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						// Id is read with ES3Type_int, the same serializer used to write it.
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates the option, then hands it to the overload above to fill, so the two
			// ReadObject methods share one switch.
			var instance = new BattleSkillEvent.CriticalAttackOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_CriticalAttackOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_CriticalAttackOptionArray() : base(typeof(BattleSkillEvent.CriticalAttackOption[]), ES3UserType_BattleSkillEvent_CriticalAttackOption.Instance)
		{
			Instance = this;
		}
	}
}
