/*
 * Serializes global::ItemAttrSelectPassSelectData for Easy Save 3 as five named properties: two
 * booleans, an item list handled by the MOD.NameToIdList serializer, a list of
 * MOD.ExtraAttributeValue and the string _baseKey. Writing follows a fixed order, while reading
 * matches names in whatever order they were stored and skips unknown ones. The array class reuses
 * this serializer for arrays of the type.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("IsConsumeItem", "Items", "IsConsumeAttr", "Attrs", "_baseKey")]
	public class ES3UserType_ItemAttrSelectPassSelectData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ItemAttrSelectPassSelectData() : base(typeof(global::ItemAttrSelectPassSelectData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ItemAttrSelectPassSelectData)obj;
			
			writer.WriteProperty("IsConsumeItem", instance.IsConsumeItem, ES3Type_bool.Instance);
			writer.WriteProperty("Items", instance.Items, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("IsConsumeAttr", instance.IsConsumeAttr, ES3Type_bool.Instance);
			// Attrs has no dedicated serializer here, so the writer looks one up in ES3TypeMgr for
			// List<ExtraAttributeValue> each time an object is written.
			writer.WriteProperty("Attrs", instance.Attrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ExtraAttributeValue>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ItemAttrSelectPassSelectData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsConsumeItem":
						instance.IsConsumeItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Items":
						instance.Items = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "IsConsumeAttr":
						instance.IsConsumeAttr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Attrs":
						// Reading Attrs passes no serializer and leaves Easy Save 3 to resolve the
						// List<ExtraAttributeValue> type from the generic argument, unlike the
						// other cases, which name theirs explicitly.
						instance.Attrs = reader.Read<System.Collections.Generic.List<global::MOD.ExtraAttributeValue>>();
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
			var instance = new global::ItemAttrSelectPassSelectData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ItemAttrSelectPassSelectDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemAttrSelectPassSelectDataArray() : base(typeof(global::ItemAttrSelectPassSelectData[]), ES3UserType_ItemAttrSelectPassSelectData.Instance)
		{
			Instance = this;
		}
	}
}
