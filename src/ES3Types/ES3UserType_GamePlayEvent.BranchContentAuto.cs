/*
 * Saves and restores GamePlayEvent.BranchContent objects through ES3. It writes the flags, a
 * ConfigChecks list, a localized name, a Contents list of ShowContent, and the speaker and scene
 * strings. It also writes a character sprite, plus resource-reference objects for the sprite and
 * the character prefab. Most values go through built-in ES3 serializers. The localized name and
 * the two resource references use the document's user types LocalizationKeyData,
 * TextureResourceReference and PrefabResoureReference, through their static Instance fields.
 * ReadObject assigns each recognised name and skips the rest. The one-argument overload builds a
 * default object first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("IsNoMoveCamera","ConfigChecks","Localization_Name","Contents","IsUseRealScene","Speaker","CharaSprite","CharaSpriteReference","CharaObj","CharaObjReference","SceneSprite","SceneBgObj","Checks")]
	public class ES3UserType_GamePlayEvent_BranchContent : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_BranchContent() : base(typeof(GamePlayEvent.BranchContent))
		{ 
			Instance = this;
			priority = 1;
		}

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.BranchContent)obj;
			
			writer.WriteProperty("IsNoMoveCamera", instance.IsNoMoveCamera, ES3Type_bool.Instance);
			// ConfigChecks is a list whose declared element type is BaseBranchCheck. Its
			// serializer is fetched from ES3TypeMgr by type on each write.
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			// Uses the static Instance of ES3UserType_LocalizationKeyData, so that type must be
			// constructed before this write runs.
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			// Contents holds GamePlayEvent.ShowContent values. The list serializer is resolved by
			// type, the same way as ConfigChecks.
			writer.WriteProperty("Contents", instance.Contents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.ShowContent>)));
			writer.WriteProperty("IsUseRealScene", instance.IsUseRealScene, ES3Type_bool.Instance);
			writer.WriteProperty("Speaker", instance.Speaker, ES3Type_string.Instance);
			// The Sprite goes through WritePropertyByRef, so it is written as a reference to a
			// Unity object rather than through a serializer passed in, as the other properties
			// are.
			writer.WritePropertyByRef("CharaSprite", instance.CharaSprite);
			// CharaSpriteReference and CharaObjReference are separate properties from CharaSprite
			// and CharaObj, and are written by the user-type serializers for their reference
			// types.
			writer.WriteProperty("CharaSpriteReference", instance.CharaSpriteReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("CharaObj", instance.CharaObj, ES3Type_string.Instance);
			writer.WriteProperty("CharaObjReference", instance.CharaObjReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("SceneSprite", instance.SceneSprite, ES3Type_string.Instance);
			writer.WriteProperty("SceneBgObj", instance.SceneBgObj, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.BranchContent)obj;
            // Fields are assigned only for names present in the data. Any field not mentioned
            // keeps the value it had on the object passed in.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "IsNoMoveCamera":
						instance.IsNoMoveCamera = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfigChecks":
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "Localization_Name":
						instance.Localization_Name = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Contents":
						instance.Contents = reader.Read<System.Collections.Generic.List<GamePlayEvent.ShowContent>>();
						break;
					case "IsUseRealScene":
						instance.IsUseRealScene = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Speaker":
						instance.Speaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CharaSprite":
						// Read back with ES3Type_Sprite, the serializer ES3 provides for
						// UnityEngine.Sprite.
						instance.CharaSprite = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
						break;
					case "CharaSpriteReference":
						instance.CharaSpriteReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "CharaObj":
						instance.CharaObj = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CharaObjReference":
						// The type name PrefabResoureReference is spelled as declared, so the
						// spelling must stay in step with that type.
						instance.CharaObjReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "SceneSprite":
						instance.SceneSprite = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SceneBgObj":
						instance.SceneBgObj = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<IBranchCheck>>();
						break;
					default:
						// Skipping the unrecognised property's value keeps the reader aligned with
						// the next property name.
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.BranchContent();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	public class ES3UserType_GamePlayEvent_BranchContentArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The BranchContent element serializer's Instance must be set before this runs, or null is
		/// passed as the element type.
		/// </summary>
		public ES3UserType_GamePlayEvent_BranchContentArray() : base(typeof(GamePlayEvent.BranchContent[]), ES3UserType_GamePlayEvent_BranchContent.Instance)
		{
			Instance = this;
		}
	}
}
