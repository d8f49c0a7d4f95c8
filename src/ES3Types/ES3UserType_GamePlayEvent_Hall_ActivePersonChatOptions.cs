/*
 * Gives Easy Save 3 a serializer for GamePlayEvent.Hall.ActivePersonChatOptions whose saved state
 * is only the string _baseKey. WriteObject writes it, and ReadObject restores it by name and skips
 * any other stored property.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hall_ActivePersonChatOptions : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hall_ActivePersonChatOptions() : base(typeof(GamePlayEvent.Hall.ActivePersonChatOptions))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Hall.ActivePersonChatOptions)obj;
			
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Hall.ActivePersonChatOptions)obj;
			// Only _baseKey is recognised; every other stored name is passed to Skip so reading
			// continues past it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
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
			// Constructs the options object and lets the filling overload assign _baseKey if it
			// was stored.
			var saveData = new GamePlayEvent.Hall.ActivePersonChatOptions();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_ActivePersonChatOptionsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance must already be set when this array serializer is constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_ActivePersonChatOptionsArray() : base(typeof(GamePlayEvent.Hall.ActivePersonChatOptions[]), ES3UserType_GamePlayEvent_Hall_ActivePersonChatOptions.Instance)
		{
			Instance = this;
		}
	}
}
