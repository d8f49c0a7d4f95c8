/*
 * Converts a group of buff option and buff check objects to and from named ES3 properties, and
 * gives each one a companion serializer for arrays of that type. Every object serializer writes a
 * fixed set of fields through explicit per-field serializers. It reads by walking the property
 * names in the stream, assigning the names it knows and skipping the rest. Reading into a new
 * object starts from the type's parameterless constructor, then fills it through the same routine
 * used for an existing object. Each serializer publishes itself through a static Instance, which
 * array serializers and nested fields fetch, so a referenced serializer must exist before the type
 * that uses it is constructed.
 */
using ES3Internal;
using MOD;
using System;
using System.Collections.Generic;
using UnityEngine.Scripting;
using Game.SkillData;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps this class through Unity's managed code stripping; the attribute below lists
    /// the four property names this serializer handles.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "RelationId",
        "FixedResult",
        "IsRemove",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_ExploreSkillFixedResultOption : ES3ObjectType
    {
        // Reassigned on every construction, so any code that reads Instance sees the last
        // serializer built.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_ExploreSkillFixedResultOption() : base(typeof(MOD.Buff_ExploreSkillFixedResultOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_ExploreSkillFixedResultOption)obj;
            
            writer.WriteProperty("RelationId", instance.RelationId, ES3Type_int.Instance);
            // FixedResult goes through the shared enum serializer, as every enum field in this
            // file does.
            writer.WriteProperty("FixedResult", instance.FixedResult, ES3Type_enum.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_ExploreSkillFixedResultOption)obj;
            // For a stream holding only RelationId 7 and FixedResult, the loop sets those two
            // fields, while IsRemove and SourceKey keep their constructor values.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "RelationId":
                        instance.RelationId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "FixedResult":
                        // global:: resolves the enum from the global namespace, so a type with the
                        // same name inside an imported namespace cannot be chosen instead.
                        instance.FixedResult = reader.Read<global::EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip consumes the unknown value, so the next iteration begins at the
                        // following property name rather than partway through a value.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new object is built first and then filled through the overload above, so both read
            // paths share one name-matching routine.
            var instance = new MOD.Buff_ExploreSkillFixedResultOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_ExploreSkillFixedResultOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer is captured from its static Instance at this moment, so the
        /// element type must be constructed before this array type.
        /// </summary>
        public ES3UserType_MOD_Buff_ExploreSkillFixedResultOptionArray() : base(typeof(MOD.Buff_ExploreSkillFixedResultOption[]), ES3UserType_MOD_Buff_ExploreSkillFixedResultOption.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores an enemy buff check as a buff id and an effect-type enum; like the other check types
    /// in this file, it carries no SourceKey.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "BuffId",
        "BuffType"
    })]
    public class ES3UserType_MOD_Buff_EnemyBuffCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_EnemyBuffCheck() : base(typeof(MOD.Buff_EnemyBuffCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_EnemyBuffCheck)obj;
            
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("BuffType", instance.BuffType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_EnemyBuffCheck)obj;
            // With BuffId 4 and BuffType stored, the loop assigns both fields in whatever order
            // they appear in the stream.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "BuffType":
                        instance.BuffType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Neither field is touched before the loop, so a stream with no known names returns an
            // object equal to a freshly constructed one.
            var instance = new MOD.Buff_EnemyBuffCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_EnemyBuffCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// This is built from the element serializer's Instance, so that serializer must already
        /// exist.
        /// </summary>
        public ES3UserType_MOD_Buff_EnemyBuffCheckArray() : base(typeof(MOD.Buff_EnemyBuffCheck[]), ES3UserType_MOD_Buff_EnemyBuffCheck.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores a no-cost luck attack option; its TargetType and TargetAddData pair uses the same
    /// layout and nested serializer as the escape-battle option below.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "TargetType",
        "TargetAddData",
        "EnableNoCost",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_EnableLuckAtkNoCostEffectOption : ES3ObjectType
    {
        // Overwritten on every construction; the array type and other callers read it rather than
        // holding their own copy.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_EnableLuckAtkNoCostEffectOption() : base(typeof(MOD.Buff_EnableLuckAtkNoCostEffectOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_EnableLuckAtkNoCostEffectOption)obj;
            
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // TargetAddData is handed to the nested serializer's shared Instance as it stands at
            // write time.
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("EnableNoCost", instance.EnableNoCost, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_EnableLuckAtkNoCostEffectOption)obj;
            // A stream holding TargetType, EnableNoCost set to true and one unlisted key fills two
            // fields, skips the third entry, and leaves TargetAddData and SourceKey at their
            // constructor values.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "EnableNoCost":
                        instance.EnableNoCost = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Missing fields fall back to the defaults of the parameterless constructor, not to
            // values from any earlier read.
            var instance = new MOD.Buff_EnableLuckAtkNoCostEffectOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_EnableLuckAtkNoCostEffectOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on the element serializer's Instance, so the element type must be constructed
        /// first.
        /// </summary>
        public ES3UserType_MOD_Buff_EnableLuckAtkNoCostEffectOptionArray() : base(typeof(MOD.Buff_EnableLuckAtkNoCostEffectOption[]), ES3UserType_MOD_Buff_EnableLuckAtkNoCostEffectOption.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores an escape-battle option as the target pair plus SourceKey, which is the no-cost
    /// option's layout without its bool flag.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "TargetType",
        "TargetAddData",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_EscapeBattleOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_EscapeBattleOption() : base(typeof(MOD.Buff_EscapeBattleOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_EscapeBattleOption)obj;
            
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_EscapeBattleOption)obj;
            // Only three names are recognized here; an EnableNoCost entry, if present, falls
            // through to Skip.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Reading into a fresh object means values from a previously loaded option never leak
            // into this one.
            var instance = new MOD.Buff_EscapeBattleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_EscapeBattleOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_EscapeBattleOptionArray() : base(typeof(MOD.Buff_EscapeBattleOption[]), ES3UserType_MOD_Buff_EscapeBattleOption.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores a round check as a comparison mode and an int threshold. For example, CompareType
    /// with Value 3 is written as two properties and read back into the same two fields unchanged.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "CompareType",
        "Value"
    })]
    public class ES3UserType_MOD_Buff_EffectRoundCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_EffectRoundCheck() : base(typeof(MOD.Buff_EffectRoundCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_EffectRoundCheck)obj;
            
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_EffectRoundCheck)obj;
            // Value is read through the int serializer, so any stored int, including zero or a
            // negative number, is assigned as is.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "Value":
                        instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A stream containing only CompareType leaves Value at the constructor's value, which
            // is 0 unless the type sets another.
            var instance = new MOD.Buff_EffectRoundCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_EffectRoundCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_EffectRoundCheckArray() : base(typeof(MOD.Buff_EffectRoundCheck[]), ES3UserType_MOD_Buff_EffectRoundCheck.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores a fixed dice result buff. Its Elements list has no dedicated static serializer, so
    /// the list serializer is looked up by type whenever the buff is written.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "ChangeType",
        "Elements",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_FixedDiceResult : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_FixedDiceResult() : base(typeof(MOD.Buff_FixedDiceResult))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_FixedDiceResult)obj;
            
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            // GetES3Type resolves the serializer for a list of FixedResultElement from its runtime
            // type on each call.
            writer.WriteProperty("Elements", instance.Elements, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.FixedDiceResultData.FixedResultElement>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_FixedDiceResult)obj;
            // The list entry is read in full by the reader, so ChangeType and SourceKey may come
            // before or after it in the stream.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "ChangeType":
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "Elements":
                        // No serializer is passed here, which leaves the reader to resolve the
                        // list type itself, unlike the write side, which names it explicitly.
                        instance.Elements = reader.Read<System.Collections.Generic.List<MOD.FixedDiceResultData.FixedResultElement>>();
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // When the stream has no Elements entry, the list stays at whatever the constructor
            // set, which may be null.
            var instance = new MOD.Buff_FixedDiceResult();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_FixedDiceResultArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_FixedDiceResultArray() : base(typeof(MOD.Buff_FixedDiceResult[]), ES3UserType_MOD_Buff_FixedDiceResult.Instance)
        {
            Instance = this;
        }
    }





    /// <summary>
    /// Stores an exchange option as two int ids plus SourceKey. For example, BattleSkillId 12 with
    /// ItemId 0 is written and read back as 12 and 0, because nothing here treats zero as absent.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "BattleSkillId",
        "ItemId",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_ExchangeOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_ExchangeOption() : base(typeof(MOD.Buff_ExchangeOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_ExchangeOption)obj;
            
            writer.WriteProperty("BattleSkillId", instance.BattleSkillId, ES3Type_int.Instance);
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_ExchangeOption)obj;
            // Each id has its own case, so a stream that holds only ItemId leaves BattleSkillId
            // untouched.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "BattleSkillId":
                        instance.BattleSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ItemId":
                        instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Ids missing from the stream keep the constructor's values.
            var instance = new MOD.Buff_ExchangeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_ExchangeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ExchangeOptionArray() : base(typeof(MOD.Buff_ExchangeOption[]), ES3UserType_MOD_Buff_ExchangeOption.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores an enemy-target buff as an Id and SourceKey. The first-aid option further down has
    /// the same layout, but the two remain separate serializers bound to different runtime types.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "Id",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_EnemyTargetBuff : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_EnemyTargetBuff() : base(typeof(MOD.Buff_EnemyTargetBuff))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_EnemyTargetBuff)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_EnemyTargetBuff)obj;
            // A stored Id of 9 is assigned directly; there is no check on its range.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_EnemyTargetBuff();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_EnemyTargetBuffArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_EnemyTargetBuffArray() : base(typeof(MOD.Buff_EnemyTargetBuff[]), ES3UserType_MOD_Buff_EnemyTargetBuff.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores a hide-state option whose only field is SourceKey, so reading an empty property set
    /// returns an object identical to a freshly constructed one.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_EnterHideStateOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_EnterHideStateOption() : base(typeof(MOD.Buff_EnterHideStateOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_EnterHideStateOption)obj;
            
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_EnterHideStateOption)obj;
            // Any name other than SourceKey is skipped, which keeps the loop aligned even when the
            // stream holds more entries.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_EnterHideStateOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_EnterHideStateOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_EnterHideStateOptionArray() : base(typeof(MOD.Buff_EnterHideStateOption[]), ES3UserType_MOD_Buff_EnterHideStateOption.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores a first-aid option as an Id and SourceKey, with the same read and write pattern as
    /// the enemy-target buff.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "Id",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_FirstAidOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_FirstAidOption() : base(typeof(MOD.Buff_FirstAidOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_FirstAidOption)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_FirstAidOption)obj;
            // Both cases assign directly; a SourceKey that appears twice keeps the later value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_FirstAidOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_FirstAidOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer is read from its static Instance at construction, so the
        /// first-aid serializer must be built first.
        /// </summary>
        public ES3UserType_MOD_Buff_FirstAidOptionArray() : base(typeof(MOD.Buff_FirstAidOption[]), ES3UserType_MOD_Buff_FirstAidOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Array serializer for disaster-delusion options. It takes the element serializer's Instance
    /// when constructed, so that element type has to be built beforehand.
    /// </summary>
    public class ES3UserType_MOD_Buff_DisasterDelusionEffectOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_DisasterDelusionEffectOptionArray() : base(typeof(MOD.Buff_DisasterDelusionEffectOption[]), ES3UserType_MOD_Buff_DisasterDelusionEffectOption.Instance)
        {
            Instance = this;
        }
    }



    /// <summary>
    /// Stores a filter check. Three nested filter objects go through their own registered
    /// serializers, while the battle-role list is resolved by type on each write.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "FilterType",
        "RoleFilter",
        "SelfItemFilter",
        "SelfTraitFilter",
        "CompareType",
        "CompareValue",
        "SceneAddFilter"
    })]
    public class ES3UserType_MOD_Buff_FilterCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_FilterCheck() : base(typeof(MOD.Buff_FilterCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_FilterCheck)obj;
            
            writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
            // Each filter object uses the matching serializer's shared Instance, so those
            // serializers must exist before anything is written.
            writer.WriteProperty("RoleFilter", instance.RoleFilter, ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
            writer.WriteProperty("SelfItemFilter", instance.SelfItemFilter, ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
            writer.WriteProperty("SelfTraitFilter", instance.SelfTraitFilter, ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
            // The BattleRole list has no static serializer here, so it is handled like Elements in
            // the dice-result type: its serializer is looked up by type on every write.
            writer.WriteProperty("SceneAddFilter", instance.SceneAddFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::Game.BattleRole>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_FilterCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "FilterType":
                        // EFilterType is nested inside Buff_FilterCheck, so it is named through
                        // the buff type itself.
                        instance.FilterType = reader.Read<MOD.Buff_FilterCheck.EFilterType>(ES3Type_enum.Instance);
                        break;
                    case "RoleFilter":
                        instance.RoleFilter = reader.Read<BattleSkillEvent.BattleRoleFilter>(ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
                        break;
                    case "SelfItemFilter":
                        instance.SelfItemFilter = reader.Read<BattleSkillEvent.BattleItemFilter>(ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
                        break;
                    case "SelfTraitFilter":
                        instance.SelfTraitFilter = reader.Read<BattleSkillEvent.BattleTraitFilter>(ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
                        break;
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SceneAddFilter":
                        // As with Elements, the list is read without an explicit serializer, and
                        // the reader resolves one on its own.
                        instance.SceneAddFilter = reader.Read<System.Collections.Generic.List<global::Game.BattleRole>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Any of the seven properties missing from the stream keeps its constructor value, so
            // a partly stored check still loads.
            var instance = new MOD.Buff_FilterCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_FilterCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_FilterCheckArray() : base(typeof(MOD.Buff_FilterCheck[]), ES3UserType_MOD_Buff_FilterCheck.Instance)
        {
            Instance = this;
        }
    }
}
