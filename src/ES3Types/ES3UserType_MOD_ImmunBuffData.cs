/*
 * Serializes buff immunity settings for Easy Save: an on flag, two enum filters and a list of buff
 * template ids. The scalars go through the built-in bool and enum serializers. The id list uses an
 * Easy Save List<int> type, looked up at write time and inferred from the generic argument on
 * read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IsOpen", "BuffType", "BuffEffectType", "BuffList" })]
    public class ES3UserType_MOD_ImmunBuffData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_ImmunBuffData() : base(typeof(MOD.ImmunBuffData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.ImmunBuffData)obj;
            writer.WriteProperty("IsOpen", data.IsOpen, ES3Type_bool.Instance);
            // BuffType and BuffEffectType both use the single shared enum serializer; the concrete
            // enum is only named on the read side.
            writer.WriteProperty("BuffType", data.BuffType, ES3Type_enum.Instance);
            writer.WriteProperty("BuffEffectType", data.BuffEffectType, ES3Type_enum.Instance);
            writer.WriteProperty("BuffList", data.BuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.ImmunBuffData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsOpen":
                        data.IsOpen = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "BuffType":
                        data.BuffType = reader.Read<MOD.EBuffType>(ES3Type_enum.Instance);
                        break;
                    case "BuffEffectType":
                        data.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
                        break;
                    case "BuffList":
                        // An absent BuffList property leaves the field as it was, which is null on
                        // a newly created instance.
                        data.BuffList = reader.Read<List<int>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.ImmunBuffData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_ImmunBuffDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element serializer's Instance, so ES3UserType_MOD_ImmunBuffData must be
        /// constructed before this type.
        /// </summary>
        public ES3UserType_MOD_ImmunBuffDataArray() : base(typeof(MOD.ImmunBuffData[]), ES3UserType_MOD_ImmunBuffData.Instance)
        {
            Instance = this;
        }
    }
}
