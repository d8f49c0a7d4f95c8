/*
 * Saves and loads the Audio field of an FXPlaySound component. The value is delegated to
 * ES3UserType_AudioClipData.Instance in both directions. Every other key is skipped on read, and
 * the component is filled in place.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"Audio",
		"serializationData"
	})]
	public class ES3UserType_FXPlaySound : ES3ComponentType
	{
		public ES3UserType_FXPlaySound() : base(typeof(FXPlaySound))
		{
			ES3UserType_FXPlaySound.Instance = this;
			this.priority = 1;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			FXPlaySound fxplaySound = (FXPlaySound)obj;
			// ES3UserType_AudioClipData.Instance must be set before this write runs.
			writer.WriteProperty("Audio", fxplaySound.Audio, ES3UserType_AudioClipData.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			FXPlaySound fxplaySound = (FXPlaySound)obj;
			foreach (object obj2 in reader.Properties)
			{
				string text = (string)obj2;
				if (text == "Audio")
				{
					fxplaySound.Audio = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		public static ES3Type Instance;
	}
}
