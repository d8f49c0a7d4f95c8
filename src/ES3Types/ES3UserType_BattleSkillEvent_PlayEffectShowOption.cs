
/*
 * Saves and loads PlayEffectShowOption through Easy Save. It writes five named properties: the
 * target type enum, the common-effect flag and id, the effect show data and the unblock flag.
 * Reading switches on each stored name and assigns the matching field, skipping unknown names. The
 * array type covers arrays of the option through this type's Instance.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type from Unity's code stripping; the properties attribute lists the five
    /// members in write order.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("TargetType", "UseCommonEffect", "CommonEffectId", "EffectShow", "IsUnBlock")]
    public class ES3UserType_BattleSkillEvent_PlayEffectShowOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_PlayEffectShowOption() : base(typeof(BattleSkillEvent.PlayEffectShowOption))
        {
            // Each construction overwrites Instance, which the array type reads when it is built.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.PlayEffectShowOption)obj;

            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("UseCommonEffect", instance.UseCommonEffect, ES3Type_bool.Instance);
            writer.WriteProperty("CommonEffectId", instance.CommonEffectId, ES3Type_int.Instance);
            // EffectShow relies on ES3UserType_MOD_EffectShowData.Instance, which is used again
            // when reading.
            writer.WriteProperty("EffectShow", instance.EffectShow, ES3UserType_MOD_EffectShowData.Instance);
            writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.PlayEffectShowOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        // The target type enum is read as BattleSkillEvent.ETargetType through the
                        // same enum type it was written with.
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "UseCommonEffect":
                        instance.UseCommonEffect = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CommonEffectId":
                        instance.CommonEffectId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "EffectShow":
                        // Uses the same effect show ES3 type as the write, so the two must stay
                        // paired.
                        instance.EffectShow = reader.Read<MOD.EffectShowData>(ES3UserType_MOD_EffectShowData.Instance);
                        break;
                    case "IsUnBlock":
                        instance.IsUnBlock = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        // An unrecognized name is skipped; a key renamed on one side only leaves
                        // that field at its default.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A fresh option is filled from the reader; fields absent from the data keep their
            // defaults, such as CommonEffectId 0 and UseCommonEffect false.
            var instance = new BattleSkillEvent.PlayEffectShowOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_PlayEffectShowOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element type's Instance at this moment, so the element type must already
        /// exist.
        /// </summary>
        public ES3UserType_BattleSkillEvent_PlayEffectShowOptionArray() : base(typeof(BattleSkillEvent.PlayEffectShowOption[]),
            ES3UserType_BattleSkillEvent_PlayEffectShowOption.Instance)
        {
            Instance = this;
        }
    }
}
