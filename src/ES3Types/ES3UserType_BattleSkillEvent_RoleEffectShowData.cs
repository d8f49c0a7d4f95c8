/*
 * Converts BattleSkillEvent.RoleEffectShowData to and from Easy Save 3 data as three named
 * properties, and registers an array converter for it. WriteObject stores each field under a
 * string key with an explicit ES3Type. ReadObject walks the keys found in the stream and assigns
 * the matching field, so key order does not matter and an absent key leaves its field untouched.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsUnBlock", "FinalEffect", "DelayTime")]
	public class ES3UserType_BattleSkillEvent_RoleEffectShowData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_RoleEffectShowData() : base(typeof(BattleSkillEvent.RoleEffectShowData))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// The keys written here must equal the case labels in ReadObject; a value written under
		/// one spelling and read under another falls to the default branch and is skipped.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.RoleEffectShowData)obj;
			
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("FinalEffect", instance.FinalEffect, ES3UserType_MOD_EffectShowData.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.RoleEffectShowData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "FinalEffect":
						instance.FinalEffect = reader.Read<MOD.EffectShowData>(ES3UserType_MOD_EffectShowData.Instance);
						break;
					case "DelayTime":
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
            var instance = new BattleSkillEvent.RoleEffectShowData();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_RoleEffectShowDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element converter's static Instance at the moment this constructor runs, so
		/// the value is null unless the element converter was constructed earlier.
		/// </summary>
		public ES3UserType_BattleSkillEvent_RoleEffectShowDataArray() : base(typeof(BattleSkillEvent.RoleEffectShowData[]), ES3UserType_BattleSkillEvent_RoleEffectShowData.Instance)
		{
			Instance = this;
		}
	}
}
