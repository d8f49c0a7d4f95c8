/*
 * Serializes ItemStorageData for Easy Save 3. Items is a List<int>, Golds a List<TokenData>,
 * Item2NodeIndexMaps a Dictionary<int,int>, Item2NodeIndexsMaps a Dictionary from int to
 * List<int>, ItemHideDatas a List<ItemHideIndexData> and ConfigGetCallBack a List<BaseOption>.
 * Every written key holds a collection. WriteObject looks up each collection serializer in
 * ES3TypeMgr by its closed generic type, and ReadObject lets the reader resolve the same types.
 * ReadObject also recognizes a GetCallback key that holds a List<IOptionFunction>. The array type
 * serializes ItemStorageData[] with this type's Instance as element type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Items", "Golds", "Item2NodeIndexMaps", "Item2NodeIndexsMaps", "ItemHideDatas", "ConfigGetCallBack", "GetCallback")]
	public class ES3UserType_ItemStorageData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemStorageData() : base(typeof(ItemStorageData))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemStorageData)obj;
			
			writer.WriteProperty("Items", instance.Items, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Golds", instance.Golds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TokenData>)));
			// Item2NodeIndexMaps maps one int to one int, while Item2NodeIndexsMaps on the next
			// line maps an int to a whole List<int>. The two keys differ by a single letter and
			// must be matched exactly in ReadObject.
			writer.WriteProperty("Item2NodeIndexMaps", instance.Item2NodeIndexMaps, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.Int32, System.Int32>)));
			writer.WriteProperty("Item2NodeIndexsMaps", instance.Item2NodeIndexsMaps, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<System.Int32>>)));
			writer.WriteProperty("ItemHideDatas", instance.ItemHideDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ItemHideIndexData>)));
			writer.WriteProperty("ConfigGetCallBack", instance.ConfigGetCallBack, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemStorageData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Items":
						instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Golds":
						instance.Golds = reader.Read<System.Collections.Generic.List<TokenData>>();
						break;
					case "Item2NodeIndexMaps":
						// Each dictionary that is loaded is assigned as a new Dictionary,
						// replacing the field instead of merging its keys into the existing one.
						instance.Item2NodeIndexMaps = reader.Read<System.Collections.Generic.Dictionary<System.Int32, System.Int32>>();
						break;
					case "Item2NodeIndexsMaps":
						instance.Item2NodeIndexsMaps = reader.Read<System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<System.Int32>>>();
						break;
					case "ItemHideDatas":
						instance.ItemHideDatas = reader.Read<System.Collections.Generic.List<ItemHideIndexData>>();
						break;
					case "ConfigGetCallBack":
						instance.ConfigGetCallBack = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "GetCallback":
						// GetCallback is filled only when the save contains that key. Otherwise
						// the field keeps its constructed value.
						instance.GetCallback = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemStorageData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemStorageDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemStorageDataArray() : base(typeof(ItemStorageData[]), ES3UserType_ItemStorageData.Instance)
		{
			Instance = this;
		}
	}
}
