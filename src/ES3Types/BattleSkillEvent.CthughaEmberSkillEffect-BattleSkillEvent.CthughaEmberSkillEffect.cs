/*
 * Serializes BattleSkillEvent.CthughaEmberSkillEffect for Easy Save 3: an integer BuffId and two
 * lists of BattleSkillBaseOption, one for target-check success and one for failure. Each value is
 * written as a named property and read back by name, and unrecognised names are skipped. The array
 * type wraps the element serializer held in Instance.
 */
using System;
using System.Collections.Generic;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"BuffId","TargetCheckSuccessOpts","TargetCheckFailOpts"})]
	public class ES3UserType_BattleSkillEvent_CthughaEmberSkillEffect : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_CthughaEmberSkillEffect():base(typeof(BattleSkillEvent.CthughaEmberSkillEffect))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.CthughaEmberSkillEffect)obj;
			
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			// Both option lists share the serializer that ES3TypeMgr returns for
			// List<BattleSkillEvent.BattleSkillBaseOption>.
			writer.WriteProperty("TargetCheckSuccessOpts", instance.TargetCheckSuccessOpts, ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseOption>)));
			writer.WriteProperty("TargetCheckFailOpts", instance.TargetCheckFailOpts, ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.CthughaEmberSkillEffect)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TargetCheckSuccessOpts":
						// A list present in the data replaces the field outright and is not merged
						// with one already on the instance.
						instance.TargetCheckSuccessOpts = reader.Read<List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "TargetCheckFailOpts":
						instance.TargetCheckFailOpts = reader.Read<List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields missing from the data keep the values set by the parameterless constructor.
			var instance = new BattleSkillEvent.CthughaEmberSkillEffect();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_CthughaEmberSkillEffectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_CthughaEmberSkillEffectArray() : base(typeof(BattleSkillEvent.CthughaEmberSkillEffect[]), ES3UserType_BattleSkillEvent_CthughaEmberSkillEffect.Instance)
		{
			Instance = this;
		}
	}
}
