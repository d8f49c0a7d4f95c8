
/*
 * Saves and loads PuppetControlOption through Easy Save, storing the priority and backup skill ids
 * as named integer properties. Reading walks the stored names and sets the matching field,
 * skipping others. The array type reuses this type's Instance for the elements of option arrays.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type through Unity's code stripping; the properties attribute lists both
    /// skill ids.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("PrioritySkill", "BackupSkill")]
    public class ES3UserType_BattleSkillEvent_PuppetControlOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_PuppetControlOption() : base(typeof(BattleSkillEvent.PuppetControlOption))
        {
            // Instance is replaced on each construction and read by the array type.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.PuppetControlOption)obj;

            writer.WriteProperty("PrioritySkill", instance.PrioritySkill, ES3Type_int.Instance);
            // Both ids go through the shared int type, in the order they are listed in the
            // attribute.
            writer.WriteProperty("BackupSkill", instance.BackupSkill, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.PuppetControlOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "PrioritySkill":
                        instance.PrioritySkill = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "BackupSkill":
                        instance.BackupSkill = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        // Skips any other name; a key renamed on only one side loads as 0.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A fresh option is filled through the overload above; an id absent from the data
            // stays 0.
            var instance = new BattleSkillEvent.PuppetControlOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_PuppetControlOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element type's Instance when it is constructed, so the element type must be
        /// built first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_PuppetControlOptionArray() : base(typeof(BattleSkillEvent.PuppetControlOption[]),
            ES3UserType_BattleSkillEvent_PuppetControlOption.Instance)
        {
            Instance = this;
        }
    }
}
