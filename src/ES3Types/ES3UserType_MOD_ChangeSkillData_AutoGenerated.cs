/*
 * Serializes MOD.ChangeSkillData with Easy Save 3 as three booleans and three integer ids, each
 * written and read by name with the matching primitive serializer. Loading either fills a supplied
 * object or, through the one-argument ReadObject, a new ChangeSkillData, and names with no case
 * are skipped. A companion type handles ChangeSkillData arrays by reusing this type's Instance.
 */
using System;
using Sirenix.OdinInspector;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "IsMagic", "IsMonsterSkill", "BattleSkillId", "MonsterBattleSkillId", "MagicSkillId", "IsRemove"})]
	public class ES3UserType_MOD_ChangeSkillData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ChangeSkillData() : base(typeof(MOD.ChangeSkillData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var data = (MOD.ChangeSkillData)obj;
			writer.WriteProperty("IsMagic", data.IsMagic, ES3Type_bool.Instance);
			writer.WriteProperty("IsMonsterSkill", data.IsMonsterSkill, ES3Type_bool.Instance);
			writer.WriteProperty("BattleSkillId", data.BattleSkillId, ES3Type_int.Instance);
			writer.WriteProperty("MonsterBattleSkillId", data.MonsterBattleSkillId, ES3Type_int.Instance);
			writer.WriteProperty("MagicSkillId", data.MagicSkillId, ES3Type_int.Instance);
			writer.WriteProperty("IsRemove", data.IsRemove, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var data = (MOD.ChangeSkillData)obj;
			// Each property present in the stream overwrites its field once; a property missing
			// from the stream leaves the field at the value the object already had, which for the
			// one-argument path is what a freshly constructed MOD.ChangeSkillData holds.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "IsMagic":
						data.IsMagic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsMonsterSkill":
						data.IsMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BattleSkillId":
						data.BattleSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MonsterBattleSkillId":
						data.MonsterBattleSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MagicSkillId":
						data.MagicSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRemove":
						data.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var data = new MOD.ChangeSkillData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}

	public class ES3UserType_MOD_ChangeSkillDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Receives ES3UserType_MOD_ChangeSkillData.Instance as it is at this moment, so the
		/// element type has to be constructed first or the array type gets null.
		/// </summary>
		public ES3UserType_MOD_ChangeSkillDataArray() : base(typeof(MOD.ChangeSkillData[]), ES3UserType_MOD_ChangeSkillData.Instance)
		{
			Instance = this;
		}
	}
}
