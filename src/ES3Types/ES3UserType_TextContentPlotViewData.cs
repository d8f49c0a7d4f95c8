/*
 * Saves and loads TextContentPlotViewData for Easy Save 3 as three named properties, with KeyData
 * handed to the LocalizationKeyData serializer's shared Instance. Loading either fills an object
 * it is given or builds a new one and then fills that.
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
	/// <summary>
	/// PreserveAttribute keeps Unity's code stripping from removing this class in builds; the
	/// property list names the members this serializer saves.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ContentKey", "OverrideSpeaker", "KeyData"})]
	public class ES3UserType_TextContentPlotViewData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextContentPlotViewData() : base(typeof(global::TextContentPlotViewData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextContentPlotViewData)obj;

			writer.WriteProperty("ContentKey", instance.ContentKey, ES3Type_string.Instance);
			writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
			writer.WriteProperty("KeyData", instance.KeyData, ES3UserType_LocalizationKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextContentPlotViewData)obj;
			// Each stored name is matched on its own, so a save holding only ContentKey updates
			// ContentKey and leaves OverrideSpeaker and KeyData untouched.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ContentKey":
						instance.ContentKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OverrideSpeaker":
						instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "KeyData":
						instance.KeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh object is built first, so any property missing from the save keeps the value
			// TextContentPlotViewData's parameterless constructor gives it.
			var instance = new global::TextContentPlotViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextContentPlotViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read at construction time, so that type must
		/// already have been constructed when this one is.
		/// </summary>
		public ES3UserType_TextContentPlotViewDataArray() : base(typeof(global::TextContentPlotViewData[]), ES3UserType_TextContentPlotViewData.Instance)
		{
			Instance = this;
		}
	}
}
