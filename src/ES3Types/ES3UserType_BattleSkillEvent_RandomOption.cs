/*
 * Saves and loads RandomOption through Easy Save as a single RandomList property holding a list of
 * base options. Reading assigns the list when its name appears and skips anything else. The array
 * type reuses this type's Instance for arrays of the option.
 */
using System.Collections.Generic;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type from Unity's code stripping; the properties attribute names
    /// RandomList.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("RandomList")]
    public class ES3UserType_BattleSkillEvent_RandomOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_RandomOption() : base(typeof(BattleSkillEvent.RandomOption))
        {
            // Each construction overwrites Instance, which the array type reads.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.RandomOption)obj;

            // The list is written with the ES3 type the type manager resolves for
            // List<BattleSkillBaseOption>.
            writer.WriteProperty("RandomList", instance.RandomList,
                ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.RandomOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RandomList":
                        instance.RandomList = reader.Read<List<BattleSkillEvent.BattleSkillBaseOption>>();
                        break;
                    default:
                        reader.Skip();
                        // Any other name is skipped without changing RandomList.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled from the reader; if RandomList is not stored, the field keeps
            // its default.
            var instance = new BattleSkillEvent.RandomOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_RandomOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses the element type's Instance as it is at this point, so that type must be
        /// constructed earlier.
        /// </summary>
        public ES3UserType_BattleSkillEvent_RandomOptionArray() : base(typeof(BattleSkillEvent.RandomOption[]),
            ES3UserType_BattleSkillEvent_RandomOption.Instance)
        {
            Instance = this;
        }
    }
}
