/*
 * Lets Easy Save 3 store and restore RoleMoveStateCheck objects and arrays of them. Saving writes
 * the four fields under fixed names, and loading walks the property names found in the data and
 * assigns each one that matches. The object handler publishes itself through the static Instance
 * when it is constructed. The array handler passes that field to its base, so the element handler
 * must be built first or the array handler gets null.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Target_Node", "MoveType", "IsExit", "_key" })]
    public class ES3UserType_RoleMoveStateCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleMoveStateCheck() : base(typeof(RoleMoveStateCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleMoveStateCheck)obj;
            writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
            // The name strings are the save format. Renaming "_key" here and in the reader sends
            // older data into the default branch, and that value is lost.
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleMoveStateCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target_Node":
                        instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "MoveType":
                        instance.MoveType = reader.Read<ERoleMoveType>(ES3Type_enum.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "_key":
                        instance._key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Unknown names are skipped so that the reader moves past their value and
                    // lands on the next property. Fields missing from the data keep the values the
                    // object already held.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Builds a fresh object and fills it through the overload above, so both load paths
            // share one set of name rules.
            var instance = new RoleMoveStateCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleMoveStateCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleMoveStateCheckArray() : base(typeof(RoleMoveStateCheck[]), ES3UserType_RoleMoveStateCheck.Instance)
        {
            Instance = this;
        }
    }
}
