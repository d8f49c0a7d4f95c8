/*
 * Saves and loads a ShopViewRecord: its shop key, shop money and role sprite path, and its lists
 * of bought item data, discounted items, persuade records and sell records. Scalar fields use
 * fixed string and float types, while list fields use the list types resolved by ES3TypeMgr. On
 * load a new record is built, and each key present replaces its field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ShopKey", "ShopMoney", "ItemData", "RoleSprPath", "DiscountItems", "RersuadeRecords", "SellRecords")]
	public class ES3UserType_ShopViewRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ShopViewRecord() : base(typeof(global::ShopViewRecord))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ShopViewRecord)obj;
			
			writer.WriteProperty("ShopKey", instance.ShopKey, ES3Type_string.Instance);
			writer.WriteProperty("ShopMoney", instance.ShopMoney, ES3Type_float.Instance);
			writer.WriteProperty("ItemData", instance.ItemData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BuyItemData>)));
			writer.WriteProperty("RoleSprPath", instance.RoleSprPath, ES3Type_string.Instance);
			writer.WriteProperty("DiscountItems", instance.DiscountItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::SetPriceItem>)));
			// RersuadeRecords and SellRecords share the element type ShopPersuadeRecord but are
			// stored under separate keys, so the two lists stay distinct in the save.
			writer.WriteProperty("RersuadeRecords", instance.RersuadeRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ShopPersuadeRecord>)));
			writer.WriteProperty("SellRecords", instance.SellRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ShopPersuadeRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ShopViewRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ShopKey":
						// Keys are matched by exact string; renaming a key on one side only sends
						// old saves to Skip, and the field keeps its constructor value.
						instance.ShopKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ShopMoney":
						instance.ShopMoney = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "ItemData":
						instance.ItemData = reader.Read<System.Collections.Generic.List<global::BuyItemData>>();
						break;
					case "RoleSprPath":
						instance.RoleSprPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DiscountItems":
						instance.DiscountItems = reader.Read<System.Collections.Generic.List<global::SetPriceItem>>();
						break;
					case "RersuadeRecords":
						instance.RersuadeRecords = reader.Read<System.Collections.Generic.List<global::ShopPersuadeRecord>>();
						break;
					case "SellRecords":
						instance.SellRecords = reader.Read<System.Collections.Generic.List<global::ShopPersuadeRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// A new record is filled by the overload above; fields with no saved key keep the
		/// constructor's values.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ShopViewRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ShopViewRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array of records, built on ES3UserType_ShopViewRecord.Instance.
		/// </summary>
		public ES3UserType_ShopViewRecordArray() : base(typeof(global::ShopViewRecord[]), ES3UserType_ShopViewRecord.Instance)
		{
			Instance = this;
		}
	}
}
