/*
 * Serializes GamePlayEvent.QuitTutorialModule for Easy Save 3 as a single _baseKey string and
 * restores it by key name. An array type reuses this serializer for QuitTutorialModule arrays.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_GamePlayEvent_QuitTutorialModule : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_QuitTutorialModule() : base(typeof(GamePlayEvent.QuitTutorialModule))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.QuitTutorialModule)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.QuitTutorialModule)obj;
			// Loops over every stored key and assigns only _baseKey, skipping the others. A
			// missing _baseKey leaves the field unchanged.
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
			// The no-object overload makes a new instance and delegates, so the key switch exists
			// once.
			var instance = new GamePlayEvent.QuitTutorialModule();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_QuitTutorialModuleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_QuitTutorialModuleArray() : base(typeof(GamePlayEvent.QuitTutorialModule[]), ES3UserType_GamePlayEvent_QuitTutorialModule.Instance)
		{
			Instance = this;
		}
	}
}
