/*
 * Serializes BattleSkillEvent.ConfusionEffectOption for Easy Save 3: an integer Id, a nested
 * PlayEffectShowOption and a float WaitTime. The nested option is handed to its own user type, so
 * saving or loading one ConfusionEffectOption also runs that type's WriteObject or ReadObject.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Id","EffectShow","WaitTime"})]
	public class ES3UserType_BattleSkillEvent_ConfusionEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ConfusionEffectOption():base(typeof(BattleSkillEvent.ConfusionEffectOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ConfusionEffectOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// EffectShow is delegated to
			// ES3UserType_BattleSkillEvent_PlayEffectShowOption.Instance, so that type has to be
			// set up before this one writes.
			writer.WriteProperty("EffectShow", instance.EffectShow, ES3UserType_BattleSkillEvent_PlayEffectShowOption.Instance);
			writer.WriteProperty("WaitTime", instance.WaitTime, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ConfusionEffectOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EffectShow":
						instance.EffectShow = reader.Read<BattleSkillEvent.PlayEffectShowOption>(ES3UserType_BattleSkillEvent_PlayEffectShowOption.Instance);
						break;
					case "WaitTime":
						instance.WaitTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a fresh option and fills it through the overload above, so both read paths share
		// one property switch.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.ConfusionEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ConfusionEffectOptionArray : ES3ArrayType
	{
		/// <summary>
		/// Set by the constructor, and null until the array type has been constructed.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ConfusionEffectOptionArray() : base(typeof(BattleSkillEvent.ConfusionEffectOption[]), ES3UserType_BattleSkillEvent_ConfusionEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
