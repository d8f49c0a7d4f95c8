/*
 * Provides Easy Save 3 serializers for nine MOD buff classes, and pairs each with an array
 * serializer. Every object serializer writes a fixed set of named properties in WriteObject and
 * restores them by name in ReadObject. The string keys in WriteObject, the switch cases in
 * ReadObject and the ES3Properties attribute list must therefore stay in step. ReadObject without
 * a target builds a fresh instance through the buff class's parameterless constructor, then fills
 * it through the overload that takes an existing object. Each array serializer reads its element
 * serializer's static Instance when it is constructed, so the element serializer has to be
 * constructed first.
 */
using System.Collections.Generic;
using UnityEngine.Scripting;

#pragma warning disable 0414

namespace ES3Types {
    #region 序列化内容

    /// <summary>
    /// Preserve keeps Unity's managed code stripping from removing this class. Nothing in this file
    /// constructs it directly.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute("TargetType", "TargetAddData", "ChangeType", "ItemIds", "AddProcessItem", "SourceKey")]
    public class ES3UserType_MOD_Buff_ChangeItemOption : ES3ObjectType {
        /// <summary>
        /// Set by the constructor. Until a serializer of this class has been created, it holds
        /// null, and any code reading it, such as the array serializer below, sees null.
        /// </summary>
        public static ES3Type Instance;

        /// <summary>
        /// Passing typeof(MOD.Buff_ChangeItemOption) to ES3ObjectType ties this serializer to that
        /// class. The body publishes the new object in Instance, so constructing a second one
        /// replaces the reference.
        /// </summary>
        public ES3UserType_MOD_Buff_ChangeItemOption() : base(typeof(MOD.Buff_ChangeItemOption)) {
            Instance = this;
            // Every object serializer in this file sets the same priority value of 1.
            priority = 1;
        }

        /// <summary>
        /// Writes the six properties in a fixed order, each with an explicit serializer. The key
        /// strings are what ReadObject matches on. Renaming a key here without renaming its case
        /// means that value is skipped on load.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeItemOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            // The list serializer is looked up from ES3TypeMgr by type on every write, rather than
            // held in a static field like the scalar serializers.
            writer.WriteProperty("ItemIds", instance.ItemIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
            writer.WriteProperty("AddProcessItem", instance.AddProcessItem, ES3Type_bool.Instance);
            // SourceKey is the last property written by every serializer in this file, and it
            // always goes through ES3Type_string.
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// Fills an existing object by walking the property names present in the saved data. The
        /// switch matches by name, so their order in the data does not matter. A property absent
        /// from the data leaves the field at whatever value the object already had. A name
        /// appearing twice would overwrite the earlier value with the later one.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeItemOption)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "ChangeType":
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "ItemIds":
                        // Read without an explicit serializer, so the reader resolves the
                        // List<int> serializer from the type argument. This matches the GetES3Type
                        // lookup used when writing. The loaded list replaces the field rather than
                        // being added to the old one.
                        instance.ItemIds = reader.Read<List<int>>();
                        break;
                    case "AddProcessItem":
                        instance.AddProcessItem = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Unknown names are skipped so the reader moves past their values and the loop
                    // can continue with the next property name instead of reading from the middle
                    // of a value.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the object with the parameterless constructor, then delegates all property
        /// handling to the overload above. Fields missing from the data keep the constructor's and
        /// field initializers' values.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeItemOption();
            // The same two-argument overload can also be called with an object that already
            // exists, in which case no new instance is made.
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Serializes MOD.Buff_ChangeItemOption[] by applying the element serializer given to the base
    /// class to each entry.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeItemOptionArray : ES3ArrayType {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_MOD_Buff_ChangeItemOption.Instance at construction. If the element
        /// serializer has not been created yet, this passes null, so creation order matters.
        /// </summary>
        public ES3UserType_MOD_Buff_ChangeItemOptionArray() : base(typeof(MOD.Buff_ChangeItemOption[]), ES3UserType_MOD_Buff_ChangeItemOption.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// Lists six properties: the two targeting fields shared with most serializers here, plus
    /// BottomValue, UseCurValue, IsRemove and SourceKey. The Hp variant below uses the identical
    /// list.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(
        "TargetType", "TargetAddData",
        "BottomValue", "UseCurValue", "IsRemove", "SourceKey"
    )]//集成基类的属性
    public class ES3UserType_MOD_Buff_ChangeSanBottomLimitOption : ES3ObjectType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeSanBottomLimitOption() : base(typeof(MOD.Buff_ChangeSanBottomLimitOption)) {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// Writes BottomValue as an int and the two flags as bools. The written keys match the
        /// attribute list above one for one.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeSanBottomLimitOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("BottomValue", instance.BottomValue, ES3Type_int.Instance);
            writer.WriteProperty("UseCurValue", instance.UseCurValue, ES3Type_bool.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// A save storing only BottomValue = 30 and IsRemove = true sets those two fields.
        /// TargetType, TargetAddData, UseCurValue and SourceKey keep the values the object already
        /// had.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeSanBottomLimitOption)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    // Read as int through ES3Type_int, the same serializer WriteObject uses, so
                    // the read type matches the written one.
                    case "BottomValue":
                        instance.BottomValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "UseCurValue":
                        instance.UseCurValue = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Any key outside the six listed is passed over here, so it never reaches a
                    // field of MOD.Buff_ChangeSanBottomLimitOption.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// For a fresh object with an empty property list, the result is just the newly constructed
        /// MOD.Buff_ChangeSanBottomLimitOption.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeSanBottomLimitOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array form of the San bottom-limit serializer. Each element is written and read by that
    /// serializer.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeSanBottomLimitOptionArray : ES3ArrayType {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_MOD_Buff_ChangeSanBottomLimitOption.Instance at this moment, so that
        /// serializer must already exist.
        /// </summary>
        public ES3UserType_MOD_Buff_ChangeSanBottomLimitOptionArray() : base(typeof(MOD.Buff_ChangeSanBottomLimitOption[]), ES3UserType_MOD_Buff_ChangeSanBottomLimitOption.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// Stores the same six keys, with the same serializers, as the San bottom-limit serializer
    /// above, but for MOD.Buff_ChangeHpBottomLimitOption. The two share no code here, so a change
    /// to one list has to be copied by hand if both are to stay alike.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(
        "TargetType", "TargetAddData",
        "BottomValue", "UseCurValue", "IsRemove", "SourceKey"
    )]
    public class ES3UserType_MOD_Buff_ChangeHpBottomLimitOption : ES3ObjectType {
        /// <summary>
        /// Assigned by the constructor, and null before it runs.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeHpBottomLimitOption() : base(typeof(MOD.Buff_ChangeHpBottomLimitOption)) {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeHpBottomLimitOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("BottomValue", instance.BottomValue, ES3Type_int.Instance);
            writer.WriteProperty("UseCurValue", instance.UseCurValue, ES3Type_bool.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// Casts obj to MOD.Buff_ChangeHpBottomLimitOption. Passing an object of the San variant
        /// would throw InvalidCastException even though the property names line up.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeHpBottomLimitOption)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "BottomValue":
                        instance.BottomValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "UseCurValue":
                        instance.UseCurValue = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the Hp variant and fills it the same way as the other serializers.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeHpBottomLimitOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array serializer for the Hp variant. Like the others, it depends on its element serializer's
    /// Instance being set first.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeHpBottomLimitOptionArray : ES3ArrayType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeHpBottomLimitOptionArray() : base(typeof(MOD.Buff_ChangeHpBottomLimitOption[]), ES3UserType_MOD_Buff_ChangeHpBottomLimitOption.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// Four separate bool flags are stored for the position change, each written and read on its
    /// own. Any combination, including all false or several true, is kept through a save and load.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(
        "TargetType", "TargetAddData",
        "ChangeToFront", "ChangeToBack", "ChangeToFirstPos", "ChangeToLastPos", "SourceKey"
    )]
    public class ES3UserType_MOD_Buff_ChangeRolePositionInBattleOption : ES3ObjectType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRolePositionInBattleOption() : base(typeof(MOD.Buff_ChangeRolePositionInBattleOption)) {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeRolePositionInBattleOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("ChangeToFront", instance.ChangeToFront, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeToBack", instance.ChangeToBack, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeToFirstPos", instance.ChangeToFirstPos, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeToLastPos", instance.ChangeToLastPos, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// Each of the four flags changes only when its own key is present. A save containing
        /// ChangeToBack alone leaves ChangeToFront, ChangeToFirstPos and ChangeToLastPos at the
        /// object's current values.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeRolePositionInBattleOption)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "ChangeToFront":
                        instance.ChangeToFront = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ChangeToBack":
                        instance.ChangeToBack = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ChangeToFirstPos":
                        instance.ChangeToFirstPos = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ChangeToLastPos":
                        instance.ChangeToLastPos = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a new MOD.Buff_ChangeRolePositionInBattleOption. Flags missing from the data
        /// stay at the constructor's values.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeRolePositionInBattleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array form for MOD.Buff_ChangeRolePositionInBattleOption. It takes its element serializer
    /// from the static Instance.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeRolePositionInBattleOptionArray : ES3ArrayType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRolePositionInBattleOptionArray() : base(typeof(MOD.Buff_ChangeRolePositionInBattleOption[]), ES3UserType_MOD_Buff_ChangeRolePositionInBattleOption.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// The three override fields are enums, written through the shared ES3Type_enum serializer.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(
        "TargetType", "TargetAddData",
        "OverrideAttr", "OverrideSkill", "OverrideExtraAttr", "SourceKey"
    )]//集成基类的属性
    public class ES3UserType_MOD_Buff_ChangePassiveCheckSkillInBattleOption : ES3ObjectType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangePassiveCheckSkillInBattleOption() : base(typeof(MOD.Buff_ChangePassiveCheckSkillInBattleOption)) {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangePassiveCheckSkillInBattleOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            // ES3Type_enum serves every enum in this file. The concrete enum type is supplied only
            // on read, through the type argument of Read.
            writer.WriteProperty("OverrideAttr", instance.OverrideAttr, ES3Type_enum.Instance);
            writer.WriteProperty("OverrideSkill", instance.OverrideSkill, ES3Type_enum.Instance);
            writer.WriteProperty("OverrideExtraAttr", instance.OverrideExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// The reads name the concrete types EHeroAttribute, GamePlayEvent.EExploreSkill and
        /// ERoleExtraAttribute, so each override comes back as its own enum rather than a plain
        /// number.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangePassiveCheckSkillInBattleOption)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "OverrideAttr":
                        instance.OverrideAttr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "OverrideSkill":
                        instance.OverrideSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "OverrideExtraAttr":
                        instance.OverrideExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// The new object gets only the keys found in the data. The rest keep constructor values.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangePassiveCheckSkillInBattleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array form for MOD.Buff_ChangePassiveCheckSkillInBattleOption. It needs the element
    /// serializer built first.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangePassiveCheckSkillInBattleOptionArray : ES3ArrayType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangePassiveCheckSkillInBattleOptionArray() : base(typeof(MOD.Buff_ChangePassiveCheckSkillInBattleOption[]), ES3UserType_MOD_Buff_ChangePassiveCheckSkillInBattleOption.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// Unlike the option serializers above, this one stores no TargetType or TargetAddData. Only
    /// ChangeType, Tags, RecoverOnRemove and SourceKey are written and read, so any other fields of
    /// MOD.Buff_ChangeRoleTag keep their constructor values after a load.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(
        "ChangeType", "Tags", "RecoverOnRemove", "SourceKey"
    )]//集成基类的属性
    public class ES3UserType_MOD_Buff_ChangeRoleTag : ES3ObjectType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRoleTag() : base(typeof(MOD.Buff_ChangeRoleTag)) {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeRoleTag)obj;
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            // The tag list goes through whatever serializer ES3TypeMgr returns for List<ERoleTag>,
            // looked up on each write.
            writer.WriteProperty("Tags", instance.Tags, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ERoleTag>)));
            writer.WriteProperty("RecoverOnRemove", instance.RecoverOnRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// Handles four keys. A TargetType or TargetAddData entry, if present in the data, falls to
        /// the default branch and is skipped.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeRoleTag)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "ChangeType":
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "Tags":
                        // Assigns the list the reader returns, replacing any list the object
                        // already held rather than adding tags to it.
                        instance.Tags = reader.Read<List<ERoleTag>>();
                        break;
                    case "RecoverOnRemove":
                        instance.RecoverOnRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates MOD.Buff_ChangeRoleTag and fills it through the four-key overload above.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeRoleTag();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array form for MOD.Buff_ChangeRoleTag. It reads ES3UserType_MOD_Buff_ChangeRoleTag.Instance
    /// when constructed.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeRoleTagArray : ES3ArrayType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRoleTagArray() : base(typeof(MOD.Buff_ChangeRoleTag[]), ES3UserType_MOD_Buff_ChangeRoleTag.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// Lists eleven properties: the two targeting fields, the trio Attribute, Skill and ExtraAttr,
    /// a second trio TargetAttribute, TargetSkill and TargetExtraAttr of the same three enum types,
    /// then Ratio, IsRemove and SourceKey.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(
        "TargetType", "TargetAddData",
        "Attribute", "Skill", "ExtraAttr",
        "TargetAttribute", "TargetSkill", "TargetExtraAttr",
        "Ratio", "IsRemove", "SourceKey"
    )]//集成基类的属性
    public class ES3UserType_MOD_Buff_ChangeRatioAttrValueOption : ES3ObjectType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRatioAttrValueOption() : base(typeof(MOD.Buff_ChangeRatioAttrValueOption)) {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// Writes both trios with the same enum serializer, in the order Attribute, Skill,
        /// ExtraAttr, then TargetAttribute, TargetSkill, TargetExtraAttr.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeRatioAttrValueOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAttribute", instance.TargetAttribute, ES3Type_enum.Instance);
            writer.WriteProperty("TargetSkill", instance.TargetSkill, ES3Type_enum.Instance);
            writer.WriteProperty("TargetExtraAttr", instance.TargetExtraAttr, ES3Type_enum.Instance);
            // Ratio is written and read through ES3Type_float here and in the skill-value
            // serializer below.
            writer.WriteProperty("Ratio", instance.Ratio, ES3Type_float.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// Each of the eleven keys maps to exactly one field. A save holding only Ratio = 1.5 and
        /// TargetSkill sets those two fields and leaves the other nine as they were on the object.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeRatioAttrValueOption)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "Attribute":
                        instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Skill":
                        instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "ExtraAttr":
                        instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "TargetAttribute":
                        instance.TargetAttribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "TargetSkill":
                        instance.TargetSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "TargetExtraAttr":
                        instance.TargetExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Ratio":
                        instance.Ratio = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a new MOD.Buff_ChangeRatioAttrValueOption before any property is read, so the
        /// overload always has a target to assign into.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeRatioAttrValueOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array form for MOD.Buff_ChangeRatioAttrValueOption. It uses the element serializer's static
    /// Instance.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeRatioAttrValueOptionArray : ES3ArrayType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRatioAttrValueOptionArray() : base(typeof(MOD.Buff_ChangeRatioAttrValueOption[]), ES3UserType_MOD_Buff_ChangeRatioAttrValueOption.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// Lists nine properties: the two targeting fields, two skill lists SourcePool and TargetPool,
    /// the float Ratio, the pair AddTargetSkillGreatSuccessBorder and AddBorderValue, IsRemove and
    /// SourceKey.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute(
        "TargetType", "TargetAddData",
        "SourcePool", "Ratio", "TargetPool", "AddTargetSkillGreatSuccessBorder", "AddBorderValue", "IsRemove", "SourceKey"
    )]//集成基类的属性
    public class ES3UserType_MOD_Buff_ChangeRatioSkillValueOption : ES3ObjectType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRatioSkillValueOption() : base(typeof(MOD.Buff_ChangeRatioSkillValueOption)) {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeRatioSkillValueOption)obj;
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            // SourcePool and TargetPool share one list type, List<GamePlayEvent.EExploreSkill>.
            // Each write looks its serializer up again through ES3TypeMgr.
            writer.WriteProperty("SourcePool", instance.SourcePool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.EExploreSkill>)));
            writer.WriteProperty("Ratio", instance.Ratio, ES3Type_float.Instance);
            writer.WriteProperty("TargetPool", instance.TargetPool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.EExploreSkill>)));
            // The flag and AddBorderValue are separate keys, so AddBorderValue is saved even when
            // the flag is false.
            writer.WriteProperty("AddTargetSkillGreatSuccessBorder", instance.AddTargetSkillGreatSuccessBorder, ES3Type_bool.Instance);
            writer.WriteProperty("AddBorderValue", instance.AddBorderValue, ES3Type_int.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeRatioSkillValueOption)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "SourcePool":
                        // As with the other list fields, the loaded list replaces the object's
                        // current SourcePool instead of merging with it. TargetPool below works
                        // the same way.
                        instance.SourcePool = reader.Read<List<GamePlayEvent.EExploreSkill>>();
                        break;
                    case "Ratio":
                        instance.Ratio = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "TargetPool":
                        instance.TargetPool = reader.Read<List<GamePlayEvent.EExploreSkill>>();
                        break;
                    case "AddTargetSkillGreatSuccessBorder":
                        instance.AddTargetSkillGreatSuccessBorder = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "AddBorderValue":
                        instance.AddBorderValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a new MOD.Buff_ChangeRatioSkillValueOption filled from whichever of the nine
        /// keys are present.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeRatioSkillValueOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array form for MOD.Buff_ChangeRatioSkillValueOption. Its element serializer must be
    /// constructed first.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeRatioSkillValueOptionArray : ES3ArrayType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRatioSkillValueOptionArray() : base(typeof(MOD.Buff_ChangeRatioSkillValueOption[]), ES3UserType_MOD_Buff_ChangeRatioSkillValueOption.Instance) {
            Instance = this;
        }
    }

    /// <summary>
    /// Only IsHide and SourceKey are stored for MOD.Buff_ChangeRoleModelAlpha. Like the role tag
    /// serializer, it keeps no targeting fields.
    /// </summary>
    [Preserve]
    [ES3PropertiesAttribute("IsHide", "SourceKey")]//集成基类的属性
    public class ES3UserType_MOD_Buff_ChangeRoleModelAlpha : ES3ObjectType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRoleModelAlpha() : base(typeof(MOD.Buff_ChangeRoleModelAlpha)) {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.Buff_ChangeRoleModelAlpha)obj;
            writer.WriteProperty("IsHide", instance.IsHide, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// A save with no IsHide key leaves IsHide at the object's current value. For a newly
        /// created object, that is whatever the constructor set.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.Buff_ChangeRoleModelAlpha)obj;
            foreach (string propertyName in reader.Properties) {
                switch (propertyName) {
                    case "IsHide":
                        instance.IsHide = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates MOD.Buff_ChangeRoleModelAlpha with its parameterless constructor and then
        /// applies the two possible keys.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader) {
            var instance = new MOD.Buff_ChangeRoleModelAlpha();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Array form for MOD.Buff_ChangeRoleModelAlpha. Like every array serializer in this file, it
    /// takes its element serializer from the static Instance at construction.
    /// </summary>
    public class ES3UserType_MOD_Buff_ChangeRoleModelAlphaArray : ES3ArrayType {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ChangeRoleModelAlphaArray() : base(typeof(MOD.Buff_ChangeRoleModelAlpha[]), ES3UserType_MOD_Buff_ChangeRoleModelAlpha.Instance) {
            Instance = this;
        }
    }

    #endregion
}
