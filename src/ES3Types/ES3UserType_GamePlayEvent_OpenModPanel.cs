/*
 * Lets Easy Save 3 save and load GamePlayEvent.OpenModPanel as a single _baseKey string matched by
 * key name. The companion type handles OpenModPanel arrays through this serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_OpenModPanel : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenModPanel() : base(typeof(GamePlayEvent.OpenModPanel))
		{
			// Each construction overwrites this static, so the last serializer built is the one
			// other types reach through it.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OpenModPanel)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OpenModPanel)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "_baseKey":
						// Read with the same string serializer WriteObject uses, which keeps the
						// stored form symmetric.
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
			var instance = new GamePlayEvent.OpenModPanel();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OpenModPanelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenModPanelArray() : base(typeof(GamePlayEvent.OpenModPanel[]), ES3UserType_GamePlayEvent_OpenModPanel.Instance)
		{
			Instance = this;
		}
	}
}
