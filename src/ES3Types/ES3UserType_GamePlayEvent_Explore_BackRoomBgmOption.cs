/*
 * Persists GamePlayEvent.Explore.BackRoomBgmOption for Easy Save 3, where the only stored field is
 * the string _baseKey. WriteObject writes it under that name, and ReadObject walks the properties
 * found in the data, assigning _baseKey and skipping anything else.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Explore_BackRoomBgmOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Explore_BackRoomBgmOption() : base(typeof(GamePlayEvent.Explore.BackRoomBgmOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Explore.BackRoomBgmOption)obj;
			
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Explore.BackRoomBgmOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_baseKey":
						saveData._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping unknown names keeps the reader in step, so data holding extra
						// properties still loads.
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var saveData = new GamePlayEvent.Explore.BackRoomBgmOption();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Explore_BackRoomBgmOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance at construction, so the element type must be
		/// constructed first or the array receives null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Explore_BackRoomBgmOptionArray() : base(typeof(GamePlayEvent.Explore.BackRoomBgmOption[]), ES3UserType_GamePlayEvent_Explore_BackRoomBgmOption.Instance)
		{
			Instance = this;
		}
	}
}
