/*
 * Saves and loads GamePlayEvent.AddEventContentOption objects for Easy Save 3: two
 * LocalizationKeyData records, a bool and _baseKey. Both records go through the
 * LocalizationKeyData serializer's shared Instance. Reading matches each key in the data to a
 * field, either on a given object or on a new one built by the one-argument ReadObject.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Localization_Name", "localization_Str", "IsScreenTip", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_AddEventContentOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_AddEventContentOption() : base(typeof(GamePlayEvent.AddEventContentOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.AddEventContentOption)obj;
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			// The key localization_Str starts in lower case while Localization_Name does not. The
			// reader's case-sensitive switch depends on each key being spelled exactly as written
			// here.
			writer.WriteProperty("localization_Str", instance.localization_Str, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsScreenTip", instance.IsScreenTip, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.AddEventContentOption)obj;
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "Localization_Name":
						instance.Localization_Name = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "localization_Str":
						instance.localization_Str = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsScreenTip":
						instance.IsScreenTip = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any other key is skipped after its value is consumed, so the loop can
					// continue with the next key.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates the option with its parameterless constructor before the keyed read, so
			// absent keys leave the constructor defaults in place.
			var instance = new GamePlayEvent.AddEventContentOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GamePlayEvent_AddEventContentOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_AddEventContentOptionArray() : base(typeof(GamePlayEvent.AddEventContentOption[]), ES3UserType_GamePlayEvent_AddEventContentOption.Instance)
		{
			Instance = this;
		}
	}
}
