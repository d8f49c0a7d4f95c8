/*
 * Serializes RoleRelationRecordData.RelationData for Easy Save 3. It covers sixteen properties:
 * ten MOD.ERecord enums named after interactions (Steal through Magic), an override list, a price,
 * a flag, a skill list, a target skill and a growth value. WriteObject writes them in a fixed
 * order. ReadObject does not depend on that order, since it switches on each stored name. Adding a
 * field means adding both a WriteProperty call and a matching case. The attribute's name list is
 * also kept alongside.
 */
#pragma warning disable 219
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Steal", "Trade", "Team", "Rescue", "Attack", "Appease", "Bribe", "Please", "SeekHelp", "Magic", "Relations", "BribedPrice", "IsNotTriggerTrustSkill", "TrustSkills", "TarSkill", "SkillGrowUp"})]
	public class ES3UserType_RelationData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RelationData() : base(typeof(RoleRelationRecordData.RelationData))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (RoleRelationRecordData.RelationData)obj;
			// All ten interaction fields go through the shared ES3Type_enum. Their type,
			// MOD.ERecord, appears only in the read cases below.
			writer.WriteProperty("Steal", instance.Steal, ES3Type_enum.Instance);
			writer.WriteProperty("Trade", instance.Trade, ES3Type_enum.Instance);
			writer.WriteProperty("Team", instance.Team, ES3Type_enum.Instance);
			writer.WriteProperty("Rescue", instance.Rescue, ES3Type_enum.Instance);
			writer.WriteProperty("Attack", instance.Attack, ES3Type_enum.Instance);
			writer.WriteProperty("Appease", instance.Appease, ES3Type_enum.Instance);
			writer.WriteProperty("Bribe", instance.Bribe, ES3Type_enum.Instance);
			writer.WriteProperty("Please", instance.Please, ES3Type_enum.Instance);
			writer.WriteProperty("SeekHelp", instance.SeekHelp, ES3Type_enum.Instance);
			writer.WriteProperty("Magic", instance.Magic, ES3Type_enum.Instance);
			// Relations and TrustSkills are lists. Their serializers are found by ES3TypeMgr from
			// the full List<...> type, OverrideRelationData and ERoleTrustSkill elements
			// respectively.
			writer.WriteProperty("Relations", instance.Relations, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<OverrideRelationData>)));
			// BribedPrice and SkillGrowUp are plain ints written with ES3Type_int. They are read
			// back with the same serializer and System.Int32 as the type argument.
			writer.WriteProperty("BribedPrice", instance.BribedPrice, ES3Type_int.Instance);
			writer.WriteProperty("IsNotTriggerTrustSkill", instance.IsNotTriggerTrustSkill, ES3Type_bool.Instance);
			writer.WriteProperty("TrustSkills", instance.TrustSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleTrustSkill>)));
			writer.WriteProperty("TarSkill", instance.TarSkill, ES3Type_enum.Instance);
			writer.WriteProperty("SkillGrowUp", instance.SkillGrowUp, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (RoleRelationRecordData.RelationData)obj;
			// Each stored property is matched by name and assigned to its field. Unknown names are
			// skipped. Absent ones leave the field at the value held by the object passed in,
			// which for a fresh load is the constructor default.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Steal":
						instance.Steal = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Trade":
						instance.Trade = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Team":
						instance.Team = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Rescue":
						instance.Rescue = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Attack":
						instance.Attack = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Appease":
						instance.Appease = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Bribe":
						instance.Bribe = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Please":
						instance.Please = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "SeekHelp":
						instance.SeekHelp = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Magic":
						instance.Magic = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Relations":
						instance.Relations = reader.Read<System.Collections.Generic.List<OverrideRelationData>>();
						break;
					case "BribedPrice":
						instance.BribedPrice = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsNotTriggerTrustSkill":
						instance.IsNotTriggerTrustSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TrustSkills":
						instance.TrustSkills = reader.Read<System.Collections.Generic.List<ERoleTrustSkill>>();
						break;
					case "TarSkill":
						// TarSkill is the only enum here that is not MOD.ERecord. It reads as
						// GamePlayEvent.EExploreSkill, so that type argument must match the
						// field's declared type.
						instance.TarSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "SkillGrowUp":
						instance.SkillGrowUp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A fresh RelationData is constructed and handed to the filling overload, so reads
            // never reuse an earlier object.
            var instance = new RoleRelationRecordData.RelationData();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RelationDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_RelationData.Instance is taken when this constructor runs. Building the
		/// array type before the element type would pass null.
		/// </summary>
		public ES3UserType_RelationDataArray() : base(typeof(RoleRelationRecordData.RelationData[]), ES3UserType_RelationData.Instance)
		{
			Instance = this;
		}
	}
}
