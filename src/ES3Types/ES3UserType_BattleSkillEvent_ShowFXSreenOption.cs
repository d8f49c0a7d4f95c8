/*
 * Writes and reads BattleSkillEvent.ShowFXSreenOption through ES3. The Fx string and the IsUnBlock
 * flag are each stored as a named property. Loading creates a new option and fills in only the
 * names that are present.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Fx", "IsUnBlock")]
    public class ES3UserType_BattleSkillEvent_ShowFXSreenOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ShowFXSreenOption() : base(typeof(BattleSkillEvent.ShowFXSreenOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.ShowFXSreenOption)obj;
            // Fx is saved as its string value.
            writer.WriteProperty("Fx", option.Fx, ES3Type_string.Instance);
            writer.WriteProperty("IsUnBlock", option.IsUnBlock, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.ShowFXSreenOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Fx":
                        option.Fx = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "IsUnBlock":
                        option.IsUnBlock = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Skips any name other than Fx and IsUnBlock so the remaining properties
                        // still load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Missing properties leave Fx null and IsUnBlock false.
            var option = new BattleSkillEvent.ShowFXSreenOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_ShowFXSreenOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer must be constructed first, since its Instance is read here.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ShowFXSreenOptionArray() : base(typeof(BattleSkillEvent.ShowFXSreenOption[]), ES3UserType_BattleSkillEvent_ShowFXSreenOption.Instance)
        {
            Instance = this;
        }
    }
}
