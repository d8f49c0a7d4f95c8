/*
 * Tells Easy Save 3 how to save and load TextContentOtherPlotViewData. The writer stores four
 * named properties, each through a fixed serializer. The reader walks whatever property names it
 * finds and assigns the matching field. The companion array type reuses the element serializer's
 * shared Instance, so the element type has to be constructed before it.
 */
using UnityEngine;
using System;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"PlotType", "ContentKey", "OverrideSpeaker", "KeyData"})]
	public class ES3UserType_TextContentOtherPlotViewData : ES3ObjectType
	{
		// Set by the constructor to the serializer just created; the array type below reads this
		// field instead of building its own element serializer.
		public static ES3Type Instance;

		public ES3UserType_TextContentOtherPlotViewData() : base(typeof(global::TextContentOtherPlotViewData)){ Instance = this; priority = 1; }

		
		// These name strings must match the case labels in ReadObject exactly, since a string
		// switch compares ordinally; renaming one side alone makes previously saved values fall to
		// the skip branch.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextContentOtherPlotViewData)obj;

			writer.WriteProperty("PlotType", instance.PlotType, ES3Type_enum.Instance);
			writer.WriteProperty("ContentKey", instance.ContentKey, ES3Type_string.Instance);
			writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
			writer.WriteProperty("KeyData", instance.KeyData, ES3UserType_LocalizationKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextContentOtherPlotViewData)obj;
			// Names arrive in stored order, not switch order; a field whose name is absent from
			// the save keeps the value it already had in obj.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "PlotType":
						instance.PlotType = reader.Read<global::ETextPlotType>(ES3Type_enum.Instance);
						break;
					case "ContentKey":
						instance.ContentKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OverrideSpeaker":
						instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "KeyData":
						instance.KeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					// Skipping the value of an unknown name keeps the reader positioned on the
					// next property instead of failing the whole object.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::TextContentOtherPlotViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextContentOtherPlotViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_TextContentOtherPlotViewDataArray() : base(typeof(global::TextContentOtherPlotViewData[]), ES3UserType_TextContentOtherPlotViewData.Instance)
		{
			Instance = this;
		}
	}
}
