/*
 * Lets Easy Save 3 save and load GamePlayEvent.PartnerOption as one _baseKey string matched by key
 * name. The companion array type serializes PartnerOption arrays element by element through this
 * type.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_PartnerOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_PartnerOption() : base(typeof(GamePlayEvent.PartnerOption))
		{
			// The array type below passes this field to its base at construction, so this
			// constructor must run first.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.PartnerOption)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.PartnerOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						// Skip consumes an unknown key's value so the next key is read from the
						// right position.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.PartnerOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_PartnerOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_PartnerOptionArray() : base(typeof(GamePlayEvent.PartnerOption[]), ES3UserType_GamePlayEvent_PartnerOption.Instance)
		{
			Instance = this;
		}
	}
}
