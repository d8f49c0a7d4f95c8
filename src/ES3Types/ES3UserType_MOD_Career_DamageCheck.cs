/*
 * Converts MOD.Career_DamageCheck objects to and from Easy Save 3 data as twenty-two named
 * properties. Most are boolean Check flags written next to the values they go with, such as
 * CheckDamageType before DamageType and DamageAttr, and CheckDamageValue before the comparison
 * fields; flags and values are stored independently, so values survive even when their flag is
 * false. Enums share the ES3Type_enum serializer on write and are read back as their concrete
 * types, SkillIDs is a list of ints, and CompareRatio is the only float. ReadObject assigns by
 * key, and the parameterless ReadObject creates the object first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"CheckDamageType", "DamageType", "DamageAttr", "SkillIDs", "CheckWeapon", "WeaponAttackType", "WeaponId", "CheckMonsterSkill", "IsMonsterSkill", "CheckAttacker", "CheckTarget", "IsHero", "CharacterId", "CheckAllySide", "IsEnemy", "CheckDamageValue", "DamageCompareType", "CompareWithMaxHp", "CompareRatio", "DamageCompareValue", "IgnoreDamageValue", "Id"})]
    public class ES3UserType_MOD_Career_DamageCheck : ES3ObjectType
    {
        // Set by the constructor and handed by ES3UserType_MOD_Career_DamageCheckArray to its base
        // class as the element serializer.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_DamageCheck() : base(typeof(MOD.Career_DamageCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_DamageCheck)obj;
            
            // Every write names a built-in serializer except SkillIDs, whose List<int> serializer
            // comes from ES3TypeMgr.
            writer.WriteProperty("CheckDamageType", instance.CheckDamageType, ES3Type_bool.Instance);
            writer.WriteProperty("DamageType", instance.DamageType, ES3Type_enum.Instance);
            // DamageType and DamageAttr are different enums, Game.SkillData.EDamageType and
            // EDamageAttr as read below, yet both are written through the same ES3Type_enum
            // serializer.
            writer.WriteProperty("DamageAttr", instance.DamageAttr, ES3Type_enum.Instance);
            writer.WriteProperty("SkillIDs", instance.SkillIDs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.Int32>)));
            writer.WriteProperty("CheckWeapon", instance.CheckWeapon, ES3Type_bool.Instance);
            // WeaponAttackType is read back as Game.SkillData.EAttackType; WeaponId is a plain int
            // stored alongside it.
            writer.WriteProperty("WeaponAttackType", instance.WeaponAttackType, ES3Type_enum.Instance);
            writer.WriteProperty("WeaponId", instance.WeaponId, ES3Type_int.Instance);
            writer.WriteProperty("CheckMonsterSkill", instance.CheckMonsterSkill, ES3Type_bool.Instance);
            writer.WriteProperty("IsMonsterSkill", instance.IsMonsterSkill, ES3Type_bool.Instance);
            writer.WriteProperty("CheckAttacker", instance.CheckAttacker, ES3Type_bool.Instance);
            writer.WriteProperty("CheckTarget", instance.CheckTarget, ES3Type_bool.Instance);
            // CheckAttacker and CheckTarget are two independent flags followed by IsHero and
            // CharacterId; the serializer does not tie those values to either flag.
            writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
            writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
            writer.WriteProperty("CheckAllySide", instance.CheckAllySide, ES3Type_bool.Instance);
            writer.WriteProperty("IsEnemy", instance.IsEnemy, ES3Type_bool.Instance);
            writer.WriteProperty("CheckDamageValue", instance.CheckDamageValue, ES3Type_bool.Instance);
            writer.WriteProperty("DamageCompareType", instance.DamageCompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareWithMaxHp", instance.CompareWithMaxHp, ES3Type_bool.Instance);
            // CompareRatio is a float and DamageCompareValue an int; each is written and read with
            // its own serializer, so both values are kept whatever CompareWithMaxHp holds.
            writer.WriteProperty("CompareRatio", instance.CompareRatio, ES3Type_float.Instance);
            writer.WriteProperty("DamageCompareValue", instance.DamageCompareValue, ES3Type_int.Instance);
            writer.WriteProperty("IgnoreDamageValue", instance.IgnoreDamageValue, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_DamageCheck)obj;
            // With twenty-two cases, each key string here must match a WriteProperty call exactly;
            // string switch matching is case-sensitive, so 'compareRatio' would fall to the
            // default branch.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CheckDamageType":
                        instance.CheckDamageType= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "DamageType":
                        instance.DamageType= reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
                        break;
                    case "DamageAttr":
                        instance.DamageAttr= reader.Read<EDamageAttr>(ES3Type_enum.Instance);
                        break;
                    case "SkillIDs":
                        // Read without an explicit serializer; the reader resolves one for
                        // List<int> from the type argument.
                        instance.SkillIDs = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "CheckWeapon":
                        instance.CheckWeapon= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "WeaponAttackType":
                        instance.WeaponAttackType= reader.Read<Game.SkillData.EAttackType>(ES3Type_enum.Instance);
                        break;
                    case "WeaponId":
                        instance.WeaponId= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CheckMonsterSkill":
                        instance.CheckMonsterSkill= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsMonsterSkill":
                        instance.IsMonsterSkill= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckAttacker":
                        instance.CheckAttacker= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckTarget":
                        instance.CheckTarget= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsHero":
                        instance.IsHero= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CharacterId":
                        instance.CharacterId= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CheckAllySide":
                        instance.CheckAllySide= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsEnemy":
                        instance.IsEnemy= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckDamageValue":
                        instance.CheckDamageValue= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "DamageCompareType":
                        instance.DamageCompareType= reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareWithMaxHp":
                        instance.CompareWithMaxHp= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CompareRatio":
                        // A stored 'CompareRatio' key lands here and is read as a float, so a
                        // stored 0.5 becomes CompareRatio = 0.5f directly.
                        instance.CompareRatio= reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "DamageCompareValue":
                        instance.DamageCompareValue= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IgnoreDamageValue":
                        instance.IgnoreDamageValue= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Keys with no case are skipped, so the fields they were meant for keep their
                    // earlier values.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a MOD.Career_DamageCheck with its parameterless constructor and fills it, so any
        // of the twenty-two properties absent from the data keeps the constructor's value.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_DamageCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_DamageCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// ES3UserType_MOD_Career_DamageCheck.Instance is captured here, so that serializer needs
        /// to exist before this array serializer is created.
        /// </summary>
        public ES3UserType_MOD_Career_DamageCheckArray() : base(typeof(MOD.Career_DamageCheck[]), ES3UserType_MOD_Career_DamageCheck.Instance)
        {
            Instance = this;
        }
    }
}
