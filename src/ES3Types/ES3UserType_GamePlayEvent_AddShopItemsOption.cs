/*
 * Saves and loads GamePlayEvent.AddShopItemsOption objects for Easy Save 3: a shop key string, a
 * list of ItemShopData and _baseKey. When writing, the list's serializer comes from the type
 * manager; when reading, the reader finds it from the List<ItemShopData> type argument. Keys
 * missing from the data leave fields at their current or constructor values.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ShopKey", "AddData", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_AddShopItemsOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_AddShopItemsOption() : base(typeof(GamePlayEvent.AddShopItemsOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.AddShopItemsOption)obj;
			writer.WriteProperty("ShopKey", instance.ShopKey, ES3Type_string.Instance);
			// GetES3Type is called on every write; the result is not cached in a field.
			writer.WriteProperty("AddData", instance.AddData, ES3TypeMgr.GetES3Type(typeof(List<ItemShopData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.AddShopItemsOption)obj;
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "ShopKey":
						instance.ShopKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AddData":
						// Replaces the whole list with the one read from the data rather than
						// adding to the existing list.
						instance.AddData = reader.Read<System.Collections.Generic.List<ItemShopData>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new option from the parameterless constructor is filled by the keyed read above.
			var instance = new GamePlayEvent.AddShopItemsOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GamePlayEvent_AddShopItemsOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_AddShopItemsOptionArray() : base(typeof(GamePlayEvent.AddShopItemsOption[]), ES3UserType_GamePlayEvent_AddShopItemsOption.Instance)
		{
			Instance = this;
		}
	}
}
