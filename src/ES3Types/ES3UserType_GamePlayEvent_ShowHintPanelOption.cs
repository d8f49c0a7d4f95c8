/*
 * Saves and loads GamePlayEvent.ShowHintPanelOption through Easy Save 3 as three named properties:
 * a localization key, the IsNeedClick flag and _baseKey. Writing and reading use the same key
 * names. Reading builds a new instance and fills it one key at a time, skipping any name it does
 * not know.
 */
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("LocalizationKey_Des", "IsNeedClick", "_baseKey")]
	public class ES3UserType_GamePlayEvent_ShowHintPanelOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ShowHintPanelOption() : base(typeof(global::GamePlayEvent.ShowHintPanelOption))
		{
			// Registers this object as the shared Instance that the array type below hands on as
			// its element serializer.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ShowHintPanelOption)obj;

			writer.WriteProperty("LocalizationKey_Des", instance.LocalizationKey_Des, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsNeedClick", instance.IsNeedClick, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ShowHintPanelOption)obj;

			// The switch is the loop's single body. Fields whose keys are missing from the data
			// keep their constructor values.
			foreach (string propertyName in reader.Properties)
				switch (propertyName)
				{
					case "LocalizationKey_Des":
						instance.LocalizationKey_Des = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsNeedClick":
						instance.IsNeedClick = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						// Skipping an unknown key lets data with extra properties load without
						// failing.
						reader.Skip();
						break;
				}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object is created and filled here, so no existing instance is reused.
			var instance = new global::GamePlayEvent.ShowHintPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ShowHintPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_GamePlayEvent_ShowHintPanelOption to be constructed first, or the
		/// element serializer passed is null.
		/// </summary>
		public ES3UserType_GamePlayEvent_ShowHintPanelOptionArray() : base(typeof(global::GamePlayEvent.ShowHintPanelOption[]), ES3UserType_GamePlayEvent_ShowHintPanelOption.Instance)
		{
			Instance = this;
		}
	}
}
