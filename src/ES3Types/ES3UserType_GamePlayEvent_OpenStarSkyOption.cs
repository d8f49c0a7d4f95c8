/*
 * Serializes GamePlayEvent.OpenStarSkyOption for Easy Save 3 as an IsShow flag and a _baseKey
 * string, reading them back by key name in any order. A companion type for arrays delegates each
 * element here.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsShow", "_baseKey")]
	public class ES3UserType_GamePlayEvent_OpenStarSkyOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenStarSkyOption() : base(typeof(GamePlayEvent.OpenStarSkyOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OpenStarSkyOption)obj;
			// The bool and string are written under the same names the reader's switch matches, so
			// renaming a key on one side alone would make its value skipped on load.
			writer.WriteProperty("IsShow", instance.IsShow, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OpenStarSkyOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "IsShow":
						instance.IsShow = reader.Read<bool>(ES3Type_bool.Instance);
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
			// Absent keys leave a fresh object's defaults; for example, data with only _baseKey
			// keeps IsShow at its initial value.
			var instance = new GamePlayEvent.OpenStarSkyOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OpenStarSkyOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenStarSkyOptionArray() : base(typeof(GamePlayEvent.OpenStarSkyOption[]), ES3UserType_GamePlayEvent_OpenStarSkyOption.Instance)
		{
			Instance = this;
		}
	}
}
