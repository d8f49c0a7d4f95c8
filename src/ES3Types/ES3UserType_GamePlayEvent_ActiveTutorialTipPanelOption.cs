/*
 * Saves and loads GamePlayEvent.ActiveTutorialTipPanelOption objects for Easy Save 3. The three
 * text fields are LocalizationKeyData records that share one serializer, and the sprite is a
 * TextureResourceReference record. The remaining fields are a bool and two strings. Loading
 * assigns values by key onto a supplied object, or onto a new one made by the one-argument
 * ReadObject.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Active", "SpriteRes", "Title", "Des", "Teach", "Speaker", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_ActiveTutorialTipPanelOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ActiveTutorialTipPanelOption() : base(typeof(GamePlayEvent.ActiveTutorialTipPanelOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ActiveTutorialTipPanelOption)obj;
			writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
			// SpriteRes is written by value through the TextureResourceReference serializer, not
			// as an object reference.
			writer.WriteProperty("SpriteRes", instance.SpriteRes, ES3UserType_TextureResourceReference.Instance);
			// Title, Des and Teach use the same LocalizationKeyData serializer but distinct keys,
			// so each one reads back into its own field.
			writer.WriteProperty("Title", instance.Title, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Des", instance.Des, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Teach", instance.Teach, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Speaker", instance.Speaker, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ActiveTutorialTipPanelOption)obj;
			// The loop visits keys in the order they appear in the data. Each case reads exactly
			// one value, and the default case consumes unrecognised values with Skip.
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					
					case "Active":
						instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SpriteRes":
						instance.SpriteRes = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Title":
						instance.Title = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Des":
						instance.Des = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Teach":
						instance.Teach = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Speaker":
						instance.Speaker = reader.Read<System.String>(ES3Type_string.Instance);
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
			// Fields not present in the saved data keep the defaults that the parameterless
			// constructor gives them.
			var instance = new GamePlayEvent.ActiveTutorialTipPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GamePlayEvent_ActiveTutorialTipPanelOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built with the option serializer's Instance as its element type, so that serializer has
		/// to be constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_ActiveTutorialTipPanelOptionArray() : base(typeof(GamePlayEvent.ActiveTutorialTipPanelOption[]), ES3UserType_GamePlayEvent_ActiveTutorialTipPanelOption.Instance)
		{
			Instance = this;
		}
	}
}
