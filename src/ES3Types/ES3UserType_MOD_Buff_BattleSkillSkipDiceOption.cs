/*
 * Saves and loads MOD.Buff_BattleSkillSkipDiceOption through ES3 as Id (int), IsMagic,
 * IsMonsterSkill and IsRemove (bools) and SourceKey (string). WriteObject writes each under its
 * name, and the filling ReadObject maps names back to fields. The creating ReadObject builds a new
 * instance and fills it, and an array type passes each element to this serializer.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Id", "IsMagic", "IsMonsterSkill", "IsRemove", "SourceKey"})]
	public class ES3UserType_MOD_Buff_BattleSkillSkipDiceOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleSkillSkipDiceOption() : base(typeof(MOD.Buff_BattleSkillSkipDiceOption))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleSkillSkipDiceOption)obj;
			
			// The names written here must match the case labels below and the attribute list; a
			// mismatch makes the reader skip that value on load.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IsMagic", instance.IsMagic, ES3Type_bool.Instance);
			writer.WriteProperty("IsMonsterSkill", instance.IsMonsterSkill, ES3Type_bool.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleSkillSkipDiceOption)obj;
			// Example: data listing IsMagic = true and then Id = 4 sets both regardless of order,
			// and the three other fields keep their prior values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsMagic":
						instance.IsMagic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsMonsterSkill":
						instance.IsMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new MOD.Buff_BattleSkillSkipDiceOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleSkillSkipDiceOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Captures the element Instance at construction, so the element type must be built first.
		/// </summary>
		public ES3UserType_MOD_Buff_BattleSkillSkipDiceOptionArray() : base(typeof(MOD.Buff_BattleSkillSkipDiceOption[]), ES3UserType_MOD_Buff_BattleSkillSkipDiceOption.Instance)
		{
			Instance = this;
		}
	}
}
