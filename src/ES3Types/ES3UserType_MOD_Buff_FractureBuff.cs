/*
 * Serializes MOD.Buff_FractureBuff for Easy Save 3: two enum lists for excluded hero attributes
 * and explore skills, plus SourceKey. On write, each list serializer is fetched from ES3TypeMgr
 * using the list's exact generic type. On read, the generic Read<List<...>>() picks the serializer
 * from its type argument. A save without ExceptAttrs or ExceptSkills leaves that list as the new
 * buff has it, and the class gives neither list an initializer.
 */
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "ExceptAttrs", "ExceptSkills", "SourceKey" })]
    public class ES3UserType_MOD_Buff_FractureBuff : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_FractureBuff() : base(typeof(MOD.Buff_FractureBuff))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_FractureBuff)obj;
            // Because the lookup uses the full List type, changing a field's element type means
            // changing this lookup and the matching Read call together.
            writer.WriteProperty("ExceptAttrs", buff.ExceptAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::EHeroAttribute>)));
            writer.WriteProperty("ExceptSkills", buff.ExceptSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.EExploreSkill>)));
            writer.WriteProperty("SourceKey", buff.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_FractureBuff)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ExceptAttrs":
                        // The list is read as a whole and replaces the field's reference, rather
                        // than being merged into an existing list.
                        buff.ExceptAttrs = reader.Read<List<global::EHeroAttribute>>();
                        break;
                    case "ExceptSkills":
                        buff.ExceptSkills = reader.Read<List<GamePlayEvent.EExploreSkill>>();
                        break;
                    case "SourceKey":
                        buff.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_FractureBuff();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_FractureBuffArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The array type takes the element serializer's Instance at construction, so that
        /// serializer has to exist first.
        /// </summary>
        public ES3UserType_MOD_Buff_FractureBuffArray() : base(typeof(MOD.Buff_FractureBuff[]), ES3UserType_MOD_Buff_FractureBuff.Instance)
        {
            Instance = this;
        }
    }
}
