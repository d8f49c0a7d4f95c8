/*
 * Saves and loads RoomAudioTriggerData with Easy Save 3. WriteObject emits ConfigChecks, a list of
 * BaseBranchCheck, and Audio, which the AudioClipData serializer handles. ReadObject also accepts
 * a Checks list of IBranchCheck when the data carries one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ConfigChecks", "Audio", "Checks"})]
	public class ES3UserType_RoomAudioTriggerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoomAudioTriggerData() : base(typeof(RoomAudioTriggerData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoomAudioTriggerData)obj;
			
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("Audio", instance.Audio, ES3UserType_AudioClipData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoomAudioTriggerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigChecks":
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "Audio":
						instance.Audio = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					// Checks is read into a list of the interface IBranchCheck, but WriteObject
					// here does not write it. Data produced by this serializer alone has no Checks
					// entry, so the field keeps its prior value.
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<IBranchCheck>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates the instance with its parameterless constructor before filling it, so absent
		// properties keep the constructor's values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoomAudioTriggerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoomAudioTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoomAudioTriggerDataArray() : base(typeof(RoomAudioTriggerData[]), ES3UserType_RoomAudioTriggerData.Instance)
		{
			Instance = this;
		}
	}
}
