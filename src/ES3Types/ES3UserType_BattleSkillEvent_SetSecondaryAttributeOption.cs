/*
 * Serializes BattleSkillEvent.SetSecondaryAttributeOption with ES3 as two properties: Delta, a
 * string, and ExtraAttrs, a list of ERoleExtraAttribute. WriteObject emits them, ReadObject
 * matches them back by name, and the array type wraps the element serializer.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Delta", "ExtraAttrs")]
    public class ES3UserType_BattleSkillEvent_SetSecondaryAttributeOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_SetSecondaryAttributeOption() : base(typeof(BattleSkillEvent.SetSecondaryAttributeOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.SetSecondaryAttributeOption)obj;
            // Delta is stored as its text and is not evaluated here.
            writer.WriteProperty("Delta", option.Delta, ES3Type_string.Instance);
            // The list's ES3 type is resolved from the closed generic List<ERoleExtraAttribute>
            // when the object is written.
            writer.WriteProperty("ExtraAttrs", option.ExtraAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleExtraAttribute>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.SetSecondaryAttributeOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Delta":
                        option.Delta = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "ExtraAttrs":
                        // The loaded list is assigned in place of whatever list the object held.
                        option.ExtraAttrs = reader.Read<System.Collections.Generic.List<ERoleExtraAttribute>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Both fields start null on a new option, so a save missing either one leaves it null.
            var option = new BattleSkillEvent.SetSecondaryAttributeOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_SetSecondaryAttributeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on the element serializer's Instance being set before this runs.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SetSecondaryAttributeOptionArray() : base(typeof(BattleSkillEvent.SetSecondaryAttributeOption[]), ES3UserType_BattleSkillEvent_SetSecondaryAttributeOption.Instance)
        {
            Instance = this;
        }
    }
}
