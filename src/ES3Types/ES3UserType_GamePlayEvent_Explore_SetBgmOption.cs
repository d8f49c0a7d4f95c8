/*
 * Stores GamePlayEvent.Explore.SetBgmOption with Easy Save 3 as two named properties, an
 * AudioClipData and the string _baseKey. WriteObject writes both; ReadObject matches each stored
 * name to a field and skips the rest, and the creating overload builds a new option before filling
 * it.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Data", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Explore_SetBgmOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Explore_SetBgmOption() : base(typeof(GamePlayEvent.Explore.SetBgmOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Explore.SetBgmOption)obj;
			
			writer.WriteProperty("Data", saveData.Data, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Explore.SetBgmOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						// Delegates to the AudioClipData user type, whose static Instance must
						// already be set.
						saveData.Data = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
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
			var saveData = new GamePlayEvent.Explore.SetBgmOption();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Explore_SetBgmOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is captured here, so it must exist before this
		/// constructor runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_Explore_SetBgmOptionArray() : base(typeof(GamePlayEvent.Explore.SetBgmOption[]), ES3UserType_GamePlayEvent_Explore_SetBgmOption.Instance)
		{
			Instance = this;
		}
	}
}
