/*
 * Saves and loads MagicData field by field. WriteObject emits all 35 members as named properties,
 * each with a fixed serializer: the built-in int, bool, float, string and shared enum types, and
 * user types for localization keys, texture references, dice config, damage and effect display.
 * For lists it uses a serializer fetched from ES3TypeMgr by list type. ReadObject walks the names
 * found in the saved data and assigns only those it recognises. The parameterless ReadObject
 * therefore builds a fresh MagicData whose field initializers survive for absent names, and the
 * array type wraps this element type for MagicData arrays.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    /// <summary>
    /// The names listed here, the names passed to WriteProperty and the case labels in ReadObject
    /// are three copies of one key set and must change together. A name that is written but missing
    /// from the switch falls to reader.Skip and is lost on load.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Id", "Name", "MagicDesc", "EffectDesc", "SpritePath", "SpritePathReference", "Type", "CannotBeCancelled", "MagicGetType", "ShowCheckList", "AnyCheckReach", "DisableOverlay", "UseLimit", "TargetSelectDatas", "CheckList", "AnyLimitCheckReach", "Costs", "CostRound", "NeedDice", "DiceType", "DiceCheckType", "ResultCheckType", "DiceConfig", "SkillValue", "NeedDamage", "CustomDamage", "DamageValueType", "IsCritical", "DamageRatio", "MagicEffectList", "EffectShow", "BindingCharacter", "BindingHero", "BindingCharacterId", "EditorSheetKey")]
    public class ES3UserType_MOD_MagicData : ES3ObjectType
    {
        /// <summary>
        /// Set by the constructor and read by the array type below, so this element type must be
        /// constructed first.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_MagicData() : base(typeof(MOD.MagicData))
        {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// Writes the properties in declaration order, but the reader does not rely on that order
        /// because it dispatches by name.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MagicData)obj;
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationMagicKeyData.Instance);
            writer.WriteProperty("MagicDesc", instance.MagicDesc, ES3UserType_LocalizationMagicKeyData.Instance);
            writer.WriteProperty("EffectDesc", instance.EffectDesc, ES3UserType_LocalizationMagicKeyData.Instance);
            writer.WriteProperty("SpritePath", instance.SpritePath, ES3Type_string.Instance);
            writer.WriteProperty("SpritePathReference", instance.SpritePathReference, ES3UserType_TextureResourceReference.Instance);
            // Every enum member goes through the one shared enum serializer. The concrete enum
            // type is recovered only on read, from the generic argument, for example
            // Read<MOD.EMagicType>.
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
            writer.WriteProperty("CannotBeCancelled", instance.CannotBeCancelled, ES3Type_bool.Instance);
            writer.WriteProperty("MagicGetType", instance.MagicGetType, ES3Type_enum.Instance);
            // List members have no cached Instance, so their serializer is looked up from
            // ES3TypeMgr by the exact list type on every write. ShowCheckList and CheckList
            // resolve the same list type.
            writer.WriteProperty("ShowCheckList", instance.ShowCheckList, ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseCheck>)));
            writer.WriteProperty("AnyCheckReach", instance.AnyCheckReach, ES3Type_bool.Instance);
            writer.WriteProperty("DisableOverlay", instance.DisableOverlay, ES3Type_bool.Instance);
            writer.WriteProperty("UseLimit", instance.UseLimit, ES3Type_enum.Instance);
            writer.WriteProperty("TargetSelectDatas", instance.TargetSelectDatas, ES3TypeMgr.GetES3Type(typeof(List<MOD.TargetSelectData>)));
            writer.WriteProperty("CheckList", instance.CheckList, ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseCheck>)));
            writer.WriteProperty("AnyLimitCheckReach", instance.AnyLimitCheckReach, ES3Type_bool.Instance);
            writer.WriteProperty("Costs", instance.Costs, ES3TypeMgr.GetES3Type(typeof(List<MOD.MagicCostData>)));
            writer.WriteProperty("CostRound", instance.CostRound, ES3Type_int.Instance);
            writer.WriteProperty("NeedDice", instance.NeedDice, ES3Type_bool.Instance);
            writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
            writer.WriteProperty("DiceCheckType", instance.DiceCheckType, ES3Type_enum.Instance);
            writer.WriteProperty("ResultCheckType", instance.ResultCheckType, ES3Type_enum.Instance);
            // DiceConfig, CustomDamage and EffectShow are nested objects whose serializers are
            // read from their static Instance at call time, so those user types must already be
            // constructed before a write.
            writer.WriteProperty("DiceConfig", instance.DiceConfig, ES3UserType_MOD_DiceCheckConfigData.Instance);
            writer.WriteProperty("SkillValue", instance.SkillValue, ES3Type_int.Instance);
            writer.WriteProperty("NeedDamage", instance.NeedDamage, ES3Type_bool.Instance);
            writer.WriteProperty("CustomDamage", instance.CustomDamage, ES3UserType_MOD_DamageData.Instance);
            writer.WriteProperty("DamageValueType", instance.DamageValueType, ES3Type_enum.Instance);
            writer.WriteProperty("IsCritical", instance.IsCritical, ES3Type_bool.Instance);
            writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
            writer.WriteProperty("MagicEffectList", instance.MagicEffectList, ES3TypeMgr.GetES3Type(typeof(List<MOD.BattleSkillEffectData>)));
            writer.WriteProperty("EffectShow", instance.EffectShow, ES3UserType_MOD_EffectShowData.Instance);
            writer.WriteProperty("BindingCharacter", instance.BindingCharacter, ES3Type_bool.Instance);
            writer.WriteProperty("BindingHero", instance.BindingHero, ES3Type_bool.Instance);
            writer.WriteProperty("BindingCharacterId", instance.BindingCharacterId, ES3Type_int.Instance);
            writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
        }

        /// <summary>
        /// Fills an existing MagicData in place. Only names present in the saved data are assigned,
        /// so a field whose name is absent keeps its current value, and the assignments follow the
        /// saved order rather than the field order.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MagicData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Name":
                        instance.Name = reader.Read<LocalizationMagicKeyData>(ES3UserType_LocalizationMagicKeyData.Instance);
                        break;
                    case "MagicDesc":
                        instance.MagicDesc = reader.Read<LocalizationMagicKeyData>(ES3UserType_LocalizationMagicKeyData.Instance);
                        break;
                    case "EffectDesc":
                        instance.EffectDesc = reader.Read<LocalizationMagicKeyData>(ES3UserType_LocalizationMagicKeyData.Instance);
                        break;
                    case "SpritePath":
                        instance.SpritePath = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "SpritePathReference":
                        instance.SpritePathReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "Type":
                        instance.Type = reader.Read<MOD.EMagicType>(ES3Type_enum.Instance);
                        break;
                    case "CannotBeCancelled":
                        instance.CannotBeCancelled = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "MagicGetType":
                        instance.MagicGetType = reader.Read<MOD.EMagicGetType>(ES3Type_enum.Instance);
                        break;
                    case "ShowCheckList":
                        // Unlike the write side, list members are read with no explicit
                        // serializer, leaving the reader to resolve one from the generic list
                        // type.
                        instance.ShowCheckList = reader.Read<List<BattleSkillEvent.BattleSkillBaseCheck>>();
                        break;
                    case "AnyCheckReach":
                        instance.AnyCheckReach = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "DisableOverlay":
                        instance.DisableOverlay = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "UseLimit":
                        // If UseLimit is absent from the data, a freshly created MagicData keeps
                        // its initializer value NoLimit.
                        instance.UseLimit = reader.Read<MOD.ItemInfoData.EUseLimit>(ES3Type_enum.Instance);
                        break;
                    case "TargetSelectDatas":
                        instance.TargetSelectDatas = reader.Read<List<MOD.TargetSelectData>>();
                        break;
                    case "CheckList":
                        instance.CheckList = reader.Read<List<BattleSkillEvent.BattleSkillBaseCheck>>();
                        break;
                    case "AnyLimitCheckReach":
                        instance.AnyLimitCheckReach = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "Costs":
                        instance.Costs = reader.Read<List<MOD.MagicCostData>>();
                        break;
                    case "CostRound":
                        instance.CostRound = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "NeedDice":
                        instance.NeedDice = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "DiceType":
                        instance.DiceType = reader.Read<MOD.EDiceType>(ES3Type_enum.Instance);
                        break;
                    case "DiceCheckType":
                        instance.DiceCheckType = reader.Read<MOD.EDiceCheckType>(ES3Type_enum.Instance);
                        break;
                    case "ResultCheckType":
                        instance.ResultCheckType = reader.Read<MOD.EDiceResultCheckType>(ES3Type_enum.Instance);
                        break;
                    case "DiceConfig":
                        instance.DiceConfig = reader.Read<MOD.DiceCheckConfigData>(ES3UserType_MOD_DiceCheckConfigData.Instance);
                        break;
                    case "SkillValue":
                        instance.SkillValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "NeedDamage":
                        instance.NeedDamage = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CustomDamage":
                        instance.CustomDamage = reader.Read<MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
                        break;
                    case "DamageValueType":
                        instance.DamageValueType = reader.Read<MOD.EDamageValueType>(ES3Type_enum.Instance);
                        break;
                    case "IsCritical":
                        instance.IsCritical = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "DamageRatio":
                        // If DamageRatio is absent, a fresh instance keeps its initializer value
                        // of 1.
                        instance.DamageRatio = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "MagicEffectList":
                        instance.MagicEffectList = reader.Read<List<MOD.BattleSkillEffectData>>();
                        break;
                    case "EffectShow":
                        instance.EffectShow = reader.Read<MOD.EffectShowData>(ES3UserType_MOD_EffectShowData.Instance);
                        break;
                    case "BindingCharacter":
                        instance.BindingCharacter = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "BindingHero":
                        instance.BindingHero = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "BindingCharacterId":
                        // If BindingCharacterId is absent, a fresh instance keeps its initializer
                        // value of -1, which the field's own comment describes as no restriction.
                        instance.BindingCharacterId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "EditorSheetKey":
                        instance.EditorSheetKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Names this switch does not know, such as a property saved by a differently
                    // shaped MagicData, are stepped over with Skip so the following properties are
                    // still read correctly.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a MagicData with its field initializers, such as DamageRatio 1 and
        /// BindingCharacterId -1, then overlays the saved data through the in-place overload above.
        /// It does not call BuildMagicEffect.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MagicData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MagicDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_MOD_MagicData.Instance at construction, so the element type must be
        /// created before this array type.
        /// </summary>
        public ES3UserType_MOD_MagicDataArray() : base(typeof(MOD.MagicData[]), ES3UserType_MOD_MagicData.Instance)
        {
            Instance = this;
        }
    }
}
