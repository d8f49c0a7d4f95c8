/*
 * Saves and loads TextParamTitlePlotViewData for Easy Save 3 as six named properties. There are
 * two scalars, IsTitle and CostCount, and then the same content key, localization data and two
 * lists that the TextParamPlotViewData serializer handles. Writing uses a fixed serializer per
 * property, and reading assigns by stored name and skips names it does not know.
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
	[ES3PropertiesAttribute(new string[] {"IsTitle", "CostCount", "ContentKey", "KeyData", "ContentParamKeys", "Params"})]
	public class ES3UserType_TextParamTitlePlotViewData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextParamTitlePlotViewData() : base(typeof(global::TextParamTitlePlotViewData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextParamTitlePlotViewData)obj;

			// IsTitle and CostCount come first, followed by the four properties that
			// TextParamPlotViewData also saves, under the same names.
			writer.WriteProperty("IsTitle", instance.IsTitle, ES3Type_bool.Instance);
			// CostCount goes through the 32-bit int serializer, so any int value, negative or zero
			// included, is written as is.
			writer.WriteProperty("CostCount", instance.CostCount, ES3Type_int.Instance);
			writer.WriteProperty("ContentKey", instance.ContentKey, ES3Type_string.Instance);
			writer.WriteProperty("KeyData", instance.KeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ContentParamKeys", instance.ContentParamKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("Params", instance.Params, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Object>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextParamTitlePlotViewData)obj;
			// Each matched case reads exactly one value. For example, a save holding only
			// ContentKey yields an object whose other five fields keep the values obj already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsTitle":
						instance.IsTitle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CostCount":
						instance.CostCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ContentKey":
						instance.ContentKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "KeyData":
						instance.KeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ContentParamKeys":
						// Both lists are assigned as new objects, so references held elsewhere to
						// the previous lists do not see the loaded items.
						instance.ContentParamKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Params":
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
			// A new instance is created and filled; properties absent from the save stay at the
			// constructor's values.
			var instance = new global::TextParamTitlePlotViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextParamTitlePlotViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance when constructed, so the element type must exist
		/// first.
		/// </summary>
		public ES3UserType_TextParamTitlePlotViewDataArray() : base(typeof(global::TextParamTitlePlotViewData[]), ES3UserType_TextParamTitlePlotViewData.Instance)
		{
			Instance = this;
		}
	}
}
