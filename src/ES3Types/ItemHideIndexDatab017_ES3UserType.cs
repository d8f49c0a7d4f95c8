/*
 * Serializes ItemHideIndexData for Easy Save 3 as the int ItemId, the ETokenType TokenType and the
 * List<int> NodeIndexs. The two scalars go through the built-in int and enum types. The list's
 * ES3Type is looked up from ES3TypeMgr by its type on every write, and the reader resolves it by
 * itself on load. The ItemStorageData serializer in this set also writes a
 * List<ItemHideIndexData>. The array type wraps this type's Instance for ItemHideIndexData[].
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ItemId", "TokenType", "NodeIndexs")]
	public class ES3UserType_ItemHideIndexData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemHideIndexData() : base(typeof(ItemHideIndexData))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemHideIndexData)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("TokenType", instance.TokenType, ES3Type_enum.Instance);
			writer.WriteProperty("NodeIndexs", instance.NodeIndexs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemHideIndexData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TokenType":
						instance.TokenType = reader.Read<ETokenType>(ES3Type_enum.Instance);
						break;
					case "NodeIndexs":
						// The loaded list replaces the field's reference; it is not added to an
						// existing list.
						instance.NodeIndexs = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemHideIndexData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemHideIndexDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemHideIndexDataArray() : base(typeof(ItemHideIndexData[]), ES3UserType_ItemHideIndexData.Instance)
		{
			Instance = this;
		}
	}
}
