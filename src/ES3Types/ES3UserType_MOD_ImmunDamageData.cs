/*
 * Serializes damage immunity settings for Easy Save: five bool flags, two int range values and
 * three lists (damage types, damage reduction bands and role reductions). WriteObject stores each
 * field under its name, and ReadObject assigns by name in any order. The ten names in
 * ES3Properties, in WriteObject and in the switch must therefore stay aligned. The three lists
 * resolve their Easy Save types through the type manager rather than fixed instances.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IsOpen", "ImmuMaxDamage", "ImmuFall", "IsRangeLimit", "MaxRangeValue", "RangeResult", "OnlyImmuEnemyDamage", "DamageTypeList", "ReductionList", "RoleReductionList" })]
    public class ES3UserType_MOD_ImmunDamageData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_ImmunDamageData() : base(typeof(MOD.ImmunDamageData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.ImmunDamageData)obj;
            writer.WriteProperty("IsOpen", data.IsOpen, ES3Type_bool.Instance);
            writer.WriteProperty("ImmuMaxDamage", data.ImmuMaxDamage, ES3Type_bool.Instance);
            writer.WriteProperty("ImmuFall", data.ImmuFall, ES3Type_bool.Instance);
            writer.WriteProperty("IsRangeLimit", data.IsRangeLimit, ES3Type_bool.Instance);
            // MaxRangeValue and RangeResult are plain ints with no range check here; any int
            // written is read back unchanged.
            writer.WriteProperty("MaxRangeValue", data.MaxRangeValue, ES3Type_int.Instance);
            writer.WriteProperty("RangeResult", data.RangeResult, ES3Type_int.Instance);
            writer.WriteProperty("OnlyImmuEnemyDamage", data.OnlyImmuEnemyDamage, ES3Type_bool.Instance);
            // EDamageType comes from Game.SkillData, so this list type is looked up for an enum
            // element rather than one of the MOD data classes.
            writer.WriteProperty("DamageTypeList", data.DamageTypeList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<Game.SkillData.EDamageType>)));
            // DamageReductionData holds BgnValue, EndValue and Value. Those fields are written by
            // whatever Easy Save type is registered for that class, not by this serializer.
            writer.WriteProperty("ReductionList", data.ReductionList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.DamageReductionData>)));
            writer.WriteProperty("RoleReductionList", data.RoleReductionList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.RoleReductionData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.ImmunDamageData)obj;
            // Example: loading a stream that holds only IsOpen = true into a new instance gives
            // IsOpen true, every other flag false, both ints 0 and all three lists null.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsOpen":
                        data.IsOpen = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ImmuMaxDamage":
                        data.ImmuMaxDamage = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ImmuFall":
                        data.ImmuFall = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsRangeLimit":
                        data.IsRangeLimit = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "MaxRangeValue":
                        data.MaxRangeValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RangeResult":
                        data.RangeResult = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "OnlyImmuEnemyDamage":
                        data.OnlyImmuEnemyDamage = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "DamageTypeList":
                        data.DamageTypeList = reader.Read<List<Game.SkillData.EDamageType>>();
                        break;
                    case "ReductionList":
                        data.ReductionList = reader.Read<List<MOD.DamageReductionData>>();
                        break;
                    case "RoleReductionList":
                        data.RoleReductionList = reader.Read<List<MOD.RoleReductionData>>();
                        break;
                    default:
                        // Unrecognised names are skipped, so a stream written with an extra
                        // property still loads the ten known ones.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.ImmunDamageData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_ImmunDamageDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Needs ES3UserType_MOD_ImmunDamageData.Instance set beforehand, or the array base
        /// receives a null element type.
        /// </summary>
        public ES3UserType_MOD_ImmunDamageDataArray() : base(typeof(MOD.ImmunDamageData[]), ES3UserType_MOD_ImmunDamageData.Instance)
        {
            Instance = this;
        }
    }
}
