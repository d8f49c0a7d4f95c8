/*
 * Saves and loads ReselectTargetOption through Easy Save as a single Checks property holding a
 * list of base checks. Reading sets Checks when its name appears and skips anything else. The
 * array type reuses this type's Instance for its elements.
 */
using System.Collections.Generic;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type from Unity's code stripping; the properties attribute names Checks.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Checks")]
    public class ES3UserType_BattleSkillEvent_ReselectTargetOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ReselectTargetOption() : base(typeof(BattleSkillEvent.ReselectTargetOption))
        {
            // Each construction overwrites Instance for the array type to read.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ReselectTargetOption)obj;

            // Checks is written with the ES3 type resolved for List<BattleSkillBaseCheck>.
            writer.WriteProperty("Checks", instance.Checks,
                ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseCheck>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.ReselectTargetOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Checks":
                        instance.Checks = reader.Read<List<BattleSkillEvent.BattleSkillBaseCheck>>();
                        break;
                    default:
                        reader.Skip();
                        // Any other name is skipped and Checks is left as it was.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled from the reader; without stored Checks the field keeps its
            // default.
            var instance = new BattleSkillEvent.ReselectTargetOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_ReselectTargetOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses the element type's Instance at construction, so the element type must be
        /// constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ReselectTargetOptionArray() : base(typeof(BattleSkillEvent.ReselectTargetOption[]),
            ES3UserType_BattleSkillEvent_ReselectTargetOption.Instance)
        {
            Instance = this;
        }
    }
}
