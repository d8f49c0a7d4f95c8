/*
 * Serializes ItemProcessItemAttrSelectPassSelectData for Easy Save 3 as five keys: the bools
 * IsConsumeItem and IsConsumeAttr, Items as a MOD.NameToIdList, Attrs as a list of
 * MOD.ExtraAttributeValue, and the string _baseKey. Items uses the static Instance of
 * ES3UserType_MOD_NameToIdList for both writing and reading, so that serializer must be
 * constructed before this one runs. Attrs goes through the list serializer from ES3TypeMgr, and
 * _baseKey goes through ES3Type_string. The array type serializes arrays of this class with its
 * Instance as element type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsConsumeItem", "Items", "IsConsumeAttr", "Attrs", "_baseKey")]
	public class ES3UserType_ItemProcessItemAttrSelectPassSelectData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemProcessItemAttrSelectPassSelectData() : base(typeof(ItemProcessItemAttrSelectPassSelectData))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemProcessItemAttrSelectPassSelectData)obj;
			
			writer.WriteProperty("IsConsumeItem", instance.IsConsumeItem, ES3Type_bool.Instance);
			// Passing ES3UserType_MOD_NameToIdList.Instance explicitly ties how Items is encoded
			// to that specific serializer.
			writer.WriteProperty("Items", instance.Items, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("IsConsumeAttr", instance.IsConsumeAttr, ES3Type_bool.Instance);
			writer.WriteProperty("Attrs", instance.Attrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ExtraAttributeValue>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemProcessItemAttrSelectPassSelectData)obj;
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
						instance.Attrs = reader.Read<System.Collections.Generic.List<MOD.ExtraAttributeValue>>();
						break;
					case "_baseKey":
						// The key _baseKey is matched with its leading underscore, exactly as it
						// is written.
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
			var instance = new ItemProcessItemAttrSelectPassSelectData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemProcessItemAttrSelectPassSelectDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemProcessItemAttrSelectPassSelectDataArray() : base(typeof(ItemProcessItemAttrSelectPassSelectData[]), ES3UserType_ItemProcessItemAttrSelectPassSelectData.Instance)
		{
			Instance = this;
		}
	}
}
