/*
 * Saves and loads MOD.ItemInfoData, the element type of the ConfigData list in MOD.ItemData, as
 * fifteen named properties. The five enums for skill, tag, limit, target and point share the enum
 * serializer. The target filter, audio clip, result-function data and override text go through
 * other user-type serializers' Instance, while the check list and the dictionary of result options
 * are resolved by type. Writing emits all fifteen properties, but reading sets only the names
 * found in the data and skips unknown ones.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ExploreSkill","UseTag","LimitType","TargetSelect","CanSelectDeathRole","TargetFilter","FxPath","PointType","AudioClip","UsageCheck","ConfigResultFuncs","ResultFuncs","EnableOverrideDesc","OverrideDesc","IgnoreInfoDesc"})]
	public class ES3UserType_MOD_ItemInfoData : ES3ObjectType
	{
		// ES3UserType_MOD_ItemInfoData.Instance is null until the constructor runs. The
		// constructor also sets priority to 1.
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemInfoData() : base(typeof(MOD.ItemInfoData))
		{ Instance = this; priority = 1;}


		// ResultFuncs is a Dictionary<EDiceResult, List<MOD.ItemBaseOption>>, so its serializer is
		// fetched from the type manager. Each value list holds MOD.ItemBaseOption, the type saved
		// by ES3UserType_MOD_ItemBaseOption.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemInfoData)obj;
			
			// ExploreSkill
			writer.WriteProperty("ExploreSkill", instance.ExploreSkill, ES3Type_enum.Instance);
			
			// UseTag
			writer.WriteProperty("UseTag", instance.UseTag, ES3Type_enum.Instance);
			
			// LimitType
			writer.WriteProperty("LimitType", instance.LimitType, ES3Type_enum.Instance);
			
			// TargetSelect
			writer.WriteProperty("TargetSelect", instance.TargetSelect, ES3Type_enum.Instance);
			
			// CanSelectDeathRole
			writer.WriteProperty("CanSelectDeathRole", instance.CanSelectDeathRole, ES3Type_bool.Instance);
			
			// TargetFilter
			writer.WriteProperty("TargetFilter", instance.TargetFilter, ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
			
			// FxPath
			writer.WriteProperty("FxPath", instance.FxPath, ES3Type_string.Instance);
			
			// PointType
			writer.WriteProperty("PointType", instance.PointType, ES3Type_enum.Instance);
			
			// AudioClip
			writer.WriteProperty("AudioClip", instance.AudioClip, ES3UserType_AudioClipData.Instance);
			
		
			// UsageCheck
			writer.WriteProperty("UsageCheck", instance.UsageCheck, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ItemEvent.BaseItemCheck>)));
			
			// ConfigResultFuncs
			writer.WriteProperty("ConfigResultFuncs", instance.ConfigResultFuncs, ES3UserType_MOD_ResultItemFuncData.Instance);
			
		
			// ResultFuncs
			writer.WriteProperty("ResultFuncs", instance.ResultFuncs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<EDiceResult, System.Collections.Generic.List<MOD.ItemBaseOption>>)));
			
			// EnableOverrideDesc
			writer.WriteProperty("EnableOverrideDesc", instance.EnableOverrideDesc, ES3Type_bool.Instance);
			
			// OverrideDesc
			writer.WriteProperty("OverrideDesc", instance.OverrideDesc, ES3UserType_LocalizationItemKeyData.Instance);
			
			// IgnoreInfoDesc
			writer.WriteProperty("IgnoreInfoDesc", instance.IgnoreInfoDesc, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemInfoData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ExploreSkill":
						instance.ExploreSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "UseTag":
						instance.UseTag = reader.Read<MOD.EItemUseTag>(ES3Type_enum.Instance);
						break;
					// EUseLimit is nested in MOD.ItemInfoData. The generic argument, not the
					// shared enum serializer, decides which enum is produced.
					case "LimitType":
						instance.LimitType = reader.Read<MOD.ItemInfoData.EUseLimit>(ES3Type_enum.Instance);
						break;
					case "TargetSelect":
						instance.TargetSelect = reader.Read<ETargetSelect>(ES3Type_enum.Instance);
						break;
					case "CanSelectDeathRole":
						instance.CanSelectDeathRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetFilter":
						instance.TargetFilter = reader.Read<BattleSkillEvent.BattleRoleFilter>(ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
						break;
					case "FxPath":
						instance.FxPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PointType":
						instance.PointType = reader.Read<ERolePointType>(ES3Type_enum.Instance);
						break;
					case "AudioClip":
						instance.AudioClip = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "UsageCheck":
						instance.UsageCheck = reader.Read<System.Collections.Generic.List<ItemEvent.BaseItemCheck>>();
						break;
					// ConfigResultFuncs and ResultFuncs are independent properties, and loading
					// one never fills the other. Data holding only ResultFuncs leaves
					// ConfigResultFuncs as the instance had it.
					case "ConfigResultFuncs":
						instance.ConfigResultFuncs = reader.Read<MOD.ResultItemFuncData>(ES3UserType_MOD_ResultItemFuncData.Instance);
						break;
					case "ResultFuncs":
						// The dictionary is read without an explicit serializer. The reader
						// resolves one for the key and value types from the generic argument.
						instance.ResultFuncs = reader.Read<System.Collections.Generic.Dictionary<EDiceResult, System.Collections.Generic.List<MOD.ItemBaseOption>>>();
						break;
					// EnableOverrideDesc and OverrideDesc are stored separately, and loading keeps
					// whatever pair the data holds without checking one against the other.
					case "EnableOverrideDesc":
						instance.EnableOverrideDesc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "OverrideDesc":
						instance.OverrideDesc = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "IgnoreInfoDesc":
						instance.IgnoreInfoDesc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Unknown names are skipped: a stored property that no case matches is
					// consumed, and reading continues with the next name.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new object's constructor supplies the values of every property the data omits.
			var instance = new MOD.ItemInfoData();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}
}
