/*
 * Saves GamePlayEvent.GameHelpSystemOption through Easy Save 3 as an int Index and a string
 * _baseKey, writing both and restoring them by name on load, with unknown names skipped.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Index", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_GameHelpSystemOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_GameHelpSystemOption() : base(typeof(GamePlayEvent.GameHelpSystemOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.GameHelpSystemOption)obj;
			
			// Index is written with the built-in int serializer, so it is stored as a plain 32-bit
			// integer.
			writer.WriteProperty("Index", saveData.Index, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.GameHelpSystemOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						// If the data has no Index entry, Index keeps the value the object already
						// held; on the create path that is whatever the constructor leaves.
						saveData.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			// Builds a new option for callers that have no instance to load into, then fills it by
			// name.
			var saveData = new GamePlayEvent.GameHelpSystemOption();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_GameHelpSystemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance is read once here; if it is still null, the array type is built
		/// without an element serializer.
		/// </summary>
		public ES3UserType_GamePlayEvent_GameHelpSystemOptionArray() : base(typeof(GamePlayEvent.GameHelpSystemOption[]), ES3UserType_GamePlayEvent_GameHelpSystemOption.Instance)
		{
			Instance = this;
		}
	}
}
