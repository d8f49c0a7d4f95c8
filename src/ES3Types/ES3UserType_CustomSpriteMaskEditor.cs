/*
 * Lets Easy Save 3 persist the CustomSpriteMaskEditor component through its SpriteMaskConfig
 * Config only. WriteComponent writes Config with the converter that ES3TypeMgr returns for
 * SpriteMaskConfig. ReadComponent looks up the same converter to assign Config back onto an
 * existing component, and any other stored name is skipped.
 */
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Config","editorMask","nowShowSprite","isLoadSpr","curAlphaOff","curSortType","serializationData"})]
	public class ES3UserType_CustomSpriteMaskEditor : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CustomSpriteMaskEditor() : base(typeof(global::CustomSpriteMaskEditor)){Instance = this; priority = 1;}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::CustomSpriteMaskEditor)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::SpriteMaskConfig)));
		}

		// Works on the component it is given; if the data has no Config entry, the current Config
		// stays as it is.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CustomSpriteMaskEditor)obj;
			foreach(var propertiyName in reader.Properties)
			{
				switch(propertiyName)
				{
					
					case "Config":
						instance.Config = reader.Read<global::SpriteMaskConfig>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::SpriteMaskConfig)));
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_CustomSpriteMaskEditorArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element converter is taken from ES3UserType_CustomSpriteMaskEditor.Instance, so that
		/// type must be constructed first.
		/// </summary>
		public ES3UserType_CustomSpriteMaskEditorArray() : base(typeof(global::CustomSpriteMaskEditor[]), ES3UserType_CustomSpriteMaskEditor.Instance)
		{
			Instance = this;
		}
	}
}
