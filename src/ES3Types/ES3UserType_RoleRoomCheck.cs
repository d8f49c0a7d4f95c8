/*
 * Lets Easy Save 3 store and restore RoleRoomCheck and arrays of it. The target goes through the
 * TargetData handler and the room keys through a list-of-string handler looked up from the type
 * manager. The flag and key go through built-in handlers. Loading assigns each field by matching
 * names. The array handler captures the static Instance set by the object constructor, so that
 * constructor must run first.
 */
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Target", "RoomKeys", "IsExit", "_key" })]
    public class ES3UserType_RoleRoomCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRoomCheck() : base(typeof(RoleRoomCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleRoomCheck)obj;
            writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("RoomKeys", instance.RoomKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleRoomCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target":
                        instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "RoomKeys":
                        // The list handler comes from the generic argument. A missing property
                        // leaves RoomKeys unchanged, which is null on a freshly built object.
                        instance.RoomKeys = reader.Read<List<string>>();
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "_key":
                        instance._key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Unknown names are skipped so the reader stays aligned with the next
                    // property.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleRoomCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleRoomCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRoomCheckArray() : base(typeof(RoleRoomCheck[]), ES3UserType_RoleRoomCheck.Instance)
        {
            Instance = this;
        }
    }
}
