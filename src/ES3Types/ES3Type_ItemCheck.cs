/*
 * Converts global::ItemCheck to and from Easy Save 3 data using seven named properties: RoleKey,
 * Id, OneOfItems, NeedItems, Tag, Type and _key. Two of them are integer lists looked up through
 * ES3TypeMgr, the enum Type uses the generic enum serializer, and the rest use the int or string
 * serializers. Loading creates a new ItemCheck, assigns each property whose name it recognises and
 * skips the rest, so absent entries keep their constructor values.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("RoleKey", "Id", "OneOfItems", "NeedItems", "Tag", "Type", "_key")]
	public class ES3UserType_ItemCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ItemCheck() : base(typeof(global::ItemCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ItemCheck)obj;
			
			writer.WriteProperty("RoleKey", instance.RoleKey, ES3Type_string.Instance);
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// OneOfItems and NeedItems share the List<int> serializer fetched from ES3TypeMgr;
			// both are stored as lists of ints and are kept apart only by their property names.
			writer.WriteProperty("OneOfItems", instance.OneOfItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("NeedItems", instance.NeedItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Tag", instance.Tag, ES3Type_string.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ItemCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleKey":
						instance.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "OneOfItems":
						instance.OneOfItems = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "NeedItems":
						instance.NeedItems = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Tag":
						instance.Tag = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						// Type must be read as the nested ItemCheck.EType so the stored enum value
						// is turned back into the field's own enum type.
						instance.Type = reader.Read<global::ItemCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ItemCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ItemCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemCheckArray() : base(typeof(global::ItemCheck[]), ES3UserType_ItemCheck.Instance)
		{
			Instance = this;
		}
	}
}
