
/*
 * Saves and loads PlayRoleAnimationOption through Easy Save as four named properties: the target
 * type enum, the two animation names and the wait flag. Reading matches each stored name to its
 * field and skips unknown names. The array type uses this type's Instance for elements.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type through Unity's code stripping; the properties attribute lists the
    /// four members.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("TargetType", "SpriteAnim", "ModelAnim", "IsWait")]
    public class ES3UserType_BattleSkillEvent_PlayRoleAnimationOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_PlayRoleAnimationOption() : base(typeof(BattleSkillEvent.PlayRoleAnimationOption))
        {
            // The static Instance is overwritten on each construction and read by the array type.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.PlayRoleAnimationOption)obj;

            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // Both animation names use the string ES3 type.
            writer.WriteProperty("SpriteAnim", instance.SpriteAnim, ES3Type_string.Instance);
            writer.WriteProperty("ModelAnim", instance.ModelAnim, ES3Type_string.Instance);
            writer.WriteProperty("IsWait", instance.IsWait, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.PlayRoleAnimationOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "SpriteAnim":
                        // Strings are read back as they were stored.
                        instance.SpriteAnim = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "ModelAnim":
                        instance.ModelAnim = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "IsWait":
                        instance.IsWait = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skips any name not handled above without touching the fields.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled through the overload above; absent properties leave, for
            // example, IsWait false.
            var instance = new BattleSkillEvent.PlayRoleAnimationOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_PlayRoleAnimationOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element type's Instance is read here, so that type must be constructed before this
        /// one.
        /// </summary>
        public ES3UserType_BattleSkillEvent_PlayRoleAnimationOptionArray() : base(typeof(BattleSkillEvent.PlayRoleAnimationOption[]),
            ES3UserType_BattleSkillEvent_PlayRoleAnimationOption.Instance)
        {
            Instance = this;
        }
    }
}
