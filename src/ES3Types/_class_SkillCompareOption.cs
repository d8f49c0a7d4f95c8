/*
 * Serializes SkillCompareOption for Easy Save 3: two flags, an enum, two nested CompareData
 * records, two lists of BaseOption, and _baseKey. Scalars and the enum use the shared built-in
 * type instances. The CompareData values go through
 * ES3UserType_GamePlayEvent_Skill_CompareData.Instance. The list serializers are looked up from
 * ES3TypeMgr on each write. Reading walks the stored property names, so fields can arrive in any
 * order and unknown ones are skipped.
 */
using ES3Internal;
using GamePlayEvent;
using GamePlayEvent.Skill;
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "IsDark", "DarkType", "IsLoop", "AtkData", "DefData", "ConfigSucOpt", "ConfigFailOpt", "_baseKey", "SucOpt", "FailOpt" })]
    public class ES3UserType_GamePlayEvent_Skill_SkillCompareOption : ES3ObjectType
    {
        // Static handle that other serializers use to reach this one, for example the array type
        // below. Each construction overwrites it with the newest instance.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_Skill_SkillCompareOption() : base(typeof(SkillCompareOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (SkillCompareOption)obj;
            writer.WriteProperty("IsDark", instance.IsDark, ES3Type_bool.Instance);
            // DarkType is stored through the general enum serializer. On read, the generic
            // argument EDarkType names the concrete enum to produce.
            writer.WriteProperty("DarkType", instance.DarkType, ES3Type_enum.Instance);
            writer.WriteProperty("IsLoop", instance.IsLoop, ES3Type_bool.Instance);
            writer.WriteProperty("AtkData", instance.AtkData, ES3UserType_GamePlayEvent_Skill_CompareData.Instance);
            writer.WriteProperty("DefData", instance.DefData, ES3UserType_GamePlayEvent_Skill_CompareData.Instance);
            // The list serializer is resolved through ES3TypeMgr at write time rather than held in
            // a static field. Both lists use the same List<BaseOption> type.
            writer.WriteProperty("ConfigSucOpt", instance.ConfigSucOpt, ES3TypeMgr.GetES3Type(typeof(List<BaseOption>)));
            writer.WriteProperty("ConfigFailOpt", instance.ConfigFailOpt, ES3TypeMgr.GetES3Type(typeof(List<BaseOption>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SkillCompareOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsDark":
                        instance.IsDark = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "DarkType":
                        instance.DarkType = reader.Read<EDarkType>(ES3Type_enum.Instance);
                        break;
                    case "IsLoop":
                        instance.IsLoop = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "AtkData":
                        // AtkData and DefData share one serializer. The generic argument
                        // SkillCompareOption.CompareData names the nested type it returns.
                        instance.AtkData = reader.Read<SkillCompareOption.CompareData>(ES3UserType_GamePlayEvent_Skill_CompareData.Instance);
                        break;
                    case "DefData":
                        instance.DefData = reader.Read<SkillCompareOption.CompareData>(ES3UserType_GamePlayEvent_Skill_CompareData.Instance);
                        break;
                    case "ConfigSucOpt":
                        // Read without an explicit ES3Type, so the reader chooses the serializer
                        // from the generic argument List<BaseOption>.
                        instance.ConfigSucOpt = reader.Read<List<BaseOption>>();
                        break;
                    case "ConfigFailOpt":
                        instance.ConfigFailOpt = reader.Read<List<BaseOption>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "SucOpt":
                        instance.SucOpt = reader.Read<List<IOptionFunction>>();
                        break;
                    case "FailOpt":
                        instance.FailOpt = reader.Read<List<IOptionFunction>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new object starts from the parameterless constructor's values, which survive for
            // any property the data lacks. For example, data holding only IsLoop yields an object
            // whose other fields are all those defaults.
            var instance = new SkillCompareOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_Skill_SkillCompareOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element serializer's Instance when this constructor runs, so the element
        /// type must be constructed first for it to be non-null.
        /// </summary>
        public ES3UserType_GamePlayEvent_Skill_SkillCompareOptionArray() : base(typeof(SkillCompareOption[]), ES3UserType_GamePlayEvent_Skill_SkillCompareOption.Instance)
        {
            Instance = this;
        }
    }
}
