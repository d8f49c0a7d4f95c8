/*
 * Lets Easy Save 3 store and restore RoleProfessionCheck and arrays of it. The writer hands the
 * target and the occupation list to their own user-type handlers and writes the flag and key
 * directly. The reader assigns fields by matching each name in the data. The static Instance set
 * in the constructor is what the array handler captures, so the object handler must be constructed
 * first.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Target", "Occupations", "IsExit", "_key" })]
    public class ES3UserType_RoleProfessionCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleProfessionCheck() : base(typeof(RoleProfessionCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleProfessionCheck)obj;
            writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
            // Occupations is serialized as one nested value by the NameToIdList handler, not as a
            // plain list.
            writer.WriteProperty("Occupations", instance.Occupations, ES3UserType_MOD_NameToIdList.Instance);
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleProfessionCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target":
                        instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "Occupations":
                        // The assignment replaces the whole Occupations object; nothing is merged
                        // into an existing one.
                        instance.Occupations = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "_key":
                        instance._key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Unknown names are skipped, so a save with extra properties still loads.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Creates a new object and fills it through the overload above; properties the data
            // lacks stay at their defaults.
            var instance = new RoleProfessionCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleProfessionCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleProfessionCheckArray() : base(typeof(RoleProfessionCheck[]), ES3UserType_RoleProfessionCheck.Instance)
        {
            Instance = this;
        }
    }
}
