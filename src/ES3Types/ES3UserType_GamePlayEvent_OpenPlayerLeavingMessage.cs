/*
 * Serializes GamePlayEvent.OpenPlayerLeavingMessage for Easy Save 3 as two ints, Index and Count,
 * plus the _baseKey string, and restores them by key name. An array type reuses this element
 * serializer.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Index", "Count", "_baseKey")]
	public class ES3UserType_GamePlayEvent_OpenPlayerLeavingMessage : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenPlayerLeavingMessage() : base(typeof(GamePlayEvent.OpenPlayerLeavingMessage))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OpenPlayerLeavingMessage)obj;
			// The keys are written in this order, but the reader does not depend on it.
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OpenPlayerLeavingMessage)obj;
			// Keys may arrive in any order. For example, data {Count: 5, Index: 2, Extra: 7} sets
			// Count to 5 and Index to 2, skips Extra, and leaves _baseKey untouched.
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Index":
						instance.Index = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<int>(ES3Type_int.Instance);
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
			// Fields missing from the data keep the values a new OpenPlayerLeavingMessage starts
			// with.
			var instance = new GamePlayEvent.OpenPlayerLeavingMessage();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OpenPlayerLeavingMessageArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OpenPlayerLeavingMessageArray() : base(typeof(GamePlayEvent.OpenPlayerLeavingMessage[]), ES3UserType_GamePlayEvent_OpenPlayerLeavingMessage.Instance)
		{
			Instance = this;
		}
	}
}
