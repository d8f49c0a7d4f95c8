/*
 * Saves and loads RoleDialogData through Easy Save 3, with each field as a named property. The
 * fields are two flags, several string keys, two LocalizationKeyData values, a direction enum and
 * a head sprite reference. Nested values go to their own ES3UserType instances, so this type
 * relies on those types having been created before it writes or reads. The array type at the end
 * reuses this type for each element.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"IsNpc", "IsPsychology", "RoleNameKey", "RoleNameKeyData", "ContentKey", "KeyData", "OverrideSpeaker", "RoleDir", "HeadSprite"})]
	public class ES3UserType_RoleDialogData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleDialogData() : base(typeof(global::RoleDialogData)){ Instance = this; priority = 1;}
		
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::RoleDialogData)obj;
			
			writer.WriteProperty("IsNpc", instance.IsNpc, ES3Type_bool.Instance);
			writer.WriteProperty("IsPsychology", instance.IsPsychology, ES3Type_bool.Instance);
			// RoleNameKey and ContentKey are plain strings stored next to RoleNameKeyData and
			// KeyData. Each is its own property, so the data carries both the string and the
			// LocalizationKeyData form.
			writer.WriteProperty("RoleNameKey", instance.RoleNameKey, ES3Type_string.Instance);
			writer.WriteProperty("RoleNameKeyData", instance.RoleNameKeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ContentKey", instance.ContentKey, ES3Type_string.Instance);
			writer.WriteProperty("KeyData", instance.KeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
			// All enums share ES3Type_enum. On load, the concrete enum type comes from the generic
			// argument to Read, here NpcEachDialogOption.EachData.EDir.
			writer.WriteProperty("RoleDir", instance.RoleDir, ES3Type_enum.Instance);
			writer.WriteProperty("HeadSprite", instance.HeadSprite, ES3UserType_TextureResourceReference.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleDialogData)obj;
			// Each name is handled as it appears. If a name occurred twice, the field would be
			// assigned twice and the later value would be kept.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsNpc":
						instance.IsNpc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsPsychology":
						instance.IsPsychology = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoleNameKey":
						instance.RoleNameKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleNameKeyData":
						instance.RoleNameKeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ContentKey":
						instance.ContentKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "KeyData":
						instance.KeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "OverrideSpeaker":
						instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleDir":
						instance.RoleDir = reader.Read<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir>(ES3Type_enum.Instance);
						break;
					case "HeadSprite":
						instance.HeadSprite = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object is created with its parameterless constructor before being filled, so a
			// field missing from the data keeps its initial value.
			var instance = new global::RoleDialogData();
			ReadObject<T>(reader, instance);
			return instance;
		}

        

    
	}


	public class ES3UserType_RoleDialogDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type is captured from ES3UserType_RoleDialogData.Instance when this
		/// constructor runs, so that type has to be built first.
		/// </summary>
		public ES3UserType_RoleDialogDataArray() : base(typeof(global::RoleDialogData[]), ES3UserType_RoleDialogData.Instance)
		{
			Instance = this;
		}
	}
}
