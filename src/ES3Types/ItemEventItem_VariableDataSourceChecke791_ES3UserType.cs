/*
 * Serializes ItemEvent.Item_VariableDataSourceCheck for Easy Save 3 as three enum properties:
 * Attribute, Skill and ExtraAttr. Writing emits all three in that order. Reading walks whatever
 * keys the save holds and assigns only the ones it recognizes, so a save without ExtraAttr loads
 * with that field at its constructed value. The array type serializes
 * Item_VariableDataSourceCheck[] and reuses this type's static Instance as the element serializer.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Attribute", "Skill", "ExtraAttr")]
	public class ES3UserType_ItemEvent_Item_VariableDataSourceCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_Item_VariableDataSourceCheck() : base(typeof(ItemEvent.Item_VariableDataSourceCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.Item_VariableDataSourceCheck)obj;
			
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.Item_VariableDataSourceCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Attribute":
						// All three enums share ES3Type_enum.Instance. The type argument of Read
						// decides the target enum: EHeroAttribute, EExploreSkill or
						// ERoleExtraAttribute.
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.Item_VariableDataSourceCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_Item_VariableDataSourceCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_Item_VariableDataSourceCheckArray() : base(typeof(ItemEvent.Item_VariableDataSourceCheck[]), ES3UserType_ItemEvent_Item_VariableDataSourceCheck.Instance)
		{
			Instance = this;
		}
	}
}
