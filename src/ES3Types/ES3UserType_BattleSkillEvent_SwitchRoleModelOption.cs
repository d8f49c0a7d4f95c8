/*
 * Saves and loads BattleSkillEvent.SwitchRoleModelOption through ES3 as four named properties.
 * IsSelf, CharacterId and RoleModelName use the built-in bool, int and string types, while
 * ModelReference goes through ES3UserType_PrefabResoureReference. Reading matches names in any
 * order and skips unknown ones. The parameterless overload builds a new option first.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("IsSelf", "CharacterId", "ModelReference", "RoleModelName")]
    public class ES3UserType_BattleSkillEvent_SwitchRoleModelOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_SwitchRoleModelOption() : base(typeof(BattleSkillEvent.SwitchRoleModelOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.SwitchRoleModelOption)obj;
            writer.WriteProperty("IsSelf", option.IsSelf, ES3Type_bool.Instance);
            writer.WriteProperty("CharacterId", option.CharacterId, ES3Type_int.Instance);
            // The prefab reference is written by its own serializer rather than a built-in one,
            // and that serializer's Instance must exist at this point.
            writer.WriteProperty("ModelReference", option.ModelReference, ES3UserType_PrefabResoureReference.Instance);
            writer.WriteProperty("RoleModelName", option.RoleModelName, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.SwitchRoleModelOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsSelf":
                        option.IsSelf = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CharacterId":
                        option.CharacterId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "ModelReference":
                        // Read back with the same PrefabResoureReference serializer used for
                        // writing.
                        option.ModelReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
                        break;
                    case "RoleModelName":
                        option.RoleModelName = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Missing names leave IsSelf false, CharacterId 0, and both ModelReference and
            // RoleModelName null.
            var option = new BattleSkillEvent.SwitchRoleModelOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_SwitchRoleModelOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance must be set before this constructor runs.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SwitchRoleModelOptionArray() : base(typeof(BattleSkillEvent.SwitchRoleModelOption[]), ES3UserType_BattleSkillEvent_SwitchRoleModelOption.Instance)
        {
            Instance = this;
        }
    }
}
