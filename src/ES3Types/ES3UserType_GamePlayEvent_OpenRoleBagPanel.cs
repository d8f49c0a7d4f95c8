/*
 * Saves and loads GamePlayEvent.OpenRoleBagPanel through Easy Save 3. The Target field is handed
 * to the TargetData serializer as a nested object and _baseKey is stored as a string; both are
 * read back by key name. An array type covers OpenRoleBagPanel arrays.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target", "_baseKey")]
	public class ES3UserType_GamePlayEvent_OpenRoleBagPanel : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenRoleBagPanel() : base(typeof(GamePlayEvent.OpenRoleBagPanel))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OpenRoleBagPanel)obj;
			// Uses the TargetData serializer's static Instance at call time, so that serializer
			// must already be constructed before any write or read here.
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OpenRoleBagPanel)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Target":
						// The assignment replaces whatever Target the object held before.
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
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
			var instance = new GamePlayEvent.OpenRoleBagPanel();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OpenRoleBagPanelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenRoleBagPanelArray() : base(typeof(GamePlayEvent.OpenRoleBagPanel[]), ES3UserType_GamePlayEvent_OpenRoleBagPanel.Instance)
		{
			Instance = this;
		}
	}
}
