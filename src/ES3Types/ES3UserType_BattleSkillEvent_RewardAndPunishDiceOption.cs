/*
 * Saves and loads RewardAndPunishDiceOption through Easy Save as a single DiceChangeList property
 * holding the nested dice change data. Reading sets the list when its name appears and skips other
 * names. The array type reuses this type's Instance for elements of option arrays.
 */
using System.Collections.Generic;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type from Unity's code stripping; the properties attribute names
    /// DiceChangeList.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("DiceChangeList")]
    public class ES3UserType_BattleSkillEvent_RewardAndPunishDiceOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_RewardAndPunishDiceOption() : base(typeof(BattleSkillEvent.RewardAndPunishDiceOption))
        {
            // Each construction overwrites Instance, which the array type reads.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.RewardAndPunishDiceOption)obj;

            // The list is written with the ES3 type the type manager resolves for a list of the
            // nested DiceChangeData type.
            writer.WriteProperty("DiceChangeList", instance.DiceChangeList,
                ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.RewardAndPunishDiceOption.DiceChangeData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.RewardAndPunishDiceOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "DiceChangeList":
                        instance.DiceChangeList = reader.Read<List<BattleSkillEvent.RewardAndPunishDiceOption.DiceChangeData>>();
                        break;
                    default:
                        reader.Skip();
                        // Other names are skipped, leaving DiceChangeList unchanged.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled from the reader; if DiceChangeList is not stored, it keeps
            // its default.
            var instance = new BattleSkillEvent.RewardAndPunishDiceOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_RewardAndPunishDiceOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element type's Instance at this point, so that type must be constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_RewardAndPunishDiceOptionArray() : base(typeof(BattleSkillEvent.RewardAndPunishDiceOption[]),
            ES3UserType_BattleSkillEvent_RewardAndPunishDiceOption.Instance)
        {
            Instance = this;
        }
    }
}
