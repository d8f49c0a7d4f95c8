/*
 * Lets Easy Save 3 persist GamePlayEvent.Explore.StopSoundOption as two string properties,
 * RecordKey and _baseKey. WriteObject writes them in that order, but reading goes by name, so the
 * stored order does not matter and unknown names are skipped.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "RecordKey", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Explore_StopSoundOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Explore_StopSoundOption() : base(typeof(GamePlayEvent.Explore.StopSoundOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Explore.StopSoundOption)obj;
			
			writer.WriteProperty("RecordKey", saveData.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Explore.StopSoundOption)obj;
			// Each pass of the loop consumes one stored property: a matched name reads its value,
			// any other name is skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						saveData.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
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
			// The new option is filled by the overload above, so a stored RecordKey replaces
			// whatever the constructor set.
			var saveData = new GamePlayEvent.Explore.StopSoundOption();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Explore_StopSoundOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element serializer's Instance, which is null if that serializer has not
		/// been constructed yet.
		/// </summary>
		public ES3UserType_GamePlayEvent_Explore_StopSoundOptionArray() : base(typeof(GamePlayEvent.Explore.StopSoundOption[]), ES3UserType_GamePlayEvent_Explore_StopSoundOption.Instance)
		{
			Instance = this;
		}
	}
}
