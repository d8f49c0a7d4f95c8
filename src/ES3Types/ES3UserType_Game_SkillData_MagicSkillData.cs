/*
 * Converts Game.SkillData.MagicSkillData to and from ES3 data as five properties: Id, SourceKey,
 * TotalRound, the CostUsed flag and the SourceKeyRecord string list. Loading creates a new
 * MagicSkillData and assigns each property it finds by name, leaving missing ones at their
 * constructed values.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	/// <summary>
	/// The three target-selection backing fields named here are not written and have no read case,
	/// so they are not restored from saved data.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Id", "SourceKey", "TotalRound", "CostUsed", "SourceKeyRecord", "<CurValidTargetSelectData>k__BackingField", "<HaveTargetSelectFilter>k__BackingField", "<TargetSelectCheckFilterRole>k__BackingField"})]
	public class ES3UserType_Game_SkillData_MagicSkillData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_SkillData_MagicSkillData() : base(typeof(Game.SkillData.MagicSkillData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.SkillData.MagicSkillData)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
			// TotalRound is stored as a plain int. A saved 0 reads back as 0, which looks the same
			// as data lacking the property if the constructor also leaves it at 0.
			writer.WriteProperty("TotalRound", instance.TotalRound, ES3Type_int.Instance);
			writer.WriteProperty("CostUsed", instance.CostUsed, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKeyRecord", instance.SourceKeyRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.SkillData.MagicSkillData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TotalRound":
						instance.TotalRound = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CostUsed":
						instance.CostUsed = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKeyRecord":
						instance.SourceKeyRecord = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					default:
						// Skip moves past the value of any other property name so the loop stays
						// on property boundaries.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.SkillData.MagicSkillData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_SkillData_MagicSkillDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_SkillData_MagicSkillDataArray() : base(typeof(Game.SkillData.MagicSkillData[]), ES3UserType_Game_SkillData_MagicSkillData.Instance)
		{
			Instance = this;
		}
	}
}
