/*
 * Handles Easy Save reading and writing of MOD.InterludeNarratorData: a speaker override string
 * and a localization key written by the localization key serializer. The read switch restores each
 * field by name and skips any other stored property. An array serializer wraps the element
 * serializer.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"OverrideSpeaker", "Localization_Des"})]
	public class ES3UserType_MOD_InterludeNarratorData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeNarratorData() : base(typeof(MOD.InterludeNarratorData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeNarratorData)obj;
			writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
			// ES3UserType_LocalizationInterludeKeyData.Instance is passed as it is at call time,
			// so that serializer must have been created before objects of this type are saved.
			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationInterludeKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// The cast throws InvalidCastException if obj is not a MOD.InterludeNarratorData.
			var instance = (MOD.InterludeNarratorData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "OverrideSpeaker":
						instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_Des":
						instance.Localization_Des = reader.Read<LocalizationInterludeKeyData>(ES3UserType_LocalizationInterludeKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeNarratorData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeNarratorDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_InterludeNarratorDataArray() : base(typeof(MOD.InterludeNarratorData[]), ES3UserType_MOD_InterludeNarratorData.Instance)
		{
			Instance = this;
		}
	}
}
