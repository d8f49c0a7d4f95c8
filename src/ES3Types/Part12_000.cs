/*
 * Easy Save 3 (ES3) serializers for thirteen option and check types nested in BattleSkillEvent,
 * each paired with a serializer for arrays of that type. Each object serializer writes its type's
 * fields as named properties, using a serializer chosen for each field's type. To read, it walks
 * the stored property names, matches each name in a switch and skips names it does not know. A
 * fresh value is built through the parameterless ReadObject<T>, which constructs a default
 * instance and passes it to the overload that assigns the stored fields. Each constructor
 * publishes itself in a static Instance field, and each array serializer reads its element
 * serializer's Instance while it is being constructed, so the element serializer has to exist
 * first.
 */
using System.Collections.Generic;

namespace ES3Types
{
    /// <summary>
    /// These nine names match the keys WriteObject emits and the case labels ReadObject accepts. If
    /// a key changes in only one of those places, saved data for that field is skipped on load and
    /// the field keeps its default.
    /// </summary>
    [ES3Properties(new[] { "EattrType", "EheroType", "EskillType", "Type", "CompareWithSource", "TargetValue", "CompareWithMaxValue", "MaxValueRatio", "CheckCurDiceTarget" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TargetAttrCheck : ES3ObjectType
    {
        // Set by the constructor and overwritten by every later construction. TargetAttrCheckArray
        // copies whatever this holds at the moment that array serializer is constructed.
        public static ES3Type Instance;

        // The base call ties this serializer to the runtime type BattleSkillEvent.TargetAttrCheck,
        // and the body registers the static handle before anything else can read it.
        public ES3UserType_BattleSkillEvent_TargetAttrCheck()
            : base(typeof(BattleSkillEvent.TargetAttrCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Writes all nine fields every time, in a fixed order, including fields left at their
        // defaults. obj must be a TargetAttrCheck, and any other type fails at the cast.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TargetAttrCheck)obj;
            {
                // The three attribute-kind enums and Type all go through the one shared enum
                // serializer; the concrete enum type is named only on the read side.
                writer.WriteProperty("EattrType", instance.EattrType, ES3Type_enum.Instance);
                writer.WriteProperty("EheroType", instance.EheroType, ES3Type_enum.Instance);
                writer.WriteProperty("EskillType", instance.EskillType, ES3Type_enum.Instance);
                writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
                writer.WriteProperty("CompareWithSource", instance.CompareWithSource, ES3Type_bool.Instance);
                // TargetValue is stored as Int32 and MaxValueRatio as Single. Changing either
                // field's C# type means changing both the serializer passed here and the Read type
                // argument below.
                writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
                writer.WriteProperty("CompareWithMaxValue", instance.CompareWithMaxValue, ES3Type_bool.Instance);
                writer.WriteProperty("MaxValueRatio", instance.MaxValueRatio, ES3Type_float.Instance);
                writer.WriteProperty("CheckCurDiceTarget", instance.CheckCurDiceTarget, ES3Type_bool.Instance);
            }
        }

        // The order of properties in the saved data does not matter, because each one is matched
        // by name. For example, stored "MaxValueRatio" then "Type" assigns MaxValueRatio first and
        // Type second, and fields with no stored key are not touched.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TargetAttrCheck)obj;
            // Each iteration yields the next property name; the matching case must consume exactly
            // that property's value so that the following name lines up.
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "EattrType":
                        // The type argument supplies the concrete enum, ERoleExtraAttribute, that
                        // the shared enum serializer needs in order to produce a typed value.
                        instance.EattrType = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "EheroType":
                        instance.EheroType = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "EskillType":
                        // This enum comes from GamePlayEvent, not BattleSkillEvent, so a change to
                        // that type's enum affects loading here as well.
                        instance.EskillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "Type":
                        // EType is nested inside TargetAttrCheck itself; renaming or moving it
                        // requires updating this type argument.
                        instance.Type = reader.Read<BattleSkillEvent.TargetAttrCheck.EType>(ES3Type_enum.Instance);
                        break;
                    case "CompareWithSource":
                        instance.CompareWithSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TargetValue":
                        instance.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CompareWithMaxValue":
                        instance.CompareWithMaxValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "MaxValueRatio":
                        instance.MaxValueRatio = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "CheckCurDiceTarget":
                        instance.CheckCurDiceTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // A key with no case, for example one from a field that has since been
                    // removed, has its value skipped so that the loop can carry on with the next
                    // name.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds a TargetAttrCheck with its parameterless constructor, then lets the overload
        // above assign each stored field; T is forwarded unchanged.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TargetAttrCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Serializer for TargetAttrCheck[] that delegates each element to the object serializer above.
    /// </summary>
    public class ES3UserType_BattleSkillEvent_TargetAttrCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_BattleSkillEvent_TargetAttrCheck.Instance at construction time, so
        /// that serializer must already have been constructed, or this array serializer captures
        /// whatever the field held then.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TargetAttrCheckArray()
            : base(typeof(BattleSkillEvent.TargetAttrCheck[]), ES3UserType_BattleSkillEvent_TargetAttrCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Lists CheckType and IsSingleEnemyTarget, the two keys that WriteObject and ReadObject below
    /// also use.
    /// </summary>
    [ES3Properties(new[] { "CheckType", "IsSingleEnemyTarget" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TargetBehaviorCheck : ES3ObjectType
    {
        // Same handle rule as the other serializers here: assigned in the constructor and read
        // once by TargetBehaviorCheckArray.
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_TargetBehaviorCheck()
            : base(typeof(BattleSkillEvent.TargetBehaviorCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Writes CheckType through the enum serializer and IsSingleEnemyTarget through the bool
        // serializer; obj must be a TargetBehaviorCheck.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TargetBehaviorCheck)obj;
            {
                writer.WriteProperty("CheckType", instance.CheckType, ES3Type_enum.Instance);
                writer.WriteProperty("IsSingleEnemyTarget", instance.IsSingleEnemyTarget, ES3Type_bool.Instance);
            }
        }

        // If the save holds only "IsSingleEnemyTarget", CheckType is never assigned and keeps the
        // value the instance already had.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TargetBehaviorCheck)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "CheckType":
                        // ETaretCheckType, spelled as declared, is nested in TargetBehaviorCheck;
                        // the type argument must follow it if the enum moves.
                        instance.CheckType = reader.Read<BattleSkillEvent.TargetBehaviorCheck.ETaretCheckType>(ES3Type_enum.Instance);
                        break;
                    case "IsSingleEnemyTarget":
                        instance.IsSingleEnemyTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Unknown keys are skipped rather than rejected, so data carrying extra
                    // properties still loads.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a default TargetBehaviorCheck and passes it to the assigning overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TargetBehaviorCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TargetBehaviorCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the TargetBehaviorCheck serializer's Instance as the element serializer, which
        /// makes construction order matter.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TargetBehaviorCheckArray()
            : base(typeof(BattleSkillEvent.TargetBehaviorCheck[]), ES3UserType_BattleSkillEvent_TargetBehaviorCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Stores the life-state enum together with the Not flag.
    /// </summary>
    [ES3Properties(new[] { "State", "Not" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TargetLifeStateCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        // Registers this serializer for BattleSkillEvent.TargetLifeStateCheck and publishes it
        // through Instance.
        public ES3UserType_BattleSkillEvent_TargetLifeStateCheck()
            : base(typeof(BattleSkillEvent.TargetLifeStateCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Writes State as an enum and Not as a bool, in that order; obj must be a
        // TargetLifeStateCheck.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TargetLifeStateCheck)obj;
            {
                writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
                writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
            }
        }

        // Worked case: stored keys "Not": true and "Extra": 5 set Not to true, skip Extra and
        // leave State as it was.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TargetLifeStateCheck)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "State":
                        // ELifeState lives in the global namespace, hence the global:: qualifier.
                        instance.State = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates an empty TargetLifeStateCheck, has it assigned by the overload above and returns
        // it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TargetLifeStateCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TargetLifeStateCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array serializer whose elements use the TargetLifeStateCheck serializer captured at
        /// construction.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TargetLifeStateCheckArray()
            : base(typeof(BattleSkillEvent.TargetLifeStateCheck[]), ES3UserType_BattleSkillEvent_TargetLifeStateCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Three keys: CanSelectDeath, Target and Not.
    /// </summary>
    [ES3Properties(new[] { "CanSelectDeath", "Target", "Not" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TargetRoleCheck : ES3ObjectType
    {
        // Handle read by TargetRoleCheckArray's constructor and replaced on every construction.
        public static ES3Type Instance;

        // Binds the serializer to BattleSkillEvent.TargetRoleCheck.
        public ES3UserType_BattleSkillEvent_TargetRoleCheck()
            : base(typeof(BattleSkillEvent.TargetRoleCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Writes two bools and one int; Target is saved as a plain Int32 value.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TargetRoleCheck)obj;
            {
                writer.WriteProperty("CanSelectDeath", instance.CanSelectDeath, ES3Type_bool.Instance);
                writer.WriteProperty("Target", instance.Target, ES3Type_int.Instance);
                writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
            }
        }

        // Matches each stored key to one of the three fields; absent keys leave their fields
        // untouched.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TargetRoleCheck)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "CanSelectDeath":
                        instance.CanSelectDeath = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Target":
                        // Target is read back as Int32, which must stay in step with the
                        // ES3Type_int used when writing.
                        instance.Target = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Values under unrecognised keys are skipped.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Constructs a default TargetRoleCheck, then assigns the stored fields through the
        // overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TargetRoleCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TargetRoleCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer must be built before this array serializer, because its Instance
        /// is read here.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TargetRoleCheckArray()
            : base(typeof(BattleSkillEvent.TargetRoleCheck[]), ES3UserType_BattleSkillEvent_TargetRoleCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// A single key, IsEnemy.
    /// </summary>
    [ES3Properties(new[] { "IsEnemy" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TargetRoleSideCheck : ES3ObjectType
    {
        // Static handle for this serializer, used by TargetRoleSideCheckArray.
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_TargetRoleSideCheck()
            : base(typeof(BattleSkillEvent.TargetRoleSideCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Writes only the IsEnemy flag; obj must be a TargetRoleSideCheck.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TargetRoleSideCheck)obj;
            {
                writer.WriteProperty("IsEnemy", instance.IsEnemy, ES3Type_bool.Instance);
            }
        }

        // If "IsEnemy" is absent from the data, the loop assigns nothing and the instance keeps
        // its current value.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TargetRoleSideCheck)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsEnemy":
                        instance.IsEnemy = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // New default TargetRoleSideCheck, assigned through the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TargetRoleSideCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TargetRoleSideCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array serializer for TargetRoleSideCheck[], built on the element serializer's current
        /// Instance.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TargetRoleSideCheckArray()
            : base(typeof(BattleSkillEvent.TargetRoleSideCheck[]), ES3UserType_BattleSkillEvent_TargetRoleSideCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// RoleTypes, a list of ERoleType, and the Not flag.
    /// </summary>
    [ES3Properties(new[] { "RoleTypes", "Not" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TargetRoleTypeCheck : ES3ObjectType
    {
        // Handle read by TargetRoleTypeCheckArray when that serializer is constructed.
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_TargetRoleTypeCheck()
            : base(typeof(BattleSkillEvent.TargetRoleTypeCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Unlike the other fields in this file, RoleTypes has no fixed serializer field, so the
        // write looks one up by type.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TargetRoleTypeCheck)obj;
            {
                // ES3TypeMgr.GetES3Type resolves the serializer for List<ERoleType> on every write
                // rather than caching it in this class.
                writer.WriteProperty("RoleTypes", instance.RoleTypes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::ERoleType>)));
                writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
            }
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TargetRoleTypeCheck)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RoleTypes":
                        // Read without an explicit ES3Type; the reader resolves the serializer
                        // from the List<ERoleType> type argument, the same type that was looked up
                        // on write.
                        instance.RoleTypes = reader.Read<List<global::ERoleType>>();
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Keys other than RoleTypes and Not are skipped.
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a default TargetRoleTypeCheck; RoleTypes is replaced only if the data holds that
        // key.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TargetRoleTypeCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TargetRoleTypeCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array form of TargetRoleTypeCheck, using the element serializer captured at
        /// construction.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TargetRoleTypeCheckArray()
            : base(typeof(BattleSkillEvent.TargetRoleTypeCheck[]), ES3UserType_BattleSkillEvent_TargetRoleTypeCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// The SanState enum and the Not flag.
    /// </summary>
    [ES3Properties(new[] { "SanState", "Not" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TargetSanStateCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        // Registers this serializer for BattleSkillEvent.TargetSanStateCheck.
        public ES3UserType_BattleSkillEvent_TargetSanStateCheck()
            : base(typeof(BattleSkillEvent.TargetSanStateCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Writes SanState through the shared enum serializer and Not as a bool; obj must be a
        // TargetSanStateCheck.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TargetSanStateCheck)obj;
            {
                writer.WriteProperty("SanState", instance.SanState, ES3Type_enum.Instance);
                writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
            }
        }

        // Assigns SanState and Not from whichever of the two keys are present, in any order.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TargetSanStateCheck)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "SanState":
                        // ESanState is global; the type argument tells the shared enum serializer
                        // which enum to produce.
                        instance.SanState = reader.Read<global::ESanState>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Default-constructs a TargetSanStateCheck and assigns it through the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TargetSanStateCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TargetSanStateCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the TargetSanStateCheck serializer's Instance, so that serializer must be
        /// constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TargetSanStateCheckArray()
            : base(typeof(BattleSkillEvent.TargetSanStateCheck[]), ES3UserType_BattleSkillEvent_TargetSanStateCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// One integer key, Id. TriggerDeathOption and TriggerRandomEventOption below have the same
    /// shape.
    /// </summary>
    [ES3Properties(new[] { "Id" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TeammatesCountCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        // Binds this serializer to BattleSkillEvent.TeammatesCountCheck and sets its handle.
        public ES3UserType_BattleSkillEvent_TeammatesCountCheck()
            : base(typeof(BattleSkillEvent.TeammatesCountCheck))
        {
            Instance = this;
            priority = 1;
        }


        // Writes Id as Int32; obj must be a TeammatesCountCheck.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TeammatesCountCheck)obj;
            {
                writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            }
        }

        // Only "Id" is recognised; every other stored key is skipped.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TeammatesCountCheck)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Returns a new TeammatesCountCheck whose Id comes from the data when present.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TeammatesCountCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TeammatesCountCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array serializer for TeammatesCountCheck[].
        /// </summary>
        public ES3UserType_BattleSkillEvent_TeammatesCountCheckArray()
            : base(typeof(BattleSkillEvent.TeammatesCountCheck[]), ES3UserType_BattleSkillEvent_TeammatesCountCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// IsBack and Distance; the type name TransformRolePostionOption is used as declared.
    /// </summary>
    [ES3Properties(new[] { "IsBack", "Distance" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TransformRolePostionOption : ES3ObjectType
    {
        public static ES3Type Instance;

        // Registers this serializer for BattleSkillEvent.TransformRolePostionOption.
        public ES3UserType_BattleSkillEvent_TransformRolePostionOption()
            : base(typeof(BattleSkillEvent.TransformRolePostionOption))
        {
            Instance = this;
            priority = 1;
        }


        // Writes the IsBack bool, then Distance as a single-precision float.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TransformRolePostionOption)obj;
            {
                writer.WriteProperty("IsBack", instance.IsBack, ES3Type_bool.Instance);
                writer.WriteProperty("Distance", instance.Distance, ES3Type_float.Instance);
            }
        }

        // Assigns IsBack and Distance from their keys; missing keys leave their fields as they
        // were.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TransformRolePostionOption)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsBack":
                        instance.IsBack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Distance":
                        // Distance is read as Single, matching the ES3Type_float used on write.
                        instance.Distance = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Default TransformRolePostionOption, assigned through the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TransformRolePostionOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TransformRolePostionOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the TransformRolePostionOption serializer's Instance as the element serializer.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TransformRolePostionOptionArray()
            : base(typeof(BattleSkillEvent.TransformRolePostionOption[]), ES3UserType_BattleSkillEvent_TransformRolePostionOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Twelve keys: a target enum, three bool-and-id pairs for battle, monster and magic skill
    /// effects, and five more bool flags.
    /// </summary>
    [ES3Properties(new[] { "TargetType", "TriggerBattleSkillEffect", "BattleSkillId", "TriggerMonsterSkillEffect", "MonsterSkillId", "TriggerMagicEffect", "MagicSkillId", "UseLastSkillRecord", "TriggerHandAttackSkill", "AIActionSelectFirst", "MagicNoCost", "IgnoreDiceCheck" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TriggerBattleActionEffect : ES3ObjectType
    {
        // Handle read by TriggerBattleActionEffectArray at its construction.
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_TriggerBattleActionEffect()
            : base(typeof(BattleSkillEvent.TriggerBattleActionEffect))
        {
            Instance = this;
            priority = 1;
        }


        // Writes all twelve fields in the order listed above, each bool paired with its int id
        // even when the bool is false; obj must be a TriggerBattleActionEffect.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TriggerBattleActionEffect)obj;
            {
                // TargetType uses BattleSkillEvent.ETargetType, the same enum that
                // TriggerRoleConceptTraitEffect stores.
                writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
                writer.WriteProperty("TriggerBattleSkillEffect", instance.TriggerBattleSkillEffect, ES3Type_bool.Instance);
                writer.WriteProperty("BattleSkillId", instance.BattleSkillId, ES3Type_int.Instance);
                writer.WriteProperty("TriggerMonsterSkillEffect", instance.TriggerMonsterSkillEffect, ES3Type_bool.Instance);
                writer.WriteProperty("MonsterSkillId", instance.MonsterSkillId, ES3Type_int.Instance);
                writer.WriteProperty("TriggerMagicEffect", instance.TriggerMagicEffect, ES3Type_bool.Instance);
                writer.WriteProperty("MagicSkillId", instance.MagicSkillId, ES3Type_int.Instance);
                writer.WriteProperty("UseLastSkillRecord", instance.UseLastSkillRecord, ES3Type_bool.Instance);
                writer.WriteProperty("TriggerHandAttackSkill", instance.TriggerHandAttackSkill, ES3Type_bool.Instance);
                writer.WriteProperty("AIActionSelectFirst", instance.AIActionSelectFirst, ES3Type_bool.Instance);
                writer.WriteProperty("MagicNoCost", instance.MagicNoCost, ES3Type_bool.Instance);
                writer.WriteProperty("IgnoreDiceCheck", instance.IgnoreDiceCheck, ES3Type_bool.Instance);
            }
        }

        // Each of the twelve keys is handled independently, so a save holding only "MagicSkillId"
        // changes that field alone.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TriggerBattleActionEffect)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        // The type argument ETargetType tells the shared enum serializer which
                        // enum to return.
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "TriggerBattleSkillEffect":
                        instance.TriggerBattleSkillEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "BattleSkillId":
                        instance.BattleSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "TriggerMonsterSkillEffect":
                        instance.TriggerMonsterSkillEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "MonsterSkillId":
                        instance.MonsterSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "TriggerMagicEffect":
                        instance.TriggerMagicEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "MagicSkillId":
                        instance.MagicSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "UseLastSkillRecord":
                        instance.UseLastSkillRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TriggerHandAttackSkill":
                        instance.TriggerHandAttackSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "AIActionSelectFirst":
                        instance.AIActionSelectFirst = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "MagicNoCost":
                        instance.MagicNoCost = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IgnoreDiceCheck":
                        instance.IgnoreDiceCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Keys outside the twelve listed are skipped.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds a TriggerBattleActionEffect with its parameterless constructor and assigns the
        // stored fields through the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TriggerBattleActionEffect();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TriggerBattleActionEffectArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array serializer for TriggerBattleActionEffect[]; its element serializer must already be
        /// constructed.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TriggerBattleActionEffectArray()
            : base(typeof(BattleSkillEvent.TriggerBattleActionEffect[]), ES3UserType_BattleSkillEvent_TriggerBattleActionEffect.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// A single integer key, Id.
    /// </summary>
    [ES3Properties(new[] { "Id" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TriggerDeathOption : ES3ObjectType
    {
        public static ES3Type Instance;

        // Binds to BattleSkillEvent.TriggerDeathOption and publishes the handle.
        public ES3UserType_BattleSkillEvent_TriggerDeathOption()
            : base(typeof(BattleSkillEvent.TriggerDeathOption))
        {
            Instance = this;
            priority = 1;
        }


        // Writes Id as Int32; obj must be a TriggerDeathOption.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TriggerDeathOption)obj;
            {
                writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            }
        }

        // Assigns Id when present and skips any other key.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TriggerDeathOption)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // New TriggerDeathOption, assigned through the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TriggerDeathOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TriggerDeathOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the TriggerDeathOption serializer's Instance at construction time.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TriggerDeathOptionArray()
            : base(typeof(BattleSkillEvent.TriggerDeathOption[]), ES3UserType_BattleSkillEvent_TriggerDeathOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// A single integer key, Id, laid out the same way as TriggerDeathOption.
    /// </summary>
    [ES3Properties(new[] { "Id" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TriggerRandomEventOption : ES3ObjectType
    {
        public static ES3Type Instance;

        // Registers this serializer for BattleSkillEvent.TriggerRandomEventOption.
        public ES3UserType_BattleSkillEvent_TriggerRandomEventOption()
            : base(typeof(BattleSkillEvent.TriggerRandomEventOption))
        {
            Instance = this;
            priority = 1;
        }


        // Writes Id through the int serializer; obj must be a TriggerRandomEventOption.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TriggerRandomEventOption)obj;
            {
                writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            }
        }

        // Only "Id" is assigned; everything else is skipped.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TriggerRandomEventOption)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Returns a default TriggerRandomEventOption, assigned by the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TriggerRandomEventOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TriggerRandomEventOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array serializer whose element serializer is captured from TriggerRandomEventOption's
        /// Instance.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TriggerRandomEventOptionArray()
            : base(typeof(BattleSkillEvent.TriggerRandomEventOption[]), ES3UserType_BattleSkillEvent_TriggerRandomEventOption.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// A single key, TargetType.
    /// </summary>
    [ES3Properties(new[] { "TargetType" })]
    [UnityEngine.Scripting.Preserve]
    public class ES3UserType_BattleSkillEvent_TriggerRoleConceptTraitEffect : ES3ObjectType
    {
        public static ES3Type Instance;

        // Binds to BattleSkillEvent.TriggerRoleConceptTraitEffect and sets the static handle.
        public ES3UserType_BattleSkillEvent_TriggerRoleConceptTraitEffect()
            : base(typeof(BattleSkillEvent.TriggerRoleConceptTraitEffect))
        {
            Instance = this;
            priority = 1;
        }


        // Writes TargetType through the shared enum serializer; obj must be a
        // TriggerRoleConceptTraitEffect.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.TriggerRoleConceptTraitEffect)obj;
            {
                writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            }
        }

        // Assigns TargetType if stored; any other key is skipped.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.TriggerRoleConceptTraitEffect)obj;
            foreach (var propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        // Uses BattleSkillEvent.ETargetType, so a change to that enum affects both
                        // this type and TriggerBattleActionEffect.
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a default TriggerRoleConceptTraitEffect and assigns it through the overload
        // above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEvent.TriggerRoleConceptTraitEffect();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TriggerRoleConceptTraitEffectArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Last array serializer in the file; like the others, it needs its element serializer
        /// constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TriggerRoleConceptTraitEffectArray()
            : base(typeof(BattleSkillEvent.TriggerRoleConceptTraitEffect[]), ES3UserType_BattleSkillEvent_TriggerRoleConceptTraitEffect.Instance)
        {
            Instance = this;
        }
    }
}
