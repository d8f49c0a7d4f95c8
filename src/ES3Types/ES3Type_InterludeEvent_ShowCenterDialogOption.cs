/*
 * Saves and restores InterludeEvent.ShowCenterDialogOption in Easy Save 3. The Localization_Dialog
 * member is handed to the MOD.InterludeSegmentData serializer, and _baseKey is written as a
 * string. On load, that nested serializer produces the dialog object, which is assigned whole to
 * the field and replaces any value the constructor set. The array class builds on the element
 * serializer's static Instance.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("Localization_Dialog", "_baseKey")]
	public class ES3UserType_InterludeEvent_ShowCenterDialogOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_ShowCenterDialogOption() : base(typeof(InterludeEvent.ShowCenterDialogOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.ShowCenterDialogOption)obj;
			
			// Writing and reading Localization_Dialog both use
			// ES3UserType_MOD_InterludeSegmentData.Instance, so changes to that type's stored
			// layout affect this property in both directions.
			writer.WriteProperty("Localization_Dialog", instance.Localization_Dialog, ES3UserType_MOD_InterludeSegmentData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.ShowCenterDialogOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Localization_Dialog":
						instance.Localization_Dialog = reader.Read<MOD.InterludeSegmentData>(ES3UserType_MOD_InterludeSegmentData.Instance);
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
			var instance = new InterludeEvent.ShowCenterDialogOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InterludeEvent_ShowCenterDialogOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ShowCenterDialogOptionArray() : base(typeof(InterludeEvent.ShowCenterDialogOption[]), ES3UserType_InterludeEvent_ShowCenterDialogOption.Instance)
		{
			Instance = this;
		}
	}
}
