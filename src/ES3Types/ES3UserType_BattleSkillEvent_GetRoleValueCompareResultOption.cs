/*
 * Saves and loads BattleSkillEvent.GetRoleValueCompareResultOption through Easy Save. It holds
 * eight enum fields, paired as target and self values plus a compare type, and one list of
 * BattleSkillBaseOption. WriteObject emits each field as a named property. The ReadObject overload
 * that takes an existing object matches names from the data and assigns the corresponding field;
 * the overload without one creates a fresh instance and delegates to it. The array serializer
 * wraps the element serializer through its static Instance.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TargetType", "TargetAttr", "TargetSkill", "TargetExtraAttr", "SelfAttr", "SelfSkill", "SelfExtraAttr", "CompareType", "Opts"})]
	public class ES3UserType_BattleSkillEvent_GetRoleValueCompareResultOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_GetRoleValueCompareResultOption() : base(typeof(BattleSkillEvent.GetRoleValueCompareResultOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.GetRoleValueCompareResultOption)obj;
			
			// All eight enums go through the shared ES3Type_enum serializer, and the concrete enum
			// type comes only from the generic argument used when reading. Changing a field's enum
			// type therefore means changing the matching case below.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetAttr", instance.TargetAttr, ES3Type_enum.Instance);
			writer.WriteProperty("TargetSkill", instance.TargetSkill, ES3Type_enum.Instance);
			writer.WriteProperty("TargetExtraAttr", instance.TargetExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("SelfAttr", instance.SelfAttr, ES3Type_enum.Instance);
			writer.WriteProperty("SelfSkill", instance.SelfSkill, ES3Type_enum.Instance);
			writer.WriteProperty("SelfExtraAttr", instance.SelfExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			// Opts is a list of the base option type, and its serializer is fetched from the type
			// manager by the full list type.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.GetRoleValueCompareResultOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAttr":
						instance.TargetAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "TargetSkill":
						instance.TargetSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "TargetExtraAttr":
						instance.TargetExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "SelfAttr":
						instance.SelfAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "SelfSkill":
						instance.SelfSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "SelfExtraAttr":
						instance.SelfExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					// Any property name not listed is skipped rather than failing. Fields whose
					// names are absent from the data keep the values they already had.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new instance starts from its parameterless constructor's values, and those remain
			// for any property missing from the data.
			var instance = new BattleSkillEvent.GetRoleValueCompareResultOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_GetRoleValueCompareResultOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_GetRoleValueCompareResultOptionArray() : base(typeof(BattleSkillEvent.GetRoleValueCompareResultOption[]), ES3UserType_BattleSkillEvent_GetRoleValueCompareResultOption.Instance)
		{
			Instance = this;
		}
	}
}
