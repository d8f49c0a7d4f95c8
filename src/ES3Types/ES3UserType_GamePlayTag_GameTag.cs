/*
 * Serialises GamePlayTag.GameTag as three named properties: a title string, an enum tag and a
 * nested config. The Config value is written and read through
 * ES3UserType_GamePlayTag_BaseTagConfig.Instance, so that class must be constructed before a
 * GameTag is saved or loaded.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "TipTitle", "Tag", "Config" })]
    public class ES3UserType_GamePlayTag_GameTag : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayTag_GameTag() : base (typeof(GamePlayTag.GameTag))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject (object obj, ES3Writer writer)
        {
            var instance = (GamePlayTag.GameTag)obj;
                        
            writer.WriteProperty("TipTitle", instance.TipTitle, ES3Type_string.Instance);
            // Tag is stored by the generic ES3Type_enum serialiser and read back as
            // GamePlayTag.EMapTag.
            writer.WriteProperty("Tag", instance.Tag, ES3Type_enum.Instance);
            writer.WriteProperty("Config", instance.Config, ES3UserType_GamePlayTag_BaseTagConfig.Instance);
        
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayTag.GameTag)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "TipTitle":
                        instance.TipTitle = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Tag":
                        instance.Tag = reader.Read<GamePlayTag.EMapTag>(ES3Type_enum.Instance);
                        break;
                    case "Config":
                        instance.Config = reader.Read<GamePlayTag.BaseTagConfig>(ES3UserType_GamePlayTag_BaseTagConfig.Instance);
                        break;
                    // Unknown names are skipped, so stored data with extra properties still loads;
                    // missing names leave the new GameTag's defaults in place.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayTag.GameTag();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayTag_GameTagArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// The element serialiser is taken from the static Instance at construction time, so the
        /// construction order of these two classes matters.
        /// </summary>
        public ES3UserType_GamePlayTag_GameTagArray() : base(typeof(GamePlayTag.GameTag[]), ES3UserType_GamePlayTag_GameTag.Instance)
        {
            Instance = this;
        }
	}
}
