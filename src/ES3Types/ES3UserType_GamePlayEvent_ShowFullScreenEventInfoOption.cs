/*
 * Saves and loads GamePlayEvent.ShowFullScreenEventInfoOption objects through Easy Save 3, one
 * named property at a time. WriteObject stores eight fields under fixed key names. The filling
 * ReadObject walks whatever keys the saved data holds and assigns the matching field. The other
 * ReadObject builds a fresh instance and hands it to that overload. The array type reuses the
 * element type's static Instance, so the element type must be constructed first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using DG.Tweening;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps the type from being removed by Unity's code stripping. ES3PropertiesAttribute
	/// lists the eight members, matching the keys written and read below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Localization_Name", "Texts", "DesKeyList", "OverrideRoleSpeaks", "ShowSprite", "SpritePath", "SpriteReference", "_baseKey")]
	public class ES3UserType_GamePlayEvent_ShowFullScreenEventInfoOption : ES3ObjectType
	{
		/// <summary>
		/// Set only by the constructor, so it stays null until the first instance exists; the array
		/// type and other types read it from here.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ShowFullScreenEventInfoOption() : base(typeof(global::GamePlayEvent.ShowFullScreenEventInfoOption)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// An explicit cast, so any object of another type throws InvalidCastException here.
			var instance = (global::GamePlayEvent.ShowFullScreenEventInfoOption)obj;
			
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			// List fields get their serializer from ES3TypeMgr by the exact List type, while
			// single-value fields pass a fixed type instance.
			writer.WriteProperty("Texts", instance.Texts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::MOD.SpeakerTextData>)));
			writer.WriteProperty("DesKeyList", instance.DesKeyList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::LocalizationKeyData>)));
			writer.WriteProperty("OverrideRoleSpeaks", instance.OverrideRoleSpeaks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			// The sprite is written by reference rather than as an inline value, unlike every
			// other field here.
			writer.WritePropertyByRef("ShowSprite", instance.ShowSprite);
			writer.WriteProperty("SpritePath", instance.SpritePath, ES3Type_string.Instance);
			writer.WriteProperty("SpriteReference", instance.SpriteReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ShowFullScreenEventInfoOption)obj;
			
			// Keys are applied in the order they appear in the data. An absent key leaves its
			// field as the constructor set it, and a repeated key overwrites the earlier value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Localization_Name":
						instance.Localization_Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Texts":
						// No ES3Type is passed, so the reader resolves the serializer from the
						// List type argument.
						instance.Texts = reader.Read<System.Collections.Generic.List<global::MOD.SpeakerTextData>>();
						break;
					case "DesKeyList":
						instance.DesKeyList = reader.Read<System.Collections.Generic.List<global::LocalizationKeyData>>();
						break;
					case "OverrideRoleSpeaks":
						instance.OverrideRoleSpeaks = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "ShowSprite":
						instance.ShowSprite = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
						break;
					case "SpritePath":
						instance.SpritePath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SpriteReference":
						instance.SpriteReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown keys are skipped, so data carrying extra keys still loads and
						// the loop moves on to the next property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Built with the parameterless constructor, then filled key by key by the overload
			// above.
			var instance = new global::GamePlayEvent.ShowFullScreenEventInfoOption();
			ReadObject<T>(reader, instance);
			return instance;
		}

		
	}

	public class ES3UserType_GamePlayEvent_ShowFullScreenEventInfoOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element type's Instance at this moment; if the element type has not been
		/// constructed yet, null is passed as the element serializer.
		/// </summary>
		public ES3UserType_GamePlayEvent_ShowFullScreenEventInfoOptionArray() : base(typeof(global::GamePlayEvent.ShowFullScreenEventInfoOption[]), ES3UserType_GamePlayEvent_ShowFullScreenEventInfoOption.Instance)
		{
			Instance = this;
		}
	}
}
