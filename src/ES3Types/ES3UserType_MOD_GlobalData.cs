/*
 * Saves and loads the GlobalData container, which holds only two lists: skills and role
 * attributes. Writing looks up the Easy Save list type for each list at call time. Reading lets
 * the reader pick the list type from the generic argument. The element classes are covered by the
 * GlobalSkillData and GlobalRoleAttrData user types.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Skills", "RoleAttrs" })]
    public class ES3UserType_MOD_GlobalData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_GlobalData() : base(typeof(MOD.GlobalData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.GlobalData)obj;
            // GetES3Type is called on every write, one lookup per list, rather than cached in a
            // field.
            writer.WriteProperty("Skills", data.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.GlobalSkillData>)));
            writer.WriteProperty("RoleAttrs", data.RoleAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.GlobalRoleAttrData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.GlobalData)obj;
            // A stream missing either list leaves that list untouched, so on a new GlobalData it
            // stays null for callers.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Skills":
                        data.Skills = reader.Read<List<MOD.GlobalSkillData>>();
                        break;
                    case "RoleAttrs":
                        data.RoleAttrs = reader.Read<List<MOD.GlobalRoleAttrData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.GlobalData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_GlobalDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_GlobalDataArray() : base(typeof(MOD.GlobalData[]), ES3UserType_MOD_GlobalData.Instance)
        {
            Instance = this;
        }
    }
}
