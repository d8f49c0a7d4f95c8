/*
 * Saves and loads StoryTimeInfoData objects for the Easy Save 3 serializer by writing five named
 * properties and reading them back by name. WriteObject writes each field with a fixed ES3Type.
 * The fill overload of ReadObject matches names from the stream and assigns the fields, and the
 * creating overload builds a fresh object before handing it to the fill overload. The array type
 * at the end takes the element serializer from the static Instance field, so the element type must
 * be constructed first.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsCloseSpeak", "OverrideSpeaker", "Localization_Desc", "CG", "Duartion")]
	public class ES3UserType_StoryTimeInfoData : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor so other serializers, such as the array type below, can reach
		/// this one without a lookup.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_StoryTimeInfoData() : base(typeof(StoryTimeInfoData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (StoryTimeInfoData)obj;
			
			writer.WriteProperty("IsCloseSpeak", instance.IsCloseSpeak, ES3Type_bool.Instance);
			writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
			writer.WriteProperty("Localization_Desc", instance.Localization_Desc, ES3UserType_LocalizationKeyData.Instance);
			// The StoryCGShowData serializer is looked up by type through the type manager on
			// every write, not taken from a static field.
			writer.WriteProperty("CG", instance.CG, ES3Internal.ES3TypeMgr.GetES3Type(typeof(StoryCGShowData)));
			writer.WriteProperty("Duartion", instance.Duartion, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (StoryTimeInfoData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsCloseSpeak":
						instance.IsCloseSpeak = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "OverrideSpeaker":
						instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_Desc":
						instance.Localization_Desc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "CG":
						instance.CG = reader.Read<StoryCGShowData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(StoryCGShowData)));
						break;
					// The key must stay spelled "Duartion" to match WriteObject; a stream spelled
					// any other way falls to the default branch and the field keeps its prior
					// value.
					case "Duartion":
						instance.Duartion = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					// Unknown names are skipped so streams with extra properties still load;
					// properties absent from the stream leave their fields untouched.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new StoryTimeInfoData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_StoryTimeInfoDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_StoryTimeInfoData.Instance at this moment, so the element type must
		/// already be constructed or the value handed over is null.
		/// </summary>
		public ES3UserType_StoryTimeInfoDataArray() : base(typeof(StoryTimeInfoData[]), ES3UserType_StoryTimeInfoData.Instance)
		{
			Instance = this;
		}
	}
}
