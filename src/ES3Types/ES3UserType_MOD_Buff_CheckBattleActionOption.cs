/*
 * Serializes MOD.Buff_CheckBattleActionOption for Easy Save 3 as twelve properties, each stored
 * under its member name: nine bools, one int, one enum and a list of ETargetSelect values.
 * WriteObject emits all twelve in a fixed order. ReadObject assigns whichever names appear in the
 * saved data and skips the rest, and the parameterless ReadObject creates an instance and then
 * delegates to it. The array class reuses the element handler's static Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using MOD;

namespace ES3Types
{
	/// <summary>
	/// The Preserve attribute keeps Unity's code stripping from removing this class, and the twelve
	/// names in the properties attribute match the keys WriteObject uses.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckLastUseRecord", "CheckId", "CheckMonsterSkill", "CheckMagicSkill", "SkillId", "IsBattleSkill", "IsMagicSkill", "IsAttackSkill", "CheckBattleSkillType", "BattleSkillType", "CheckBattleSkillTargetType", "TargetSelectList")]
	public class ES3UserType_MOD_Buff_CheckBattleActionOption : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor, so it stays null until this handler has been created once; the
		/// array handler below reads it.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_CheckBattleActionOption() : base(typeof(MOD.Buff_CheckBattleActionOption))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_CheckBattleActionOption)obj;
			
			writer.WriteProperty("CheckLastUseRecord", instance.CheckLastUseRecord, ES3Type_bool.Instance);
			writer.WriteProperty("CheckId", instance.CheckId, ES3Type_bool.Instance);
			writer.WriteProperty("CheckMonsterSkill", instance.CheckMonsterSkill, ES3Type_bool.Instance);
			writer.WriteProperty("CheckMagicSkill", instance.CheckMagicSkill, ES3Type_bool.Instance);
			writer.WriteProperty("SkillId", instance.SkillId, ES3Type_int.Instance);
			writer.WriteProperty("IsBattleSkill", instance.IsBattleSkill, ES3Type_bool.Instance);
			writer.WriteProperty("IsMagicSkill", instance.IsMagicSkill, ES3Type_bool.Instance);
			writer.WriteProperty("IsAttackSkill", instance.IsAttackSkill, ES3Type_bool.Instance);
			writer.WriteProperty("CheckBattleSkillType", instance.CheckBattleSkillType, ES3Type_bool.Instance);
			// The enum is written through the shared enum handler; on read, the generic argument
			// EBattleActionType tells that handler which enum type to produce.
			writer.WriteProperty("BattleSkillType", instance.BattleSkillType, ES3Type_enum.Instance);
			writer.WriteProperty("CheckBattleSkillTargetType", instance.CheckBattleSkillTargetType, ES3Type_bool.Instance);
			// The list handler is looked up by its full generic type each time the object is
			// written.
			writer.WriteProperty("TargetSelectList", instance.TargetSelectList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ETargetSelect>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_CheckBattleActionOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckLastUseRecord":
						instance.CheckLastUseRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckId":
						instance.CheckId = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckMonsterSkill":
						instance.CheckMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckMagicSkill":
						instance.CheckMagicSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SkillId":
						instance.SkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsBattleSkill":
						instance.IsBattleSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsMagicSkill":
						instance.IsMagicSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsAttackSkill":
						instance.IsAttackSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckBattleSkillType":
						instance.CheckBattleSkillType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BattleSkillType":
						instance.BattleSkillType = reader.Read<EBattleActionType>(ES3Type_enum.Instance);
						break;
					case "CheckBattleSkillTargetType":
						instance.CheckBattleSkillTargetType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetSelectList":
						// No handler is passed here, so the reader resolves one from the
						// List<ETargetSelect> type argument, which matches the handler looked up
						// in WriteObject.
						instance.TargetSelectList = reader.Read<System.Collections.Generic.List<ETargetSelect>>();
						break;
					default:
						// Passes over the value of any name not listed above, so extra data in a
						// save does not stop the load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_CheckBattleActionOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_CheckBattleActionOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_CheckBattleActionOptionArray() : base(typeof(MOD.Buff_CheckBattleActionOption[]), ES3UserType_MOD_Buff_CheckBattleActionOption.Instance)
		{
			Instance = this;
		}
	}
}
