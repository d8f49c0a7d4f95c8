/*
 * Saves and loads GamePlayTag.BaseContentData through Easy Save 3. WriteObject emits named
 * properties, and ReadObject rebuilds an instance by matching each stored name to a field. The
 * array class reuses this class's static Instance, so this class must be constructed first.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "Localization_ButtonName", "ConfigOpts", "Opts" })]
    public class ES3UserType_GamePlayTag_BaseContentData : ES3ObjectType
    {
        public static ES3Type Instance;

        // The constructor stores this object as the shared Instance that other ES3 types pass when
        // they write or read a BaseContentData value.
        public ES3UserType_GamePlayTag_BaseContentData() : base (typeof(GamePlayTag.BaseContentData))
        {
            Instance = this;
            priority = 1;
        }

        // The names written here must match the case labels in ReadObject, or the saved values are
        // skipped on load.
        protected override void WriteObject (object obj, ES3Writer writer)
        {
            var instance = (GamePlayTag.BaseContentData)obj;
                        
            writer.WriteProperty("Localization_ButtonName", instance.Localization_ButtonName, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3UserType_GamePlayEvent_BaseOption.Instance);
        
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayTag.BaseContentData)obj;
            // Stored property order does not matter, because each name is matched by the switch. A
            // name absent from the data leaves that field with whatever value obj already holds.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Localization_ButtonName":
                        instance.Localization_ButtonName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "ConfigOpts":
                        instance.ConfigOpts = reader.Read<GamePlayEvent.BaseOption>(ES3UserType_GamePlayEvent_BaseOption.Instance);
                        break;
                    case "Opts":
                        instance.Opts = reader.Read<GamePlayEvent.IOptionFunction>();
                        break;
                    // Skip moves the reader past the value of an unrecognised name, so the next
                    // iteration starts at the following property name.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayTag.BaseContentData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayTag_BaseContentDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Passes ES3UserType_GamePlayTag_BaseContentData.Instance as the element type; if that
        /// class has not been constructed yet, the value passed is null.
        /// </summary>
        public ES3UserType_GamePlayTag_BaseContentDataArray() : base(typeof(GamePlayTag.BaseContentData[]), ES3UserType_GamePlayTag_BaseContentData.Instance)
        {
            Instance = this;
        }
	}
}
