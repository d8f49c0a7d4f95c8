
/*
 * Saves and loads ReduceRuleModuleActionCostOption through Easy Save, writing the integer
 * ChangeValue and the TriggerActionCostEffect flag as named properties. Reading walks the stored
 * names, assigns each matching field and skips the rest. The array type reuses this type's
 * Instance for arrays of the option.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type from Unity's code stripping; the properties attribute names both
    /// members.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ChangeValue", "TriggerActionCostEffect")]
    public class ES3UserType_BattleSkillEvent_ReduceRuleModuleActionCostOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ReduceRuleModuleActionCostOption() : base(typeof(BattleSkillEvent.ReduceRuleModuleActionCostOption))
        {
            // Each construction replaces Instance, which the array type reads when built.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ReduceRuleModuleActionCostOption)obj;

            writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
            // The flag goes through the shared bool type, and ChangeValue goes through the int
            // type.
            writer.WriteProperty("TriggerActionCostEffect", instance.TriggerActionCostEffect, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.ReduceRuleModuleActionCostOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ChangeValue":
                        // Stored values come back unchanged, including negative ones.
                        instance.ChangeValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "TriggerActionCostEffect":
                        instance.TriggerActionCostEffect = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        // Other names are skipped, so a key renamed on only one side leaves that
                        // field at its default.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled from the reader; with nothing stored, ChangeValue stays 0 and
            // the flag stays false.
            var instance = new BattleSkillEvent.ReduceRuleModuleActionCostOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_ReduceRuleModuleActionCostOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element type's Instance at this moment, so the element type must already be
        /// constructed.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ReduceRuleModuleActionCostOptionArray() : base(typeof(BattleSkillEvent.ReduceRuleModuleActionCostOption[]),
            ES3UserType_BattleSkillEvent_ReduceRuleModuleActionCostOption.Instance)
        {
            Instance = this;
        }
    }
}
