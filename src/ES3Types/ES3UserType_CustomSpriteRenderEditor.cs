/*
 * Lets Easy Save 3 persist the CustomSpriteRenderEditor component through its SpriteRenderConfig
 * Config only. Both directions ask ES3TypeMgr for the SpriteRenderConfig converter at call time.
 * Reading assigns Config onto the component it is handed and skips every other name.
 */
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Config","editorRender","nowShowSprite","isLoadSpr","isStartLoad","curSpriteOrder","curOrderName","curFlipX","curFlipY","curPivotMode","curColor","curMaskMode","curPivot","curDrawMode","curSize","startSpriteSize","curTitleMode","serializationData"})]
	public class ES3UserType_CustomSpriteRenderEditor : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CustomSpriteRenderEditor() : base(typeof(global::CustomSpriteRenderEditor)){Instance = this; priority = 1;}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::CustomSpriteRenderEditor)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::SpriteRenderConfig)));
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CustomSpriteRenderEditor)obj;
			// Only Config is acted on; names such as curColor or curSize from the properties
			// attribute are skipped if they appear in the data.
			foreach(var propertiyName in reader.Properties)
			{
				switch(propertiyName)
				{
					
					case "Config":
						instance.Config = reader.Read<global::SpriteRenderConfig>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::SpriteRenderConfig)));
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_CustomSpriteRenderEditorArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_CustomSpriteRenderEditor.Instance at construction, so the element
		/// converter has to exist before this one.
		/// </summary>
		public ES3UserType_CustomSpriteRenderEditorArray() : base(typeof(global::CustomSpriteRenderEditor[]), ES3UserType_CustomSpriteRenderEditor.Instance)
		{
			Instance = this;
		}
	}
}
