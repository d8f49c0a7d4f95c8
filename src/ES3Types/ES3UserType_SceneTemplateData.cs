/*
 * An Easy Save 3 type for SceneTemplateData. It stores a template id, a template name, a localized
 * scene-template name, a preview texture reference and an editor sheet key. Plain values use the
 * built-in int and string serializers. SceneTemName and ScenePreviewImg go through the shared
 * Instances of their own user types. ReadObject assigns properties by key in any order, and the
 * parameterless overload creates a new SceneTemplateData before filling it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TemplateId", "TemplateName", "SceneTemName", "ScenePreviewImg", "EditorSheetKey")]
	public class ES3UserType_SceneTemplateData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SceneTemplateData() : base(typeof(global::SceneTemplateData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (global::SceneTemplateData)obj;
            
			writer.WriteProperty("TemplateId", instance.TemplateId, ES3Type_int.Instance);
			writer.WriteProperty("TemplateName", instance.TemplateName, ES3Type_string.Instance);
			// SceneTemName and ScenePreviewImg are serialized by the
			// LocalizationSceneTemplateKeyData and TextureResourceReference user types. The read
			// cases use the same Instances.
			writer.WriteProperty("SceneTemName", instance.SceneTemName, ES3UserType_LocalizationSceneTemplateKeyData.Instance);
			writer.WriteProperty("ScenePreviewImg", instance.ScenePreviewImg, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SceneTemplateData)obj;
            
			// Any key missing from the stored data leaves its field unchanged, and any key with no
			// case is skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TemplateId":
						instance.TemplateId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TemplateName":
						instance.TemplateName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SceneTemName":
						instance.SceneTemName = reader.Read<global::LocalizationSceneTemplateKeyData>(ES3UserType_LocalizationSceneTemplateKeyData.Instance);
						break;
					case "ScenePreviewImg":
						instance.ScenePreviewImg = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// The new SceneTemplateData's constructor defaults remain for every property the stored
		/// data does not include.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::SceneTemplateData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_SceneTemplateDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This captures the element type's Instance at construction, so
		/// ES3UserType_SceneTemplateData must be constructed first.
		/// </summary>
		public ES3UserType_SceneTemplateDataArray() : base(typeof(global::SceneTemplateData[]), ES3UserType_SceneTemplateData.Instance)
		{
			Instance = this;
		}
	}
}
