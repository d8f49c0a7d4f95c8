/*
 * Saves and loads FirstPersonDialogData, a single dialogue line, through ES3, and adds an array
 * type for arrays of them. A line stores a float Time and a Localization_DesKey. The key is
 * delegated to the LocalizationHallKeyData serializer, so it nests as its own property set.
 * Reading matches the two names in any order and skips others. This is the element type that the
 * FirstPersonEachData list holds.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Time", "Localization_DesKey"})]
	public class ES3UserType_GamePlayEvent_Hall_FirstPersonDialogData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_FirstPersonDialogData() : base(typeof(GamePlayEvent.Hall.FirstPersonDialogData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.FirstPersonDialogData)obj;
			
			// Time is written with the built-in float serializer, under the same name that
			// ReadObject matches.
			writer.WriteProperty("Time", instance.Time, ES3Type_float.Instance);
			// The LocalizationHallKeyData serializer's Instance is used at write time, so that
			// serializer must already be constructed.
			writer.WriteProperty("Localization_DesKey", instance.Localization_DesKey, ES3UserType_LocalizationHallKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.FirstPersonDialogData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Time":
						instance.Time = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Localization_DesKey":
						// Reads the key back through the same nested serializer that wrote it.
						instance.Localization_DesKey = reader.Read<LocalizationHallKeyData>(ES3UserType_LocalizationHallKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields missing from the stored data keep the values set by the parameterless
			// constructor.
			var instance = new GamePlayEvent.Hall.FirstPersonDialogData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_FirstPersonDialogDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_FirstPersonDialogDataArray() : base(typeof(GamePlayEvent.Hall.FirstPersonDialogData[]), ES3UserType_GamePlayEvent_Hall_FirstPersonDialogData.Instance)
		{
			Instance = this;
		}
	}
}
