/*
 * Saves and loads a SoundPlayData's interval time and audio clip data, and supplies the array
 * type. Only these two values are written, so all other state of an object created on load comes
 * from its constructor.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IntervalTime", "AudioData", "_cacheTime", "_lastHandler")]
	public class ES3UserType_SoundPlayData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SoundPlayData() : base(typeof(global::SoundPlayData))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::SoundPlayData)obj;
			
			writer.WriteProperty("IntervalTime", instance.IntervalTime, ES3Type_float.Instance);
			// AudioData is written with ES3UserType_AudioClipData.Instance, and the read below
			// uses the same type, so the pair stays symmetric.
			writer.WriteProperty("AudioData", instance.AudioData, ES3UserType_AudioClipData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::SoundPlayData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IntervalTime":
						instance.IntervalTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "AudioData":
						instance.AudioData = reader.Read<global::AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					// Keys other than IntervalTime and AudioData, including other names listed in
					// the attribute, are skipped on read.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::SoundPlayData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SoundPlayDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SoundPlayDataArray() : base(typeof(global::SoundPlayData[]), ES3UserType_SoundPlayData.Instance)
		{
			Instance = this;
		}
	}
}
