/*
 * Saves and loads GamePlayEvent.NumLoopOption objects with Easy Save 3 by writing and reading a
 * single string key, _baseKey. The companion array type reuses this element serializer for
 * NumLoopOption arrays.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_NumLoopOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NumLoopOption() : base(typeof(GamePlayEvent.NumLoopOption))
		{
			// Publishes the most recently built serializer. The array type's constructor reads
			// this field, so this constructor must run first.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NumLoopOption)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NumLoopOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						// Unknown keys are skipped so the reader stays aligned on the next key.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NumLoopOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NumLoopOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NumLoopOptionArray() : base(typeof(GamePlayEvent.NumLoopOption[]), ES3UserType_GamePlayEvent_NumLoopOption.Instance)
		{
			Instance = this;
		}
	}
}
