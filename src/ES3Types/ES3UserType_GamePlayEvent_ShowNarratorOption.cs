/*
 * Saves and loads GamePlayEvent.ShowNarratorOption through Easy Save 3 as six named properties.
 * These are a localization key, two settings, a sprite, a texture reference and _baseKey. Writing
 * and reading share the same key names. Loading creates a new instance and assigns each recognised
 * key, skipping the rest.
 */
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this type from being removed by Unity's code stripping. The attribute names
	/// exactly the six keys handled below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Localization_Des", "IsCloseVoice", "IsOverrideSpeeker", "ShowSprite", "ShowReference", "_baseKey")]
	public class ES3UserType_GamePlayEvent_ShowNarratorOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ShowNarratorOption() : base(typeof(global::GamePlayEvent.ShowNarratorOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ShowNarratorOption)obj;

			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsCloseVoice", instance.IsCloseVoice, ES3Type_bool.Instance);
			// IsOverrideSpeeker is stored as a string, not a bool, so both sides use the string
			// serializer.
			writer.WriteProperty("IsOverrideSpeeker", instance.IsOverrideSpeeker, ES3Type_string.Instance);
			// The sprite is written by reference instead of inline. It is read back through
			// ES3Type_Sprite below.
			writer.WritePropertyByRef("ShowSprite", instance.ShowSprite);
			writer.WriteProperty("ShowReference", instance.ShowReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ShowNarratorOption)obj;

			// The loop has no braces; the switch is its whole body. Keys are assigned in the order
			// they appear in the data.
			foreach (string propertyName in reader.Properties)
				switch (propertyName)
				{
					case "Localization_Des":
						instance.Localization_Des = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsCloseVoice":
						instance.IsCloseVoice = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "IsOverrideSpeeker":
						instance.IsOverrideSpeeker = reader.Read<string>(ES3Type_string.Instance);
						break;
					case "ShowSprite":
						instance.ShowSprite = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
						break;
					case "ShowReference":
						instance.ShowReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						// Skipping unknown names lets data with extra keys load.
						reader.Skip();
						break;
				}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh object is created and filled by the overload above.
			var instance = new global::GamePlayEvent.ShowNarratorOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ShowNarratorOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element type's Instance already being set when this constructor runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_ShowNarratorOptionArray() : base(typeof(global::GamePlayEvent.ShowNarratorOption[]), ES3UserType_GamePlayEvent_ShowNarratorOption.Instance)
		{
			Instance = this;
		}
	}
}
