/*
 * Converts DialogueData objects to and from save data. WriteObject stores the ConfigChecks list,
 * the Localization_Name key data through its own serializer, and the Options list; ReadObject
 * assigns each recognised saved property back onto the object. List serializers are fetched from
 * the type manager by their closed generic type. A fresh object is made by the one-argument
 * ReadObject, and an array serializer reuses this one for DialogueData arrays.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"ConfigChecks", "Localization_Name", "Options", "Checks"})]
    public class ES3UserType_DialogueData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DialogueData() : base(typeof(global::DialogueData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DialogueData)obj;
            
            writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
            // Relies on ES3UserType_LocalizationHallKeyData having been constructed so that its
            // Instance is set.
            writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationHallKeyData.Instance);
            writer.WriteProperty("Options", instance.Options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DialogueData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "ConfigChecks":
                        instance.ConfigChecks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
                        break;
                    case "Localization_Name":
                        instance.Localization_Name = reader.Read<global::LocalizationHallKeyData>(ES3UserType_LocalizationHallKeyData.Instance);
                        break;
                    case "Options":
                        instance.Options = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    // A Checks property found in the data is read as a list of the IBranchCheck
                    // interface type, with the serializer chosen from that generic type.
                    case "Checks":
                        instance.Checks = reader.Read<System.Collections.Generic.List<global::IBranchCheck>>();
                        break;
                    default:
                        // Unrecognised names are skipped so the remaining properties still load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DialogueData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DialogueDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DialogueDataArray() : base(typeof(global::DialogueData[]), ES3UserType_DialogueData.Instance)
        {
            Instance = this;
        }
    }
}
