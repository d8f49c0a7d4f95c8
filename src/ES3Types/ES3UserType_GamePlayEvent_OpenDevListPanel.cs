/*
 * Lets Easy Save 3 store GamePlayEvent.OpenDevListPanel objects: WriteObject emits the single
 * _baseKey string, ReadObject restores it by key name, and the array type wraps this serializer
 * for OpenDevListPanel arrays.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_OpenDevListPanel : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenDevListPanel() : base(typeof(GamePlayEvent.OpenDevListPanel))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OpenDevListPanel)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OpenDevListPanel)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						// Skipping consumes the value of an unrecognised key, so data with extra
						// keys still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.OpenDevListPanel();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OpenDevListPanelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from its static Instance at construction time, so the
		/// element type must be constructed before this one.
		/// </summary>
		public ES3UserType_GamePlayEvent_OpenDevListPanelArray() : base(typeof(GamePlayEvent.OpenDevListPanel[]), ES3UserType_GamePlayEvent_OpenDevListPanel.Instance)
		{
			Instance = this;
		}
	}
}
