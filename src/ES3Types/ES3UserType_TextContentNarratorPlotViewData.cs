/*
 * Persists TextContentNarratorPlotViewData for Easy Save 3 as four named properties: a narrator
 * flag, a content key, an override speaker name and localization key data. WriteObject writes them
 * with fixed serializers. ReadObject matches names from the stream, skipping unknown ones, to fill
 * a new or an existing instance.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsNarrator", "ContentKey", "OverrideSpeaker", "KeyData")]
	public class ES3UserType_TextContentNarratorPlotViewData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_TextContentNarratorPlotViewData() : base(typeof(TextContentNarratorPlotViewData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (TextContentNarratorPlotViewData)obj;
			
			writer.WriteProperty("IsNarrator", instance.IsNarrator, ES3Type_bool.Instance);
			writer.WriteProperty("ContentKey", instance.ContentKey, ES3Type_string.Instance);
			// OverrideSpeaker is a plain string, written with the same serializer as ContentKey.
			writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
			// KeyData depends on ES3UserType_LocalizationKeyData.Instance being set before this
			// object is saved or loaded.
			writer.WriteProperty("KeyData", instance.KeyData, ES3UserType_LocalizationKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (TextContentNarratorPlotViewData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsNarrator":
						instance.IsNarrator = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ContentKey":
						instance.ContentKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OverrideSpeaker":
						instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "KeyData":
						instance.KeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					default:
						// A skipped name leaves its field unchanged, as does any property the
						// stream lacks.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Starts from a new TextContentNarratorPlotViewData, so fields not in the stream keep its
		/// constructor values.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new TextContentNarratorPlotViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextContentNarratorPlotViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_TextContentNarratorPlotViewData.Instance once here, so the element
		/// type must be constructed before this.
		/// </summary>
		public ES3UserType_TextContentNarratorPlotViewDataArray() : base(typeof(TextContentNarratorPlotViewData[]), ES3UserType_TextContentNarratorPlotViewData.Instance)
		{
			Instance = this;
		}
	}
}
