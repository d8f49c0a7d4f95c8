/*
 * Converts Game.SkillData.BattleSkillData to and from ES3 data through four properties: the
 * integer Id, the IsMonsterSkill flag, the SourceKey string and the SourceKeyRecord list of
 * strings. Loading builds a new instance and assigns each property it finds by name.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	/// <summary>
	/// Three backing fields listed here (CurValidTargetSelectData, HaveTargetSelectFilter,
	/// TargetSelectCheckFilterRole) are not written below and have no read case. On load they keep
	/// their constructor values, and any data stored under those names is skipped.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Id", "IsMonsterSkill", "SourceKey", "SourceKeyRecord", "<CurValidTargetSelectData>k__BackingField", "<HaveTargetSelectFilter>k__BackingField", "<TargetSelectCheckFilterRole>k__BackingField"})]
	public class ES3UserType_Game_SkillData_BattleSkillData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_SkillData_BattleSkillData() : base(typeof(Game.SkillData.BattleSkillData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.SkillData.BattleSkillData)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IsMonsterSkill", instance.IsMonsterSkill, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
			// The List<string> ES3 type comes from the type manager on each write rather than from
			// a cached Instance field.
			writer.WriteProperty("SourceKeyRecord", instance.SourceKeyRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.SkillData.BattleSkillData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsMonsterSkill":
						instance.IsMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SourceKeyRecord":
						instance.SourceKeyRecord = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.SkillData.BattleSkillData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_SkillData_BattleSkillDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_SkillData_BattleSkillDataArray() : base(typeof(Game.SkillData.BattleSkillData[]), ES3UserType_Game_SkillData_BattleSkillData.Instance)
		{
			Instance = this;
		}
	}
}
