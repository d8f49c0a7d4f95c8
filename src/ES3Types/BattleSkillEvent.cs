/*
 * Save and load a family of nested `BattleSkillEvent` option and check classes through Easy Save 3
 * by writing each field as a named property and reading it back by name. Each object serializer
 * has a matching array serializer, and the array serializer reuses the object serializer's static
 * `Instance` as its element type, so the object serializer must be constructed first. Reading goes
 * through two overloads. The one without an object creates a new instance with the parameterless
 * constructor and hands it to the one that fills an existing instance. That filling loop matches
 * every stored key against a fixed set of names and skips any key it does not know.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    /// <summary>
    /// Serializes `Buff_RoleBehaviourCheck` arrays by handing each element to the element
    /// serializer named in the base call.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_Buff_RoleBehaviourCheckArray : ES3ArrayType
    {
        /// <summary>
        /// Holds the most recently constructed instance of this serializer; a later construction
        /// overwrites it.
        /// </summary>
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's `Instance` is read once here and stored by the base class, so
        /// the element serializer must already exist; until it is constructed its static field is
        /// still null.
        /// </summary>
        public ES3UserType_BattleSkillEvent_Buff_RoleBehaviourCheckArray()
            : base(typeof(BattleSkillEvent.Buff_RoleBehaviourCheck[]), ES3UserType_BattleSkillEvent_Buff_RoleBehaviourCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// `Preserve` stops Unity's managed code stripping from removing this class. `ES3Properties`
    /// lists the property names, in the same order that `WriteObject` writes them.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("CheckByAllEnemyCount", "LeastBulletOrCharge")]
    public class ES3UserType_BattleSkillEvent_BulletOrChargeCheck : ES3ObjectType
    {
        /// <summary>
        /// Static handle to this serializer, read by the matching array serializer below when that
        /// one is constructed.
        /// </summary>
        public static ES3Type Instance;

        /// <summary>
        /// The `typeof` passed to the base tells the library which runtime type this serializer
        /// handles.
        /// </summary>
        public ES3UserType_BattleSkillEvent_BulletOrChargeCheck() : base(typeof(BattleSkillEvent.BulletOrChargeCheck))
        {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// Writes each field under a fixed string key with an explicit value serializer. A key
        /// written here is only loaded back if the identical string appears as a case in
        /// `ReadObject`.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws `InvalidCastException` if `obj` is not a `BulletOrChargeCheck`.
            var instance = (BattleSkillEvent.BulletOrChargeCheck)obj;
            writer.WriteProperty("CheckByAllEnemyCount", instance.CheckByAllEnemyCount, ES3Type_bool.Instance);
            writer.WriteProperty("LeastBulletOrCharge", instance.LeastBulletOrCharge, ES3Type_int.Instance);
        }

        /// <summary>
        /// Fills an existing object by key name, not by position. A save holding
        /// `LeastBulletOrCharge` before `CheckByAllEnemyCount` still sets both fields. A key that
        /// appears twice is assigned twice, so its last value wins. A key that is absent leaves
        /// that field with whatever value the object already held.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.BulletOrChargeCheck)obj;
            // Each pass yields one stored key name; the matching case must consume that key's
            // value before the loop moves on to the next name.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    // This string must match the key written in `WriteObject` exactly. If one side
                    // is renamed, old saves fall through to `Skip` and the field keeps its prior
                    // value.
                    case "CheckByAllEnemyCount":
                        instance.CheckByAllEnemyCount = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "LeastBulletOrCharge":
                        instance.LeastBulletOrCharge = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    // The `default` branch catches any key that this class no longer or never had.
                    default:
                        // Consumes the value of the unrecognised key so the next loop pass starts
                        // at the following key name; this lets saves with extra keys still load.
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a fresh object with the parameterless constructor, then reuses the filling
        /// overload. Fields missing from the save therefore keep the constructor's defaults rather
        /// than values from any earlier object.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.BulletOrChargeCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `BulletOrChargeCheck[]`, delegating every element to the object
    /// serializer above.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_BulletOrChargeCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Needs `ES3UserType_BattleSkillEvent_BulletOrChargeCheck` to be constructed first,
        /// because its `Instance` becomes the element type here.
        /// </summary>
        public ES3UserType_BattleSkillEvent_BulletOrChargeCheckArray()
            : base(typeof(BattleSkillEvent.BulletOrChargeCheck[]), ES3UserType_BattleSkillEvent_BulletOrChargeCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `BulletSparyOption`, whose only stored property is the string `Id`.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Id")]
    public class ES3UserType_BattleSkillEvent_BulletSparyOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_BulletSparyOption() : base(typeof(BattleSkillEvent.BulletSparyOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.BulletSparyOption)obj;
            // `Id` is stored through the string serializer under the key `Id`, which the reader
            // below compares against.
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.BulletSparyOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                // With one known key, an `if`/`else` does the same job as the `switch` used
                // elsewhere: it reads `Id`, and skips every other key.
                if (propertyName == "Id")
                    instance.Id = reader.Read<string>(ES3Type_string.Instance);
                else
                    reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new object starts from its constructor defaults, so a save without `Id` leaves
            // `Id` at that default.
            var instance = new BattleSkillEvent.BulletSparyOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `BulletSparyOption[]`, built on the single-property serializer above.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_BulletSparyOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads `ES3UserType_BattleSkillEvent_BulletSparyOption.Instance` at construction, so that
        /// serializer must be constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_BulletSparyOptionArray()
            : base(typeof(BattleSkillEvent.BulletSparyOption[]), ES3UserType_BattleSkillEvent_BulletSparyOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `CareerSpecialSkillUnlockCheck`, storing an int `SkillId` and a bool `Not`.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("SkillId", "Not")]
    public class ES3UserType_BattleSkillEvent_CareerSpecialSkillUnlockCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_CareerSpecialSkillUnlockCheck() : base(typeof(BattleSkillEvent.CareerSpecialSkillUnlockCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.CareerSpecialSkillUnlockCheck)obj;
            // `SkillId` goes through the int serializer and `Not` through the bool serializer; the
            // read side must use the same pair of types.
            writer.WriteProperty("SkillId", instance.SkillId, ES3Type_int.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Same name-driven filling loop as above; keys other than `SkillId` and `Not` are
            // skipped.
            var instance = (BattleSkillEvent.CareerSpecialSkillUnlockCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "SkillId":
                        instance.SkillId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new object is created before filling, so an empty property list yields an object
            // holding only constructor defaults.
            var instance = new BattleSkillEvent.CareerSpecialSkillUnlockCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `CareerSpecialSkillUnlockCheck[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_CareerSpecialSkillUnlockCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on `ES3UserType_BattleSkillEvent_CareerSpecialSkillUnlockCheck.Instance` already
        /// being set when this constructor runs.
        /// </summary>
        public ES3UserType_BattleSkillEvent_CareerSpecialSkillUnlockCheckArray()
            : base(typeof(BattleSkillEvent.CareerSpecialSkillUnlockCheck[]), ES3UserType_BattleSkillEvent_CareerSpecialSkillUnlockCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `ChangeAIStrategyOption`, which mixes two scalar fields with a list of
    /// `StrategyKeyElement` values.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("UseSameKey", "StrategyKey", "BindingElements")]
    public class ES3UserType_BattleSkillEvent_ChangeAIStrategyOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ChangeAIStrategyOption() : base(typeof(BattleSkillEvent.ChangeAIStrategyOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ChangeAIStrategyOption)obj;
            // Scalars use the fixed bool and string serializers. The list on the following line
            // needs a serializer looked up at run time.
            writer.WriteProperty("UseSameKey", instance.UseSameKey, ES3Type_bool.Instance);
            writer.WriteProperty("StrategyKey", instance.StrategyKey, ES3Type_string.Instance);
            // `ES3TypeMgr.GetES3Type` resolves the serializer for the whole
            // `List<StrategyKeyElement>` type on every write, and that serializer handles each
            // element.
            writer.WriteProperty("BindingElements", instance.BindingElements,
                ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Reads by key name, so the list may appear before or after `UseSameKey` and
            // `StrategyKey` in the save.
            var instance = (BattleSkillEvent.ChangeAIStrategyOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "UseSameKey":
                        instance.UseSameKey = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "StrategyKey":
                        instance.StrategyKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "BindingElements":
                        // No serializer is passed here; the generic argument
                        // `List<StrategyKeyElement>` tells the reader what to build, which matches
                        // the type looked up on the write side.
                        instance.BindingElements = reader.Read<List<GamePlayEvent.Battle.SetAIStrategyKeyOption.StrategyKeyElement>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A freshly constructed option keeps its constructor default for `BindingElements`
            // whenever the save has no such key.
            var instance = new BattleSkillEvent.ChangeAIStrategyOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `ChangeAIStrategyOption[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_ChangeAIStrategyOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Requires the `ChangeAIStrategyOption` serializer to be constructed beforehand, because
        /// its `Instance` is taken as the element type here.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ChangeAIStrategyOptionArray()
            : base(typeof(BattleSkillEvent.ChangeAIStrategyOption[]), ES3UserType_BattleSkillEvent_ChangeAIStrategyOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `ChangeLifeStateOption`, storing two enum fields and one bool.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("LifeState", "TargetType", "EnableFracture")]
    public class ES3UserType_BattleSkillEvent_ChangeLifeStateOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ChangeLifeStateOption() : base(typeof(BattleSkillEvent.ChangeLifeStateOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ChangeLifeStateOption)obj;
            // Both enums, of different enum types, go through the same shared `ES3Type_enum`
            // serializer.
            writer.WriteProperty("LifeState", instance.LifeState, ES3Type_enum.Instance);
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("EnableFracture", instance.EnableFracture, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // On load, the generic argument of each `Read` call picks the enum type to convert the
            // shared enum encoding back into.
            var instance = (BattleSkillEvent.ChangeLifeStateOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "LifeState":
                        // `ELifeState` is supplied here so the stored value becomes that enum;
                        // `TargetType` below uses `BattleSkillEvent.ETargetType` in the same way.
                        instance.LifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
                        break;
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "EnableFracture":
                        instance.EnableFracture = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields missing from the save stay at the values set by `ChangeLifeStateOption`'s
            // parameterless constructor.
            var instance = new BattleSkillEvent.ChangeLifeStateOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `ChangeLifeStateOption[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_ChangeLifeStateOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes its element serializer from
        /// `ES3UserType_BattleSkillEvent_ChangeLifeStateOption.Instance`, which must already be
        /// assigned.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ChangeLifeStateOptionArray()
            : base(typeof(BattleSkillEvent.ChangeLifeStateOption[]), ES3UserType_BattleSkillEvent_ChangeLifeStateOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `ChangeMagicSkipCostCountOption`, whose only stored field is the int `Count`.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Count")]
    public class ES3UserType_BattleSkillEvent_ChangeMagicSkipCostCountOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ChangeMagicSkipCostCountOption() : base(typeof(BattleSkillEvent.ChangeMagicSkipCostCountOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ChangeMagicSkipCostCountOption)obj;
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.ChangeMagicSkipCostCountOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Only the key `Count` is read; every other key's value is skipped so the loop
                // stays aligned on key names.
                if (propertyName == "Count")
                    instance.Count = reader.Read<int>(ES3Type_int.Instance);
                else
                    reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A save without a `Count` key produces an object whose `Count` keeps its constructor
            // default.
            var instance = new BattleSkillEvent.ChangeMagicSkipCostCountOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `ChangeMagicSkipCostCountOption[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_ChangeMagicSkipCostCountOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's `Instance` must be set before this runs, since it is captured
        /// here.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ChangeMagicSkipCostCountOptionArray()
            : base(typeof(BattleSkillEvent.ChangeMagicSkipCostCountOption[]), ES3UserType_BattleSkillEvent_ChangeMagicSkipCostCountOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `ChangeModelAlphaOption`, storing the bool `IsHide` and a target enum.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("IsHide", "TargetType")]
    public class ES3UserType_BattleSkillEvent_ChangeModelAlphaOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ChangeModelAlphaOption() : base(typeof(BattleSkillEvent.ChangeModelAlphaOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ChangeModelAlphaOption)obj;
            writer.WriteProperty("IsHide", instance.IsHide, ES3Type_bool.Instance);
            // `TargetType` is written through the shared enum serializer and read back as
            // `BattleSkillEvent.ETargetType`.
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Keys may come in any order; duplicates leave the last value, and unknown keys are
            // skipped.
            var instance = (BattleSkillEvent.ChangeModelAlphaOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsHide":
                        instance.IsHide = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The object is created with its parameterless constructor before the keys are
            // applied.
            var instance = new BattleSkillEvent.ChangeModelAlphaOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `ChangeModelAlphaOption[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_ChangeModelAlphaOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on `ES3UserType_BattleSkillEvent_ChangeModelAlphaOption` having been constructed
        /// first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ChangeModelAlphaOptionArray()
            : base(typeof(BattleSkillEvent.ChangeModelAlphaOption[]), ES3UserType_BattleSkillEvent_ChangeModelAlphaOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `ChangePassiveCheckSkillInBattleOption`: four enum fields of four different
    /// enum types and one bool.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("TargetType", "OverrideAttr", "OverrideSkill", "OverrideExtraAttr", "IsRemove")]
    public class ES3UserType_BattleSkillEvent_ChangePassiveCheckSkillInBattleOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ChangePassiveCheckSkillInBattleOption() : base(typeof(BattleSkillEvent.ChangePassiveCheckSkillInBattleOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ChangePassiveCheckSkillInBattleOption)obj;
            // All four enums share `ES3Type_enum`, so the stored data alone does not carry the
            // enum type; the reader supplies it per key.
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("OverrideAttr", instance.OverrideAttr, ES3Type_enum.Instance);
            writer.WriteProperty("OverrideSkill", instance.OverrideSkill, ES3Type_enum.Instance);
            writer.WriteProperty("OverrideExtraAttr", instance.OverrideExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Each case names the exact enum type to rebuild. If a field's declared enum type
            // changes, the type argument in its case must change with it.
            var instance = (BattleSkillEvent.ChangePassiveCheckSkillInBattleOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "OverrideAttr":
                        // `OverrideAttr` is read as `EHeroAttribute`, `OverrideSkill` as
                        // `GamePlayEvent.EExploreSkill`, and `OverrideExtraAttr` as
                        // `ERoleExtraAttribute`.
                        instance.OverrideAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "OverrideSkill":
                        instance.OverrideSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "OverrideExtraAttr":
                        instance.OverrideExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new instance is built before filling, so any enum absent from the save keeps its
            // constructor default.
            var instance = new BattleSkillEvent.ChangePassiveCheckSkillInBattleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `ChangePassiveCheckSkillInBattleOption[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_ChangePassiveCheckSkillInBattleOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element serializer's `Instance` at construction; that serializer must be
        /// constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ChangePassiveCheckSkillInBattleOptionArray()
            : base(typeof(BattleSkillEvent.ChangePassiveCheckSkillInBattleOption[]), ES3UserType_BattleSkillEvent_ChangePassiveCheckSkillInBattleOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `ChangeRoleTagOption`, storing two enums, a list of `ERoleTag` and a bool.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("TargetType", "ChangeType", "Tags", "RecoverOnRemove")]
    public class ES3UserType_BattleSkillEvent_ChangeRoleTagOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ChangeRoleTagOption() : base(typeof(BattleSkillEvent.ChangeRoleTagOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.ChangeRoleTagOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            // The `List<ERoleTag>` serializer is looked up by type on each write, in the same way
            // as `BindingElements` above.
            writer.WriteProperty("Tags", instance.Tags, ES3TypeMgr.GetES3Type(typeof(List<ERoleTag>)));
            writer.WriteProperty("RecoverOnRemove", instance.RecoverOnRemove, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Handles scalars and the list by key name; order in the save is irrelevant.
            var instance = (BattleSkillEvent.ChangeRoleTagOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "ChangeType":
                        // `ChangeType` is rebuilt as `MOD.EAddChangeMode` through the shared enum
                        // serializer.
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "Tags":
                        // The list is read by generic type alone, matching the type used for the
                        // lookup on the write side.
                        instance.Tags = reader.Read<List<ERoleTag>>();
                        break;
                    case "RecoverOnRemove":
                        instance.RecoverOnRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A `Tags` key missing from the save leaves the constructor's default for `Tags` on
            // the new object.
            var instance = new BattleSkillEvent.ChangeRoleTagOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `ChangeRoleTagOption[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_ChangeRoleTagOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The `ChangeRoleTagOption` serializer must already exist, because its `Instance` becomes
        /// the element type here.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ChangeRoleTagOptionArray()
            : base(typeof(BattleSkillEvent.ChangeRoleTagOption[]), ES3UserType_BattleSkillEvent_ChangeRoleTagOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `ChangeValueOption`, the widest here with thirteen properties: enums, bools,
    /// two floats and a string `Value`.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Attribute", "ExtraAttribute", "Skill", "TargetType", "IsTemp", "IsCover", "Value", "ChangeByRatio", "ChangeRatio", "ChangeToMax", "MaxRatio", "IsTrackSource", "IsRemove")]
    public class ES3UserType_BattleSkillEvent_ChangeValueOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_ChangeValueOption() : base(typeof(BattleSkillEvent.ChangeValueOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // Writes all thirteen keys in the order listed in `ES3Properties`. Reading does not
            // depend on that order, only on every name matching a case below.
            var instance = (BattleSkillEvent.ChangeValueOption)obj;
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttribute", instance.ExtraAttribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("IsTemp", instance.IsTemp, ES3Type_bool.Instance);
            writer.WriteProperty("IsCover", instance.IsCover, ES3Type_bool.Instance);
            // `Value` is stored as a string, while `ChangeRatio` and `MaxRatio` are stored as
            // floats; each read case must use the same serializer as its write.
            writer.WriteProperty("Value", instance.Value, ES3Type_string.Instance);
            writer.WriteProperty("ChangeByRatio", instance.ChangeByRatio, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeRatio", instance.ChangeRatio, ES3Type_float.Instance);
            writer.WriteProperty("ChangeToMax", instance.ChangeToMax, ES3Type_bool.Instance);
            writer.WriteProperty("MaxRatio", instance.MaxRatio, ES3Type_float.Instance);
            writer.WriteProperty("IsTrackSource", instance.IsTrackSource, ES3Type_bool.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Each of the thirteen keys has its own case. A stored key not among them, for example
            // one from a removed field, reaches `default` and is skipped.
            var instance = (BattleSkillEvent.ChangeValueOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Attribute":
                        instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "ExtraAttribute":
                        instance.ExtraAttribute = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Skill":
                        instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "IsTemp":
                        instance.IsTemp = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsCover":
                        instance.IsCover = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "Value":
                        instance.Value = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "ChangeByRatio":
                        instance.ChangeByRatio = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ChangeRatio":
                        // `ChangeRatio` is read back through the float serializer, the same one
                        // that wrote it.
                        instance.ChangeRatio = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "ChangeToMax":
                        instance.ChangeToMax = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "MaxRatio":
                        instance.MaxRatio = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "IsTrackSource":
                        instance.IsTrackSource = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    // Unmatched keys land here so that their values are consumed rather than
                    // misread as the next key name.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Creates the option with its parameterless constructor; keys absent from the save
            // keep that constructor's values.
            var instance = new BattleSkillEvent.ChangeValueOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `ChangeValueOption[]`.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_ChangeValueOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses `ES3UserType_BattleSkillEvent_ChangeValueOption.Instance` as the element type, so
        /// that serializer must be constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_ChangeValueOptionArray()
            : base(typeof(BattleSkillEvent.ChangeValueOption[]), ES3UserType_BattleSkillEvent_ChangeValueOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Serializer for `CheckBattleActionOption`: ten bools, an int `SkillId` and an
    /// `EBattleActionType` enum, twelve properties in all.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("CheckLastUseRecord", "CheckHaveLastRecord", "CheckId", "CheckMonsterSkill", "CheckMagicSkill", "SkillId", "IsBattleSkill", "IsMagicSkill", "IsAttackSkill", "CheckBattleSkillType", "BattleSkillType", "Not")]
    public class ES3UserType_BattleSkillEvent_CheckBattleActionOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_CheckBattleActionOption() : base(typeof(BattleSkillEvent.CheckBattleActionOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // Writes all twelve keys, including `Not`, so each one round-trips through the
            // matching case in `ReadObject`.
            var instance = (BattleSkillEvent.CheckBattleActionOption)obj;
            writer.WriteProperty("CheckLastUseRecord", instance.CheckLastUseRecord, ES3Type_bool.Instance);
            writer.WriteProperty("CheckHaveLastRecord", instance.CheckHaveLastRecord, ES3Type_bool.Instance);
            writer.WriteProperty("CheckId", instance.CheckId, ES3Type_bool.Instance);
            writer.WriteProperty("CheckMonsterSkill", instance.CheckMonsterSkill, ES3Type_bool.Instance);
            writer.WriteProperty("CheckMagicSkill", instance.CheckMagicSkill, ES3Type_bool.Instance);
            writer.WriteProperty("SkillId", instance.SkillId, ES3Type_int.Instance);
            writer.WriteProperty("IsBattleSkill", instance.IsBattleSkill, ES3Type_bool.Instance);
            writer.WriteProperty("IsMagicSkill", instance.IsMagicSkill, ES3Type_bool.Instance);
            writer.WriteProperty("IsAttackSkill", instance.IsAttackSkill, ES3Type_bool.Instance);
            writer.WriteProperty("CheckBattleSkillType", instance.CheckBattleSkillType, ES3Type_bool.Instance);
            // `BattleSkillType` uses the shared enum serializer; the read case restores it as
            // `EBattleActionType`.
            writer.WriteProperty("BattleSkillType", instance.BattleSkillType, ES3Type_enum.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Same filling pattern: each key sets exactly one field, and keys that recur overwrite
            // that field with their later value.
            var instance = (BattleSkillEvent.CheckBattleActionOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "CheckLastUseRecord":
                        instance.CheckLastUseRecord = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CheckHaveLastRecord":
                        instance.CheckHaveLastRecord = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CheckId":
                        instance.CheckId = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CheckMonsterSkill":
                        instance.CheckMonsterSkill = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CheckMagicSkill":
                        instance.CheckMagicSkill = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SkillId":
                        // `SkillId` is the only int among the twelve properties; every other case
                        // except `BattleSkillType` reads a bool.
                        instance.SkillId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "IsBattleSkill":
                        instance.IsBattleSkill = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsMagicSkill":
                        instance.IsMagicSkill = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsAttackSkill":
                        instance.IsAttackSkill = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CheckBattleSkillType":
                        instance.CheckBattleSkillType = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "BattleSkillType":
                        instance.BattleSkillType = reader.Read<EBattleActionType>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        // `Not` is read like the other flags; its effect on any check belongs to
                        // the code that uses the option.
                        instance.Not = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Starts from a new `CheckBattleActionOption`, so a partial save fills only the keys
            // it holds.
            var instance = new BattleSkillEvent.CheckBattleActionOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for `CheckBattleActionOption[]`, the last object and array pair in this
    /// set.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_CheckBattleActionOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads `ES3UserType_BattleSkillEvent_CheckBattleActionOption.Instance` here; it must be
        /// set before this serializer is built, or the element type passed to the base would be
        /// null.
        /// </summary>
        public ES3UserType_BattleSkillEvent_CheckBattleActionOptionArray()
            : base(typeof(BattleSkillEvent.CheckBattleActionOption[]), ES3UserType_BattleSkillEvent_CheckBattleActionOption.Instance)
        {
            Instance = this;
        }
    }
}
