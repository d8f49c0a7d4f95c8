/*
 * Stores a ShopPersuadeRecord as an int item id and a float persuade value, and provides the array
 * type; ShopViewRecord holds two lists of this record type.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("itemId", "PersuadeValue")]
	public class ES3UserType_ShopPersuadeRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ShopPersuadeRecord() : base(typeof(global::ShopPersuadeRecord))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ShopPersuadeRecord)obj;
			
			writer.WriteProperty("itemId", instance.itemId, ES3Type_int.Instance);
			writer.WriteProperty("PersuadeValue", instance.PersuadeValue, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// Fills an existing record: itemId and PersuadeValue are read with the same int and
			// float types used on write, and other keys are skipped.
			var instance = (global::ShopPersuadeRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "itemId":
						instance.itemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "PersuadeValue":
						instance.PersuadeValue = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		/// <summary>
		/// Used when no existing object is supplied; it builds a new record and hands it to the
		/// filling overload.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ShopPersuadeRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ShopPersuadeRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ShopPersuadeRecordArray() : base(typeof(global::ShopPersuadeRecord[]), ES3UserType_ShopPersuadeRecord.Instance)
		{
			Instance = this;
		}
	}
}
