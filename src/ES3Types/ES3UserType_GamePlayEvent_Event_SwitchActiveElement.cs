/*
 * Serializes GamePlayEvent.Event.SwitchActiveElement as two named properties: a TargetData
 * Target_Node and _baseKey. WriteObject writes both. ReadObject restores them by name and skips
 * any other name. The parameterless overload constructs the object that gets filled.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Target_Node", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Event_SwitchActiveElement : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Event_SwitchActiveElement() : base(typeof(GamePlayEvent.Event.SwitchActiveElement))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Event.SwitchActiveElement)obj;
			
				// Target_Node is stored through the TargetData serializer, the same one the role
				// targets in the other option types use.
				writer.WriteProperty("Target_Node", instance.Target_Node, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Event.SwitchActiveElement)obj;
			// Names are matched as they come from the stream, so a missing Target_Node leaves the
			// field as it was constructed.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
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
			// A fresh instance is created before any property is read into it.
			var instance = new GamePlayEvent.Event.SwitchActiveElement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Event_SwitchActiveElementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This uses SwitchActiveElement's serializer Instance as the element type, so that
		/// serializer must be constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Event_SwitchActiveElementArray() : base(typeof(GamePlayEvent.Event.SwitchActiveElement[]), ES3UserType_GamePlayEvent_Event_SwitchActiveElement.Instance)
		{
			Instance = this;
		}
	}
}
