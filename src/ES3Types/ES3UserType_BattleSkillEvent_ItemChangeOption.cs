/*
 * Saves and loads BattleSkillEvent.ItemChangeOption through Easy Save as seven named properties:
 * four enums, two ints and one string. WriteObject emits them in a fixed order, but reading
 * dispatches on each name found in the data, so order does not matter and unknown names are
 * skipped. The ReadObject overload without an object builds a new one and fills it through the
 * overload that takes one.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ChangeType", "ItemType", "ItemId", "ItemTag", "ItemAttr", "DamageAttr", "ChangeCount"})]
	public class ES3UserType_BattleSkillEvent_ItemChangeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ItemChangeOption() : base(typeof(BattleSkillEvent.ItemChangeOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ItemChangeOption)obj;
			
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("ItemType", instance.ItemType, ES3Type_enum.Instance);
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			// ItemTag is the only string field and uses ES3Type_string; each read below uses the
			// serializer that matches its value.
			writer.WriteProperty("ItemTag", instance.ItemTag, ES3Type_string.Instance);
			writer.WriteProperty("ItemAttr", instance.ItemAttr, ES3Type_enum.Instance);
			writer.WriteProperty("DamageAttr", instance.DamageAttr, ES3Type_enum.Instance);
			writer.WriteProperty("ChangeCount", instance.ChangeCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ItemChangeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "ChangeType":
						// All the enum fields are written through one shared serializer, so the
						// concrete type comes from this generic argument: ChangeType as
						// MOD.EAddChangeMode, ItemType as the nested EItemChangeType, ItemAttr as
						// EItemAttr and DamageAttr as EDamageAttr.
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "ItemType":
						instance.ItemType = reader.Read<BattleSkillEvent.ItemChangeOption.EItemChangeType>(ES3Type_enum.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemTag":
						instance.ItemTag = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ItemAttr":
						instance.ItemAttr = reader.Read<EItemAttr>(ES3Type_enum.Instance);
						break;
					case "DamageAttr":
						instance.DamageAttr = reader.Read<EDamageAttr>(ES3Type_enum.Instance);
						break;
					case "ChangeCount":
						instance.ChangeCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.ItemChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_ItemChangeOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed first, or this receives a null Instance.
		/// </summary>
		public ES3UserType_BattleSkillEvent_ItemChangeOptionArray() : base(typeof(BattleSkillEvent.ItemChangeOption[]), ES3UserType_BattleSkillEvent_ItemChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
