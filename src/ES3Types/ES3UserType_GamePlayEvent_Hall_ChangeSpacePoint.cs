/*
 * Reads and writes GamePlayEvent.Hall.ChangeSpacePoint for Easy Save 3 as one string property,
 * _baseKey, matched by name on load with other names skipped.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hall_ChangeSpacePoint : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hall_ChangeSpacePoint() : base(typeof(GamePlayEvent.Hall.ChangeSpacePoint))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Hall.ChangeSpacePoint)obj;
			
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Hall.ChangeSpacePoint)obj;
			// Each stored property is either assigned to _baseKey or skipped, keeping the reader
			// aligned with the data.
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
			// Creates the object, then fills it through the overload above.
			var saveData = new GamePlayEvent.Hall.ChangeSpacePoint();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_ChangeSpacePointArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires the element serializer's Instance to be set before this constructor runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_ChangeSpacePointArray() : base(typeof(GamePlayEvent.Hall.ChangeSpacePoint[]), ES3UserType_GamePlayEvent_Hall_ChangeSpacePoint.Instance)
		{
			Instance = this;
		}
	}
}
