/*
 * Serializes GamePlayEvent.Explore.PlaySoundOption through Easy Save 3 as six named properties: an
 * AudioClipData through its own user type, two booleans, a float and two strings. WriteObject
 * writes them in a fixed order, while ReadObject assigns them in whatever order the stored names
 * arrive. Object creation goes through the one-argument ReadObject, which constructs the option
 * and then fills it.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Data", "IsLoop", "BreakTime", "RecordKey", "IsNoBlock", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Explore_PlaySoundOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Explore_PlaySoundOption() : base(typeof(GamePlayEvent.Explore.PlaySoundOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Explore.PlaySoundOption)obj;
			
			writer.WriteProperty("Data", saveData.Data, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("IsLoop", saveData.IsLoop, ES3Type_bool.Instance);
			writer.WriteProperty("BreakTime", saveData.BreakTime, ES3Type_float.Instance);
			writer.WriteProperty("RecordKey", saveData.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("IsNoBlock", saveData.IsNoBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Explore.PlaySoundOption)obj;
			// Fields whose names are absent from the data are left untouched, so they keep the
			// values they had before the read.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						// The nested AudioClipData is read with its own user type, so its layout
						// is decided by that serializer.
						saveData.Data = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "IsLoop":
						saveData.IsLoop = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BreakTime":
						saveData.BreakTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "RecordKey":
						saveData.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsNoBlock":
						saveData.IsNoBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						saveData._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object is needed because this overload has no instance to fill; for example,
			// data holding only IsLoop yields a freshly constructed option with just IsLoop
			// assigned.
			var saveData = new GamePlayEvent.Explore.PlaySoundOption();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Explore_PlaySoundOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Explore_PlaySoundOptionArray() : base(typeof(GamePlayEvent.Explore.PlaySoundOption[]), ES3UserType_GamePlayEvent_Explore_PlaySoundOption.Instance)
		{
			Instance = this;
		}
	}
}
