/*
 * Serializes InterludeEvent.SwitchBgmOption for Easy Save 3 with the same two properties as the
 * audio-playing option: Sound through the AudioClipData serializer and _baseKey as a string. The
 * write order is fixed, while the read order follows the saved data. Any property name the switch
 * does not handle is skipped, so the reader moves on to the next one. Construction sets the static
 * Instance that the array class consumes.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("Sound", "_baseKey")]
	public class ES3UserType_InterludeEvent_SwitchBgmOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_SwitchBgmOption() : base(typeof(InterludeEvent.SwitchBgmOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.SwitchBgmOption)obj;
			
			writer.WriteProperty("Sound", instance.Sound, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.SwitchBgmOption)obj;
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
			var instance = new InterludeEvent.SwitchBgmOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	/// <summary>
	/// The array serializer passes the element serializer's current Instance to its base, so it
	/// depends on ES3UserType_InterludeEvent_SwitchBgmOption having been constructed first.
	/// </summary>
	public class ES3UserType_InterludeEvent_SwitchBgmOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_SwitchBgmOptionArray() : base(typeof(InterludeEvent.SwitchBgmOption[]), ES3UserType_InterludeEvent_SwitchBgmOption.Instance)
		{
			Instance = this;
		}
	}
}
