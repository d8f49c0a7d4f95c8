/*
 * Serializes SwitchRoleModelOption with Easy Save 3 as seven named properties: a TargetData
 * target, two strings for the model path and role model name, a prefab reference, an int role id,
 * a RemoveEquip bool, and _baseKey. Nested values go through the TargetData and
 * PrefabResoureReference serializers' static Instance fields, and the rest use the built-in
 * string, int and bool types. Loading builds a new object and fills only the fields whose names
 * appear in the data.
 */
using GamePlayEvent;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "Target_Role", "ModelPath", "ModelReference", "RoleModelName", "RoleId", "RemoveEquip", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_SwitchRoleModelOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_SwitchRoleModelOption() : base(typeof(SwitchRoleModelOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (SwitchRoleModelOption)obj;
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("ModelPath", instance.ModelPath, ES3Type_string.Instance);
            // ModelReference is stored through the PrefabResoureReference serializer, separately
            // from the ModelPath string. The two are saved side by side, and neither is derived
            // from the other here.
            writer.WriteProperty("ModelReference", instance.ModelReference, ES3UserType_PrefabResoureReference.Instance);
            writer.WriteProperty("RoleModelName", instance.RoleModelName, ES3Type_string.Instance);
            // RoleId is written through ES3Type_int.Instance and read back with the same type.
            writer.WriteProperty("RoleId", instance.RoleId, ES3Type_int.Instance);
            writer.WriteProperty("RemoveEquip", instance.RemoveEquip, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SwitchRoleModelOption)obj;
            // For example, data with RoleId = 7 and RemoveEquip = true sets only those two fields.
            // Target_Role, both strings, ModelReference and _baseKey keep the constructor's
            // values.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target_Role":
                        instance.Target_Role = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "ModelPath":
                        instance.ModelPath = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "ModelReference":
                        instance.ModelReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
                        break;
                    case "RoleModelName":
                        instance.RoleModelName = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "RoleId":
                        instance.RoleId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RemoveEquip":
                        instance.RemoveEquip = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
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
            var instance = new SwitchRoleModelOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SwitchRoleModelOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_GamePlayEvent_SwitchRoleModelOption.Instance at construction, so
        /// that serializer must be built before this array type.
        /// </summary>
        public ES3UserType_GamePlayEvent_SwitchRoleModelOptionArray() : base(typeof(SwitchRoleModelOption[]), ES3UserType_GamePlayEvent_SwitchRoleModelOption.Instance)
        {
            Instance = this;
        }
    }
}
