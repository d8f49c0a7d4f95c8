/*
 * Stores GamePlayEvent.Event.ActiveDoorRunOption as two named properties: a TargetData Target and
 * _baseKey. WriteObject emits both. ReadObject puts them back by name, and the parameterless form
 * builds a fresh object first.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Target", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Event_ActiveDoorRunOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Event_ActiveDoorRunOption() : base(typeof(GamePlayEvent.Event.ActiveDoorRunOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Event.ActiveDoorRunOption)obj;
			
				// Target is nested through the TargetData serializer, so its layout depends on
				// that type's property list.
				writer.WriteProperty("Target", instance.Target, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Event.ActiveDoorRunOption)obj;
			// The matching is by name only, so reordering the writes above keeps old data
			// readable.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unexpected names are skipped so the read can continue.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Event.ActiveDoorRunOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Event_ActiveDoorRunOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This reads the element serializer's Instance now, so it is null if that serializer was
		/// not built first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Event_ActiveDoorRunOptionArray() : base(typeof(GamePlayEvent.Event.ActiveDoorRunOption[]), ES3UserType_GamePlayEvent_Event_ActiveDoorRunOption.Instance)
		{
			Instance = this;
		}
	}
}
