
/*
 * Saves and loads RemoveBattleRoleOption through Easy Save as four named properties: the character
 * id, the effect prefab reference, the duration and the point type enum. Reading assigns each
 * field whose name appears and skips unknown names. The array type uses this type's Instance for
 * elements.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type through Unity's code stripping; the properties attribute lists the
    /// four members in write order.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("CharacterId", "FxReference", "Duration", "PointType")]
    public class ES3UserType_BattleSkillEvent_RemoveBattleRoleOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_RemoveBattleRoleOption() : base(typeof(BattleSkillEvent.RemoveBattleRoleOption))
        {
            // Instance is overwritten on each construction and read by the array type.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.RemoveBattleRoleOption)obj;

            writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
            // FxReference depends on ES3UserType_PrefabResoureReference.Instance, which is also
            // used when reading.
            writer.WriteProperty("FxReference", instance.FxReference, ES3UserType_PrefabResoureReference.Instance);
            writer.WriteProperty("Duration", instance.Duration, ES3Type_float.Instance);
            // Duration uses the float type, and PointType uses the generic enum type.
            writer.WriteProperty("PointType", instance.PointType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.RemoveBattleRoleOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "CharacterId":
                        instance.CharacterId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "FxReference":
                        instance.FxReference = reader.Read<global::PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
                        break;
                    case "Duration":
                        instance.Duration = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "PointType":
                        // Read as ERolePointType through the same enum type it was written with.
                        instance.PointType = reader.Read<global::ERolePointType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        // Unknown names are skipped without touching any field.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The new option starts with PointType Body, so data without a PointType entry keeps
            // Body; other absent fields keep their defaults.
            var instance = new BattleSkillEvent.RemoveBattleRoleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_RemoveBattleRoleOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element type's Instance now, so that type must be built before this one.
        /// </summary>
        public ES3UserType_BattleSkillEvent_RemoveBattleRoleOptionArray() : base(typeof(BattleSkillEvent.RemoveBattleRoleOption[]),
            ES3UserType_BattleSkillEvent_RemoveBattleRoleOption.Instance)
        {
            Instance = this;
        }
    }
}
