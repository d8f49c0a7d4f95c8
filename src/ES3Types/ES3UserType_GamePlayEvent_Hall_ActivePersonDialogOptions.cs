/*
 * Handles Easy Save 3 persistence for GamePlayEvent.Hall.ActivePersonDialogOptions, storing and
 * restoring just the string _baseKey by name while skipping any other stored property.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hall_ActivePersonDialogOptions : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hall_ActivePersonDialogOptions() : base(typeof(GamePlayEvent.Hall.ActivePersonDialogOptions))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Hall.ActivePersonDialogOptions)obj;
			
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Hall.ActivePersonDialogOptions)obj;
			// Looping over stored names means data with no _baseKey loads without error and leaves
			// the field unchanged.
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
			// The creating overload shares the loop above, so a new object and an existing one are
			// filled identically.
			var saveData = new GamePlayEvent.Hall.ActivePersonDialogOptions();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_ActivePersonDialogOptionsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance, so construction order matters: element
		/// first, array second.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_ActivePersonDialogOptionsArray() : base(typeof(GamePlayEvent.Hall.ActivePersonDialogOptions[]), ES3UserType_GamePlayEvent_Hall_ActivePersonDialogOptions.Instance)
		{
			Instance = this;
		}
	}
}
