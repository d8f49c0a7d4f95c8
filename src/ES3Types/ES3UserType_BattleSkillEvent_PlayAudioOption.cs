
/*
 * Saves and loads PlayAudioOption through Easy Save, storing its single AudioData field with the
 * audio clip data ES3 type. Reading assigns AudioData when its name is found and skips anything
 * else. The array type reuses this type's Instance for arrays of the option.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type through Unity's code stripping; the properties attribute lists
    /// AudioData.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("AudioData")]
    public class ES3UserType_BattleSkillEvent_PlayAudioOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_PlayAudioOption() : base(typeof(BattleSkillEvent.PlayAudioOption))
        {
            // The array type reads this static Instance when it is constructed.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.PlayAudioOption)obj;

            // Depends on ES3UserType_AudioClipData.Instance being set when writing and reading.
            writer.WriteProperty("AudioData", instance.AudioData, ES3UserType_AudioClipData.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.PlayAudioOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "AudioData":
                        instance.AudioData = reader.Read<global::AudioClipData>(ES3UserType_AudioClipData.Instance);
                        break;
                    default:
                        // Other property names are skipped, leaving AudioData as it was.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled through the overload above; without stored AudioData the
            // field keeps its default.
            var instance = new BattleSkillEvent.PlayAudioOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_PlayAudioOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element type's Instance at construction, so that type must be built first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_PlayAudioOptionArray() : base(typeof(BattleSkillEvent.PlayAudioOption[]),
            ES3UserType_BattleSkillEvent_PlayAudioOption.Instance)
        {
            Instance = this;
        }
    }
}
