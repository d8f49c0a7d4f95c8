/*
 * Saves and loads MOD.Buff_BattleSkillFixedResultOption through ES3 as eight named properties: an
 * int Id, several bools, a list of EBattleActionType, an EDiceResult enum and a string SourceKey.
 * WriteObject emits them by name. The filling ReadObject assigns fields by name and skips unknown
 * ones, and the creating ReadObject wraps it around a new instance. The array type relies on the
 * element serializer's Instance being set before its own constructor runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Id", "ChangeByActionType", "ActionTypeList", "IsMagic", "IsMonsterSkill", "FixedResult", "IsRemove", "SourceKey"})]
	public class ES3UserType_MOD_Buff_BattleSkillFixedResultOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleSkillFixedResultOption() : base(typeof(MOD.Buff_BattleSkillFixedResultOption))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleSkillFixedResultOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("ChangeByActionType", instance.ChangeByActionType, ES3Type_bool.Instance);
			// Unlike the other fields, the list serializer is fetched from ES3TypeMgr by its
			// closed generic type on each write rather than taken from a static Instance.
			writer.WriteProperty("ActionTypeList", instance.ActionTypeList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::EBattleActionType>)));
			writer.WriteProperty("IsMagic", instance.IsMagic, ES3Type_bool.Instance);
			writer.WriteProperty("IsMonsterSkill", instance.IsMonsterSkill, ES3Type_bool.Instance);
			writer.WriteProperty("FixedResult", instance.FixedResult, ES3Type_enum.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleSkillFixedResultOption)obj;
			// Example: data listing Id = 7 and FixedResult sets those two, while an absent
			// ActionTypeList stays as the object already had it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChangeByActionType":
						instance.ChangeByActionType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ActionTypeList":
                        // Read is called without an explicit ES3Type, so the reader resolves the
                        // serializer from the type argument List<EBattleActionType>.
                        instance.ActionTypeList = reader.Read<System.Collections.Generic.List<global::EBattleActionType>>();
						break;
					case "IsMagic":
						instance.IsMagic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsMonsterSkill":
						instance.IsMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "FixedResult":
						// The type argument EDiceResult decides which enum the shared enum
						// serializer produces.
						instance.FixedResult = reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleSkillFixedResultOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleSkillFixedResultOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleSkillFixedResultOptionArray() : base(typeof(MOD.Buff_BattleSkillFixedResultOption[]), ES3UserType_MOD_Buff_BattleSkillFixedResultOption.Instance)
		{
			Instance = this;
		}
	}
}
