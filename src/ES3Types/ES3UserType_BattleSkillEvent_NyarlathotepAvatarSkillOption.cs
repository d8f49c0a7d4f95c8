/*
 * Saves and loads NyarlathotepAvatarSkillOption through Easy Save. WriteObject stores
 * SourceBuffId, TargetBuffId and SuccessOpts as named properties, and ReadObject walks the stored
 * names and assigns each matching field. The companion array type serializes arrays of the option
 * by reusing this type's static Instance for the elements.
 */
using System.Collections.Generic;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps Unity's code stripping from removing the type; the properties attribute names
    /// the three serialized members.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("SourceBuffId", "TargetBuffId", "SuccessOpts")]
    public class ES3UserType_BattleSkillEvent_NyarlathotepAvatarSkillOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_NyarlathotepAvatarSkillOption() : base(typeof(BattleSkillEvent.NyarlathotepAvatarSkillOption))
        {
            // Each construction overwrites the static Instance, which the array type reads when it
            // is built.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.NyarlathotepAvatarSkillOption)obj;

            writer.WriteProperty("SourceBuffId", instance.SourceBuffId, ES3Type_int.Instance);
            writer.WriteProperty("TargetBuffId", instance.TargetBuffId, ES3Type_int.Instance);
            // SuccessOpts uses the ES3 type the type manager resolves for
            // List<BattleSkillBaseOption>; the two ids use the shared int type.
            writer.WriteProperty("SuccessOpts", instance.SuccessOpts,
                ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.NyarlathotepAvatarSkillOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "SourceBuffId":
                        instance.SourceBuffId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "TargetBuffId":
                        instance.TargetBuffId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "SuccessOpts":
                        instance.SuccessOpts = reader.Read<List<BattleSkillEvent.BattleSkillBaseOption>>();
                        break;
                    default:
                        // Unknown names are skipped, so a key renamed in only one of WriteObject
                        // and ReadObject loads as the field's default.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Builds a fresh option and fills it through the overload above; fields absent from
            // the data keep their defaults.
            var instance = new BattleSkillEvent.NyarlathotepAvatarSkillOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_NyarlathotepAvatarSkillOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element type's Instance at this moment, so that type must already be
        /// constructed.
        /// </summary>
        public ES3UserType_BattleSkillEvent_NyarlathotepAvatarSkillOptionArray() : base(typeof(BattleSkillEvent.NyarlathotepAvatarSkillOption[]),
            ES3UserType_BattleSkillEvent_NyarlathotepAvatarSkillOption.Instance)
        {
            Instance = this;
        }
    }
}
