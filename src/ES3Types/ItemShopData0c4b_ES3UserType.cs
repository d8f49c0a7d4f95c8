/*
 * Persists ItemShopData with Easy Save 3 as three ints: ItemId, Price and Count. For example, an
 * entry with ItemId 5, Price 120 and Count 2 is written as those three keys and loads back into a
 * new ItemShopData with the same values, whatever order the keys are in. Unknown keys are skipped,
 * and missing ones keep the constructed value. The array type serializes ItemShopData[] through
 * this type's Instance.
 */
using System;
using UnityEngine;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ItemId", "Price", "Count")]
	public class ES3UserType_ItemShopData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemShopData() : base(typeof(ItemShopData))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemShopData)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("Price", instance.Price, ES3Type_int.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemShopData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Price":
						instance.Price = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new object is created with the parameterless constructor, so ItemShopData must
			// have one.
			var instance = new ItemShopData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemShopDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemShopDataArray() : base(typeof(ItemShopData[]), ES3UserType_ItemShopData.Instance)
		{
			Instance = this;
		}
	}
}
