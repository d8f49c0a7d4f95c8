/*
 * Serializes GamePlayEvent.OpenInterludePanelOption for Easy Save 3 as one _baseKey string and
 * restores it by key name. An array type reuses this serializer for each element.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_OpenInterludePanelOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenInterludePanelOption() : base(typeof(GamePlayEvent.OpenInterludePanelOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OpenInterludePanelOption)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OpenInterludePanelOption)obj;
			// Walks the stored keys in whatever order the data holds them and assigns only
			// _baseKey. A missing _baseKey leaves the field as it was on the passed object.
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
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
			// Builds a new object and fills it through the in-place overload, so both read paths
			// share one key switch.
			var instance = new GamePlayEvent.OpenInterludePanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OpenInterludePanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenInterludePanelOptionArray() : base(typeof(GamePlayEvent.OpenInterludePanelOption[]), ES3UserType_GamePlayEvent_OpenInterludePanelOption.Instance)
		{
			Instance = this;
		}
	}
}
