/*
 * Lets Easy Save 3 store and restore RoleRelationStateCheck and arrays of it. Unlike the
 * target-based checks beside it, this type saves the role as a plain string key, next to an enum
 * state, an exit flag and the key string. Loading assigns each field by name. The static Instance
 * set on construction is what the array handler passes to its base.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "RoleKey", "State", "IsExit", "_key" })]
    public class ES3UserType_RoleRelationStateCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationStateCheck() : base(typeof(RoleRelationStateCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleRelationStateCheck)obj;
            // RoleKey and _key are both strings, so only the property names tell them apart in the
            // data.
            writer.WriteProperty("RoleKey", instance.RoleKey, ES3Type_string.Instance);
            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleRelationStateCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RoleKey":
                        instance.RoleKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "State":
                        instance.State = reader.Read<ERelationState>(ES3Type_enum.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "_key":
                        instance._key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Skipping unknown names lets data with extra properties load. On a freshly
                    // built object, a missing "IsExit" leaves IsExit false.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleRelationStateCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleRelationStateCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Must run after the object handler's constructor; otherwise the element handler passed to
        /// the base is null.
        /// </summary>
        public ES3UserType_RoleRelationStateCheckArray() : base(typeof(RoleRelationStateCheck[]), ES3UserType_RoleRelationStateCheck.Instance)
        {
            Instance = this;
        }
    }
}
