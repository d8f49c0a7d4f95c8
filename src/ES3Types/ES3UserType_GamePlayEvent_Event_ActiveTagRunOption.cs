/*
 * Serializes GamePlayEvent.Event.ActiveTagRunOption: a target role, a string Key, an
 * IsUnblockThread flag and _baseKey. Each field is written under its own name with a serializer
 * chosen for its type. Reading loops over the stored names and assigns the matching field. The
 * parameterless ReadObject supplies a newly constructed object for that loop.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Target_Role", 
		"Key", 
		"IsUnblockThread", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Event_ActiveTagRunOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Event_ActiveTagRunOption() : base(typeof(GamePlayEvent.Event.ActiveTagRunOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Event.ActiveTagRunOption)obj;
			
				writer.WriteProperty("Target_Role", instance.Target_Role, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				// Key and _baseKey are separate string properties; renaming either one here means
				// data saved under the old name is skipped on load.
				writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
				// A bool saved here is restored through the same bool serializer below.
				writer.WriteProperty("IsUnblockThread", instance.IsUnblockThread, ES3Type_bool.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Event.ActiveTagRunOption)obj;
			// A field absent from the data keeps its current value, so a missing IsUnblockThread
			// stays at the constructor's default.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsUnblockThread":
						instance.IsUnblockThread = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object is built with its parameterless constructor before any property is
			// applied.
			var instance = new GamePlayEvent.Event.ActiveTagRunOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Event_ActiveTagRunOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This relies on ActiveTagRunOption's serializer having set Instance before this
		/// constructor runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_Event_ActiveTagRunOptionArray() : base(typeof(GamePlayEvent.Event.ActiveTagRunOption[]), ES3UserType_GamePlayEvent_Event_ActiveTagRunOption.Instance)
		{
			Instance = this;
		}
	}
}
