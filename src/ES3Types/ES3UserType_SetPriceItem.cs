/*
 * Saves and loads a SetPriceItem as an item id and a price, and defines the matching array type.
 * Unlike the scriptable object types, a new object is built on load.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("itemId", "Price")]
	public class ES3UserType_SetPriceItem : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SetPriceItem() : base(typeof(global::SetPriceItem))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::SetPriceItem)obj;
			
			// itemId is written as an int and Price as a float; the read side uses the same types
			// and key names.
			writer.WriteProperty("itemId", instance.itemId, ES3Type_int.Instance);
			writer.WriteProperty("Price", instance.Price, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::SetPriceItem)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "itemId":
						instance.itemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Price":
						instance.Price = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Creates the object with its parameterless constructor, then fills it through the other
		/// ReadObject, so keys missing from the data keep the constructor's defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::SetPriceItem();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SetPriceItemArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SetPriceItemArray() : base(typeof(global::SetPriceItem[]), ES3UserType_SetPriceItem.Instance)
		{
			Instance = this;
		}
	}
}
