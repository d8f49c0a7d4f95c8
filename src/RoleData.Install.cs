/*
 * Restores and rebuilds a role's runtime state when its saved data is attached to a battle role,
 * reloaded, or reset. Install and Reload first bind Role, and Install also resolves config; both
 * then go through FreshData. FreshData replaces null collections with empty ones, re-binds items,
 * skills, buffs and traits to the current Role, and re-derives battle skills and, on reload, magic
 * skills from the config tables. ResetThisState tops Hp and Mp back up to their maximums, stands
 * the model up, strips a fixed set of buffs and re-grants missing configured items. The
 * InstallConfig methods rebuild buffs, traits, equipment and weapons from ConfigData, so Install
 * must have set ConfigData and Role first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MOD;
using UnityEngine.UI;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using LitJson;
using GamePlayEvent;

public partial class RoleData : MOD_ES3Data
{
    public async Task ResetThisState()
    {
        // 恢复生命值
        int _Hp = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
        // The heal is sent as the gap to the maximum, not as the target value. With Hp 30 and max
        // 50, ChangeAttr receives "20"; when Hp already equals or exceeds max, nothing is sent.
        int _HpMax = GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
        if (_Hp < _HpMax)
        {
            int a = _HpMax - _Hp;
            var changeData = new ChangeAttrData();
            changeData.RoleExAttr.Type = ERoleExtraAttribute.CurrentHp;
            changeData.RoleExAttr.Value = a.ToString();
            await ChangeAttr(true, changeData);
        }
        // 恢复站立
        if (Role != null)
        {
            // The life state is reset only when it differs from Healthy, so a healthy role does
            // not get a redundant state change.
            if (this.LifeState != ELifeState.Healthy)
            {
                await Role.SetLiftState(ELifeState.Healthy, false);
            }
            if (Role.Model != null)
            {
                // Both idle calls run so the model is back in its idle animation after any death
                // or down pose.
                Role.Model.PlayIdle(false);
                Role.Model.PlayModelAnim("Idle", 0.0f);
            }
        }
        // 恢复理智值
        int _Mp = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp);
        int _MpMax = GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp);
        // Mp is restored the same way as Hp: the difference to the maximum is added as a string,
        // and only when Mp is below max.
        if (_Mp < _MpMax)
        {
            int a = _MpMax - _Mp;
            var changeData = new ChangeAttrData();
            changeData.RoleExAttr.Type = ERoleExtraAttribute.CurrentMp;
            changeData.RoleExAttr.Value = a.ToString();
            await ChangeAttr(true, changeData);
        }
        // Buff removal and item restoration both need a live Role, so a detached data object only
        // gets its attribute refill.
        if (Role != null)
        {
            // 移除一些状态
            List<int> toRemoveBuffs = new List<int>()
            {
                101,
                102,
                103,
                104,
                105,
                106,
                107,
                108,
                109,
                126,
                128,
                135
            };
            // Each listed buff is removed in turn, and each removal is awaited before the next
            // starts.
            for (int i = 0; i < toRemoveBuffs.Count; i++)
            {
                int buffId = toRemoveBuffs[i];
                await BuffHelper.RemoveBuff(Role, buffId);
            }

            //恢复包括绑定道具在内所有配置道具

            if (ConfigData != null)
            {
                // The plain bag, equipment and weapon lists only re-add an item when the role
                // holds no copy of that id at all. If an id appears twice in a list, only one copy
                // is added, because the second check already finds the first one.
                for (int i = 0; i < ConfigData.ItemBagList.Ids.Count; i++)
                {
                    int itemId = ConfigData.ItemBagList.Ids[i];
                    if (!Role.HaveItem(itemId))
                    {
                        await AddItem(itemId);
                    }
                }

                for (int i = 0; i < ConfigData.ItemEquipmentList.Ids.Count; i++)
                {
                    int itemId = ConfigData.ItemEquipmentList.Ids[i];
                    if (!Role.HaveItem(itemId))
                    {
                        await AddItem(itemId);
                    }
                }

                for (int i = 0; i < ConfigData.ItemWeaponList.Ids.Count; i++)
                {
                    int itemId = ConfigData.ItemWeaponList.Ids[i];
                    if (!Role.HaveItem(itemId))
                    {
                        await AddItem(itemId);
                    }
                }

                // Bound items are re-added when none is held or when no held copy is locked.
                // Example: two unlocked copies are held, so a third is added, the list is sorted
                // newest first by timestamp, and only that newest copy is locked.
                for (int i = 0; i < ConfigData.ItemBagBindList.Ids.Count; i++)
                {
                    int itemId = ConfigData.ItemBagBindList.Ids[i];
                    if (!Role.HaveItem(itemId) || Role.GetItems(itemId).Find(o => o.IsLockedOnNpc) == null)
                    {
                        await AddItem(itemId);
                        var items = Role.GetItems(itemId);
                        items.Sort((x, y) => y.GetTimeStamp.CompareTo(x.GetTimeStamp));
                        if (items.Count > 0)
                        {
                            items[0].IsLockedOnNpc = true;
                        }
                    }
                }

                for (int i = 0; i < ConfigData.ItemEquipmentBindList.Ids.Count; i++)
                {
                    int itemId = ConfigData.ItemEquipmentBindList.Ids[i];
                    if (!Role.HaveItem(itemId) || Role.GetItems(itemId).Find(o => o.IsLockedOnNpc) == null)
                    {
                        await AddItem(itemId);
                        var items = Role.GetItems(itemId);
                        items.Sort((x, y) => y.GetTimeStamp.CompareTo(x.GetTimeStamp));
                        if (items.Count > 0)
                        {
                            items[0].IsLockedOnNpc = true;
                        }
                    }
                }

                for (int i = 0; i < ConfigData.ItemWeaponBindList.Ids.Count; i++)
                {
                    int itemId = ConfigData.ItemWeaponBindList.Ids[i];
                    if (!Role.HaveItem(itemId) || Role.GetItems(itemId).Find(o => o.IsLockedOnNpc) == null)
                    {
                        await AddItem(itemId);
                        var items = Role.GetItems(itemId);
                        items.Sort((x, y) => y.GetTimeStamp.CompareTo(x.GetTimeStamp));
                        if (items.Count > 0)
                        {
                            items[0].IsLockedOnNpc = true;
                        }
                    }
                }
            }

        }
    }
    /// <summary>
    /// Role is assigned first because FreshData and the config steps below all read it.
    /// </summary>
    public virtual async Task Install(BattleRole role)
    {
        this.Role = role;

        // Partner data is tagged Partner here; FreshData may later override this with Investigator
        // for a hero role.
        if (role.Data is PartnerRoleData)
        {
            this.RoleType = ERoleType.Partner;
        }
        // Custom roles and ConfigId 0 skip config lookup entirely. A missing config logs an error
        // and returns before FreshData runs, so the collections FreshData would create stay as
        // loaded.
        if (IsCustomRole == false && ConfigId != 0)
        {
            ConfigData = GetConfig();
            if (ConfigData == null)
            {
                Debug.LogError("找不到角色:" + ConfigId);
                return;
            }
            Career = Singleton<ResManager>.Instance.CareerFactory.Find(ProfessionId);
        }
        await FreshData(false);
    }
    /// <summary>
    /// Buffs are cleared while Role is still assigned; Role is set to null only afterwards.
    /// </summary>
    public virtual async Task UnInstall()
    {
        await ClearAllBuff();
        this.Role = null;
    }
    /// <summary>
    /// Unlike Install, this path does not check IsCustomRole or log a missing config. It calls
    /// ReloadConfigData and then FreshData with isReload true, so items take the Reload(Role) path
    /// instead of Install().
    /// </summary>
    public virtual async Task Reload(BattleRole role)
    {
        this.Role = role;
        ReloadConfigData();
        await FreshData(true);
    }

    /// <summary>
    /// isReload decides whether items and weapons call Reload(Role) or Install(); battle skills,
    /// buffs and traits are always reloaded. Null collections are replaced by empty ones so later
    /// code can iterate without checks.
    /// </summary>
    public async Task FreshData(bool isReload)
    {
        if (Role != null && Role.IsHero)
        {
            RoleType = ERoleType.Investigator;
        }

        if (BagItems != null)
        {
            if (isReload)
            {
                BagItems.ForEach(o => o.Reload(Role));
            }
            else
            {
                BagItems.ForEach(o => o.Install());
            }
            // The in-state is set after install or reload, so every bag item ends marked InBag
            // regardless of the state it was saved with.
            BagItems.ForEach(o => o.InState = EItemInState.InBag);
        }
        else
        {
            BagItems = new List<MOD_Dynamic_Item>();
        }

        if (Equips != null)
        {
            if (isReload)
            {
                Equips.ForEach(o => o.Reload(Role));
            }
            else
            {
                Equips.ForEach(o => o.Install());
            }
            Equips.ForEach(o => o.InState = EItemInState.InEquip);
        }
        else
        {
            Equips = new List<MOD_Dynamic_Item>();
        }

        if (BattleSkills != null)
        {
            BattleSkills.ForEach(o => o.Reload(Role));

            // Non-human roles are given the hand attack from the character skill table when no
            // non-monster skill with that id exists. If the table has no such entry, nothing is
            // added.
            if (!IsHuman)
            {
                if (BattleSkills.Find(o => !o.IsMonsterSkill && o.Id == GameConstants.HAND_ATTACK_ID) == null)
                {
                    var data = Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o => o.Id == GameConstants.HAND_ATTACK_ID);
                    if (data != null)
                    {
                        var skill = new BattleSkillData();
                        skill.Install(data);
                        BattleSkills.Add(skill);
                    }
                }
            }

        }
        else
        {
            BattleSkills = new List<BattleSkillData>();
        }

        if (MagicSkills != null)
        {
            MagicSkills.ForEach(o => o.Reload());
        }
        else
        {
            MagicSkills = new List<MagicSkillData>();
        }

        if (BaseWeapon != null)
        {
            if (isReload)
            {
                BaseWeapon.Reload(Role);
            }
            else
            {
                BaseWeapon.Install();
            }
            BaseWeapon.InState = EItemInState.InHand;
        }

        if (StrikeBackSkill != null)
        {
            StrikeBackSkill.Reload(Role);
        }

        // Weapon slots may hold null, so nulls are filtered out before each pass.
        if (Weapons != null)
        {
            if (isReload)
            {
                Weapons.Where(o => o != null).ToList().ForEach(o => o.Reload(Role));
            }
            else
            {
                Weapons.Where(o => o != null).ToList().ForEach(o => o.Install());
            }
            Weapons.Where(o => o != null).ToList().ForEach(o => o.InState = EItemInState.InHand);
        }
        else
        {
            // A fresh weapon list starts with two empty slots, index 0 and 1, which the slot logic
            // in InstallConfigEquipAndWeapons relies on.
            Weapons = new List<MOD_Dynamic_Item>()
            {
                null, null,
            };
        }

        if (BuffList != null)
        {
            // Buffs are reloaded one at a time in list order, each awaited before the next.
            for (int i = 0; i < BuffList.Count; i++)
            {
                await BuffList[i].Reload(Role);
            }
        }
        else
        {
            BuffList = new List<BuffData>();
        }

        if (ImmuneBuffData == null)
        {
            ImmuneBuffData = new ImmuneBuffsData();
        }

        if (ImmuneDamageData == null)
        {
            ImmuneDamageData = new ImmuneDamageTypesData();
        }

        if (Traits != null)
        {
            for (int i = 0; i < Traits.Count; i++)
            {
                await Traits[i].Reload(this);
            }
        }
        else
        {
            Traits = new List<MOD_Dynamic_Trait>();
        }

        // Traits are reloaded before the trait check runs, and battle skills are refreshed after
        // it.
        await _InitTraitCheck();

        await FreshBattleSkill();

        // Magic skills are re-derived only on reload. For a hero, the unlock record is rebuilt
        // from the saved one, or from null when none is saved.
        if (isReload)
        {
            if (this.Role != null && this.Role.IsHero)
            {
                if (MagicUnlockRecord != null && MagicUnlockRecord.Count > 0)
                {
                    MagicUnlockRecord = BattleHelper.GetHeroMagicUnlockList(MagicUnlockRecord);
                }
                else
                {
                    MagicUnlockRecord = BattleHelper.GetHeroMagicUnlockList(null);
                }
            }
            await FreshMagicSkill();
        }

        if (RoleTags == null)
        {
            RoleTags = new List<ERoleTag>();
        }

        if (FixedDiceResults == null)
        {
            FixedDiceResults = new FixedDiceResultData();
        }

        if (CauseDamageChangePercentData == null)
        {
            CauseDamageChangePercentData = new DamageChangePercentData();
        }

        if (BeDamageChangePercentData == null)
        {
            BeDamageChangePercentData = new DamageChangePercentData();
        }

        if (DisableBuffsData == null)
        {
            DisableBuffsData = new DisableBuffsData();
        }

        if (DisableOverlayBuffData == null)
        {
            DisableOverlayBuffData = new DisableOverlayBuffData();
        }

        if (DiceBorderDataList == null)
        {
            DiceBorderDataList = new List<DiceBorderChangeData>();
        }

        // A zero MpRover value is replaced by an auto recovery of 1. Any exception from Assign is
        // swallowed so the rest of FreshData still runs.
        if (GetRoleExtraAttrValue(ERoleExtraAttribute.MpRover) == 0)
        {
            try
            {
                AutoRecoverMp.Assign(1);
            }
            catch { }
        }

        // A career not resolved in Install, for example for a custom role, is filled in here.
        if (Career == null)
        {
            UpdateCareerData();
        }

        UpdateTravellerExperienceTraitLimit();

        // The alert distance is copied from config only when a config exists; otherwise the loaded
        // value stays.
        if (ConfigData!=null)
        {
            AlertDis = ConfigData.AlarmDistance;
        }

        if (DamageBonus!=null)DamageBonus.FreshDiceValue(AddDamage);
        
        if (ExtraDamageData == null)
        {
            ExtraDamageData = new CommonDamageExtraData();
        }

        // Attributes and skills are clamped before InitAttrRecordValue, so the recorded baseline
        // holds the clamped values.
        _LimitAttrRange(Attribute, ConfigData);
        // 技能取值范围限制
        LimitSkillRange();

        InitAttrRecordValue();

        // These checks receive Role, which may be null here when the data is not attached.
        await BattleHelper.AddPurityBodyTraitCheck(Role);
        await BattleHelper.BuffAndEquipImmuneFailAndMaxDamageCheck(Role);
        await CheckExperienceTraitLimit();

        // A key is built from Custom_CareerName only when no key exists yet and the name is not
        // empty.
        if (Custom_CareerNameKeyData == null)
        {
            if (!string.IsNullOrEmpty(Custom_CareerName))
            {
                Custom_CareerNameKeyData = new LocalizationKeyData()
                {
                    TargetKey = Custom_CareerName
                };
            }
        }

        _UpdateCareerUnlockRecord();

        if (HpBottomLimit == null)
        {
            HpBottomLimit = new AttributeBottomLimitData();
        }
        if (SanBottomLimit == null)
        {
            SanBottomLimit = new AttributeBottomLimitData();
        }
        if (AdditionalBattleSuccessGetItemData == null)
        {
            AdditionalBattleSuccessGetItemData = new AdditionalBattleSuccessGetItemData();
        }
        // The San buff state, item timestamps and crazy-trait achievement checks run last, after
        // every collection above has been set up.
        UpdataSanBuffState();
        _UpdateAllItemGetTimeStamp();
        TraitHelper.CheckCrazyTraitWakeAchievements(this);
    }

    /// <summary>
    /// BuffList is ensured non-null even when the config step is skipped. When config and Role are
    /// present, all current buffs are cleared and every configured buff is added in list order, and
    /// show is passed on to each add.
    /// </summary>
    public async Task InstallConfigBuff(bool show = true)
    {
        if (BuffList == null)
        {
            BuffList = new List<BuffData>();
        }
        if (ConfigData != null && ConfigData.Bufflist != null && ConfigData.Bufflist.Ids != null && Role != null)
        {
            await ClearAllBuff();
            for (int i = 0; i < ConfigData.Bufflist.Ids.Count; i++)
            {
                int buffId = ConfigData.Bufflist.Ids[i];
                await BuffHelper.AddBuff(Role, Role, buffId, show);
            }
        }
    }
    /// <summary>
    /// Only configured traits the role does not already have are added. Traits that are not in the
    /// config are kept.
    /// </summary>
    public async Task InstallConfigTrait()
    {
        if (Traits == null)
        {
            Traits = new List<MOD_Dynamic_Trait>();
        }
        if (ConfigData != null && ConfigData.Specialist != null && ConfigData.Specialist.Ids != null && Role != null)
        {
            for (int i = 0; i < ConfigData.Specialist.Ids.Count; i++)
            {
                int traitId = ConfigData.Specialist.Ids[i];
                if (Traits.Find(o => o.Id == traitId) == null)
                {
                    await TraitHelper.AddTrait(Role, traitId, false, false, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Everything is unequipped first, then Equips is reset. An item already in the bag is
    /// preferred; otherwise a new instance comes from ItemFactory. Ids with no data are logged and
    /// skipped.
    /// </summary>
    public async Task InstallConfigEquipAndWeapons()
    {
        if (ConfigData != null && Role != null)
        {
            await UnEquipAllEquipAndWeapon(false);
            //安装装备
            Equips = new List<MOD_Dynamic_Item>();
            for (int i = 0; i < ConfigData.ItemEquipmentList.Ids.Count; i++)
            {
                var find = BagItems.Find(o => o.Id == ConfigData.ItemEquipmentList.Ids[i]);
                if (find == null)
                {
                    find = Singleton<ResManager>.Instance.ItemFactory.GetData(ConfigData.ItemEquipmentList.Ids[i]);
                }
                if(find != null)
                {
                    await find.EquipItem(Role);
                }
                else
                {
                    Debug.LogError("道具数据不存在：" + ConfigData.ItemEquipmentList.Ids[i]);
                }
            }
            // Bound equipment is locked before equipping, so the lock is already set while
            // EquipItem runs.
            for (int i = 0; i < ConfigData.ItemEquipmentBindList.Ids.Count; i++)
            {
                var find = BagItems.Find(o => o.Id == ConfigData.ItemEquipmentBindList.Ids[i]);
                if (find == null)
                {
                    find = Singleton<ResManager>.Instance.ItemFactory.GetData(ConfigData.ItemEquipmentBindList.Ids[i]);
                }
                if (find != null)
                {
                    find.IsLockedOnNpc = true;
                    await find.EquipItem(Role);
                }
                else
                {
                    Debug.LogError("道具数据不存在：" + ConfigData.ItemEquipmentBindList.Ids[i]);
                }
            }
            //安装武器
            Weapons = new List<MOD_Dynamic_Item>();
            // Weapons is reset to an empty list here, so the first weapon always lands in slot 0
            // through the Count == 0 case.
            for (int i = 0; i < ConfigData.ItemWeaponList.Ids.Count; i++)
            {
                var find = BagItems.Find(o => o.Id == ConfigData.ItemWeaponList.Ids[i]);
                if (find == null)
                {
                    find = Singleton<ResManager>.Instance.ItemFactory.GetData(ConfigData.ItemWeaponList.Ids[i]);
                }
                if (find != null)
                {
                    // Slot choice: a two-handed weapon takes slot 0; otherwise an empty slot 0
                    // comes first, then an empty slot 1. When both slots are full, the current
                    // first weapon moves to slot 1. Example: with A in slot 0 and B in slot 1,
                    // adding C unequips B, moves A to slot 1 and puts C in slot 0.
                    if (find.IsNeedBoth)
                    {
                        await find.EquipWeapon(Role, 0);
                    }
                    else if (Weapons.Count == 0 || Weapons[0] == null)
                    {
                        await find.EquipWeapon(Role, 0);
                    }
                    else if (Weapons.Count == 2 && Weapons[1] == null)
                    {
                        await find.EquipWeapon(Role, 1);
                    }
                    else
                    {
                        var firstItem = Weapons[0];
                        //若第二武器不为空时，先丢弃第二武器
                        if (Weapons.Count == 2)
                        {
                            await Weapons[1].UnEquipWeapon(Role, false);
                        }
                        await firstItem.UnEquipWeapon(Role, false);
                        await firstItem.EquipWeapon(Role, 1);
                        await find.EquipWeapon(Role, 0);               
                    }
                }
                else
                {
                    Debug.LogError("道具数据不存在：" + ConfigData.ItemWeaponList.Ids[i]);
                }
            }
            for (int i = 0; i < ConfigData.ItemWeaponBindList.Ids.Count; i++)
            {
                var find = BagItems.Find(o => o.Id == ConfigData.ItemWeaponBindList.Ids[i]);
                if (find == null)
                {
                    find = Singleton<ResManager>.Instance.ItemFactory.GetData(ConfigData.ItemWeaponBindList.Ids[i]);
                }
                if (find != null)
                {
                    // The bound weapon list uses the same slot rules, but locks the item first and
                    // passes true as the third argument to every EquipWeapon call.
                    find.IsLockedOnNpc = true;
                    if (find.IsNeedBoth)
                    {
                        await find.EquipWeapon(Role, 0, true);
                    }
                    else if (Weapons.Count == 0 || Weapons[0] == null)
                    {
                        await find.EquipWeapon(Role, 0, true);
                    }
                    else if (Weapons.Count == 2 && Weapons[1] == null)
                    {
                        await find.EquipWeapon(Role, 1, true);
                    }
                    else
                    {
                        var firstItem = Weapons[0];
                        //若第二武器不为空时，先丢弃第二武器
                        if (Weapons.Count == 2)
                        {
                            await Weapons[1].UnEquipWeapon(Role, false);
                        }
                        await firstItem.UnEquipWeapon(Role, false);
                        await firstItem.EquipWeapon(Role, 1, true);
                        await find.EquipWeapon(Role, 0, true);
                    }
                }
                else
                {
                    Debug.LogError("道具数据不存在：" + ConfigData.ItemWeaponBindList.Ids[i]);
                }
            }
        }
    }

    /// <summary>
    /// 初始化属性变化追踪值，点掷骰的时候需要
    /// </summary>
    public void InitAttrRecordValue()
    {
        // Every attribute, every role skill and the five fixed values below start their change
        // tracking from their current values.
        if (Attribute != null && Attribute.AttrDict != null)
        {
            foreach (var item in Attribute.AttrDict)
            {
                item.Value.InitRecordValue();
            }
        }
        if (RoleSkills != null)
        {
            for (int i = 0; i < RoleSkills.Count; i++)
            {
                RoleSkills[i].SkillValue.InitRecordValue();
            }
        }
        // Hp, Mp, San, Luck and Armor are not null-checked here, so they must already exist when
        // this runs.
        Hp.InitRecordValue();
        Mp.InitRecordValue();
        San.InitRecordValue();
        Luck.InitRecordValue();
        Armor.InitRecordValue();
    }

    /// <summary>
    /// Humans are decided by config type 0, Investigator or Partner, or by the IsHuman flag when
    /// there is no config. Monsters need a config. A role with no config and IsHuman false is
    /// neither, so its list is only ensured non-null. Adds and removes need Role; Reload(Role) runs
    /// even when Role is null.
    /// </summary>
    public async Task FreshBattleSkill()
    {
        if (BattleSkills == null)
        {
            BattleSkills = new List<BattleSkillData>();
        }
        //是人类
        bool isHuman = (ConfigData != null ? (ConfigData.CharacterType == 0 || ConfigData.CharacterType == ERoleType.Investigator || ConfigData.CharacterType == ERoleType.Partner) : (ConfigData == null && IsHuman == true));
        //非人类
        bool isMonster = ConfigData != null && ConfigData.CharacterType != 0 && ConfigData.CharacterType != ERoleType.Investigator && ConfigData.CharacterType != ERoleType.Partner;
        if (isHuman)
        {
            var CharacterBattleSkillDatas = Singleton<ResManager>.Instance.CharacterBattleSkillData;
            // Every entry in the character skill table is ensured on a human: missing ones are
            // added, and existing ones are reloaded.
            for (int i = 0; i < CharacterBattleSkillDatas.Count; i++)
            {
                var config = CharacterBattleSkillDatas[i];
                if (config != null)
                {
                    var skill = BattleSkills.Find(o => o.Id == config.Id);
                    if (skill == null)
                    {
                        if (Role != null)
                        {
                            await Role.AddBattleSkill(config.Id, false, config.Id.ToString());
                        }
                    }
                    else
                    {
                        skill.Reload(Role);
                    }
                }
            }
            // Removals are collected first and applied afterwards, so the scan over BattleSkills
            // is done before any removal runs. Any held skill whose id is absent from the
            // character table is removed.
            List<BattleSkillData> toRemove = new List<BattleSkillData>();
            for (int i = 0; i < BattleSkills.Count; i++)
            {
                var skill = BattleSkills[i];
                var tableData = CharacterBattleSkillDatas.Find(o => o.Id == skill.Id);
                if (tableData == null)
                {
                    toRemove.Add(skill);
                }
            }
            if (toRemove.Count > 0)
            {
                for (int i = 0; i < toRemove.Count; i++)
                {
                    if (Role != null)
                    {
                        await Role.RemoveBattleSkill(toRemove[i].Id, false, toRemove[i].Id.ToString());
                    }
                }
            }
        }
        else if (isMonster)
        {
            // Monsters get only the character skills named in CharacterSkillList. Skills are
            // matched together with IsMonsterSkill, so the same id can exist as both a character
            // skill and a monster skill.
            if (ConfigData.CharacterSkillList != null)
            {
                var CharacterBattleSkillDatas = Singleton<ResManager>.Instance.CharacterBattleSkillData;
                for (int i = 0; i < ConfigData.CharacterSkillList.Ids.Count; i++)
                {
                    int battleSkillId = ConfigData.CharacterSkillList.Ids[i];
                    var config = CharacterBattleSkillDatas.Find(o => o.Id == battleSkillId);
                    if (config != null)
                    {
                        var skill = BattleSkills.Find(o => o.Id == config.Id && !o.IsMonsterSkill);
                        if (skill == null)
                        {
                            if (Role != null)
                            {
                                await Role.AddBattleSkill(config.Id, false, config.Id.ToString());
                            }
                        }
                        else
                        {
                            skill.Reload(Role);
                        }
                    }
                }
                // Removal only drops non-monster skills missing from the character table. A skill
                // that is still in the table but no longer listed in config is kept.
                List<BattleSkillData> toRemove = new List<BattleSkillData>();
                for (int i = 0; i < BattleSkills.Count; i++)
                {
                    var skill = BattleSkills[i];
                    if (!skill.IsMonsterSkill)
                    {
                        var tableData = CharacterBattleSkillDatas.Find(o => o.Id == skill.Id);
                        if (tableData == null)
                        {
                            toRemove.Add(skill);
                        }
                    }
                }
                if (toRemove.Count > 0)
                {
                    for (int i = 0; i < toRemove.Count; i++)
                    {
                        if (Role != null)
                        {
                            await Role.RemoveBattleSkill(toRemove[i].Id, false, toRemove[i].Id.ToString());
                        }
                    }
                }
            }

            var MonsterBattleSkillDatas = Singleton<ResManager>.Instance.MonsterBattleSkillData;

            // Monster skills are looked up in the monster table and added with the monster flag
            // true, then pruned the same way against that table.
            if (ConfigData.MonsterSkillList != null)
            {
                for (int i = 0; i < ConfigData.MonsterSkillList.Ids.Count; i++)
                {
                    int battleSkillId = ConfigData.MonsterSkillList.Ids[i];
                    var config = MonsterBattleSkillDatas.Find(o => o.Id == battleSkillId);
                    if (config != null)
                    {
                        var skill = BattleSkills.Find(o => o.Id == config.Id && o.IsMonsterSkill);
                        if (skill == null)
                        {
                            if (Role != null)
                            {
                                await Role.AddBattleSkill(config.Id, true, config.Id.ToString());
                            }
                        }
                        else
                        {
                            skill.Reload(Role);
                        }
                    }
                }
                List<BattleSkillData> toRemove = new List<BattleSkillData>();
                for (int i = 0; i < BattleSkills.Count; i++)
                {
                    var skill = BattleSkills[i];
                    if (skill.IsMonsterSkill)
                    {
                        var tableData = MonsterBattleSkillDatas.Find(o => o.Id == skill.Id);
                        if (tableData == null)
                        {
                            toRemove.Add(skill);
                        }
                    }
                }
                if (toRemove.Count > 0)
                {
                    for (int i = 0; i < toRemove.Count; i++)
                    {
                        if (Role != null)
                        {
                            await Role.RemoveBattleSkill(toRemove[i].Id, true, toRemove[i].Id.ToString());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each unlock record opens when the Occultism skill value reaches UnlockLevel, and its magic
    /// is the first entry of MagicPool. Example: UnlockLevel 40 with Occultism 45 adds
    /// MagicPool[0], while Occultism 35 removes it. A record with UnlockLevel 0 never opens.
    /// </summary>
    public async Task FreshMagicSkill()
    {
        if (MagicSkills == null)
        {
            MagicSkills = new List<MagicSkillData>();
        }
        if (MagicUnlockRecord != null && MagicUnlockRecord.Count > 0)
        {
            bool addMagic = false;
            for (int i = 0; i < MagicUnlockRecord.Count; i++)
            {
                var m = MagicUnlockRecord[i];
                bool isOpen = false;
                int magicId = 0;
                if (m.UnlockLevel > 0)
                {
                    isOpen = GetSkillValue(EExploreSkill.Occultism) >= m.UnlockLevel;
                    if(m.MagicPool != null && m.MagicPool.Count > 0)
                    {
                        magicId = m.MagicPool[0];
                    }
                }
                if (isOpen)
                {
                    // The gain notice is shown only when the magic is not already held, checked on
                    // Role.Data when attached. Outside battle, addMagic limits the narrator popup
                    // to once per call; in battle, the panel tips are updated instead.
                    if (!addMagic && BattleHelper.CanShowMagicChangeTip && !(Role != null ? Role.Data : this).MagicSkills.Any(o => o.Id == magicId))
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            if (Role != null)
                            {
                                Role.MagicChangedInBattle = true;
                            }
                            //战斗中弹tips提示获得新法术
                            if (PrefabSingleton<UIBattlePanel>.HasInstance)
                            {
                                PrefabSingleton<UIBattlePanel>.Instance.UpdateMagicChangeTips();
                            }
                        }
                        else
                        {
                            //当调查员的领悟技能提升导致增加新法术时，跳UI提示调查员获得ID为某某的新法术
                            var magicName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("获得新法术提示", "");
                            await PrefabSingleton<UINarratorPanel>.Instance.Open(magicName);
                            addMagic = true;
                        }
                    }
                    // The add and remove calls go through Role when attached, and to this data
                    // object otherwise.
                    if (Role != null)
                    {
                        await Role.AddMagicSkill(magicId, ConfigId.ToString());
                    }
                    else
                    {
                        await AddMagicSkill(magicId, ConfigId.ToString());
                    }
                }
                else
                {
                    if (Role != null)
                    {
                        await Role.RemoveMagicSkill(magicId, ConfigId.ToString(), false);
                    }
                    else
                    {
                        await RemoveMagicSkill(magicId, ConfigId.ToString());
                    }
                }
            }
        }
    }
}
