/*
 * Teaches Easy Save how to store a FocusSkillEffectData. WriteObject emits its two localization
 * keys and two option lists as named properties, and ReadObject matches those names back onto the
 * fields. The parameterless ReadObject creates a fresh instance and hands it to the filling
 * overload, so a new load and a load into an existing object share one path. The array type reuses
 * the element type's static Instance, so the element type must be constructed first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Loc", "BaseOpts", "AdvanceLoc", "AdvanceOpts" })]
    public class ES3UserType_MOD_FocusSkillEffectData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_FocusSkillEffectData() : base(typeof(MOD.FocusSkillEffectData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.FocusSkillEffectData)obj;
            // The list type is looked up once and used for both option lists, because BaseOpts and
            // AdvanceOpts share the element type CareerBaseOption.
            var optionListType = ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.CareerBaseOption>));

            writer.WriteProperty("Loc", data.Loc, ES3UserType_LocalizationCareerKeyData.Instance);
            writer.WriteProperty("BaseOpts", data.BaseOpts, optionListType);
            writer.WriteProperty("AdvanceLoc", data.AdvanceLoc, ES3UserType_LocalizationCareerKeyData.Instance);
            writer.WriteProperty("AdvanceOpts", data.AdvanceOpts, optionListType);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.FocusSkillEffectData)obj;
            // Properties are matched by name in whatever order the stream holds them. A name
            // absent from the stream leaves its field unchanged, so on a fresh instance an absent
            // list stays null.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Loc":
                        data.Loc = reader.Read<LocalizationCareerKeyData>(ES3UserType_LocalizationCareerKeyData.Instance);
                        break;
                    case "BaseOpts":
                        data.BaseOpts = reader.Read<List<MOD.CareerBaseOption>>();
                        break;
                    case "AdvanceLoc":
                        data.AdvanceLoc = reader.Read<LocalizationCareerKeyData>(ES3UserType_LocalizationCareerKeyData.Instance);
                        break;
                    case "AdvanceOpts":
                        data.AdvanceOpts = reader.Read<List<MOD.CareerBaseOption>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.FocusSkillEffectData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_FocusSkillEffectDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_FocusSkillEffectDataArray() : base(typeof(MOD.FocusSkillEffectData[]), ES3UserType_MOD_FocusSkillEffectData.Instance)
        {
            Instance = this;
        }
    }
}
