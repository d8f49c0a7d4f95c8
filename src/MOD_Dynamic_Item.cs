/*
 * Keeps the runtime state of one owned item and derives display text, armor, damage attributes and
 * charge behaviour from that state. The state is a link to its static config, its charge count,
 * where it sits (InState), a per-instance copy of its dynamic affixes, and reentrancy flags.
 * Install fills the item from a config, and Reload looks the config up again by Id after loading.
 * The equip and unequip methods push attribute changes, skills, trigger effects and game events
 * onto a BattleRole in a fixed order, all tagged with SourceKey. SetCharge, ConsumeItem and
 * CheckItemStateAfterActionEnd turn spent charges or a removal mark into unequipping, disassembly
 * or removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// 动态道具数据
/// </summary>
public class MOD_Dynamic_Item : MOD_ES3Data
{
    /// <summary>
    /// 静态ID
    /// </summary>
    public int Id;
    /// <summary>
    /// 来源Key，仅对于动态道具而言
    /// </summary>
    public string SourceKey;
    /// <summary>
    /// Config is excluded from saving, so a loaded item has a null Config until Install() or Reload
    /// looks it up again from Id. That is why nearly every member below checks Config for null. The
    /// members that skip the check, such as the description builders and
    /// FreshItemTypeNumElementData, expect a caller that has already checked.
    /// </summary>
    [ES3NonSerializable]
    public MOD.ItemData Config;
    /// <summary>
    /// InState steers much of the logic below. InEquip and InHand decide between UnEquipItem and
    /// UnEquipWeapon. Any state other than InBag lets value-change affixes touch role attributes.
    /// CheckCanWeaponThrowInBattle allows a weapon to be thrown only from InBag.
    /// </summary>
    public EItemInState InState;
    /// <summary>
    /// 是否被标记为固定类型攻击
    /// 当武器使用时的攻击类型不是武器本身的攻击类型时，会设为固定类型攻击
    /// 使用结果是否成功后 立即设为否
    /// </summary>
    public bool IsFixedDamageType;
    /// <summary>
    /// 固定类型攻击下的类型
    /// </summary>
    public Game.SkillData.EDamageType FixedDamageType;
    /// <summary>
    /// 当被标记为锁定时
    /// 主角将无法使用普通攻击添加该武器
    /// </summary>
    public bool IsLockedOnNpc;
    /// <summary>
    /// 获取时的时间，注意，区分主角背包与随身背包
    /// </summary>
    public long GetTimeStamp;

    /// <summary>
    /// 战斗中制境色等会导致强制卸下道具的时机前 是否强制忽略移除道具返还卸下失败的机会
    /// 如：若道具激活需要同时在手持和随身状态下 之前生效过效果
    /// 那么一般在道具失去了手持状态触发失去了随身状态前 会强制赋与一次道具激活效果 导致后续道具效果必须依靠卸下机会移除
    /// 那么可以在道具失去手持状态前 临时将此项设置为是 使得道具只要失去活动状态都会立即卸载
    /// </summary>
    [ES3NonSerializable]
    public bool IgnoreRemoveChargeOption;

    /// <summary>
    /// 最近触发的道具ID
    /// </summary>
    public int LastMagicId;
    
    [ES3NonSerializable]
    public bool IsThrown;

    /// <summary>
    /// 道具来源角色
    /// </summary>
    [ES3NonSerializable]
    public BattleRole SourceRole;
    /// <summary>
    /// 拆解/破坏时，避免不同条件反复触发消耗性物品掉落、拆解、破坏等特殊道具互动事件
    /// </summary>
    [ES3NonSerializable]
    private bool _isDisassembleOrDestroy;
    /// <summary>
    /// 卸下/装备道具时，避免不同条件反复触发卸下/装备事件
    /// </summary>
    [ES3NonSerializable]
    private bool _isEquipItem;
    /// <summary>
    /// Reentrancy guard for UnEquipItem. It is set when the method starts its work and cleared when
    /// it finishes or throws, so a nested call made while the unequip's own effects run returns at
    /// once.
    /// </summary>
    [ES3NonSerializable]
    private bool _isUnEquipItem;
    /// <summary>
    /// 卸下/装备武器时，避免不同条件反复触发卸下/装备事件
    /// </summary>
    [ES3NonSerializable]
    private bool _isEquipWeapon;
    /// <summary>
    /// Reentrancy guard for UnEquipWeapon, set and cleared the same way as _isUnEquipItem.
    /// </summary>
    [ES3NonSerializable]
    private bool _isUnEquipWeapon;

    /// <summary>
    /// 是否正在修复道具的过去持久特效
    /// </summary>
    [ES3NonSerializable]
    public bool IsRepiringOldItemEffect;

    public bool CanUse;
    /// <summary>
    /// 是否已经被标记为移除
    /// </summary>
    public bool ToRemove;

    /// <summary>
    /// 当前使用次数
    /// 对于带有充能，且正在依靠充能使用的道具
    /// 必定会使用充能属性记录次数 
    /// \n<para><b>使用前务必检查</b></para>
    /// <para>IsExitCharge: 是否存在可用充能</para>
    /// <para>IsShowCharge: 是否显示充能，此项为真时，可知使用次数记录在充能属性上，详见 IsExitCharge</para>
    /// </summary>
    public int Charge;
    /// <summary>
    /// Base armor from the item's Def plus the AddArmor affix level minus the RemoveArmor affix
    /// level; 0 without Config. Example: Def armor 3 with no charge system gives 3, and adding an
    /// AddArmor affix at level 2 gives 5.
    /// </summary>
    public int Armor
    {
        get
        {
            if (Config != null)
            {
                // Taken together, these two flags mean "not out of charges". An item whose config
                // declares charges loses its base armor once Charge reaches 0, while an item with
                // no charge system keeps it.
                bool hasChargesLeft = this.IsShowCharge && this.ChargeCount > 0;
                bool hasNoChargeSystem = !this.IsShowCharge;
                int armor = 0;
                // An equipment Def wins. The weapon Def is read only when there is no equipment
                // config or that config has no Def.
                if (Config.Equip != null && Config.Equip.Def != null)
                {
                    if (hasChargesLeft || hasNoChargeSystem)
                    {
                        armor = Config.Equip.Def.ArmorValue;
                    }
                    
                }
                else if (Config.Weapon != null && Config.Weapon.Def != null)
                {
                    if (hasChargesLeft || hasNoChargeSystem)
                    {
                        armor = Config.Weapon.Def.ArmorValue;    
                    }
                }
                // Affix levels are applied even when the base is 0, so a spent item carrying a
                // level-1 RemoveArmor affix reports -1.
                int val = GetItemAffixLevel(EItemDynamicAffixType.AddArmor) - GetItemAffixLevel(EItemDynamicAffixType.RemoveArmor);
                
                armor += val;
                return armor;
            }
            return 0;
        }
    }

    /// <summary>
    /// 道具是否拥有充能
    /// </summary>
    public bool IsExitCharge {
        // GetValidReplaceChargingConfig returns null whenever IsShowCharge is false. In practice
        // this is therefore true when the config declares charges, or when the item is a ranged
        // weapon that draws on the role's bullets.
        get => IsShowCharge || IsRangeWeapon || CheckHaveValidReplaceChargingConfig();
    }
    /// <summary>
    /// 道具是否显示充能
    /// istrue 表明此时消耗充能对应道具使用次数直接记录在当前数据Charge上
    /// isfalse 表明道具充能按需用于武器和子弹之类
    /// </summary>
    public bool IsShowCharge
    {
        get
        {
            if (Config == null)
            {
                return false;
            }
            // Any positive ChargingCount in the config turns on the item's own charge counter, and
            // Install seeds Charge with this same value.
            return Config.ChargingCount > 0;
        }
    }
    ///<summary>
    ///是否为远程攻击武器
    ///</summary>
    public bool IsRangeWeapon
    {
        get
        {
            // A weapon is ranged when its AttackType is Remote; non-weapons are never ranged.
            return Config != null && Config.Weapon != null && Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote;
        }
    }
    /// <summary>
    /// 是否为枪械
    /// </summary>
    public bool IsGunWeapon
    {
        get
        {
            return Config != null && Config.Weapon != null && Config.Weapon.IsGunWeapon;
        }
    }
    /// <summary>
    /// 当前的使用次数，不可小于0
    /// </summary>
    public int ChargeCount
    {
        get { return Charge; }
        set
        {
            // Negative values are stored as 0. So SetCharge with -2 leaves Charge at 0, and the
            // later "<= 0" checks treat the item as spent.
            Charge = Mathf.Max(0, value);
        }
    }
    public string Name
    {
        get
        {
            if (Config == null)
            {
                // An item without a config has an empty name rather than a null one, so UI text
                // can be joined without checks.
                return "";
            }
            return Config.ItemName.GetValue();
        }
    }
    public LocalizationKeyData NameKey {
        get {
            if (Config == null) {
                return new LocalizationKeyData();
            }
            return Config.ItemName;
        }
    }

    /// <summary>
    /// 道具是否无法偷窃获取
    /// </summary>
    public bool IsCannotBeStolen
    {
        get
        {
            if (Config == null) {
                // An item without a config counts as impossible to steal; otherwise the config's
                // IsBindCharacter decides.
                return true;
            }
            return Config.IsBindCharacter;
        }
    }
    /// <summary>
    /// 是否会混淆地使用子弹作为充能
    /// </summary>
    public bool IsUseBullet
    {
        get
        {
            // A ranged weapon without its own charge counter spends the holder's bullets. A ranged
            // weapon whose config has ChargingCount above 0 uses its own Charge instead.
            return IsRangeWeapon && !IsShowCharge;
        }
    }
    /// <summary>
    /// 是否需要双手持有
    /// </summary>
    public bool IsNeedBoth
    {
        get
        {
            if (Config == null || Config.Weapon == null) {
                return false;
            }
            return Config.Weapon.DoubleWeapon;
        }
    }

    /// <summary>
    /// 武器最大攻击次数，将特性加成考虑在内
    /// </summary>
    public int WeaponMaxAttackCount
    {
        get
        {
            // Starts from the config's AttackCount and adds 1 for a gun whose SourceRole has the
            // trait named by OVERCAUTION_TRAIT_ID. Example: AttackCount 2 on a gun held by such a
            // role gives 3. In this class SourceRole is set by Reload; while it is null no bonus
            // applies. Non-weapons give 0.
            int count = 0;
            if (Config != null && Config.Weapon != null)
            {
                count += Config.Weapon.AttackCount;
                if (Config.Weapon.WeaponTypes.Contains(MOD.EWeaponType.Gun) && SourceRole != null && 
                    TraitHelper.HaveTrait(SourceRole, GameConstants.OVERCAUTION_TRAIT_ID))
                {
                    count += 1;
                }
            }

            return count;
        }
    }
    /// <summary>
    /// 道具使用时的类型
    /// 分类见：EDamageAttr
    /// </summary>
    public List<EDamageAttr> ItemUsageDamageAttr
    {
        // Each read builds a new list through GetItemUsageDamageAttr. Callers may change the list
        // freely, but every read repeats the whole scan of affixes and options.
        get
        {
            return GetItemUsageDamageAttr();
        }
    }

    /// <summary>
    /// 武器使用时的类型
    /// 分类见：EDamageAttr
    /// 依赖前置流程，所以有可能为空，获取时请注意判空
    /// </summary>
    public List<EDamageAttr> WeaponDamageAttr
    {
        get
        {
            // Recomputed on every read from the config's affixes, the weapon's damage attributes
            // and the runtime affix list.
            return GetWeaponDamageAttr();
        }
    }

    /// <summary>
    /// （武器）攻击时所附带的伤害属性，包括伤害类型、伤害具体值（等级骰子）
    /// 依赖前置流程，所以有可能为空，获取时请注意判空
    /// </summary>
    public MOD.DamageData WeaponDamageData
    {
        get
        {
            // Each read returns a fresh clone of the config damage whose AddAttrs hold the merged
            // weapon attributes. It is null for non-weapons and for weapons without damage.
            return GetWeaponDamageData();
        }
    }
    /// <summary>
    /// 所有词缀
    /// </summary>
    public List<MOD.ItemAffixData> AllItemAffix
    {
        get
        {
            // Static affixes from the config come first, then the runtime dynamic affixes. The
            // list is new on every read but holds the same affix objects, so edits to an element
            // reach the item.
            List<MOD.ItemAffixData> list = new List<MOD.ItemAffixData>();
            if (Config != null && Config.ItemStaticAffixList != null) {
                list.AddRange(Config.ItemStaticAffixList);
            }

            list.AddRange(ItemDynamicAffixList);

            return list;
        }
    }

    public MOD.EItemType ItemType
    {
        get
        {
            if (Config != null)
            {
                return Config.ItemType;
            }
            // Items without a config report EItemType.None, for which FreshItemTypeNumElementData
            // adds no numbers.
            return MOD.EItemType.None;
        }
    }
    /// <summary>
    /// 道具是否存在可食用的使用方式
    /// </summary>
    public bool HaveCanEatConfig
    {
        get
        {
            if (Config != null && Config.ConfigData != null)
            {
                // Only the use tag of each entry matters here; conditions such as LimitType are
                // not consulted.
                if (Config.ConfigData.Find(o => o.UseTag == MOD.EItemUseTag.Eat) != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// 道具是否存在可使用方式
    /// </summary>
    public bool HaveCanUseConfig
    {
        get
        {
            if (Config != null && Config.ConfigData != null)
            {
                // A UseTag of None counts as a plain use, matching the description builders, which
                // label None and Use alike.
                if (Config.ConfigData.Find(o => o.UseTag == MOD.EItemUseTag.Use || o.UseTag == MOD.EItemUseTag.None) != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// 道具是否存在投掷方式
    /// </summary>
    public bool HaveCanThrowConfig
    {
        get
        {
            // Requires both the CanThrow attribute and a throw config. GetThrowDescription instead
            // gates on the config's CanThrow flag.
            if (Config !=null && Config.ItemAttrValue.Contains(EItemAttr.CanThrow) && Config.ThrowConfigData != null)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Unlike IsEquipType, these equip-type checks return false silently when the item has no Equip
    /// config.
    /// </summary>
    public bool IsCloth
    {
        get
        {
            if (Config != null && Config.Equip != null && Config.Equip.EquipType == MOD.EEquipType.Cloth)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsBook
    {
        get
        {
            if (Config != null && Config.Equip != null && Config.Equip.EquipType == MOD.EEquipType.Book)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// CheckCanWeaponThrowInBattle uses the same StoryProp and Mythical attribute tests to keep
    /// such items from being thrown.
    /// </summary>
    public bool IsStoryItem
    {
        get
        {
            if (Config != null && Config.ItemAttrValue.Contains(EItemAttr.StoryProp))
            {
                return true;
            }
            return false;
        }
    }
    
    public bool IsMythItem
    {
        get
        {
            if (Config != null && Config.ItemAttrValue.Contains(EItemAttr.Mythical))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 道具是否能拆解
    /// </summary>
    public bool CanDisassemble
    {
        // True when the disassemble config lists at least one item id or yields a positive parts
        // count. This is the same test as CheckCanDisassemble, with an extra null check on Items.
        get
        {
            if (Config != null)
            {
                if (Config.Disassemble != null)
                {

                    if (Config.Disassemble.Items != null && Config.Disassemble.Items.Ids.Count > 0)
                    {
                        return true;
                    }

                    if (Config.Disassemble.PartsCount > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
    /// <summary>
    /// 道具是否可作为加工原料
    /// </summary>
    public bool CanBeRawMaterialInProcess {
        // Returns false without touching ResManager when its singleton has no instance. Otherwise
        // it asks the item-process factory whether this item's Id is a raw material.
        get => Singleton<ResManager>.HasInstance && Singleton<ResManager>.Instance.ItemProcessResFactory.CheckItemRawMaterial(this.Id);
    }
    public List<ItemDescriptionTipElement> ItemDescTipElements
    {
        get
        {
            // GetFullDescribe is called only for its side effect of rebuilding
            // _itemDescTipElements; the returned string is discarded. With no Config, or an
            // ItemType of None, nothing is cleared, so the list keeps what the previous
            // description call left.
            GetFullDescribe();
            return _itemDescTipElements;
        }
    }

    /// <summary>
    /// 获取道具完整描述
    /// </summary>
    /// <returns></returns>
    public string GetFullDescribe()
    {
        // Dispatches on ItemType. Each builder returns the text and also refills
        // _itemDescTipElements with the matching UI rows; any other type gives "".
        string val = "";
        if (Config != null)
        {
            switch (this.Config.ItemType)
            {
                case MOD.EItemType.Weapon:
                    val = this.GetWeaponDescription();
                    break;
                case MOD.EItemType.Equipe:
                    val = this.GetEquipDescription();
                    break;
                case MOD.EItemType.Item:
                    val = this.GetItemDescription();
                    break;
            }
        }
        return val;
    }

    /// <summary>
    /// 获取武器描述
    /// </summary>
    /// <returns></returns>
    public string GetWeaponDescription()
    {
        // The tip list is cleared first, even when the method then returns early for a non-weapon.
        // So the list only ever holds the rows of the latest description call.
        _itemDescTipElements.Clear();
        // Config is read without a null check here; GetFullDescribe dispatches only when Config
        // exists, and direct callers must ensure the same.
        if (Config.ItemType != MOD.EItemType.Weapon)
        {
            return "";
        }
        string description = "";
        // Sections are appended in a fixed order: hand count, attack count, continuous attacks,
        // attack, throw, armor, equip attributes or override text, use entries, affixes, keywords,
        // flavor text. Each nonempty section also becomes its own tip element, except the throw
        // section, which adds its element itself.
        if (Config.Weapon != null)
        {
            //武器类型
            string weaponTypeDes = "";
            if (Config.Weapon.DoubleWeapon)
            {
                weaponTypeDes = Singleton<LocalizationHandler>.Instance.GetGlobalValue("双手武器");
            }
            else
            {
                weaponTypeDes = Singleton<LocalizationHandler>.Instance.GetGlobalValue("单手武器");
            }
            // The hand line is skipped when localization returns nothing for the key.
            if (!string.IsNullOrEmpty(weaponTypeDes))
            {
                description += weaponTypeDes;
                description += "\n";
                
                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(weaponTypeDes);
                _itemDescTipElements.Add(element);
            }
            //攻击次数

            string weaponAttackCountDes = "";
            // Shown only above 1. It uses WeaponMaxAttackCount, so the gun trait bonus counts:
            // AttackCount 1 plus the bonus gives 2, and the line appears.
            if (WeaponMaxAttackCount > 1)
            {
                weaponAttackCountDes = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("攻击次数提示"), WeaponMaxAttackCount);
                description += weaponAttackCountDes;
                description += "\n";
                
                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(weaponAttackCountDes);
                _itemDescTipElements.Add(element);
            }
            //连续攻击次数
            string weaponContinuousAttackCountDes = "";
            // Uses only the config's ContinuousAttackCount; the runtime ExtraContinuousAttackCount
            // is not included in this text.
            if (Config.Weapon.ContinuousAttackCount > 1)
            {
                weaponContinuousAttackCountDes = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("连续攻击次数提示"), Config.Weapon.ContinuousAttackCount);
                description += weaponContinuousAttackCountDes;
                description += "\n";
                
                
                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(weaponContinuousAttackCountDes);
                _itemDescTipElements.Add(element);
            }

            //攻击描述
            if (Config != null && Config.Weapon != null && Config.Weapon.Damage != null)
            {
                MOD.DamageData damage = Config.Weapon.Damage;
                string valDes = "";
                if (!string.IsNullOrEmpty(damage.Value))
                {
                    // The config's dice expression is parsed into a throwaway DiceValueData only
                    // to produce its display string; DamageDice is not touched.
                    DiceValueData dice = new DiceValueData();
                    dice.FreshDiceValue(damage.Value);
                    valDes = dice.GetShowValueString();
                }

                string weaponAttackDes = "";
                if (!string.IsNullOrEmpty(valDes))
                {
                    // The dice display is wrapped in square brackets so it stands apart from the
                    // bonus and type text that follow.
                    weaponAttackDes = weaponAttackDes + "[" + valDes + "]";
                }

                // The damage bonus multiplier follows the dice. A factor of 1 shows only the bonus
                // label; any other factor is written before the label with "*". Example with dice
                // and DB_Bonus 0.5: "[dice]+0.5*label". Without dice: "0.5*label".
                if (damage.DB_Bonus > 0)
                {
                    if (!string.IsNullOrEmpty(valDes))
                    {
                        weaponAttackDes += "+";
                    }

                    // Mathf.Approximately avoids comparing the float factor to 1 exactly, so a
                    // stored value of nearly 1 still prints as the plain label.
                    if (!Mathf.Approximately(damage.DB_Bonus,1))
                    {
                        weaponAttackDes = weaponAttackDes + damage.DB_Bonus.ToString() + "*";    
                    }
                    // The bonus label comes from a hashed localization key through GetValue, not
                    // from the global-key lookup used for the other labels.
                    weaponAttackDes += Singleton<LocalizationHandler>.Instance.GetValue("24ab2afacae65d0fff7c3bda0c62cda0");
                }

                // The localized damage type name is appended in parentheses after the dice and
                // bonus.
                string damageDes = BattleHelper.GetLocalization(damage.DamageType).GetValue();
                if (!string.IsNullOrEmpty(damageDes))
                {
                    weaponAttackDes = weaponAttackDes + "(" + damageDes + ")";
                }
                
                // The check skill and the united check skill are joined with "+". The result is
                // later shown in parentheses beside the attack title.
                string expressionSkillsStr = "";
                if (Config.Weapon.CheckSkill != GamePlayEvent.EExploreSkill.None)
                {
                    expressionSkillsStr += BattleHelper.GetLocalizationKeyData(Config.Weapon.CheckSkill).GetValue();
                }

                if (Config.Weapon.UniteCheckSkill != GamePlayEvent.EExploreSkill.None)
                {
                    expressionSkillsStr = expressionSkillsStr + "+" + BattleHelper.GetLocalizationKeyData(Config.Weapon.UniteCheckSkill).GetValue();
                }
                
                description += weaponAttackDes;
                description += "\n";

                // The attack element is added even when the attack text is empty. In that case it
                // carries only the title and icon, with an empty Descriptions list.
                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.DescWithIcon;
                element.Title = Singleton<LocalizationHandler>.Instance.GetGlobalValue("攻击"); 
                // Icon index 0 marks the attack row; the throw rows use index 1.
                element.IconIndex = 0;
                
                if (!string.IsNullOrEmpty(expressionSkillsStr))
                {
                    element.TitleAddDesc = "(" + expressionSkillsStr + ")"; 
                }
                element.Descriptions = new List<string>();
                if (!string.IsNullOrEmpty(weaponAttackDes))
                {
                    element.Descriptions.Add(weaponAttackDes);
                }
                _itemDescTipElements.Add(element);
            }
            //投掷描述
            string weaponThrowDes = GetThrowDescription();
            if (!string.IsNullOrEmpty(weaponThrowDes))
            {
                description += weaponThrowDes;
                description += "\n";
            }

            //护甲描述
            if (Config.Weapon.Def != null && Config.Weapon.Def.ArmorValue > 0)
            {
                // Formatted as "label:+N". Only positive config armor is shown; Armor's charge and
                // affix adjustments are not reflected here.
                string armorDes = string.Format("{0}:+{1}", Singleton<LocalizationHandler>.Instance.GetGlobalValue("护甲"), Config.Weapon.Def.ArmorValue);
                description += armorDes;
                description += "\n";

                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(armorDes);
                _itemDescTipElements.Add(element);
            }

            //装备后属性变化描述
            if (Config != null && Config.Weapon != null && Config.Weapon.Arrts != null && Config.Weapon.Arrts.Count > 0 && !Config.Weapon.EnableOverrideDesc)
            {
                // Attribute changes are listed only when the weapon does not override its
                // description. With the override enabled, the override text below replaces them.
                string weaponEquipDes = BattleHelper.GetAttrChangeLocalization(Config.Weapon.Arrts);
                if (!string.IsNullOrEmpty(weaponEquipDes))
                {
                    // The same combined text goes into both the returned string and the tip
                    // element.
                    string s = Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备") + ":" + weaponEquipDes;
                    description = description + s;
                    description += "\n";

                    ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                    element.Type = EItemDescriptionType.NormalDesc;
                    element.Descriptions = new List<string>();
                    element.Descriptions.Add(s);
                    _itemDescTipElements.Add(element);
                }
            }

            //攻击后属性变化
            if (Config != null && Config.Weapon != null && Config.Weapon.EnableOverrideDesc)
            {
                LocalizationItemKeyData currentEquipSpecialDescription = Config.Weapon.OverrideDesc;
                if (currentEquipSpecialDescription != null &&
                    !string.IsNullOrEmpty(currentEquipSpecialDescription.InputText))
                {
                    // The override is used only when it has input text and its localized value is
                    // nonempty; otherwise this section adds nothing.
                    string val = currentEquipSpecialDescription.GetValue();
                    if (!string.IsNullOrEmpty(val))
                    {
                        description += val;
                        description += "\n";

                        ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                        element.Type = EItemDescriptionType.NormalDesc;
                        element.Descriptions = new List<string>();
                        element.Descriptions.Add(val);
                        _itemDescTipElements.Add(element);
                    }
                }
            }

            //道具信息
            if (Config != null && Config.ConfigData != null)
            {
                List<string> useInfos = new List<string>();
                // Each use entry becomes one block: a label U, the use limit L in parentheses,
                // then the success results R after a newline. Examples: "U(L):\nR"; "U:\nR"
                // without a limit; just "U" without results.
                for (int i = 0; i < Config.ConfigData.Count; i++)
                {
                    MOD.ItemInfoData data = this.Config.ConfigData[i];
                    // Entries flagged IgnoreInfoDesc are left out of the text entirely, though
                    // they still count for CheckCanUseInBattle.
                    if (data.IgnoreInfoDesc)
                    {
                        continue;
                    }
                    string useLimitLocalization = "";
                        switch (data.LimitType)
                        {
                            case MOD.ItemInfoData.EUseLimit.Battle:
                                useLimitLocalization = Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗中");
                                break;
                            case MOD.ItemInfoData.EUseLimit.Explore:
                                useLimitLocalization = Singleton<LocalizationHandler>.Instance.GetGlobalValue("探索中");
                                break;
                        }
                        string skillName = "";
                        // An explore skill takes priority over the use tag: the label becomes the
                        // skill-use template filled with the skill's name.
                        if (data.ExploreSkill != GamePlayEvent.EExploreSkill.None)
                        {
                            //技能使用
                            skillName = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能使用"), BattleHelper.GetLocalizationKeyData(data.ExploreSkill).GetValue());
                        }
                        else
                        {
                            // Tags other than None, Use and Eat leave the label empty, and entries
                            // without a label are dropped below.
                            switch (data.UseTag)
                            {
                                case MOD.EItemUseTag.None:
                                case MOD.EItemUseTag.Use:
                                    skillName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用");
                                    break;
                                case MOD.EItemUseTag.Eat:
                                    skillName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("食用");
                                    break;
                            }
                        }
                        string resultDes = "";
                        // With the override enabled, its text replaces the generated results. If
                        // the override has no input text, the results stay empty and the entry
                        // shows only its label.
                        if (data.EnableOverrideDesc)
                        {
                            if (data.OverrideDesc != null && !string.IsNullOrEmpty(data.OverrideDesc.InputText))
                            {
                                resultDes = data.OverrideDesc.GetValue();
                            }
                        }
                        else 
                        {
                            if (data.N_ResultFuncs != null && data.N_ResultFuncs.Count > 0)
                            {
                                string resultSuccessDes = "";
                                // Only the Success outcome is described: each option's localized
                                // text, with empty ones skipped, joined by newlines. If more than
                                // one entry is keyed Success, the last one with text wins, because
                                // resultSuccessDes is overwritten.
                                foreach (var kv in data.N_ResultFuncs)
                                {
                                    if (kv.Key == EDiceResult.Success)
                                    {
                                        List<string> tempStrList = new List<string>();
                                        if (kv.Value != null && kv.Value.Count > 0)
                                        {
                                            for (int j = 0; j < kv.Value.Count; j++)
                                            {
                                                var d = kv.Value[j];

                                                string none = d.GetOptionLocalization();
                                                if (string.IsNullOrEmpty(none))
                                                {
                                                    continue;
                                                }
                                                tempStrList.Add(none);
                                            }
                                        }

                                        if (tempStrList.Count > 0)
                                        {
                                            string temp = "";
                                            for (int j = 0; j < tempStrList.Count; j++)
                                            {
                                                temp += tempStrList[j];
                                                if (j < tempStrList.Count - 1)
                                                {
                                                    temp += "\n";
                                                }
                                            }
                                
                                            resultSuccessDes = temp;    
                                        }
                                    }
                                }
                                
                                if (!string.IsNullOrEmpty(resultSuccessDes))
                                {
                                    resultDes += resultSuccessDes;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(skillName))
                        {
                            string s =  "";
                            if (string.IsNullOrEmpty(resultDes))
                            {
                                s = skillName;
                            }
                            else if (string.IsNullOrEmpty(useLimitLocalization))
                            {
                                s = string.Format("{0}:\n{1}", skillName, resultDes);
                            }
                            else
                            {
                                s = string.Format("{0}({1}):\n{2}", skillName, useLimitLocalization, resultDes);
                            }
                            
                            useInfos.Add(s);
                        }
                        
                    }
                // A blank line separates the use block from the sections above, and each entry
                // becomes a separate tip element.
                if (useInfos.Count > 0)
                {
                    description += "\n";
                    for (int i = 0; i < useInfos.Count; i++)
                    {
                        description += useInfos[i] + "\n";
                        
                        ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                        element.Type = EItemDescriptionType.NormalDesc;
                        element.Descriptions = new List<string>();
                        element.Descriptions.Add(useInfos[i]);
                        _itemDescTipElements.Add(element);
                    }
                }
            }

            //特殊词条描述
            string affixDes = GetAffixDesc();
            if (!string.IsNullOrEmpty(affixDes))
            {
                description += affixDes;
                description += "\n";
                
                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(affixDes);
                _itemDescTipElements.Add(element);
            }

            //关键字描述
            string keywordDes = GetKeywordsDesc();
            if (!string.IsNullOrEmpty(keywordDes))
            {
                description += keywordDes;
                description += "\n";
                
                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(keywordDes);
                _itemDescTipElements.Add(element);
            }
            //备注，设定附属介绍等
            if (!string.IsNullOrEmpty(Config.ItemDes.InputText))
            {
                string des = "<color=#896034ff><i>" + Config.ItemDes.GetValue() + "</i></color>";
                description += des;
                
                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(des);
                _itemDescTipElements.Add(element);
            }
        }

        return description;
    }

    /// <summary>
    /// 获取防具描述
    /// </summary>
    /// <returns></returns>
    public string GetEquipDescription()
    {
        // Follows the same scheme as GetWeaponDescription without the hand, attack-count and
        // attack sections, and with the throw section first. Order: throw, armor, attribute
        // changes or override, use entries, affixes, keywords, flavor text.
        _itemDescTipElements.Clear();
        
        // Config is read without a null check; GetFullDescribe calls this only when Config exists.
        if (Config.ItemType != MOD.EItemType.Equipe)
        {
            return "";
        }
        string description = "";
        if (Config != null && Config.Equip != null)
        {
            //投掷描述
            string equipThrowDes = GetThrowDescription();
            // GetThrowDescription has already appended its tip element, so the throw row precedes
            // the armor row.
            if (!string.IsNullOrEmpty(equipThrowDes))
            {
                description += equipThrowDes;
                description += "\n";
            }

            //护甲
            if (Config.Equip.Def != null && Config.Equip.Def.ArmorValue > 0)
            {
                // Armor appears as "label:+N" only when the config value is positive; charge state
                // and affixes are not considered.
                string armorDes = string.Format("{0}:+{1}", Singleton<LocalizationHandler>.Instance.GetGlobalValue("护甲"), Config.Equip.Def.ArmorValue);
                description += armorDes;
                description += "\n";

                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(armorDes);
                _itemDescTipElements.Add(element);
            }
            //装备后属性变化
            if (Config.Equip.Arrts != null && Config.Equip.Arrts.Count > 0 && !Config.Equip.EnableOverrideDesc)
            {
                // Listed only when the equipment does not override its description; otherwise the
                // override text below stands in for it.
                string equipAttrDes = BattleHelper.GetAttrChangeLocalization(Config.Equip.Arrts);
                if (!string.IsNullOrEmpty(equipAttrDes))
                {
                    string s = Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备") + ":" + equipAttrDes;
                    description = description + Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备") + ":" + equipAttrDes;
                    description += "\n";
                    ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                    element.Type = EItemDescriptionType.NormalDesc;
                    element.Descriptions = new List<string>();
                    element.Descriptions.Add(s);
                    _itemDescTipElements.Add(element);
                }
            }
            //攻击后属性变化
            if (Config != null && Config.Equip != null && Config.Equip.EnableOverrideDesc)
            {
                LocalizationItemKeyData currentEquipSpecialDescription = Config.Equip.OverrideDesc;
                if (currentEquipSpecialDescription != null &&
                    !string.IsNullOrEmpty(currentEquipSpecialDescription.InputText))
                {
                    string val = currentEquipSpecialDescription.GetValue();
                    if (!string.IsNullOrEmpty(val))
                    {
                        description += val;
                        description += "\n";

                        ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                        element.Type = EItemDescriptionType.NormalDesc;
                        element.Descriptions = new List<string>();
                        element.Descriptions.Add(val);
                        _itemDescTipElements.Add(element);
                    }
                }
            }
            //道具信息
            if (Config != null && Config.ConfigData != null)
            {
                // Use entries are built exactly as in GetWeaponDescription: label, optional limit
                // and Success results, with IgnoreInfoDesc entries skipped.
                List<string> useInfos = new List<string>();
                for (int i = 0; i < Config.ConfigData.Count; i++)
                {
                    MOD.ItemInfoData data = this.Config.ConfigData[i];
                    if (data.IgnoreInfoDesc)
                    {
                        continue;
                    }
                    string useLimitLocalization = "";
                        switch (data.LimitType)
                        {
                            case MOD.ItemInfoData.EUseLimit.Battle:
                                useLimitLocalization = Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗中");
                                break;
                            case MOD.ItemInfoData.EUseLimit.Explore:
                                useLimitLocalization = Singleton<LocalizationHandler>.Instance.GetGlobalValue("探索中");
                                break;
                        }
                        string skillName = "";
                        if (data.ExploreSkill != GamePlayEvent.EExploreSkill.None)
                        {
                            //技能使用
                            skillName = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能使用"), BattleHelper.GetLocalizationKeyData(data.ExploreSkill).GetValue());
                        }
                        else
                        {
                            switch (data.UseTag)
                            {
                                case MOD.EItemUseTag.None:
                                case MOD.EItemUseTag.Use:
                                    skillName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用");
                                    break;
                                case MOD.EItemUseTag.Eat:
                                    skillName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("食用");
                                    break;
                            }
                        }
                        string resultDes = "";
                        if (data.EnableOverrideDesc)
                        {
                            if (data.OverrideDesc != null && !string.IsNullOrEmpty(data.OverrideDesc.InputText))
                            {
                                resultDes = data.OverrideDesc.GetValue();
                            }
                        }
                        else 
                        {
                            if (data.N_ResultFuncs != null && data.N_ResultFuncs.Count > 0)
                            {
                                string resultSuccessDes = "";
                                foreach (var kv in data.N_ResultFuncs)
                                {
                                    if (kv.Key == EDiceResult.Success)
                                    {
                                        List<string> tempStrList = new List<string>();
                                        if (kv.Value != null && kv.Value.Count > 0)
                                        {
                                            for (int j = 0; j < kv.Value.Count; j++)
                                            {
                                                var d = kv.Value[j];

                                                string none = d.GetOptionLocalization();
                                                if (string.IsNullOrEmpty(none))
                                                {
                                                    continue;
                                                }
                                                tempStrList.Add(none);
                                            }
                                        }

                                        if (tempStrList.Count > 0)
                                        {
                                            string temp = "";
                                            for (int j = 0; j < tempStrList.Count; j++)
                                            {
                                                temp += tempStrList[j];
                                                if (j < tempStrList.Count - 1)
                                                {
                                                    temp += "\n";
                                                }
                                            }
                                
                                            resultSuccessDes = temp;    
                                        }
                                    }
                                }
                                
                                if (!string.IsNullOrEmpty(resultSuccessDes))
                                {
                                    resultDes += resultSuccessDes;
                                }
                            }
                        }
                        
                        // An entry whose tag gives no label is dropped even if it has result text.
                        if (!string.IsNullOrEmpty(skillName)) {
                            string s =  "";
                            if (string.IsNullOrEmpty(resultDes))
                            {
                                s = skillName;
                            }
                            else if (string.IsNullOrEmpty(useLimitLocalization))
                            {
                                s = string.Format("{0}:\n{1}", skillName, resultDes);
                            }
                            else
                            {
                                s = string.Format("{0}({1}):\n{2}", skillName, useLimitLocalization, resultDes);
                            }
                            
                            useInfos.Add(s);
                        }
                        
                    }
                
                // A blank line, then one tip element per use entry, in config order.
                if (useInfos.Count > 0)
                {
                    description += "\n";
                    for (int i = 0; i < useInfos.Count; i++)
                    {
                        description += useInfos[i] + "\n";
                        
                        ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                        element.Type = EItemDescriptionType.NormalDesc;
                        element.Descriptions = new List<string>();
                        element.Descriptions.Add(useInfos[i]);
                        _itemDescTipElements.Add(element);
                    }
                }
            }

            //特殊词条描述
            string affixDes = GetAffixDesc();
            // The whole affix text becomes one tip element.
            if (!string.IsNullOrEmpty(affixDes))
            {
                description += affixDes;
                description += "\n";

                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(affixDes);
                _itemDescTipElements.Add(element);
            }
            
            //关键字描述
            string keywordDes = GetKeywordsDesc();
            if (!string.IsNullOrEmpty(keywordDes))
            {
                description += keywordDes;
                description += "\n";

                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(keywordDes);
                _itemDescTipElements.Add(element);
            }
            //备注，设定附属介绍等
            if (!string.IsNullOrEmpty(Config.ItemDes.InputText))
            {
                // The flavor text closes the description with no trailing newline, in the same
                // color and italic styling as the weapon builder.
                string des = "<color=#896034ff><i>" + Config.ItemDes.GetValue() + "</i></color>";
                description += des;

                ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                element.Type = EItemDescriptionType.NormalDesc;
                element.Descriptions = new List<string>();
                element.Descriptions.Add(des);
                _itemDescTipElements.Add(element);
            }
        }
        return description;
    }

    /// <summary>
    /// 获取道具描述
    /// </summary>
    /// <returns></returns>
    public string GetItemDescription()
    {
        // Plain items get only the throw, use-entry, affix, keyword and flavor sections, in that
        // order. They get no armor or attribute sections.
        _itemDescTipElements.Clear();

        if (Config.ItemType != MOD.EItemType.Item)
        {
            return "";
        }
        string description = "";
        //投掷描述
        string itemThrowDescription = GetThrowDescription();
        // Nonempty throw text is followed by a newline before the use block starts.
        if (!string.IsNullOrEmpty(itemThrowDescription))
        {
            description += itemThrowDescription;
            description += "\n";
        }
        if (Config != null && Config.ConfigData!= null)
        {
            List<string> useInfos = new List<string>();
            for (int i = 0; i < this.Config.ConfigData.Count; i++)
            {
                MOD.ItemInfoData data = this.Config.ConfigData[i];
                if (data.IgnoreInfoDesc)
                {
                    continue;
                }
                string useLimitLocalization = "";
                switch (data.LimitType)
                {
                    case MOD.ItemInfoData.EUseLimit.Battle:
                        useLimitLocalization = Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗中");
                        break;
                    case MOD.ItemInfoData.EUseLimit.Explore:
                        useLimitLocalization = Singleton<LocalizationHandler>.Instance.GetGlobalValue("探索中");
                        break;
                }
                string skillName = "";
                // A use entry tied to an explore skill is labeled with the skill-use template
                // filled with the skill name, whatever its use tag.
                if (data.ExploreSkill != GamePlayEvent.EExploreSkill.None)
                {
                    //技能使用
                    skillName = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能使用"), BattleHelper.GetLocalizationKeyData(data.ExploreSkill).GetValue());
                }
                else
                {
                    switch (data.UseTag)
                    {
                        case MOD.EItemUseTag.None:
                        case MOD.EItemUseTag.Use:
                            skillName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用");
                            break;
                        case MOD.EItemUseTag.Eat:
                            skillName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("食用");
                            break;
                    }
                }
                        
                string resultDes = "";
                if (data.EnableOverrideDesc)
                {
                    if (data.OverrideDesc != null && !string.IsNullOrEmpty(data.OverrideDesc.InputText))
                    {
                        resultDes = data.OverrideDesc.GetValue();
                    }
                }
                else 
                {
                    // Options whose localization is empty contribute nothing. An entry whose
                    // Success options are all silent ends up as a bare label.
                    if (data.N_ResultFuncs != null && data.N_ResultFuncs.Count > 0)
                    {
                        string resultSuccessDes = "";
                        foreach (var kv in data.N_ResultFuncs)
                        {
                            if (kv.Key == EDiceResult.Success)
                            {
                                List<string> tempStrList = new List<string>();
                                if (kv.Value != null && kv.Value.Count > 0)
                                {
                                    for (int j = 0; j < kv.Value.Count; j++)
                                    {
                                        var d = kv.Value[j];

                                        string none = d.GetOptionLocalization();
                                        if (string.IsNullOrEmpty(none))
                                        {
                                            continue;
                                        }
                                        tempStrList.Add(none);
                                    }
                                }

                                if (tempStrList.Count > 0)
                                {
                                    string temp = "";
                                    for (int j = 0; j < tempStrList.Count; j++)
                                    {
                                        temp += tempStrList[j];
                                        if (j < tempStrList.Count - 1)
                                        {
                                            temp += "\n";
                                        }
                                    }
                                
                                    resultSuccessDes = temp;    
                                }
                            }
                        }
                                
                        if (!string.IsNullOrEmpty(resultSuccessDes))
                        {
                            resultDes += resultSuccessDes;
                        }
                    }
                }
                        

                // Without a label the entry is dropped, even when it has result text.
                if (!string.IsNullOrEmpty(skillName))
                {
                    string s =  "";
                    if (string.IsNullOrEmpty(resultDes))
                    {
                        s = skillName;
                    }
                    else if (string.IsNullOrEmpty(useLimitLocalization))
                    {
                        s = string.Format("{0}:\n{1}", skillName, resultDes);
                    }
                    else
                    {
                        s = string.Format("{0}({1}):\n{2}", skillName, useLimitLocalization, resultDes);
                    }
                            
                    useInfos.Add(s);
                }
                        
            }
            
            // The use block starts after a blank line, with one tip element per entry.
            if (useInfos.Count > 0)
            {
                description += "\n";
                for (int i = 0; i < useInfos.Count; i++)
                {
                    description += useInfos[i] + "\n";

                    ItemDescriptionTipElement element = new ItemDescriptionTipElement();
                    element.Type = EItemDescriptionType.NormalDesc;
                    element.Descriptions = new List<string>();
                    element.Descriptions.Add(useInfos[i]);
                    _itemDescTipElements.Add(element);
                }
            }
        }
        //特殊词条描述
        string affixDes = GetAffixDesc();
        // The affix text may hold several newline-separated affixes but still becomes one tip
        // element.
        if (!string.IsNullOrEmpty(affixDes))
        {
            description += affixDes;
            description += "\n";
            
            ItemDescriptionTipElement element = new ItemDescriptionTipElement();
            element.Type = EItemDescriptionType.NormalDesc;
            element.Descriptions = new List<string>();
            element.Descriptions.Add(affixDes);
            _itemDescTipElements.Add(element);
        }
        
        //关键字描述
        string keywordDes = GetKeywordsDesc();
        if (!string.IsNullOrEmpty(keywordDes))
        {
            description += keywordDes;
            description += "\n";

            ItemDescriptionTipElement element = new ItemDescriptionTipElement();
            element.Type = EItemDescriptionType.NormalDesc;
            element.Descriptions = new List<string>();
            element.Descriptions.Add(keywordDes);
            _itemDescTipElements.Add(element);
        }
        //备注，设定附属介绍等
        if (!string.IsNullOrEmpty(Config.ItemDes.InputText))
        {
            // The flavor text is wrapped in a rich-text color and italics, with no trailing
            // newline.
            string des = "<color=#896034ff><i>" + Config.ItemDes.GetValue() + "</i></color>";
            description += des;

            ItemDescriptionTipElement element = new ItemDescriptionTipElement();
            element.Type = EItemDescriptionType.NormalDesc;
            element.Descriptions = new List<string>();
            element.Descriptions.Add(des);
            _itemDescTipElements.Add(element);
        }
        return description;
    }

    /// <summary>
    /// 获取投掷描述
    /// </summary>
    /// <returns></returns>
    public string GetThrowDescription()
    {
        // Gated on the config's CanThrow flag and a throw config; otherwise the result is "" and
        // no tip element is added. Unlike the three description builders, this does not clear
        // _itemDescTipElements, so it appends to whatever list the caller is building.
        if (!Config.CanThrow || Config.ThrowConfigData == null)
        {
            return "";
        }

        string description = "";
        MOD.ThrowItemInfoData data = Config.ThrowConfigData;
        string targetDes = "";
        // IgnoreInfoDesc suppresses both the target label and the result text, so such a throw
        // adds neither text nor a tip element.
        if (!data.IgnoreInfoDesc)
        {
            // The three "all" selections show the whole-group label; every other selection shows
            // the single-target label.
            if (data.TargetSelect == ETargetSelect.All ||
                data.TargetSelect == ETargetSelect.Enemy_All ||
                data.TargetSelect == ETargetSelect.Self_All)
            {
                targetDes = Singleton<LocalizationHandler>.Instance.GetGlobalValue("全体");
            }
            else
            {
                targetDes = Singleton<LocalizationHandler>.Instance.GetGlobalValue("单体");
            }    
        }
        
        string resultDes = "";
        if (!data.IgnoreInfoDesc)
        {
            // An enabled override replaces the generated results. Without input text it leaves
            // them empty, and the throw is then not shown at all.
            if (data.EnableOverrideDesc)
            {
                if (data.OverrideDesc != null && !string.IsNullOrEmpty(data.OverrideDesc.InputText))
                {
                    resultDes = data.OverrideDesc.GetValue();
                }
            }
            else
            {
                if (data.N_ResultFuncs != null && data.N_ResultFuncs.Count > 0)
                {
                    string resultSuccessDes = "";
                    // Only the Success outcome's options are described, with empty ones skipped
                    // and the rest joined by newlines, as in the use entries.
                    foreach (var kv in data.N_ResultFuncs)
                    {
                        if (kv.Key == EDiceResult.Success)
                        {
                            List<string> tempStrList = new List<string>();
                            if (kv.Value != null && kv.Value.Count > 0)
                            {
                                for (int j = 0; j < kv.Value.Count; j++)
                                {
                                    var d = kv.Value[j];

                                    string none = d.GetOptionLocalization();
                                    if (string.IsNullOrEmpty(none))
                                    {
                                        continue;
                                    }
                                    tempStrList.Add(none);
                                }
                            }

                            if (tempStrList.Count > 0)
                            {
                                string temp = "";
                                for (int j = 0; j < tempStrList.Count; j++)
                                {
                                    temp += tempStrList[j];
                                    if (j < tempStrList.Count - 1)
                                    {
                                        temp += "\n";
                                    }
                                }
                                
                                resultSuccessDes = temp;    
                            }
                        }
                    }
                                
                    if (!string.IsNullOrEmpty(resultSuccessDes))
                    {
                        resultDes += resultSuccessDes;
                    }
                }
            } 
        }
        
        // The output is the CanThrow attribute name, the target label in parentheses, a newline,
        // then the results: for name T, target A and results R, "T(A)\nR".
        if (!string.IsNullOrEmpty(resultDes))
        {
            if (!string.IsNullOrEmpty(targetDes))
            {
                description = description + BattleHelper.GetName(EItemAttr.CanThrow).GetValue() + "(" + targetDes + ")" + "\n" + resultDes;
            }
            else
            {
                description = description + BattleHelper.GetName(EItemAttr.CanThrow).GetValue() + "\n" + resultDes;
            }

            // Icon index 1 marks the throw row. The title is the CanThrow attribute name, and the
            // target label goes into TitleAddDesc.
            ItemDescriptionTipElement element = new ItemDescriptionTipElement();
            element.Type = EItemDescriptionType.DescWithIcon;
            element.Title = BattleHelper.GetName(EItemAttr.CanThrow).GetValue();
            element.IconIndex = 1;
            if (!string.IsNullOrEmpty(targetDes))
            {
                element.TitleAddDesc = "(" + targetDes + ")";
            }
            element.Descriptions = new List<string>();
            element.Descriptions.Add(resultDes);
            _itemDescTipElements.Add(element);
        }

        return description;
    }

    /// <summary>
    /// 获取武器投掷描述
    /// </summary>
    /// <returns></returns>
    public string GetWeaponThrowDescription()
    {
        // Describes throwing the weapon itself from its weapon config rather than from
        // ThrowConfigData; non-weapons and weapons without a weapon config give "". Like
        // GetThrowDescription, it appends a tip element without clearing the list.
        if (Config.ItemType != MOD.EItemType.Weapon
            || Config.Weapon == null)
        {
            return "";
        }
        string description = "";
        MOD.WeaponConfigData weaponConfigData = Config.Weapon;
        
        string targetDes = "";
        if (weaponConfigData.TargetSelect == ETargetSelect.All ||
            weaponConfigData.TargetSelect == ETargetSelect.Enemy_All ||
            weaponConfigData.TargetSelect == ETargetSelect.Self_All)
        {
            targetDes = Singleton<LocalizationHandler>.Instance.GetGlobalValue("全体");
        }
        else
        {
            targetDes = Singleton<LocalizationHandler>.Instance.GetGlobalValue("单体");
        }
        string resultDes = "";
        // An enabled override replaces the generated damage and attribute text; without input text
        // the result stays empty and nothing is shown.
        if (weaponConfigData.EnableOverrideDesc)
        {
            if (weaponConfigData.OverrideDesc != null && !string.IsNullOrEmpty(weaponConfigData.OverrideDesc.InputText))
            {
                resultDes = weaponConfigData.OverrideDesc.GetValue();
            }
        }
        else
        {
            //攻击
            string damageDes = "";
            if (weaponConfigData.Damage != null)
            {
                // For a shield with positive armor, the armor is appended to the dice expression
                // before parsing. Example: damage "1d4" and armor 2 give "1d4+2".
                string valStr = weaponConfigData.Damage.Value;
                if (weaponConfigData.WeaponTypes.Contains(MOD.EWeaponType.Shield))
                {
                    //若盾带有防御属性，将其加入到攻击中
                    if (weaponConfigData.Def != null && weaponConfigData.Def.ArmorValue > 0)
                    {
                        valStr = weaponConfigData.Damage.Value + "+" + weaponConfigData.Def.ArmorValue;
                    }
                }
                // DiceValueData is used here only to format the expression for display.
                DiceValueData dice = new DiceValueData();
                dice.FreshDiceValue(valStr);
                damageDes = dice.GetShowValueString();
            }

            string throwDamageString = "";
            if (!string.IsNullOrEmpty(damageDes))
            {
                throwDamageString = throwDamageString + "[" + damageDes + "]";
            }
            string plusDamageDes = "";
            
            // The unarmed-damage label always follows. The "+" joins it only when a dice part
            // exists: "[dice](type)+U", or just "U" when the weapon has no damage dice.
            if (!string.IsNullOrEmpty(damageDes))
            {
                plusDamageDes += "+";
            }
            plusDamageDes += Singleton<LocalizationHandler>.Instance.GetGlobalValue("徒手伤害");
            
            
            // The damage type is read only when Damage is set, like the block above.
            string damageTypeDes = weaponConfigData.Damage != null ? BattleHelper.GetLocalization(weaponConfigData.Damage.DamageType).GetValue() : "";
            // The damage type is shown only together with a dice part.
            if (!string.IsNullOrEmpty(damageDes) && !string.IsNullOrEmpty(damageTypeDes))
            {
                throwDamageString = throwDamageString + "(" + damageTypeDes + ")";
            }
            
            //攻击属性
            string weaponAttackAttrDes = "";
            // Each attribute from GetWeaponDamageAttr (static affixes, dynamic affixes and the
            // weapon's added attributes) contributes its tag and its description. Attributes
            // without a description are skipped.
            List<EDamageAttr> attackTypeList = GetWeaponDamageAttr();
            if (attackTypeList.Count > 0)
            {
                for (int i = 0; i < attackTypeList.Count; i++)
                {
                    var data = attackTypeList[i];
                    string weaponAttackAttrTypeDes = string.Format(
                        Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"), BattleHelper.GetLocalization(data).GetValue());  
                    string weaponAttackAttrDetailDes = BattleHelper.GetDesc(data).GetValue();
                    if (!string.IsNullOrEmpty(weaponAttackAttrDetailDes))
                    {
                        weaponAttackAttrDes = weaponAttackAttrDes + weaponAttackAttrTypeDes + weaponAttackAttrDetailDes;
                        if (i < attackTypeList.Count - 1)
                        {
                            weaponAttackAttrDes += "\n";
                        }    
                    }
                }
            }
            if (!string.IsNullOrEmpty(weaponAttackAttrDes))
            {
                // Attribute lines follow the damage line after a newline.
                resultDes = resultDes + throwDamageString + plusDamageDes + "\n" + weaponAttackAttrDes;    
            }
            else
            {
                resultDes = resultDes + throwDamageString + plusDamageDes;
            }
        }

        // Wrapped the same way as in GetThrowDescription, as an icon-1 row titled with the
        // CanThrow attribute name.
        if (!string.IsNullOrEmpty(resultDes))
        {
            if (!string.IsNullOrEmpty(targetDes))
            {
                description = description + BattleHelper.GetName(EItemAttr.CanThrow).GetValue() + "(" + targetDes + ")" + "\n" + resultDes;
            }
            else
            {
                description = description + BattleHelper.GetName(EItemAttr.CanThrow).GetValue() + "\n" + resultDes;
            }
            
            ItemDescriptionTipElement element = new ItemDescriptionTipElement();
            element.Type = EItemDescriptionType.DescWithIcon;
            element.Title = BattleHelper.GetName(EItemAttr.CanThrow).GetValue();
            element.IconIndex = 1;
            if (!string.IsNullOrEmpty(targetDes))
            {
                element.TitleAddDesc = "(" + targetDes + ")";
            }
            element.Descriptions = new List<string>();
            element.Descriptions.Add(resultDes);
            _itemDescTipElements.Add(element);
        }

        return description;
    }

    public string GetKeywordsDesc()
    {
        // Each config attribute is formatted with the localized "装备类型提示" template and concatenated
        // with no separator of its own. CanThrow and CareerItem are left out.
        string description = "";
        if (Config != null && Config.ItemAttrValue != null)
        {
            for (int i = 0; i < Config.ItemAttrValue.Count; i++)
            {
                EItemAttr data = Config.ItemAttrValue[i];
                switch (data)
                {
                    case EItemAttr.CanThrow:
                    case EItemAttr.CareerItem:
                        continue;
                    default:
                        string descKeyWord =
                            string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                                BattleHelper.GetName(data).GetValue());
                        description += descKeyWord;
                        break;
                }
            }
        }

        return description;
    }
    /// <summary>
    /// 获取词缀的简短名称 用于提示
    /// </summary>
    /// <returns></returns>
    public string GetAffixName()
    {
        // Builds short affix tags: first each static affix from the config flagged IsStatic, then
        // each runtime dynamic affix that is not. A dynamic affix contributes only when
        // IsValueChange, with one tag per affected attribute, skill and extra attribute. Other
        // dynamic affixes add nothing here, unlike in GetAffixDesc.
        string description = "";
        if (Config != null && Config.ItemStaticAffixList != null)
        {
            for (int i = 0; i < Config.ItemStaticAffixList.Count; i++)
            {
                MOD.ItemAffixData data = Config.ItemStaticAffixList[i];
                if (data.IsStatic)
                {
                    string levelDes = "";
                    // ShowLevel appends a space and the level, e.g. " 2".
                    if (data.ShowLevel)
                    {
                        levelDes = levelDes + " " + data.Level.ToString();
                    }
                    string descKeyWord =
                        string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                            BattleHelper.GetName(data.StaticAffixType).GetValue() + levelDes);
                    description += descKeyWord;
                }
            }
        }

        if (ItemDynamicAffixList != null)
        {
            for (int j = 0; j < ItemDynamicAffixList.Count; j++)
            {
                MOD.ItemAffixData data = ItemDynamicAffixList[j];
                if (!data.IsStatic)
                {
                    string str = "";
                    string levelDes = "";
                    if (data.ShowLevel)
                    {
                        levelDes = " " + data.Level.ToString();
                    }
                    // Example: a level-2 ValueIncrease affix on two attributes with ShowLevel
                    // yields two tags, each made of attribute name, affix name and " 2".
                    if (data.IsValueChange)
                    {
                        string attrRemoveDes = "";
                        // Attr, Skill and ExtraAttr are iterated directly, so each must be a
                        // non-null list for value-change affixes.
                        for (int i = 0; i < data.Attr.Count; i++)
                        {
                            var d = data.Attr[i];
                            attrRemoveDes += string.Format(
                                Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                                BattleHelper.GetLocalizationKeyData(d).GetValue() +
                                BattleHelper.GetName(data.DynamicAffixType).GetValue() + levelDes);
                        }

                        string exploreSkillDes = "";
                        for (int i = 0; i < data.Skill.Count; i++)
                        {
                            var skill = data.Skill[i];
                            exploreSkillDes += string.Format(
                                Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                                BattleHelper.GetLocalizationKeyData(skill).GetValue() +
                                BattleHelper.GetName(data.DynamicAffixType).GetValue() + levelDes);
                        }

                        string extraAttrDes = "";
                        for (int i = 0; i < data.ExtraAttr.Count; i++)
                        {
                            var extraAttr = data.ExtraAttr[i];
                            extraAttrDes += string.Format(
                                Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                                BattleHelper.GetLocalization(extraAttr).GetValue() +
                                BattleHelper.GetName(data.DynamicAffixType).GetValue() + levelDes);
                        }

                        string s = "";
                        if (!string.IsNullOrEmpty(attrRemoveDes))
                        {
                            s += attrRemoveDes;
                        }

                        if (!string.IsNullOrEmpty(exploreSkillDes))
                        {
                            s += exploreSkillDes;
                        }

                        if (!string.IsNullOrEmpty(extraAttrDes))
                        {
                            s += extraAttrDes;
                        }

                        str += s;
                    }

                    description += str;
                }
            }
        }
        return description;
    }

    /// <summary>
    /// 获取词缀的详情描述
    /// </summary>
    /// <returns></returns>
    public string GetAffixDesc()
    {
        //词缀描述
        string description = "";
        // Static affixes: the tag, then the affix type's description. An affix whose description
        // is empty is skipped entirely.
        if (Config != null && Config.ItemStaticAffixList != null)
        {
            //静态词缀
            for (int i = 0; i < Config.ItemStaticAffixList.Count; i++)
            {
                MOD.ItemAffixData data = Config.ItemStaticAffixList[i];
                if (data.IsStatic)
                {
                    string levelDes = "";
                    if (data.ShowLevel)
                    {
                        levelDes = levelDes + " " + data.Level.ToString();
                    }
                    string descKeyWord =
                        string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                            BattleHelper.GetName(data.StaticAffixType).GetValue() + levelDes);
                    string descContent = BattleHelper.GetDesc(data.StaticAffixType).GetValue();
                    if (!string.IsNullOrEmpty(descContent))
                    {
                        description = description + descKeyWord + descContent;
                        // Whether a newline follows depends on the entry's position in the config
                        // list.
                        if (i < Config.ItemStaticAffixList.Count - 1)
                        {
                            description += "\n";
                        }    
                    }
                }
            }
        }

        if (ItemDynamicAffixList != null)
        {
            //动态词缀
            for (int j = 0; j < ItemDynamicAffixList.Count; j++)
            {
                MOD.ItemAffixData data = ItemDynamicAffixList[j];
                if (!data.IsStatic)
                {
                    string str = "";
                    string levelDes = "";
                    if (data.ShowLevel)
                    {
                        levelDes = " " + data.Level.ToString();
                    }
                    // A value-change affix is tagged once per affected attribute, skill and extra
                    // attribute, as in GetAffixName. Its description then follows once after all
                    // the tags.
                    if (data.IsValueChange)
                    {
                        string valueChangeDes = "";
                        string attrDes = "";
                        for (int i = 0; i < data.Attr.Count; i++)
                        {
                            var d = data.Attr[i];
                            attrDes += string.Format(
                                Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                                BattleHelper.GetLocalizationKeyData(d).GetValue() +
                                BattleHelper.GetName(data.DynamicAffixType).GetValue() + levelDes);
                        }
                        string exploreSkillDes = "";
                        for (int i = 0; i < data.Skill.Count; i++)
                        {
                            var skill = data.Skill[i];
                            exploreSkillDes += string.Format(
                                Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                                BattleHelper.GetLocalizationKeyData(skill).GetValue() + BattleHelper.GetName(data.DynamicAffixType).GetValue() + levelDes);
                        }
                        string extraAttrDes = "";
                        for (int i = 0; i < data.ExtraAttr.Count; i++)
                        {
                            var extraAttr = data.ExtraAttr[i];
                            extraAttrDes += string.Format(
                                Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                                BattleHelper.GetLocalization(extraAttr).GetValue() + BattleHelper.GetName(data.DynamicAffixType).GetValue() + levelDes);
                        }

                        if (!string.IsNullOrEmpty(attrDes))
                        {
                            valueChangeDes += attrDes;
                        }
                        if (!string.IsNullOrEmpty(exploreSkillDes))
                        {
                            valueChangeDes += exploreSkillDes;
                        }
                        if (!string.IsNullOrEmpty(extraAttrDes))
                        {
                            valueChangeDes += extraAttrDes;
                        }

                        str += valueChangeDes;
                    }
                    else
                    {
                        // Any other dynamic affix gets a single tag made of its name and level.
                        str = string.Format(
                            Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"),
                            BattleHelper.GetName(data.DynamicAffixType).GetValue() + levelDes);
                    }

                    // The description text depends only on the affix type, so every item with that
                    // affix type shows the same text.
                    string descContent = BattleHelper.GetDesc(data.DynamicAffixType).GetValue();
                    if (!string.IsNullOrEmpty(descContent))
                    {
                        description = description + str + descContent;
                        if (j < ItemDynamicAffixList.Count - 1)
                        {
                            description += "\n";
                        }    
                    }
                }
            }
        }

        return description;
    }
    /// <summary>
    /// 道具数字描述列表
    /// </summary>
    public List<UIItemManagementNumDetailElementData> ItemNumElementData {
        // Rebuilt on every read by FreshItemTypeNumElementData; the same list instance is returned
        // each time.
        get {
            FreshItemTypeNumElementData();
            return _itemNumElementData;
        }
    }
    private List<UIItemManagementNumDetailElementData> _itemNumElementData;

    public void FreshItemTypeNumElementData()
    {
        // The list is created once and afterwards cleared and refilled, so a list obtained earlier
        // changes on the next read.
        if (_itemNumElementData == null)
        {
            _itemNumElementData = new List<UIItemManagementNumDetailElementData>();
        }
        else
        {
            _itemNumElementData.Clear();
        }
        // Config must be set here. None and plain items end with an empty list.
        switch (Config.ItemType)
        {
            case MOD.EItemType.None:
                break;
            case MOD.EItemType.Weapon:
                FreshWeaponNumElementData();
                break;
            case MOD.EItemType.Equipe:
                FresEquipNumElementData();
                break;
            case MOD.EItemType.Item:
                FreshItemNumElementData();
                break;
        }
    }

    public void FreshWeaponNumElementData()
    {
        // Weapons list their own attribute changes first, then the shared EquipmentConfigData info
        // entries.
        if (Config != null && Config.Weapon != null && Config.Weapon.Arrts != null && Config.Weapon.Arrts.Count > 0)
        {
            _itemNumElementData.AddRange(BattleHelper.GetNumChangeDataByChangeAttr(Config.Weapon.Arrts));        
        }
        if (Config != null && Config.EquipmentConfigData != null && Config.EquipmentConfigData.InfoDatas != null && Config.EquipmentConfigData.InfoDatas.Count > 0)
        {
            _itemNumElementData.AddRange(BattleHelper.GetNumChangeDataByItemConfigInfoDatas(Config.EquipmentConfigData.InfoDatas));        
        }
    }

    public void FresEquipNumElementData()
    {
        // Equipment follows the same order: its own attribute changes, then the
        // EquipmentConfigData info entries.
        if (Config != null && Config.Equip != null && Config.Equip.Arrts != null && Config.Equip.Arrts.Count > 0)
        {
            _itemNumElementData.AddRange(BattleHelper.GetNumChangeDataByChangeAttr(Config.Equip.Arrts));        
        }
        if (Config != null && Config.EquipmentConfigData != null && Config.EquipmentConfigData.InfoDatas != null && Config.EquipmentConfigData.InfoDatas.Count > 0)
        {
            _itemNumElementData.AddRange(BattleHelper.GetNumChangeDataByItemConfigInfoDatas(Config.EquipmentConfigData.InfoDatas));        
        }
    }

    /// <summary>
    /// Adds nothing, so plain items always have an empty number list.
    /// </summary>
    public void FreshItemNumElementData()
    {}
    
    /// <summary>
    /// 装入配置
    /// </summary>
    /// <param name="cfg"></param>
    public void Install(MOD.ItemData cfg)
    {
        // A null config leaves the item unchanged, including a previously set Config and Id.
        if (cfg == null)
        {
            return;
        }
        // Id comes from the config's unique id, so Install() and Reload can find the config again
        // after loading.
        Id = cfg.GetUniqueId();
        Config = cfg;
        // Charges are reset to the config's full ChargingCount.
        ChargeCount = cfg.ChargingCount;
        // SourceKey is this instance's hash code as text. Attribute changes and skills applied by
        // this item are tagged with it, so they can be reverted for this item alone.
        SourceKey = GetHashCode().ToString();
        ToRemove = false;
        
        // All reentrancy guards start cleared, so the equip, unequip and disassemble paths can run
        // on a freshly installed item.
        _isDisassembleOrDestroy = false;
        _isEquipItem = false;
        _isUnEquipItem = false;
        _isEquipWeapon = false;
        _isUnEquipWeapon = false;
        // Rebuilds the damage dice before the affixes are copied; the dice value depends only on
        // the config's damage expression.
        RefreshEffect();
        //动态词缀
        if (cfg.ItemDynamicAffixList != null && cfg.ItemDynamicAffixList.Count > 0)
        {
            // Each config affix is cloned, so level changes and removals on this item leave the
            // shared config untouched. When the config has no dynamic affixes, the current runtime
            // list is kept as it is.
            ItemDynamicAffixList = new List<MOD.ItemAffixData>();
            for (int i = 0; i < cfg.ItemDynamicAffixList.Count; i++)
            {
                var d = cfg.ItemDynamicAffixList[i];
                ItemDynamicAffixList.Add(GameHelper.Clone(d));
            }
        }
    }
    /// <summary>
    /// 装入道具，由道具数据直接装入配置
    /// </summary>
    public void Install()
    {
        // Looks the config up from the stored Id and installs it, which also refills charges and
        // gives the item a new SourceKey. If the lookup finds nothing, Install returns early and
        // Config stays null.
        this.Config = Singleton<ResManager>.Instance.ItemFactory.Find(Id);
        Install(Config);
    }

    public void Reload(BattleRole role)
    {
        // Unlike Install, Reload keeps the saved Charge, SourceKey and dynamic affixes, and only
        // re-links the config and the owning role. Flags are reset only when the config is found.
        this.Config = Singleton<ResManager>.Instance.ItemFactory.Find(Id);
        SourceRole = role;
        if (Config != null) {
            ToRemove = false;
            _isDisassembleOrDestroy = false;
            _isEquipItem = false;
            _isUnEquipItem = false;
            _isEquipWeapon = false;
            _isUnEquipWeapon = false;
            RefreshEffect();

            // The repair task is started without being awaited, so Reload returns while it may
            // still be running; IsRepiringOldItemEffect shows whether it is still in progress.
            _RepairOldItemEffect();
        }
    }
    /// <summary>
    /// 检查并且修复道具之前生效过的道具效果
    /// </summary>
    async Task _RepairOldItemEffect() {
        // The flag stops a second repair from starting while one is already running.
        if (IsRepiringOldItemEffect)
        {
            return;
        }
        IsRepiringOldItemEffect = true;
        try
        {
            //修复阿塔奇玩偶 提升体力的特性
            if (Id == GameConstants.ATLACH_DOLL_ITEM_ID && InState == EItemInState.InEquip)
            {
                // For the two item ids named by GameConstants, while the item is equipped and has
                // an owner, the Unequip and then Equip triggers fire so the item's effects are
                // applied afresh on the loaded role.
                if (SourceRole != null)
                {
                    //触发替代状态并刷新状态（卸下、再装备）
                    await SourceRole.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Unequip, this);
                    await SourceRole.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Equip, this);
                }
            }
            //修复黑手套的特性
            if (Id == GameConstants.BLACK_GLOVE_ITEM_ID && InState == EItemInState.InEquip)
            {
                if (SourceRole != null)
                {
                    //触发替代状态并刷新状态（卸下、再装备）
                    await SourceRole.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Unequip, this);
                    await SourceRole.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Equip, this);
                }
            }
        }
        catch (Exception e)
        {
            // Errors are logged and the flag cleared, so a later Reload can start the repair
            // again.
            Debug.LogError(e.Message);
            IsRepiringOldItemEffect = false;
        }
        IsRepiringOldItemEffect = false;
    }
    
    /// <summary>
    /// 获取道具当前充能，远程武器使用子弹时返回角色子弹数
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public int GetCharge(RoleData role)
    {
        // Checks run in this order: own charges first, then bullets for a ranged weapon, then
        // Charge. Example: a ranged weapon with ChargingCount 0 held by a role with 6 bullets
        // returns 6; with ChargingCount 3 it returns its own Charge.
        if (!this.IsExitCharge)
        {
            return 0;
        }
        if (IsShowCharge)
        {
            return ChargeCount;          
        }
        if (IsRangeWeapon)
        {
            // role must be non-null when the item draws on bullets.
            return role.Bullet;
        }
        return ChargeCount;          
    }

    /// <summary>
    /// 设置角色手持道具的充能
    /// </summary>
    /// <param name="role"></param>
    /// <param name="value"></param>
    public async Task SetCharge(BattleRole role, int value, bool enableReplaceConfig = false)
    {
        // Items without any charge source ignore the call.
        if (!this.IsExitCharge)
        {
            return;
        }

        // With enableReplaceConfig and a matching replace rule, the rule's options run with
        // SourceRole as both actor and sole target, and the charge stays as it was. The role
        // argument is not used on this path.
        if (enableReplaceConfig)
        {
            if (CheckHaveValidReplaceChargingConfig())
            {
                var replaceConfig = GetValidReplaceChargingConfig();
                if (replaceConfig != null)
                {
                    //按照替代充能效果执行
                    for (int i = 0; i < replaceConfig.BaseOptions.Count; i++)
                    {
                        await replaceConfig.BaseOptions[i].Enter(this, null, SourceRole, new List<BattleRole>(){SourceRole});
                    }
                    return;
                }
            }
        }

        //战斗环境
        bool isBattleBehaviorRunning = BattleHelper.IsInBattle && role.CurrentBehaviourData != null &&
                                       role.CurrentBehaviourData.IsRunning;
        //混淆地使用子弹的处理
        if (IsUseBullet)
        {
            //变化量 大于0表示增加 小于0表示减少
            int offset = role.Data.Bullet - value;
            //消耗子弹
            if (offset > 0)
            {

                // For bullet weapons, value is the desired bullet total and offset is how many
                // bullets to spend. Example: 5 bullets and value 4 give offset 1 and a change of
                // "-1". A value above the current bullets gives a negative offset, and nothing
                // changes.
                await role.Data.ChangeAttr(true,
                    new MOD.ChangeAttrData(ERoleExtraAttribute.Bullet, (-offset).ToString(), false));

            }
            //处于战斗环境时 如果道具是武器 且使用完了武器 将会使其卸下
            if (role.Data.Bullet == 0)
            {
                // With no bullets left, a held weapon is unequipped. Charge is never touched on
                // this path.
                if (this.InState == EItemInState.InHand)
                {
                    await this.UnEquipWeapon(role, false);
                }
            }
            return;
        }

        bool triggerEffect = false;
        // The charge-reduce trigger fires only when the charge drops on an equipped or held item;
        // raising or keeping the charge does not fire it.
        if (this.InState == EItemInState.InEquip || this.InState == EItemInState.InHand)
        {
            if (value < this.ChargeCount)
            {
                triggerEffect = true;
            }
        }
        // The setter clamps negative values to 0.
        ChargeCount = value;
        // At zero charge, an equipped or held item is unequipped according to its weapon or equip
        // config, then auto-destruct is checked. Unequip refuses undroppable items because isClear
        // is false, but the destruct check still runs.
        if (ChargeCount <= 0)
        {
            if (this.InState == EItemInState.InEquip || this.InState == EItemInState.InHand)
            {
                if (Config.Weapon != null)
                {
                    await UnEquipWeapon(role, false);
                }
                else if (Config.Equip != null)
                {
                    await UnEquipItem(role, false);
                }
            }

            await this.CheckDisassembleOrDestroy(role);
        }
        // The charge-reduce trigger fires after any unequip or destruct step, with this item
        // passed as the third argument.
        if (triggerEffect)
        {
            await role.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.EquipChargeReduce, null, this);                    
        }
        
    }

    /// <summary>
    /// 检查道具状态（角色行为执行结束后，取代了之前的 IsCanUse -> CheckItemState）
    /// </summary>
    /// <param name="role"></param>
    public async Task CheckItemStateAfterActionEnd(BattleRole role)
    {
        // Meant to run after a role's action has ended, and acts only during battle.
        if (role == null)
        {
            return;
        }

        //仅存在战斗环境
        if (!BattleHelper.IsInBattle)
        {
            return;
        }

        if (IsExitCharge)
        {
            // An item marked ToRemove first leaves its slot according to InState, then is removed
            // from the role's data.
            if (ToRemove)
            {
                //对于存在充能状态的，可在移除了充能后直接进行状态卸载
                switch (InState)
                {
                    case EItemInState.InEquip:
                        await UnEquipItem(role, false);
                        break;
                    case EItemInState.InHand:
                        await UnEquipWeapon(role, false);
                        break;
                }
                await role.Data.RemoveItem(false, this);
            }
            else
            {
                // Bullet weapons are only unequipped when the bullets are gone; they are never
                // destroyed here.
                if(IsUseBullet)
                {
                    //处于战斗环境时 如果道具是武器 且使用完了武器 将会使其卸下。仅武器具备状态卸下功能
                    if (role.Data.Bullet == 0)
                    {
                        if (this.InState == EItemInState.InHand)
                        {
                            await this.UnEquipWeapon(role, false);
                        }
                    }
                }
                else
                {
                    //对于存在充能状态的，若充能耗尽（<= 0）
                    //道具正在装备或手上的话则卸下，并检查是否会有破坏/拆解等情况
                    if (ChargeCount <= 0)
                    {
                        // Own-charge items at zero are unequipped and checked for auto-destruct,
                        // the same steps SetCharge takes when the charge reaches zero.
                        if (this.InState == EItemInState.InEquip || this.InState == EItemInState.InHand)
                        {
                            if (Config.Weapon != null)
                            {
                                await UnEquipWeapon(role, false);
                            }
                            else if (Config.Equip != null)
                            {
                                await UnEquipItem(role, false);
                            }
                        }

                        await this.CheckDisassembleOrDestroy(role);
                    }    
                }
            }
        }
        else
        {
            // Items with no charge source react only to ToRemove, using the same
            // unequip-then-remove steps.
            if (ToRemove)
            {
                //对于不存在充能状态的，一般是被动技能相关的道具，触发时机特殊
                //一般会直接消耗了道具，避免使用时状态检查
                switch (InState)
                {
                    case EItemInState.InEquip:
                        await UnEquipItem( role, false);
                        break;
                    case EItemInState.InHand:
                        await UnEquipWeapon(role, false);
                        break;
                }
                await role.Data.RemoveItem(false, this);
            }
        }
    }

    /// <summary>
    /// 检查道具的拆解破坏（消耗时）
    /// </summary>
    /// <param name="role"></param>
    public async Task CheckDisassembleOrDestroy(BattleRole role)
    {
        //如果自动破坏 会进行破坏或拆解
        if (Config.AutoDestruct && ChargeCount <= 0)
        {
            // Only items whose config sets AutoDestruct are destroyed, and only at zero charge;
            // others stay in the inventory with an empty charge.
            await DisassembleOrDestroy(role);
        }
    }

    /// <summary>
    /// 破坏或拆解
    /// </summary>
    /// <param name="role"></param>
    public async Task DisassembleOrDestroy(BattleRole role)
    {
        //防止在循环中反复触发
        if (_isDisassembleOrDestroy)
        {
            // The guard stops a nested call from disassembling the same item twice while this one
            // is running.
            return;   
        }
        _isDisassembleOrDestroy = true;
        try
        {
            // The item is removed first, then the disassembly yields are granted. If the removal
            // throws, no yield is given.
            await role.Data.RemoveItem(false, this);
            
            if (Config.Disassemble != null && Config.Disassemble.Items != null)
            {
                // One AddItem per listed id, so duplicates give extra copies. Example: ids [7, 7]
                // and PartsCount 3 give two of item 7 and +3 parts.
                for (int i = 0; i < Config.Disassemble.Items.Ids.Count; i++)
                {
                    int itemId = Config.Disassemble.Items.Ids[i];
                    await role.Data.AddItem(itemId);
                }
            }

            // Parts are granted as an increase to the role's Parts extra attribute.
            if (Config.Disassemble != null && Config.Disassemble.PartsCount > 0)
            {
                await role.Data.ChangeAttr(true,
                    new MOD.ChangeAttrData()
                    {
                        RoleExAttr = new MOD.RoleParamVariableData<ERoleExtraAttribute>()
                        {
                            Type = ERoleExtraAttribute.Parts, Value = Config.Disassemble.PartsCount.ToString()
                        }
                    });
            }

            this._isDisassembleOrDestroy = false;
        }
        catch (Exception e)
        {
            // Exceptions are logged and not rethrown, so callers awaiting this continue normally.
            Debug.LogError(e);
            this._isDisassembleOrDestroy = false;
        }
    }

    /// <summary>
    /// 检查道具拆解状态
    /// </summary>
    /// <returns></returns>
    public bool CheckCanDisassemble()
    {
        // True when the disassemble config names at least one item id or a positive parts count.
        if (Config == null)
        {
            return false;
        }
        if (Config.Disassemble == null)
        {
            return false;
        }
        if (Config.Disassemble.Items.Ids != null && Config.Disassemble.Items.Ids.Count > 0)
        {
            return true;
        }

        if (Config.Disassemble.PartsCount > 0)
        {
            return true;
        }
        return false;
    }

    public string GetItemDisassembleResultString()
    {
        // Builds a preview such as "A×1 A×1 P×3": one entry per listed id, with duplicates not
        // merged, then the parts total, all separated by spaces. Ids the item factory cannot find
        // are skipped.
        if (!CheckCanDisassemble())
        {
            return "";
        }

        string description = "";
        List<string> strList = new List<string>();
        
        if (Config.Disassemble != null)
        {
            for (int i = 0; i < Config.Disassemble.Items.Ids.Count; i++)
            {
                int itemId = Config.Disassemble.Items.Ids[i];
                MOD.ItemData itemCFG = Singleton<ResManager>.Instance.ItemFactory.Find(itemId);
                if (itemCFG != null)
                {
                    strList.Add(itemCFG.ItemName.GetValue() + "×1");    
                }
            }

            if (Config.Disassemble.PartsCount > 0)
            {
                int partsCount = Config.Disassemble.PartsCount;
                // The parts entry uses the localized name of the Parts extra attribute and the
                // config count.
                strList.Add(BattleHelper.GetLocalization(ERoleExtraAttribute.Parts).GetValue() + "×" + partsCount);
            }
        }

        if (strList.Count > 0)
        {
            for (int i = 0; i < strList.Count; i++)
            {
                description += strList[i];
                if (i < strList.Count - 1)
                {
                    description += " ";
                }
            }    
        }
        return description;
    }

    /// <summary>
    /// 装备道具
    /// </summary>
    /// <param name="role"></param>
    public async Task EquipItem(BattleRole role, bool showConfirmEquipPopup = true)
    {
        // Returns without effect when there is no role.
        if (role == null)
        {
            return;
        }

        // A second EquipItem call on this item while one is in progress, such as one raised by its
        // own effects, returns at once.
        if (_isEquipItem)
        {
            return;
        }
        _isEquipItem = true;
        try
        {
            //主角添加特殊道具 无法卸下弹窗确认
            if (role.IsAlly && showConfirmEquipPopup)
            {
                // Confirmation popups appear only for allied roles and only when
                // showConfirmEquipPopup is true. Choosing No clears the guard and cancels the
                // equip.
                if (Config != null && Config.IsCantDisboard)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("装备无法卸下提示", "确定", "取消", null, null,
                        true, true, true);
                    if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
                    {
                        this._isEquipItem = false;
                        return;
                    }
                }
            }
            //特殊定制道具，装备前弹窗确认
            if (role.IsAlly && showConfirmEquipPopup)
            {
                // The second popup shows the config's own confirmation text, for items whose
                // EquipmentConfigData asks for it.
                if (Config != null && Config.EquipmentConfigData != null && Config.EquipmentConfigData.ShowConfirmEquipPopup)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(Config.EquipmentConfigData.ConfirmEquipDesc, new LocalizationGlobalKeyData()
                    {
                        InputText = "确定"
                    }, new LocalizationGlobalKeyData()
                    {
                        InputText = "取消"
                    }, null, null,
                        true, true, true);
                    if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
                    {
                        this._isEquipItem = false;
                        return;
                    }
                }
            }
            
            //唯一标记时
            if (HaveAttr(EItemAttr.Only))
            {
                // An Only item replaces any other Only item already equipped. Finding one that
                // cannot be taken off cancels the whole equip, but items already unequipped in
                // this loop stay unequipped.
                for (int i = 0; i < role.Data.Equips.Count; i++)
                {
                    MOD_Dynamic_Item item = role.Data.Equips[i];
                    if (item != null && item.HaveAttr(EItemAttr.Only))
                    {
                        //卸下唯一道具时 如果是不可卸下的道具，则中止整个过程
                        if (item.Config != null && item.Config.IsCantDisboard)
                        {
                            GameHelper.MyDebug(item.Name + "无法卸下，中止装备流程");
                            this._isEquipItem = false;
                            return;
                        }

                        await item.UnEquipItem(role, false);
                    }
                }
            }

            // Book and Cloth follow the same one-per-role rule. IsEquipType logs an error when the
            // item has no Equip config.
            if (IsEquipType(MOD.EEquipType.Book))
            {
                for (int i = 0; i < role.Data.Equips.Count; i++)
                {
                    MOD_Dynamic_Item item = role.Data.Equips[i];
                    if (item != null && item.IsEquipType(MOD.EEquipType.Book))
                    {
                        //卸下唯一道具时 如果是不可卸下的道具，则中止整个过程
                        if (item.Config != null && item.Config.IsCantDisboard)
                        {
                            GameHelper.MyDebug(item.Name + "无法卸下，中止装备流程");
                            this._isEquipItem = false;
                            return;
                        }

                        await item.UnEquipItem(role, false);
                    }
                }
            }
            if(IsEquipType(MOD.EEquipType.Cloth))
            {
                for (int i = 0; i < role.Data.Equips.Count; i++)
                {
                    MOD_Dynamic_Item item = role.Data.Equips[i];
                    if (item != null && item.IsEquipType(MOD.EEquipType.Cloth))
                    {
                        //卸下唯一道具时 如果是不可卸下的道具，则中止整个过程
                        if (item.Config != null && item.Config.IsCantDisboard)
                        {
                            GameHelper.MyDebug(item.Name + "无法卸下，中止装备流程");
                            this._isEquipItem = false;
                            return;
                        }

                        await item.UnEquipItem(role, false);
                    }
                }
            }
            //道具的属性变化放在 AddEquip 之后，从而使角色属性刷新时能够触发其产生的效果
            await role.Data.AddEquip(this);
            // Applies the config attributes and value-change affixes under SourceKey; the affix
            // part acts only while InState is not InBag.
            await UpdateValueOnInStateChange(role, false);
            //道具的激活技能放在 AddEquip 之后，从而使角色技能刷新时能够触发其产生的效果
            await UpdataBattleSkillOnEquipChange(role, true);
            //注意，装备道具触发事件必须后置
            await role.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Equip, this);

            //饰品最多只能装备四个
            var rings = role.Data.Equips.Where(o => o.Config != null && o.Config.Equip != null && o.Config.Equip.EquipType == MOD.EEquipType.None)
                .ToList();
            // Accessories are equipment whose EquipType is None. When more than four are worn, the
            // first removable one in list order is unequipped. Example: with five worn and the
            // first undroppable, the second is removed, leaving four.
            if (rings.Count > 4)
            {
                for (int i = 0; i < rings.Count; i++)
                {
                    var item = rings[i];
                    if (item.Config != null && !item.Config.IsCantDisboard)
                    {
                        await item.UnEquipItem(role, false);
                        break;
                    }
                }
            }
            
            // The weapon-change event fires for equipment as well, after all slot and effect
            // changes are done.
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, role);
            
            //神话道具装备事件
            if (this.HaveAttr(EItemAttr.Mythical))
            {
                // Mythical items also raise their own equip event after the general one.
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.EquipMythicalItem, role);    
            }
            
            this._isEquipItem = false;
        }
        catch (Exception e)
        {
            // Errors are logged and swallowed, and the guard is cleared so a later equip can run.
            Debug.LogError(e);
            this._isEquipItem = false;
        }
    }

    /// <summary>
    /// 卸下道具
    /// </summary>
    /// <param name="role"></param>
    public async Task UnEquipItem(BattleRole role, bool isClear = false)
    {
        // Requires both the role and its data.
        if (role == null || role.Data == null)
        {
            return;
        }
        // isClear bypasses the undroppable rule. Every unequip call inside this class passes
        // false, so undroppable items are only taken off by callers that pass true.
        if (Config != null && Config.IsCantDisboard && !isClear)
        {
            return;
        }
        if (_isUnEquipItem)
        {
            return;
        }

        _isUnEquipItem = true;
        try
        {
            // The reverse of EquipItem: values and skills are removed first while the item is
            // still in its slot, then the Unequip trigger fires, then the slot is freed.
            await UpdateValueOnInStateChange(role, true);
            await UpdataBattleSkillOnEquipChange(role, false);
            //注意，卸下道具触发事件必须前置
            await role.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Unequip, this);
            await role.Data.RemoveEquip(this);
            // Clears any fixed damage type the item was given while equipped.
            IsFixedDamageType = false;

            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, role);
            
            //神话道具卸下事件
            if (this.HaveAttr(EItemAttr.Mythical))
            {
                // Mythical items raise their own unequip event after the general weapon-change
                // event.
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.UnequipMythicalItem, role, false);    
            }
            
            this._isUnEquipItem = false;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            this._isUnEquipItem = false;
        }
    }

    /// <summary>
    /// 装备武器
    /// </summary>
    /// <param name="role"></param>
    public async Task EquipWeapon(BattleRole role, int index, bool showConfirmEquipPopup = true)
    {
        // Requires both the role and its data.
        if (role == null || role.Data == null)
        {
            return;
        }
        // The target slot must be free or hold a removable weapon. This check runs before the
        // reentrancy guard and the popups.
        if (!role.Data.CheckWeaponCanUnequip(index))
        {
            GameHelper.MyDebug("有无法卸下的武器，无法装备新武器");
            return;
        }

        if (_isEquipWeapon)
        {
            return;
        }

        _isEquipWeapon = true;
        try
        {
            //主角添加特殊道具 无法卸下弹窗确认
            if (role.IsAlly && showConfirmEquipPopup)
            {
                if (Config != null && Config.IsCantDisboard)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("装备无法卸下提示", "确定", "取消", null, null,
                        true, true, true);
                    if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
                    {
                        this._isEquipWeapon = false;
                        return;
                    }
                }
            }
            //特殊定制道具，装备前弹窗确认
            if (role.IsAlly && showConfirmEquipPopup )
            {
                if (Config != null && Config.EquipmentConfigData != null && Config.EquipmentConfigData.ShowConfirmEquipPopup)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(Config.EquipmentConfigData.ConfirmEquipDesc, new LocalizationGlobalKeyData()
                    {
                        InputText = "确定"
                    }, new LocalizationGlobalKeyData()
                    {
                        InputText = "取消"
                    }, null, null,
                        true, true, true);
                    if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
                    {
                        this._isEquipWeapon = false;
                        return;
                    }
                }
            }
            
            // An Only weapon replaces other Only weapons held by the role, with the same cancel
            // rule as EquipItem.
            if (HaveAttr(EItemAttr.Only))
            {
                for (int i = 0; i < role.Data.Weapons.Count; i++)
                {
                    MOD_Dynamic_Item item = role.Data.Weapons[i];
                    if (item != null && item.HaveAttr(EItemAttr.Only))
                    {
                        //卸下唯一道具时 如果是不可卸下的道具，则中止整个过程
                        if (item.Config != null && item.Config.IsCantDisboard)
                        {
                            GameHelper.MyDebug(item.Name + "无法卸下，中止装备流程");
                            this._isEquipWeapon = false;
                            return;
                        }
                            
                        await item.UnEquipWeapon(role, false);
                    }
                }
            }

            // The role's data places the weapon into slot index before values, skills and triggers
            // are applied.
            await role.Data.EquipWeapon(this, index);
            await UpdateValueOnInStateChange(role, false);
            //道具的激活技能放在 EquipWeapon 之后，从而使角色技能刷新时能够触发其产生的效果
            await UpdataBattleSkillOnEquipChange(role, true);
            //注意，装备道具触发事件必须后置
            await role.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Equip, this);

            // During battle with no action running, a hero's pending action selection in the
            // battle panel is cleared.
            bool isBattleBehaviorRunning = BattleHelper.IsInBattle && role.CurrentBehaviourData != null &&
                                           role.CurrentBehaviourData.IsRunning;
            //在战斗中且未执行行为时 清除行为选择
            if (BattleHelper.IsInBattle && !isBattleBehaviorRunning && role.IsHero)
            {
                PrefabSingleton<UIBattlePanel>.Instance.ClearActionBehaviorSelect();
            }
            // Buffs that listen for weapon equips fire after the skill and effect updates.
            await role.TriggerBuffs(EBuffTriggerType.EquipWeapon);

            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, role);

            //神话道具装备事件
            if (this.HaveAttr(EItemAttr.Mythical))
            {
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.EquipMythicalItem, role);    
            }
            
            this._isEquipWeapon = false;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            this._isEquipWeapon = false;
        }
    }

    /// <summary>
    /// 卸载武器
    /// </summary>
    /// <param name="role"></param>
    public async Task UnEquipWeapon(BattleRole role, bool isClear = false)
    {
        if (role == null)
        {
            return;
        }
        // isClear bypasses the undroppable rule, as in UnEquipItem.
        if (Config != null && Config.IsCantDisboard && !isClear)
        {
            return;
        }
        if (_isUnEquipWeapon)
        {
            return;
        }

        _isUnEquipWeapon = true;
        try
        {
            // Values and skills come off while the weapon is still held, then the Unequip trigger
            // fires, then the slot is freed.
            await UpdateValueOnInStateChange(role, true);
            await UpdataBattleSkillOnEquipChange(role, false);
            //注意，卸下道具触发事件必须前置
            await role.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.Unequip, this);

            await role.Data.UnEquipWeapon(this);
            IsFixedDamageType = false;

            // The same battle-panel clearing as in EquipWeapon, now after the weapon has left the
            // slot.
            bool isBattleBehaviorRunning = BattleHelper.IsInBattle && role.CurrentBehaviourData != null &&
                                           role.CurrentBehaviourData.IsRunning;
            //在战斗中且未执行行为时 清除行为选择
            if (BattleHelper.IsInBattle && !isBattleBehaviorRunning && role.IsHero)
            {
                PrefabSingleton<UIBattlePanel>.Instance.ClearActionBehaviorSelect();
            }

            // Buffs that listen for weapon removal fire after the slot is freed.
            await role.TriggerBuffs(EBuffTriggerType.UnEquipWeapon);

            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, role);
            
            //神话道具卸下事件
            if (this.HaveAttr(EItemAttr.Mythical))
            {
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.UnequipMythicalItem, role, false);    
            }
            
            this._isUnEquipWeapon = false;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            this._isUnEquipWeapon = false;
        }
    }

    /// <summary>
    /// 移除道具
    /// </summary>
    /// <param name="role"></param>
    public async Task RemoveItem(BattleRole role)
    {
        // Empties the item's slot according to InState, then removes it from the role's data.
        // Undroppable items are not unequipped, since isClear is false, but are still removed from
        // the data.
        if (role == null)
        {
            return;
        }

        bool isBattleBehaviorRunning = BattleHelper.IsInBattle && role.CurrentBehaviourData != null &&
                                       role.CurrentBehaviourData.IsRunning;
        switch (InState)
        {
            case EItemInState.InEquip:
                await UnEquipItem(role, false);
                break;
            case EItemInState.InHand:
                await UnEquipWeapon(role, false);
                // When the weapon leaves the hand during a running action, that action's battle
                // skill data unloads its weapon and reloads it from the role.
                if (BattleHelper.IsInBattle & isBattleBehaviorRunning)
                {
                    if (role.CurrentBehaviourData.BattleSkillData != null)
                    {
                        role.CurrentBehaviourData.BattleSkillData.UninstallWeapon();
                        role.CurrentBehaviourData.BattleSkillData.ReloadWeapon(role);
                    }
                }

                break;
        }
        await role.Data.RemoveItem(false, this);
        IsFixedDamageType = false;
    }

    /// <summary>
    /// 刷新道具带来的效果的数值
    /// </summary>
    public void RefreshEffect()
    {
        // Only weapons rebuild DamageDice, from the cloned WeaponDamageData; other items keep
        // their current dice.
        if (Config != null && Config.Weapon != null)
        {
            DamageDice = new DiceValueData();
            DamageDice.FreshDiceValue(WeaponDamageData.Value);
        }
    }

    /// <summary>
    /// 消耗道具一次
    /// </summary>
    /// <param name="role"></param>
    public async Task ConsumeItem(BattleRole role, int chargeConsumed = 1)
    {
        if (role == null || role.Data == null)
        {
            return;
        }
        //不存在充能即直接移除道具
        if (!IsExitCharge)
        {
            // Items without any charge source are removed whole, by Id.
            await role.Data.RemoveItem(Id, false);
            return;
        }
        //存在充能即减少充能并进行检查
        int chargeCount = GetCharge(role.Data);
        // Subtracts from the current charge, which for a bullet weapon is the role's bullets.
        // Example: 6 bullets, consume 1, gives SetCharge(5) and spends one bullet. Charge 1,
        // consume 1, gives 0 and triggers the unequip and auto-destruct checks.
        await SetCharge(role, chargeCount - chargeConsumed);
    }

    /// <summary>
    /// 是否拥有该属性
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    public bool HaveAttr(EItemAttr attr)
    {
        if (Config == null)
        {
            return false;
        }
        // ItemAttrValue must be non-null whenever Config is set.
        return Config.ItemAttrValue.Contains(attr);
    }

    /// <summary>
    /// 是否是装备类型
    /// </summary>
    /// <param name="EquipType"></param>
    /// <returns></returns>
    public bool IsEquipType(MOD.EEquipType EquipType)
    {
        if (Config == null)
        {
            return false;
        }
        if (Config.Equip == null)
        {
            // An item asked for an equip type without an Equip config is logged as misconfigured.
            Debug.LogError("无装备配置，请检查道具类型是否配置正确");
            return false;
        }
        return Config.Equip.EquipType.Equals(EquipType);
    }

    /// <summary>
    /// 道具使用时是否拥有某个伤害附加属性
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    public bool HaveItemUsageDamageAttr(EDamageAttr attr)
    {
        // Rebuilds the whole usage list on every call.
        if (ItemUsageDamageAttr.Contains(attr))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 道具武器时是否拥有某个伤害附加属性
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    public bool HaveWeaponDamageAttr(EDamageAttr attr)
    {
        // Rebuilds the merged weapon attribute list on every call.
        if (WeaponDamageAttr.Contains(attr))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 克隆一份
    /// </summary>
    /// <returns></returns>
    public MOD_Dynamic_Item Clone()
    {
        // MemberwiseClone is shallow. The copy shares its lists, such as ItemDynamicAffixList and
        // the tip list, with this item, and keeps the same SourceKey, Id, Charge and guard flags.
        // Attribute changes made through either copy therefore carry the same key.
        MOD_Dynamic_Item item = this.MemberwiseClone() as MOD_Dynamic_Item;
        return item;
    }
    /// <summary>
    /// 检测是否能在战斗环境中使用
    /// </summary>
    /// <returns></returns>
    public bool CheckCanUseInBattle()
    {
        // Any use entry not limited to exploration that has at least one result function
        // qualifies. ConfigData and each entry's N_ResultFuncs must be non-null.
        if (Config != null)
        {
            for (int i = 0; i < Config.ConfigData.Count; i++)
            {
                var data= Config.ConfigData[i];
                if (data.LimitType != MOD.ItemInfoData.EUseLimit.Explore)
                {
                    if (data.N_ResultFuncs.Count > 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 检测是否能在战斗环境中投掷
    /// </summary>
    /// <returns></returns>
    public bool CheckCanThrowInBattle()
    {
        bool outOfCharges = false;
        // Only items with their own charge counter can run out here. Example: ChargingCount 2 and
        // Charge 0 block the throw; a bullet weapon is never blocked by this check.
        if (IsShowCharge && ChargeCount <= 0)
        {
            outOfCharges = true;
        }

        // A throw also needs the CanThrow attribute, a throw config that is not limited to
        // exploration, and at least one result.
        if (Config != null 
          && Config.ItemAttrValue.Contains(EItemAttr.CanThrow)
          && Config.ThrowConfigData != null
          && Config.ThrowConfigData.LimitType != MOD.ItemInfoData.EUseLimit.Explore 
          && Config.ThrowConfigData.N_ResultFuncs.Count > 0
          && !outOfCharges
          )
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 检查是否能在战斗中投出
    /// </summary>
    /// <returns></returns>
    public bool CheckCanWeaponThrowInBattle()
    {
        //不在背包中的道具无法投掷
        if (InState != EItemInState.InBag)
        {
            // Only items in the bag can be thrown; held or equipped weapons cannot.
            return false;
        }
        //需验证道具无法投掷的特征如：非武器、无法偷窃的、故事道具、神话
        if (Config != null)
        {
            //类型不符合
            if (Config.ItemType != MOD.EItemType.Weapon)
            {
                // Only weapons qualify; armor and plain items are thrown through their throw
                // config instead.
                return false;
            }
            //无法偷窃获取
            if (Config.IsBindCharacter)
            {
                return false;
            }
            //故事道具及神话道具
            if (Config.ItemAttrValue.Contains(EItemAttr.StoryProp) || Config.ItemAttrValue.Contains(EItemAttr.Mythical))
            {
                return false;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检查道具是否应该在地图上表现为可互动地图物体
    /// </summary>
    /// <returns></returns>
    public bool CheckCanShowInMap()
    {
        // Items with any use entry, and all plain items, appear as interactive map objects;
        // weapons and equipment without use entries do not.
        if (Config != null)
        {
            //拥有配置的道具均可触发任意道具使用方式前置流程 
            if (Config.ConfigData != null && Config.ConfigData.Count > 0)
            {
                return true;
            }
            //道具类型方式前置流程
            if (Config.ItemType == MOD.EItemType.Item)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取道具伤害属性
    /// </summary>
    /// <returns></returns>
    public MOD.DamageData GetWeaponDamageData()
    {
        if (Config != null && Config.Weapon != null && Config.Weapon.Damage != null)
        {
            // The config damage is cloned, so replacing AddAttrs does not alter the shared config.
            // AddAttrs becomes the merged list from GetWeaponDamageAttr, which already includes
            // the config's own AddAttrs.
            MOD.DamageData configData = GameHelper.Clone<MOD.DamageData>(Config.Weapon.Damage);
            List<EDamageAttr> addAttrs = GetWeaponDamageAttr();
            
            configData.AddAttrs.Clear();
            configData.AddAttrs.AddRange(addAttrs);

            return configData;
        }
        return null;
    }

    /// <summary>
    /// 获取道具使用类型
    /// </summary>
    /// <returns></returns>
    public List<EDamageAttr> GetItemUsageDamageAttr()
    {
        // Collects attributes applied when the item is used or thrown: static affixes,
        // extra-attribute options in any use entry, and extra-attribute and damage options in the
        // throw config. ConfigData and ItemStaticAffixList must be non-null.
        List<EDamageAttr> damageAttrs = new List<EDamageAttr>();
        if (Config != null)
        {
            //静态词缀影响
            for (int i = 0; i < Config.ItemStaticAffixList.Count; i++)
            {
                var data = Config.ItemStaticAffixList[i];
                if (data.IsStatic)
                {
                    var damageAttr = _ConvertToDamageAttr(data.StaticAffixType, EItemDynamicAffixType.None);
                    if (damageAttr != EDamageAttr.None)
                    {
                        if (!damageAttrs.Contains(damageAttr))
                        {
                            damageAttrs.Add(damageAttr);    
                        }    
                    }
                }
            }
            //1.8.5-配置选项影响
            for (int i = 0; i < Config.ConfigData.Count; i++)
            {
                foreach (var kv in Config.ConfigData[i].N_ResultFuncs)
                {
                    // Find returns only the first matching option in each outcome list, so a
                    // second extra-attribute option in the same list is not read.
                    MOD.ItemBaseOption data = kv.Value.Find(o => o is MOD.Item_ExtraAttrOption);
                    if (data != null)
                    {
                        MOD.Item_ExtraAttrOption option = (data as MOD.Item_ExtraAttrOption);
                        for (int j = 0; j < option.ExtraAttr.Count; j++)
                        {
                            var damageAttr = option.ExtraAttr[j];
                            if (damageAttr != EDamageAttr.None)
                            {
                                if (!damageAttrs.Contains(damageAttr))
                                {
                                    damageAttrs.Add(damageAttr);
                                }
                            }
                        }    
                    }
                }
            }
            //1.8.5-投掷选择影响
            if (Config.CanThrow && Config.ThrowConfigData != null)
            {
                foreach (var kv in Config.ThrowConfigData.N_ResultFuncs)
                {
                    MOD.ItemBaseOption data = kv.Value.Find(o => o is MOD.Item_ExtraAttrOption);
                    if (data != null)
                    {
                        MOD.Item_ExtraAttrOption option = (data as MOD.Item_ExtraAttrOption);
                        for (int j = 0; j < option.ExtraAttr.Count; j++)
                        {
                            var damageAttr = option.ExtraAttr[j];
                            if (damageAttr != EDamageAttr.None)
                            {
                                if (!damageAttrs.Contains(damageAttr))
                                {
                                    damageAttrs.Add(damageAttr);
                                }
                            }
                        }    
                    }

                    MOD.ItemBaseOption data2 = kv.Value.Find(o => o is MOD.Item_DamageOption);
                    if (data2 != null)
                    {
                        MOD.Item_DamageOption option = (data2 as MOD.Item_DamageOption);
                        if (option.Damage.AddAttrs != null && option.Damage.AddAttrs.Count > 0)
                        {
                            // Damage-option attributes are appended as they are, without the None
                            // and duplicate filtering applied above.
                            damageAttrs.AddRange(option.Damage.AddAttrs);
                        }
                    }
                }
            }
        }
        return damageAttrs;
    }

    /// <summary>
    /// 获取（武器后）战斗攻击类型
    /// </summary>
    /// <returns></returns>
    public List<EDamageAttr> GetWeaponDamageAttr()
    {
        // Merges, in order, static affix attributes, the config's dynamic affixes, the weapon's
        // damage AddAttrs, and the runtime affixes. None values and duplicates are dropped, so the
        // first source to supply an attribute fixes its position.
        List<EDamageAttr> damageAttrs = new List<EDamageAttr>();
        
        if (Config != null)
        {
            for (int i = 0; i < Config.ItemStaticAffixList.Count; i++)
            {
                MOD.ItemAffixData data = Config.ItemStaticAffixList[i];
                if (data.IsStatic)
                {
                    EDamageAttr damageAttr = _ConvertToDamageAttr(data.StaticAffixType, EItemDynamicAffixType.None);
                    if (damageAttr != EDamageAttr.None)
                    {
                        if (!damageAttrs.Contains(damageAttr))
                        {
                            damageAttrs.Add(damageAttr);
                        }
                    }
                }
            }
            
            //通用添加道具属性的伤害效果，武器词缀
            for (int i = 0; ItemDynamicAffixList == null && Config.ItemDynamicAffixList != null && i < Config.ItemDynamicAffixList.Count; i++)
            {
                // This loop runs only while the runtime list is null. Otherwise the runtime list
                // below, which Install fills with clones of these affixes, is used, so the same
                // affix is not counted twice.
                MOD.ItemAffixData data = Config.ItemDynamicAffixList[i];
                if (!data.IsStatic)
                {
                    EDamageAttr damageAttr =
                        _ConvertToDamageAttr(EItemStaticAffixType.None, data.DynamicAffixType);
                    if (damageAttr != EDamageAttr.None)
                    {
                        if (!damageAttrs.Contains(damageAttr))
                        {
                            damageAttrs.Add(damageAttr);
                        }
                    }
                }
            }
            //武器伤害附加属性
            if (Config.Weapon != null && Config.Weapon.Damage != null)
            {
                for (int i = 0; i < Config.Weapon.Damage.AddAttrs.Count; i++)
                {
                    var damageAttr = Config.Weapon.Damage.AddAttrs[i];
                    if (damageAttr != EDamageAttr.None)
                    {
                        if (!damageAttrs.Contains(damageAttr))
                        {
                            damageAttrs.Add(damageAttr);
                        }
                    }
                }
            }
        }

        //运行时动态词缀列表
        if (ItemDynamicAffixList != null)
        {
            // Runtime affixes come last and include any added during play by AddItemAffix.
            for (int i = 0; i < ItemDynamicAffixList.Count; i++)
            {
                MOD.ItemAffixData data = ItemDynamicAffixList[i];
                if (!data.IsStatic)
                {
                    EDamageAttr damageAttr =
                        _ConvertToDamageAttr(EItemStaticAffixType.None, data.DynamicAffixType);
                    if (damageAttr != EDamageAttr.None)
                    {
                        if (!damageAttrs.Contains(damageAttr))
                        {
                            damageAttrs.Add(damageAttr);
                        }
                    }
                }
            }
        }

        return damageAttrs;
    }

    /// <summary>
    /// 将词缀类型转换成道具伤害属性
    /// </summary>
    /// <param name="staticAffixType"></param>
    /// <param name="dynamicAffixType"></param>
    /// <returns></returns>
    private EDamageAttr _ConvertToDamageAttr(EItemStaticAffixType staticAffixType, EItemDynamicAffixType dynamicAffixType)
    {
        // A static affix type wins; the dynamic type is consulted only when the static type is
        // None. Types without a mapping give None, which every caller drops.
        EDamageAttr damageAttrs = EDamageAttr.None;
        switch (staticAffixType)
        {
            case EItemStaticAffixType.FireSource:
                damageAttrs = EDamageAttr.FireSource;
                break;
            case EItemStaticAffixType.Inflammable:
                damageAttrs = EDamageAttr.Flammable;
                break;
            case EItemStaticAffixType.Explosive:
                damageAttrs = EDamageAttr.Explosive;
                break;
            case EItemStaticAffixType.Electric:
                damageAttrs = EDamageAttr.Electric;
                break;
            case EItemStaticAffixType.Paralysis:
                damageAttrs = EDamageAttr.Paralysis;
                break;
            case EItemStaticAffixType.BreakAction:
                damageAttrs = EDamageAttr.BreakAction;
                break;
            case EItemStaticAffixType.LightFire:
                damageAttrs = EDamageAttr.LightFire;
                break;
            case EItemStaticAffixType.Perceive:
                damageAttrs = EDamageAttr.Perceive;
                break;
            //存在词缀优先级
            case EItemStaticAffixType.None:
                switch (dynamicAffixType)
                {
                    case EItemDynamicAffixType.None:
                        break;
                    case EItemDynamicAffixType.Bleed:
                        damageAttrs = EDamageAttr.Bleed;
                        break;
                    // The dynamic Fracture type maps to Blunt, while FractureOnly maps to
                    // Fracture.
                    case EItemDynamicAffixType.Fracture:
                        damageAttrs = EDamageAttr.Blunt;
                        break;
                    case EItemDynamicAffixType.ArmorPiercing:
                        damageAttrs = EDamageAttr.ArmorPiercing;
                        break;
                    case EItemDynamicAffixType.ArmorDestory:
                        damageAttrs = EDamageAttr.ArmorDestory;
                        break;
                    case EItemDynamicAffixType.Poison:
                        damageAttrs = EDamageAttr.Poison;
                        break;
                    case EItemDynamicAffixType.FractureOnly:
                        damageAttrs = EDamageAttr.Fracture;
                        break;
                }

                break;
        }

        return damageAttrs;
    }

    /// <summary>
    /// 根据类型获取道具词缀等级
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetItemAffixLevel(EItemDynamicAffixType type)
    {
        // None always gives level 0.
        if (type == EItemDynamicAffixType.None)
        {
            return 0;
        }
        // The first runtime affix of the type decides, and a missing affix means level 0. Only the
        // runtime list is searched, not the config's static affixes.
        MOD.ItemAffixData affixData = ItemDynamicAffixList.Find(o => o.DynamicAffixType == type);
        if (affixData != null)
        {
            return affixData.Level;
        }

        return 0;
    }

    /// <summary>
    /// 添加道具动态词缀
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    public async Task AddItemAffix(BattleRole role, EItemDynamicAffixType type, int level)
    {
        if (role == null)
        {
            return;
        }
        if (type == EItemDynamicAffixType.None)
        {
            return;
        }
        // Only one affix per type is kept: if one exists, it is left as it is and its level is not
        // raised.
        MOD.ItemAffixData affixData = ItemDynamicAffixList.Find(o => o.DynamicAffixType == type);
        if (affixData == null)
        {
            // New levels are clamped to 1..3, so 0 becomes 1 and 5 becomes 3.
            int fixLevel = level;
            if (fixLevel < 1)
            {
                fixLevel = 1;
            }
            else if (fixLevel > 3)
            {
                fixLevel = 3;
            }

            affixData = new MOD.ItemAffixData()
            {
                IsStatic = false, 
                Level = fixLevel,
                DynamicAffixType = type
            };

            ItemDynamicAffixList.Add(affixData);
            
            // The new affix takes effect at once: attribute changes if the item is out of the bag,
            // or charge changes for charge affixes.
            await UpdateValueOnAffixChange(role, type, false);
        }
    }

    /// <summary>
    /// 移除道具动态词缀
    /// </summary>
    /// <param name="type"></param>
    public async Task RemoveItemAffix(BattleRole role, EItemDynamicAffixType type)
    {
        if (role == null)
        {
            return;
        }
        if (type == EItemDynamicAffixType.None)
        {
            return;
        }
        MOD.ItemAffixData affix = ItemDynamicAffixList.Find(o => o.DynamicAffixType == type);

        if (affix != null)
        {
            // The effect is undone before removal, because UpdateValueOnAffixChange finds the
            // affix by type in the list.
            await UpdateValueOnAffixChange(role, type, true);
            ItemDynamicAffixList.Remove(affix);
        }
    }

    /// <summary>
    /// 改变道具动态词缀等级
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    public async Task ChangeItemAffixLevel(BattleRole role, EItemDynamicAffixType type, int level)
    {
        if (role == null)
        {
            return;
        }
        if (type == EItemDynamicAffixType.None)
        {
            return;
        }
        MOD.ItemAffixData affix = ItemDynamicAffixList.Find(o => o.DynamicAffixType == type);
        if (affix != null)
        {
            // level is a delta clamped to 1..3. Level 2 with +5 becomes 3, and with -4 becomes 1,
            // so this never removes the affix. A missing affix is ignored.
            int fixLevel = affix.Level + level;
            if (fixLevel < 1)
            {
                fixLevel = 1;
            }
            else if (fixLevel > 3)
            {
                fixLevel = 3;
            }
            
            affix.Level = fixLevel;
            
            // Reapplies value changes at the new level. Charge affixes get no charge adjustment
            // here.
            await UpdateValueOnLevelChange(role, type);
        }
    }

    /// <summary>
    /// 当词缀变化时更新数值
    /// </summary>
    /// <param name="type"></param>
    public async Task UpdateValueOnAffixChange(BattleRole role, EItemDynamicAffixType type, bool isRemove)
    {
        if (role == null)
        {
            return;
        }
        // Looks the affix up by type. When the item lacks it, nothing happens, so
        // UpdateValueOnInStateChange can ask for all four value-change types unconditionally.
        MOD.ItemAffixData data = ItemDynamicAffixList.Find(o => o.DynamicAffixType == type);
        if (data != null)
        {
            //不处于背包状态 并且是属性变更时
            if (InState != EItemInState.InBag && data.IsValueChange)
            {
                // Value-change affixes touch role attributes only while the item is out of the
                // bag. They are tagged with SourceKey so they can be reverted for this item alone.
                var changeData = _GetChangeAttrData(data);
                if (changeData.Count > 0)
                {
                    if (isRemove)
                    {
                        await role.Data.ChangeAttr(false, changeData, SourceKey);    
                    }
                    else
                    {
                        await role.Data.ChangeAttr(true, changeData, SourceKey);    
                    }
                }
            }
            //充能增加和减少属性特殊处理 
            else if (type == EItemDynamicAffixType.AddCharge || type == EItemDynamicAffixType.RemoveCharge)
            {
                // Charge affixes adjust charges whatever InState is. Applying AddCharge adds its
                // level and RemoveCharge subtracts it; removing the affix reverses that. Example:
                // Charge 3 and a level-2 RemoveCharge give SetCharge(1).
                if (isRemove)
                {
                    switch (type)
                    {
                        case EItemDynamicAffixType.AddCharge:
                            // Undoing AddCharge subtracts only when enough charge remains. Charge
                            // 1 with level 2 stays at 1 instead of dropping to 0 and triggering
                            // unequip or destruct.
                            if (ChargeCount >= data.Level)
                            {
                                await SetCharge(role, ChargeCount - data.Level);
                            }
                            break;
                        case EItemDynamicAffixType.RemoveCharge:
                            await SetCharge(role, ChargeCount + data.Level);
                            break;
                    }
                }
                else
                {
                    switch (type)
                    {
                        case EItemDynamicAffixType.AddCharge:
                            await SetCharge(role, ChargeCount + data.Level);
                            break;
                        case EItemDynamicAffixType.RemoveCharge:
                            await SetCharge(role, ChargeCount - data.Level);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 当等级变化时更新数值
    /// </summary>
    /// <param name="type"></param>
    public async Task UpdateValueOnLevelChange(BattleRole role, EItemDynamicAffixType type)
    {
        if (role == null)
        {
            return;
        }
        // Removes and reapplies the value change using one list built from the new level. Only
        // value-change affixes on items out of the bag are affected.
        MOD.ItemAffixData data = ItemDynamicAffixList.Find(o => o.DynamicAffixType == type);
        if (data != null)
        {
            //不处于背包状态 并且是属性变更时
            if (InState != EItemInState.InBag && data.IsValueChange)
            {
                var changeData = _GetChangeAttrData(data);
                if (changeData.Count > 0)
                {
                    await role.Data.ChangeAttr(false, changeData, SourceKey);
                    await role.Data.ChangeAttr(true, changeData, SourceKey);
                    
                }
            }
        }
    }
    /// <summary>
    /// 当道具状态变化时更新装备属性变化效果和充能
    /// </summary>
    public async Task UpdateValueOnInStateChange(BattleRole role, bool isUnequip = false)
    {
        // The affix part acts only while InState is not InBag. The equip methods call this after
        // handing the item to the role, and the unequip methods call it before taking it back.
        if (role == null)
        {
            return;
        }
        //数值变化
        if (Config != null && Config.EquipmentConfigData != null && Config.EquipmentConfigData.Arrts != null)
        {
            // Each EquipmentConfigData attribute is applied or reverted under SourceKey.
            for (int i = 0; i < Config.EquipmentConfigData.Arrts.Count; i++)
            {
                var changeAttrData = Config.EquipmentConfigData.Arrts[i];
                if (isUnequip)
                {
                    await role.Data.ChangeAttr(false, changeAttrData, SourceKey);
                }
                else
                {
                    await role.Data.ChangeAttr(true, changeAttrData, SourceKey);
                }
            }
        }
        
        // Only the four value-change affix types are handled here; charge affixes are unaffected
        // by equipping.
        await UpdateValueOnAffixChange(role, EItemDynamicAffixType.ValueIncrease, isUnequip);
        await UpdateValueOnAffixChange(role, EItemDynamicAffixType.ValueDecrease, isUnequip);
        await UpdateValueOnAffixChange(role, EItemDynamicAffixType.RewardRoll, isUnequip);
        await UpdateValueOnAffixChange(role, EItemDynamicAffixType.PunishRoll, isUnequip);
    }

    /// <summary>
    /// 获取道具词缀变化的数据
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private List<MOD.ChangeAttrData> _GetChangeAttrData(MOD.ItemAffixData data)
    {
        // Builds one change per affected attribute, skill and extra attribute, each marked with
        // IsTrackSource.
        List<MOD.ChangeAttrData> changeAttrDatas = new List<MOD.ChangeAttrData>();
        if (data != null && data.IsValueChange)
        {
            // Flat changes are five per level: level 2 gives "10" for ValueIncrease and "-10" for
            // ValueDecrease.
            string value = (data.Level * 5).ToString();
            for (int i = 0; i < data.Attr.Count; i++)
            {
                MOD.ChangeAttrData changeData = new MOD.ChangeAttrData();
                switch (data.DynamicAffixType)
                {
                    case EItemDynamicAffixType.ValueIncrease:
                        changeData = new MOD.ChangeAttrData(data.Attr[i], value, true);
                        break;
                    case EItemDynamicAffixType.ValueDecrease:
                        changeData = new MOD.ChangeAttrData(data.Attr[i], "-" + value, true);
                        break;
                    case EItemDynamicAffixType.RewardRoll:
                        // Roll affixes add the level as a dice bonus, negative for PunishRoll:
                        // level 3 gives +3 or -3.
                        changeData.ExDiceData = new MOD.ExDiceData();
                        changeData.ExDiceData.HeroAttribute.Type = data.Attr[i];
                        changeData.ExDiceData.HeroAttribute.Value = data.Level;
                        break;
                    case EItemDynamicAffixType.PunishRoll:
                        changeData.ExDiceData = new MOD.ExDiceData();
                        changeData.ExDiceData.HeroAttribute.Type = data.Attr[i];
                        changeData.ExDiceData.HeroAttribute.Value = -data.Level;
                        break;
                }
                changeData.IsTrackSource = true;
                changeAttrDatas.Add(changeData);
            }
            // Skills and extra attributes follow the same rules, using their own ExDiceData fields
            // for the roll types.
            for (int i = 0; i < data.Skill.Count; i++)
            {
                MOD.ChangeAttrData changeData = new MOD.ChangeAttrData();
                switch (data.DynamicAffixType)
                {
                    case EItemDynamicAffixType.ValueIncrease:
                        changeData = new MOD.ChangeAttrData(data.Skill[i], value, true);
                        break;
                    case EItemDynamicAffixType.ValueDecrease:
                        changeData = new MOD.ChangeAttrData(data.Skill[i], "-" + value, true);
                        break;
                    case EItemDynamicAffixType.RewardRoll:
                        changeData.ExDiceData = new MOD.ExDiceData();
                        changeData.ExDiceData.ExploreSkill.Type = data.Skill[i];
                        changeData.ExDiceData.ExploreSkill.Value = data.Level;
                        break;
                    case EItemDynamicAffixType.PunishRoll:
                        changeData.ExDiceData = new MOD.ExDiceData();
                        changeData.ExDiceData.ExploreSkill.Type = data.Skill[i];
                        changeData.ExDiceData.ExploreSkill.Value = -data.Level;
                        break;
                }
                changeData.IsTrackSource = true;
                changeAttrDatas.Add(changeData);
            }
            for (int i = 0; i < data.ExtraAttr.Count; i++)
            {
                MOD.ChangeAttrData changeData = new MOD.ChangeAttrData();
                switch (data.DynamicAffixType)
                {
                    case EItemDynamicAffixType.ValueIncrease:
                        changeData = new MOD.ChangeAttrData(data.ExtraAttr[i], value, true);
                        break;
                    case EItemDynamicAffixType.ValueDecrease:
                        changeData = new MOD.ChangeAttrData(data.ExtraAttr[i], "-" + value, true);
                        break;
                    case EItemDynamicAffixType.RewardRoll:
                        changeData.ExDiceData = new MOD.ExDiceData();
                        changeData.ExDiceData.ExtraAttribute.Type = data.ExtraAttr[i];
                        changeData.ExDiceData.ExtraAttribute.Value = data.Level;
                        break;
                    case EItemDynamicAffixType.PunishRoll:
                        changeData.ExDiceData = new MOD.ExDiceData();
                        changeData.ExDiceData.ExtraAttribute.Type = data.ExtraAttr[i];
                        changeData.ExDiceData.ExtraAttribute.Value = -data.Level;
                        break;
                }
                changeData.IsTrackSource = true;
                changeAttrDatas.Add(changeData);
            }
        }

        return changeAttrDatas;
    }
    
    /// <summary>
    /// 当道具状态变化时更新用于战斗的技能
    /// </summary>
    public async Task UpdataBattleSkillOnEquipChange(BattleRole role, bool isEquip)
    {
        if (role == null || Config == null)
        {
            return;
        }

        // Weapons read skills from the weapon config and equipment from the equip config; other
        // item types grant no skills.
        MOD.BaseEquipmentConfigData equipConfig = null;
        if (Config.ItemType == MOD.EItemType.Weapon)
        {
            if (Config.Weapon != null)
            {
                equipConfig = Config.Weapon;
            }
        }
        else if (Config.ItemType == MOD.EItemType.Equipe)
        {
            if (Config.Equip != null)
            {
                equipConfig = Config.Equip;
            }
        }
        if (equipConfig != null && equipConfig.Skills != null && equipConfig.Skills.Count > 0)
        {
            
            for (int i = 0; i < equipConfig.Skills.Count; i++)
            {
                var skillData = equipConfig.Skills[i];
                // Entries flagged IsRemove are skipped both on equip and on unequip.
                if (!skillData.IsRemove)
                {
                    if (skillData.IsMagic)
                    {
                        if (isEquip)
                        {
                            // Magic skills are added and removed under SourceKey.
                            await role.AddMagicSkill(skillData.MagicSkillId, SourceKey);
                        }
                        else
                        {
                            await role.RemoveMagicSkill(skillData.MagicSkillId, SourceKey);
                        }
                    }
                    else
                    {
                        // Monster skills use their own id field and are passed with the monster
                        // flag; both kinds are tagged with SourceKey.
                        int skillId = skillData.IsMonsterSkill
                            ? skillData.MonsterBattleSkillId
                            : skillData.BattleSkillId;
                        if (isEquip)
                        {
                            await role.AddBattleSkill(skillId, skillData.IsMonsterSkill, SourceKey);

                        }
                        else
                        {
                            await role.RemoveBattleSkill(skillId, skillData.IsMonsterSkill, SourceKey);
                        }
                    }
                }
            }
        }

    }

    public bool CheckHaveValidReplaceChargingConfig()
    {
        // Runs every rule's checks on each call, since it goes through
        // GetValidReplaceChargingConfig.
        return GetValidReplaceChargingConfig() != null;
    }

    
    public MOD.ReplaceChargingConfigData GetValidReplaceChargingConfig()
    {
        // Rules apply only to items with their own charge counter. They are tried in list order,
        // and the first match wins.
        if (Config == null || !IsShowCharge)
        {
            return null;
        }
        if (Config.ReplaceChargingConfig == null || Config.ReplaceChargingConfig.Count == 0)
        {
            return null;
        }

        for (int i = 0; i < Config.ReplaceChargingConfig.Count; i++)
        {
            MOD.ReplaceChargingConfigData data = Config.ReplaceChargingConfig[i];
            // A rule with no checks is returned if it has options, otherwise every check must pass.
            if (data.ItemCheckList == null || data.ItemCheckList.Count == 0)
            {
                if (data.BaseOptions != null && data.BaseOptions.Count > 0)
                {
                    return data;
                }
                continue;
            }
            bool cond = true;
            // Every check is evaluated even after one fails, so each IsReach call always runs.
            for (int j = 0; j < data.ItemCheckList.Count; j++)
            {
                if (!data.ItemCheckList[j].IsReach(this, SourceRole))
                {
                    cond = false;
                }
            }
            // A rule whose checks all pass is returned even when it has no options; SetCharge then
            // runs none of them and still leaves the charge unchanged.
            if (cond)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// 道具运行时值影响的伤害骰
    /// </summary>
    [HideInInspector]
    public DiceValueData DamageDice = new DiceValueData();

    /// <summary>
    /// Shared by all the description and throw builders; ItemDescTipElements returns this same
    /// instance.
    /// </summary>
    private List<ItemDescriptionTipElement> _itemDescTipElements = new List<ItemDescriptionTipElement>();

    /// <summary>
    /// 额外连续攻击次数
    /// </summary>
    public VariableData<int> ExtraContinuousAttackCount = new VariableData<int>(0, 100);

    /// <summary>
    /// 道具描述  类似于——这是关于角色的故事
    /// </summary>
    public string ItemDes = "";

    /// <summary>
    /// 道具记录
    /// </summary>
    public ItemRecordData Record = new ItemRecordData();
    
    /// <summary>
    /// 道具动态词缀列表
    /// </summary>
    public List<MOD.ItemAffixData> ItemDynamicAffixList =
        new List<MOD.ItemAffixData>();

    /// <summary>
    /// 设置记录
    /// </summary>
    /// <param name="record"></param>
    public void SetRecord(ItemRecordData record)
    {
        this.Record = record;
    }
    
}
