
/*
 * Saves and loads PsychicDominationOption through Easy Save as one integer property, Id. Reading
 * assigns Id when its name appears and skips anything else. The array type uses this type's
 * Instance for its elements.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type from Unity's code stripping; the properties attribute names Id.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Id")]
    public class ES3UserType_BattleSkillEvent_PsychicDominationOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_PsychicDominationOption() : base(typeof(BattleSkillEvent.PsychicDominationOption))
        {
            // Each construction overwrites Instance for the array type to read.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.PsychicDominationOption)obj;

            // Written with the shared int type that is also used when reading.
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.PsychicDominationOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        // Unknown names are skipped and Id stays unchanged.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled from the reader; Id stays 0 if it is not stored.
            var instance = new BattleSkillEvent.PsychicDominationOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_PsychicDominationOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element type's Instance now, so that type has to be constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_PsychicDominationOptionArray() : base(typeof(BattleSkillEvent.PsychicDominationOption[]),
            ES3UserType_BattleSkillEvent_PsychicDominationOption.Instance)
        {
            Instance = this;
        }
    }
}
