/*
 * Saves and loads InterludeEvent.PlayAudioOption through Easy Save 3 by writing its Sound and
 * _baseKey members as named properties and reading them back by name. The array class takes the
 * element type's static Instance during its own construction, so the element serializer must be
 * constructed before the array one. Loading a single object builds it with the parameterless
 * constructor, then fills it through the overload that takes an existing object.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("Sound", "_baseKey")]
	public class ES3UserType_InterludeEvent_PlayAudioOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_PlayAudioOption() : base(typeof(InterludeEvent.PlayAudioOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.PlayAudioOption)obj;
			
			// Sound is handed to the AudioClipData serializer, so its nested layout is decided
			// there rather than here.
			writer.WriteProperty("Sound", instance.Sound, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.PlayAudioOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Sound":
						instance.Sound = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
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
			var instance = new InterludeEvent.PlayAudioOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InterludeEvent_PlayAudioOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_PlayAudioOptionArray() : base(typeof(InterludeEvent.PlayAudioOption[]), ES3UserType_InterludeEvent_PlayAudioOption.Instance)
		{
			Instance = this;
		}
	}
}
