/*
 * Serializes GamePlayEvent.OldLibraryOption for Easy Save 3 as three keys, IsActive, State and
 * _baseKey, and reads them back by name in any order. A companion type handles arrays by handing
 * each element to this serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsActive", "State", "_baseKey")]
	public class ES3UserType_GamePlayEvent_OldLibraryOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OldLibraryOption() : base(typeof(GamePlayEvent.OldLibraryOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OldLibraryOption)obj;
			writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
			// State goes through the generic enum serializer, while the read side names
			// EEnterLibraryState, so both sides must change together if that enum changes.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OldLibraryOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "IsActive":
						instance.IsActive = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "State":
						instance.State = reader.Read<EEnterLibraryState>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh object keeps its own defaults for any key absent from the data; for example,
			// data holding only IsActive leaves State and _baseKey at their initial values.
			var instance = new GamePlayEvent.OldLibraryOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OldLibraryOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OldLibraryOptionArray() : base(typeof(GamePlayEvent.OldLibraryOption[]), ES3UserType_GamePlayEvent_OldLibraryOption.Instance)
		{
			Instance = this;
		}
	}
}
