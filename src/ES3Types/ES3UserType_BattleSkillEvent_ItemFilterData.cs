/*
 * Saves and loads the nested type BattleSkillEvent.OpenItemSelectOption.ItemFilterData through
 * Easy Save. The serializer's class name drops the OpenItemSelectOption level, but the registered
 * type includes it. It keeps three named properties: a filter-type enum, a list of ETargetSelect
 * and a DamageAttr enum.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"FilterType", "TargetSelectList", "DamageAttr"})]
	public class ES3UserType_BattleSkillEvent_ItemFilterData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ItemFilterData() : base(typeof(BattleSkillEvent.OpenItemSelectOption.ItemFilterData)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.OpenItemSelectOption.ItemFilterData)obj;
			
			writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
			// On write, the ETargetSelect list serializer comes from the type manager. On read,
			// reader.Read resolves the list type from its generic argument alone.
			writer.WriteProperty("TargetSelectList", instance.TargetSelectList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ETargetSelect>)));
			writer.WriteProperty("DamageAttr", instance.DamageAttr, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.OpenItemSelectOption.ItemFilterData)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "FilterType":
						// EItemFilterType is nested in OpenItemSelectOption, not in
						// ItemFilterData.
						instance.FilterType = reader.Read<BattleSkillEvent.OpenItemSelectOption.EItemFilterType>(ES3Type_enum.Instance);
						break;
					case "TargetSelectList":
						instance.TargetSelectList = reader.Read<System.Collections.Generic.List<ETargetSelect>>();
						break;
					case "DamageAttr":
						instance.DamageAttr = reader.Read<EDamageAttr>(ES3Type_enum.Instance);
						break;
					// Unlisted property names are skipped, and fields without a matching name in
					// the data keep their prior values.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.OpenItemSelectOption.ItemFilterData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_ItemFilterDataArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Arrays of the nested type reuse the element serializer's static Instance.
		/// </summary>
		public ES3UserType_BattleSkillEvent_ItemFilterDataArray() : base(typeof(BattleSkillEvent.OpenItemSelectOption.ItemFilterData[]), ES3UserType_BattleSkillEvent_ItemFilterData.Instance)
		{
			Instance = this;
		}
	}
}
