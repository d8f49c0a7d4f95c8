/*
 * Serializes ItemEvent.RoleAttrCheck for Easy Save 3: four enum fields (EattrType, EheroType,
 * EskillType and Type) and the int TargetValue. WriteObject emits the five keys under the same
 * names that ReadObject matches on. If a key is renamed on one side only, the other side skips it
 * and the field keeps its previous value. The array type serializes RoleAttrCheck[] with this
 * type's static Instance as its element type.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("EattrType", "EheroType", "EskillType", "Type", "TargetValue")]
	public class ES3UserType_ItemEvent_RoleAttrCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_RoleAttrCheck() : base(typeof(ItemEvent.RoleAttrCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.RoleAttrCheck)obj;
			
			writer.WriteProperty("EattrType", instance.EattrType, ES3Type_enum.Instance);
			writer.WriteProperty("EheroType", instance.EheroType, ES3Type_enum.Instance);
			writer.WriteProperty("EskillType", instance.EskillType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.RoleAttrCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EattrType":
						// Values are paired with fields by key, not by position. EattrType is read
						// as ERoleExtraAttribute and EheroType as EHeroAttribute, matching the
						// field types the writer took from the instance.
						instance.EattrType = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "EheroType":
						instance.EheroType = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "EskillType":
						instance.EskillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<ItemEvent.RoleAttrCheck.EType>(ES3Type_enum.Instance);
						break;
					case "TargetValue":
						// TargetValue is the only numeric field, and it uses ES3Type_int for both
						// writing and reading.
						instance.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.RoleAttrCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_RoleAttrCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_RoleAttrCheckArray() : base(typeof(ItemEvent.RoleAttrCheck[]), ES3UserType_ItemEvent_RoleAttrCheck.Instance)
		{
			Instance = this;
		}
	}
}
