/*
 * Saves and loads MOD.MagicCostData through Easy Save 3. It holds four enum members, a nested
 * BattleSkillEvent.BattleItemFilter.SelfItemFilterData, a Count kept as a string and a CostType
 * enum. WriteObject uses the general enum serialiser for every enum member and a dedicated
 * serialiser for the filter data. ReadObject supplies each concrete enum type as the generic
 * argument. Properties are matched by name, so stored order does not matter.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"DataType", "Attribute", "ExtraAttr", "Skill", "ItemFilter", "Count", "CostType"})]
	public class ES3UserType_MOD_MagicCostData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_MagicCostData() : base(typeof(MOD.MagicCostData)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.MagicCostData)obj;
			
			writer.WriteProperty("DataType", instance.DataType, ES3Type_enum.Instance);
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			// Uses ES3UserType_BattleSkillEvent_SelfItemFilterData.Instance directly. If that
			// serialiser has not been constructed before this runs, null is passed.
			writer.WriteProperty("ItemFilter", instance.ItemFilter, ES3UserType_BattleSkillEvent_SelfItemFilterData.Instance);
			// Count is stored and restored as text through the string serialiser, not as a number.
			writer.WriteProperty("Count", instance.Count, ES3Type_string.Instance);
			writer.WriteProperty("CostType", instance.CostType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.MagicCostData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DataType":
						instance.DataType = reader.Read<MOD.ERoleDataChangeType>(ES3Type_enum.Instance);
						break;
					case "Attribute":
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ItemFilter":
						// The nested filter object read here replaces the existing ItemFilter
						// reference rather than updating it in place.
						instance.ItemFilter = reader.Read<BattleSkillEvent.BattleItemFilter.SelfItemFilterData>(ES3UserType_BattleSkillEvent_SelfItemFilterData.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CostType":
						instance.CostType = reader.Read<MOD.EMagicCostType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.MagicCostData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_MagicCostDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_MagicCostDataArray() : base(typeof(MOD.MagicCostData[]), ES3UserType_MOD_MagicCostData.Instance)
		{
			Instance = this;
		}
	}
}
