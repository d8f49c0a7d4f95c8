/*
 * Saves and loads BattleSkillEvent.CheckOption values and arrays of them with Easy Save 3. Five
 * properties are written by name: a single check, two option lists, the target type enum and the
 * AnyReach flag. Reading walks the stored property names and fills only those it recognises.
 * Fields missing from older data keep the values the parameterless constructor gave them.
 */
using System;
using System.Collections.Generic;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Check","Opts","FailOpts","TargetType","AnyReach"})]
	public class ES3UserType_BattleSkillEvent_CheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_CheckOption():base(typeof(BattleSkillEvent.CheckOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.CheckOption)obj;
			
			// The nested check is written with the shared Instance of its own ES3 user type, which
			// must already exist when this runs.
			writer.WriteProperty("Check", instance.Check, ES3UserType_BattleSkillEvent_BattleSkillBaseCheck.Instance);
			writer.WriteProperty("Opts", instance.Opts, ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseOption>)));
			// FailOpts has the same list element type as Opts, so both lists go through one ES3
			// type.
			writer.WriteProperty("FailOpts", instance.FailOpts, ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseOption>)));
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("AnyReach", instance.AnyReach, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.CheckOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Check":
						instance.Check = reader.Read<BattleSkillEvent.BattleSkillBaseCheck>(ES3UserType_BattleSkillEvent_BattleSkillBaseCheck.Instance);
						break;
					case "Opts":
						instance.Opts = reader.Read<List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "FailOpts":
						instance.FailOpts = reader.Read<List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "TargetType":
						// The enum is read through the generic ES3Type_enum, and the type argument
						// supplies the concrete enum type.
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					case "AnyReach":
						instance.AnyReach = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.CheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_CheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_CheckOptionArray() : base(typeof(BattleSkillEvent.CheckOption[]), ES3UserType_BattleSkillEvent_CheckOption.Instance)
		{
			Instance = this;
		}
	}
}
