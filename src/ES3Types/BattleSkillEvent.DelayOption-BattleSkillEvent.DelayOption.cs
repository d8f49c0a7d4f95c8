/*
 * Saves and loads BattleSkillEvent.DelayOption, which holds a single float DelayTime, with Easy
 * Save 3, and defines the matching array type.
 */
using System;
using Object=UnityEngine.Object;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"DelayTime"})]
	public class ES3UserType_BattleSkillEvent_DelayOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_DelayOption():base(typeof(BattleSkillEvent.DelayOption))
		{ 
			Instance = this;
			// Priority 1 lets this type be chosen over a lower-priority serializer for the same
			// type.
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.DelayOption)obj;
			
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.DelayOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DelayTime":
						// DelayTime is read with ES3Type_float to match the writer, so the stored
						// value comes back as a float.
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// If the data has no DelayTime, the returned option keeps whatever value the
			// constructor set.
			var instance = new BattleSkillEvent.DelayOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_DelayOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_DelayOptionArray() : base(typeof(BattleSkillEvent.DelayOption[]), ES3UserType_BattleSkillEvent_DelayOption.Instance)
		{
			Instance = this;
		}
	}
}
