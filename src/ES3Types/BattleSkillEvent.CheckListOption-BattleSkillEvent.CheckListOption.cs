/*
 * Saves and loads BattleSkillEvent.CheckListOption values, and arrays of them, through Easy Save
 * 3. WriteObject stores the Checks list and the AnyReach flag as named properties. ReadObject
 * matches them back by name, so their order in the data does not matter, and it skips any name it
 * does not know. The array type takes the element type's Instance when it is built.
 */
using System;
using System.Collections.Generic;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Checks","AnyReach"})]
	public class ES3UserType_BattleSkillEvent_CheckListOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_CheckListOption():base(typeof(BattleSkillEvent.CheckListOption))
		{ 
			Instance = this;
			// Priority 1 lets this hand-written type win over a lower-priority serializer
			// registered for the same type.
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.CheckListOption)obj;
			
			// The list serializer is looked up through ES3TypeMgr on every write rather than
			// cached.
			writer.WriteProperty("Checks", instance.Checks, ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseCheck>)));
			writer.WriteProperty("AnyReach", instance.AnyReach, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.CheckListOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Checks":
						instance.Checks = reader.Read<List<BattleSkillEvent.BattleSkillBaseCheck>>();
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
			var instance = new BattleSkillEvent.CheckListOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_CheckListOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_CheckListOptionArray() : base(typeof(BattleSkillEvent.CheckListOption[]), ES3UserType_BattleSkillEvent_CheckListOption.Instance)
		{
			Instance = this;
		}
	}
}
