/*
 * Serializes TextParamPlotViewData for Easy Save 3: a content key, its LocalizationKeyData, a list
 * of parameter key strings and a list of parameter objects. Scalar properties use fixed serializer
 * Instance fields. The two lists use serializers looked up by their exact generic list type.
 * Reading matches stored names to fields and skips the rest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ContentKey", "KeyData", "ContentParamKeys", "Params"})]
	public class ES3UserType_TextParamPlotViewData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextParamPlotViewData() : base(typeof(global::TextParamPlotViewData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextParamPlotViewData)obj;

			writer.WriteProperty("ContentKey", instance.ContentKey, ES3Type_string.Instance);
			writer.WriteProperty("KeyData", instance.KeyData, ES3UserType_LocalizationKeyData.Instance);
			// Collection properties get their serializer from ES3TypeMgr by the exact List<T> type
			// instead of a fixed Instance field.
			writer.WriteProperty("ContentParamKeys", instance.ContentParamKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// Params is typed List<object>, so the serializer chosen is the one for a list of
			// object, whatever the runtime types of its items.
			writer.WriteProperty("Params", instance.Params, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Object>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextParamPlotViewData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ContentKey":
						instance.ContentKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "KeyData":
						instance.KeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ContentParamKeys":
						// No serializer is passed here; the reader selects one from the generic
						// argument, the same List<string> type used for the lookup on write.
						instance.ContentParamKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Params":
						// The loaded list replaces the field outright; it is not merged with items
						// the object already held.
						instance.Params = reader.Read<System.Collections.Generic.List<System.Object>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::TextParamPlotViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextParamPlotViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_TextParamPlotViewDataArray() : base(typeof(global::TextParamPlotViewData[]), ES3UserType_TextParamPlotViewData.Instance)
		{
			Instance = this;
		}
	}
}
