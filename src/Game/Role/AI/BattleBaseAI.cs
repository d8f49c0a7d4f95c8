namespace Game.Role.AI
{
    using Game.SkillData;
    using MOD;
    using MOD.AI;
    using Sirenix.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using UnityEngine;

    /// <summary>
    /// Decides a computer-controlled fighter's turn. It keeps a pool of candidate actions, picks
    /// one, equips the weapon or item that action needs, and fills CurrentBehaviourData.Targets.
    /// Selection state such as the pool, the strategy key and the cached targets lives on this
    /// instance between turns.
    /// </summary>
    public class BattleBaseAI
    {
        /// <summary>
        /// Easy Save 3 skips this field, so after loading a save the role must be attached again
        /// through Install or EnterAction.
        /// </summary>
        [ES3NonSerializable]
        public BattleRole Self;
        private NpcActionData _defaultActionData;
        public string CurStrategyKey;
        public List<NpcActionData> CurrentActionPool = new List<NpcActionData>();
        public bool IsRandomSelect;
        public bool IsFixedOrderSelect;
        public bool IsReserveAfterSelect;
        public List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData> ItemFilterList = new List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>();
        public bool HaveWeapon;
        public bool HaveItem;
        public bool RandomSelectSkillAndTargets;
        private List<BattleRole> _finalFilterTargets = new List<BattleRole>();
        private RolePreferSelectData _validPreferSelectData;

        public BattleBaseAI()
        {
        }

        /// <summary>
        /// Rebinds the AI to a role. Clearing CurStrategyKey makes the next OnSelectAction compare
        /// against an empty key, so the action pool is reloaded for the role's current strategy.
        /// </summary>
        public void Install(BattleRole self)
        {
            this.Self = self;
            this.ItemFilterList = new List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>();
            this.CurStrategyKey = "";
        }

        /// <summary>
        /// Returns true only when the action has a matching skill or spell on Self, the weapon or
        /// item it needs is present, and at least one role passes its checks. For weapon-bound
        /// skills this check also swaps the equipped weapon, so calling it is not free of side
        /// effects.
        /// </summary>
        public bool CheckActionCanUse(NpcActionData data)
        {
            if (data == null)
            {
                return false;
            }
            if ((this.Self == null) || (this.Self.Data == null))
            {
                return false;
            }
            GameHelper.MyDebug("检查技能能否使用: " + data.Name, 5);
            if (data.IsMagic)
            {
                // Spells are matched by Id alone. Battle skills below are matched by Id together
                // with the monster flag, so a monster skill and a normal skill may share an Id.
                MagicSkillData local1 = this.Self.Data.MagicSkills.Find(o => o.Id == data.Id);
                if (local1 == null)
                {
                    GameHelper.MyDebug("法术为空，无法使用:" + data.Id, 5);
                    return false;
                }
                // A spell counts as usable as soon as one candidate role survives its check list.
                // An empty list means a check failed or no roles exist.
                return (this.GetPassCheckRoleList(local1, null).Count > 0);
            }
            bool needMonsterSkill = data.IsMonster;
            BattleSkillData battleSkillData = this.Self.Data.BattleSkills.Find(o => (needMonsterSkill == o.IsMonsterSkill) && (o.Id == data.Id));
            if (battleSkillData == null)
            {
                GameHelper.MyDebug("技能为空，无法使用:" + data.Id, 5);
                return false;
            }
            if (data.IsItemUsage || data.IsThrowItem)
            {
                // Item actions fail at once when the role carries nothing, before any item filter
                // is consulted.
                if ((this.Self.AllItem == null) || (this.Self.AllItem.Count == 0))
                {
                    return false;
                }
                if (data.RandomUseItem)
                {
                    // A random item action needs just one item that can be used or thrown in
                    // battle and also passes ItemFilterList.
                    List<MOD_Dynamic_Item> source = this.Self.AllItem.FindAll(o => (o.CheckCanUseInBattle() || o.CheckCanThrowInBattle()) && this._CheckSatisfyItemFilter(o));
                    bool flag = (source != null) && (source.Count > 0);
                    GameHelper.MyDebug("可使用道具检查结果:" + flag, 5);
                    return flag;
                }
                if (this.Self.AllItem.Find(o => (o.Id == data.ItemId) && this._CheckSatisfyItemFilter(o)) == null)
                {
                    GameHelper.MyDebug("具体道具筛选为空，无法使用:" + data.ItemId, 5);
                    return false;
                }
            }
            else if (battleSkillData.Config != null)
            {
                int num6;
                // A melee skill accepts a melee item that either has no charge system or still has
                // charge above zero. If no such item exists, a melee base weapon also counts.
                if (battleSkillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.Melee)
                {
                    List<MOD_Dynamic_Item> source = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)).ToList<MOD_Dynamic_Item>();
                    int num = 0;
                    if (source.Count > 0)
                    {
                        foreach (MOD_Dynamic_Item local2 in source)
                        {
                            if (local2.IsExitCharge)
                            {
                                if (local2.GetCharge(this.Self.Data) > 0)
                                {
                                    num++;
                                }
                            }
                            else
                            {
                                num++;
                            }
                        }
                    }
                    bool flag6 = num > 0;
                    bool flag7 = (this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null) && ((this.Self.Data.BaseWeapon.Config.Weapon != null) && (this.Self.Data.BaseWeapon.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee));
                    if (!flag6 && !flag7)
                    {
                        GameHelper.MyDebug("近战武器筛选为空，无法使用:" + data.Id, 5);
                        return false;
                    }
                    this.ChangeWeaponBySkill(battleSkillData);
                }
                else if (battleSkillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.Remote)
                {
                    // A ranged weapon counts when it neither uses bullets nor has charge, or when
                    // its charge is above zero. Unlike melee, a ranged skill has no base-weapon
                    // fallback.
                    List<MOD_Dynamic_Item> source = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote)).ToList<MOD_Dynamic_Item>();
                    int num10 = 0;
                    if (source.Count > 0)
                    {
                        foreach (MOD_Dynamic_Item local4 in source)
                        {
                            if (local4.IsUseBullet || local4.IsExitCharge)
                            {
                                if (local4.GetCharge(this.Self.Data) > 0)
                                {
                                    num10++;
                                }
                            }
                            else
                            {
                                num10++;
                            }
                        }
                    }
                    if (num10 <= 0)
                    {
                        GameHelper.MyDebug("远程武器筛选为空，无法使用:" + data.Id, 5);
                        return false;
                    }
                    this.ChangeWeaponBySkill(battleSkillData);
                }
                else if ((battleSkillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.Both) || (battleSkillData.Config.NeedDamage && battleSkillData.Config.UseWeaponDamage))
                {
                    num6 = 0;
                    List<MOD_Dynamic_Item> source = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)).ToList<MOD_Dynamic_Item>();
                    bool flag3 = false;
                    if (source.Count > 0)
                    {
                        foreach (MOD_Dynamic_Item local5 in source)
                        {
                            if (local5.IsExitCharge)
                            {
                                if (local5.GetCharge(this.Self.Data) > 0)
                                {
                                    num6++;
                                }
                            }
                            else
                            {
                                num6++;
                            }
                        }
                    }
                    flag3 = num6 > 0;
                    bool flag4 = false;
                    if (num6 == 0)
                    {
                        List<MOD_Dynamic_Item> remoteSource = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote)).ToList<MOD_Dynamic_Item>();
                        if (remoteSource.Count > 0)
                        {
                            foreach (MOD_Dynamic_Item local6 in remoteSource)
                            {
                                if (local6.IsUseBullet || local6.IsExitCharge)
                                {
                                    if (local6.GetCharge(this.Self.Data) > 0)
                                    {
                                        num6++;
                                    }
                                }
                                else
                                {
                                    num6++;
                                }
                            }
                        }
                        flag4 = num6 > 0;
                    }
                    bool flag5 = (this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null) && (this.Self.Data.BaseWeapon.Config.Weapon != null);
                    if ((!flag3 && !flag4) && !flag5)
                    {
                        GameHelper.MyDebug("所有武器筛选为空，无法使用:" + data.Id, 5);
                        return false;
                    }
                    this.ChangeWeaponBySkill(battleSkillData);
                }
            }
            // Even when the weapon or item requirement is met, the action is rejected if no role
            // passes the skill's show checks.
            if (this.GetPassCheckRoleList(battleSkillData, null).Count == 0)
            {
                GameHelper.MyDebug("目标筛选为空，无法使用:" + data.Id, 5);
                return false;
            }
            GameHelper.MyDebug("该技能可以使用:" + data.Id, 5);
            return true;
        }

        /// <summary>
        /// Sorts the pool into usable and unusable actions, then picks one usable action: at
        /// random, first in pool order, or by highest priority. Returns null when nothing is
        /// usable.
        /// </summary>
        public NpcActionData GetValidActionData()
        {
            NpcActionData actionData = null;
            if ((this.CurrentActionPool != null) && (this.CurrentActionPool.Count > 0))
            {
                List<NpcActionData> usableList = new List<NpcActionData>();
                List<NpcActionData> unusableList = new List<NpcActionData>();
                for (int i = 0; i < this.CurrentActionPool.Count; i++)
                {
                    NpcActionData action = this.CurrentActionPool[i];
                    if (this.CheckActionCanUse(action))
                    {
                        usableList.Add(action);
                    }
                    else
                    {
                        // A plain action with Id 3 that cannot be used is replaced by a clone
                        // given Id 2, the same Id as DefaultAction. Cloning leaves the pool entry
                        // unchanged, and the original still goes to the unusable list.
                        if (!action.IsMonster && !action.IsItemUsage && !action.IsMagic && !action.IsThrowItem && (action.Id == 3))
                        {
                            NpcActionData unarmedAction = GameHelper.Clone<NpcActionData>(action);
                            unarmedAction.Id = 2;
                            unarmedAction.Name = "徒手攻击";
                            usableList.Add(unarmedAction);
                        }
                        unusableList.Add(action);
                    }
                }
                if (usableList.Count > 0)
                {
                    // RandomSelectSkillAndTargets forces a random pick even when the pool is set
                    // to fixed order or priority.
                    if (this.IsRandomSelect || this.RandomSelectSkillAndTargets)
                    {
                        actionData = usableList[BattleHelper.RandomRange(0, usableList.Count)];
                    }
                    else if (this.IsFixedOrderSelect)
                    {
                        // Fixed order takes the earliest usable entry. Because used entries are
                        // removed when IsReserveAfterSelect is false, successive turns walk
                        // through the pool.
                        actionData = usableList[0];
                    }
                    else
                    {
                        actionData = this.GetMaxPriorityAction(usableList);
                    }
                }
                else if ((unusableList.Count > 0) && !this.IsReserveAfterSelect)
                {
                    for (int i = 0; i < unusableList.Count; i++)
                    {
                        this.CurrentActionPool.Remove(unusableList[i]);
                    }
                }
            }
            return actionData;
        }

        /// <summary>
        /// Unequips up to two hand slots, then equips the first qualifying weapon for the skill's
        /// trigger type. HaveWeapon reports whether any weapon, including the base weapon, can
        /// serve, and it is reset to false first so a null skill reports no weapon.
        /// </summary>
        public async Task ChangeWeaponBySkill(BattleSkillData data)
        {
            this.HaveWeapon = false;
            if (data == null)
            {
                return;
            }
            if (this.Self.Data.Weapons != null)
            {
                // Only weapon lists of length 1 or 2 are unequipped here. A list of any other
                // length keeps what it holds.
                if (this.Self.Data.Weapons.Count == 1)
                {
                    if (this.Self.Data.Weapons[0] != null)
                    {
                        await this.Self.Data.Weapons[0].UnEquipWeapon(this.Self, false);
                    }
                }
                else if (this.Self.Data.Weapons.Count == 2)
                {
                    if (this.Self.Data.Weapons[0] != null)
                    {
                        await this.Self.Data.Weapons[0].UnEquipWeapon(this.Self, false);
                    }
                    if (this.Self.Data.Weapons[1] != null)
                    {
                        await this.Self.Data.Weapons[1].UnEquipWeapon(this.Self, false);
                    }
                }
            }
            if (data.Config != null)
            {
                if (data.Config.TriggerWeaponType == Game.SkillData.EAttackType.Melee)
                {
                    List<MOD_Dynamic_Item> itemList = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)).ToList<MOD_Dynamic_Item>();
                    if (itemList.Count > 0)
                    {
                        // The loop stops at the first melee item that has no charge system or has
                        // charge left, so pool order decides which weapon is equipped.
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (itemList[i].IsExitCharge)
                            {
                                if (itemList[i].GetCharge(this.Self.Data) > 0)
                                {
                                    this.HaveWeapon = true;
                                }
                            }
                            else
                            {
                                this.HaveWeapon = true;
                            }
                            if (this.HaveWeapon)
                            {
                                await itemList[i].EquipWeapon(this.Self, 0, true);
                                break;
                            }
                        }
                    }
                    else if (((this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null)) && ((this.Self.Data.BaseWeapon.Config.Weapon != null) && (this.Self.Data.BaseWeapon.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)))
                    {
                        this.HaveWeapon = true;
                    }
                }
                else if (data.Config.TriggerWeaponType == Game.SkillData.EAttackType.Remote)
                {
                    // This list already holds only ranged items with charge above zero, so items
                    // whose GetCharge returns 0 are never equipped, whatever their bullet or
                    // charge flags.
                    List<MOD_Dynamic_Item> itemList = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && ((o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote) && (o.GetCharge(this.Self.Data) > 0))).ToList<MOD_Dynamic_Item>();
                    if (itemList.Count > 0)
                    {
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (itemList[i].IsUseBullet || itemList[i].IsExitCharge)
                            {
                                if (itemList[i].GetCharge(this.Self.Data) > 0)
                                {
                                    this.HaveWeapon = true;
                                }
                            }
                            else
                            {
                                this.HaveWeapon = true;
                            }
                            if (this.HaveWeapon)
                            {
                                await itemList[i].EquipWeapon(this.Self, 0, true);
                                break;
                            }
                        }
                    }
                }
                else if ((data.Config.TriggerWeaponType == Game.SkillData.EAttackType.Both) || (data.Config.NeedDamage && data.Config.UseWeaponDamage))
                {
                    List<MOD_Dynamic_Item> list = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)).ToList<MOD_Dynamic_Item>();
                    if (list.Count > 0)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i].IsExitCharge)
                            {
                                if (list[i].GetCharge(this.Self.Data) > 0)
                                {
                                    this.HaveWeapon = true;
                                }
                            }
                            else
                            {
                                this.HaveWeapon = true;
                            }
                            if (this.HaveWeapon)
                            {
                                await list[i].EquipWeapon(this.Self, 0, true);
                                break;
                            }
                        }
                    }
                    // Ranged items are tried only after no melee item qualified. A base weapon of
                    // any attack type is the last resort.
                    if (!this.HaveWeapon)
                    {
                        List<MOD_Dynamic_Item> itemList = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && ((o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote) && (o.GetCharge(this.Self.Data) > 0))).ToList<MOD_Dynamic_Item>();
                        if (itemList.Count > 0)
                        {
                            for (int i = 0; i < itemList.Count; i++)
                            {
                                if (itemList[i].IsUseBullet || itemList[i].IsExitCharge)
                                {
                                    if (itemList[i].GetCharge(this.Self.Data) > 0)
                                    {
                                        this.HaveWeapon = true;
                                    }
                                }
                                else
                                {
                                    this.HaveWeapon = true;
                                }
                                if (this.HaveWeapon)
                                {
                                    await itemList[i].EquipWeapon(this.Self, 0, true);
                                    break;
                                }
                            }
                        }
                        if (!this.HaveWeapon && ((this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null)) && (this.Self.Data.BaseWeapon.Config.Weapon != null))
                        {
                            this.HaveWeapon = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills CurrentBehaviourData.Targets from roles according to the current TargetSelectType.
        /// Targets is cleared first, so an early return leaves it empty. A role may appear several
        /// times: once for each of maxSelectCount, or once for each random draw.
        /// </summary>
        public void AutoSelectTarget(List<BattleRole> roles, RolePreferSelectData preferData)
        {
            this.Self.CurrentBehaviourData.Targets.Clear();
            ETargetSelect targetSelectType = this.Self.CurrentBehaviourData.TargetSelectType;
            int maxSelectCount = this.Self.CurrentBehaviourData.GetMaxSelectCount();
            bool flag = false;
            bool randomSelectTarget = false;
            List<BattleRole> list = new List<BattleRole>();
            int targetId = 0;
            // Death-selection, random-target and fixed-target settings come from the equipped
            // skill first, otherwise from the equipped spell. With neither equipped, defaults
            // apply: no dead roles, no random draw, target id 0.
            if ((this.Self.CurrentBehaviourData.BattleSkillData != null) && (this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData != null))
            {
                flag = this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.CanChooseDeathRole;
                randomSelectTarget = this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.RandomSelectTarget;
                targetId = this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.TargetId;
                if (this.Self.CurrentBehaviourData.BattleSkillData.HaveTargetSelectFilter)
                {
                    // When the skill has a target-select filter but that filter is empty, list
                    // stays empty, and the method returns with no targets.
                    if (this.Self.CurrentBehaviourData.BattleSkillData.TargetSelectCheckFilterRole.Count > 0)
                    {
                        for (int i = 0; i < roles.Count; i++)
                        {
                            BattleRole item = roles[i];
                            if (this.Self.CurrentBehaviourData.BattleSkillData.TargetSelectCheckFilterRole.Contains(item))
                            {
                                list.Add(item);
                            }
                        }
                    }
                }
                else
                {
                    list.AddRange(roles);
                }
            }
            else if ((this.Self.CurrentBehaviourData.MagicData != null) && (this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData != null))
            {
                flag = this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData.CanChooseDeathRole;
                randomSelectTarget = this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData.RandomSelectTarget;
                targetId = this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData.TargetId;
                if (this.Self.CurrentBehaviourData.MagicData.HaveTargetSelectFilter)
                {
                    if (this.Self.CurrentBehaviourData.MagicData.TargetSelectCheckFilterRole.Count > 0)
                    {
                        for (int i = 0; i < roles.Count; i++)
                        {
                            BattleRole item = roles[i];
                            if (this.Self.CurrentBehaviourData.MagicData.TargetSelectCheckFilterRole.Contains(item))
                            {
                                list.Add(item);
                            }
                        }
                    }
                }
                else
                {
                    list.AddRange(roles);
                }
            }
            else
            {
                list.AddRange(roles);
            }
            // A charmed role swaps sides. Every "own side" or "opposing side" choice below uses
            // IsAllyAI XOR charmed.
            bool flag3 = this.Self.HaveRoleTag(ERoleTag.BeCharmed);
            // Checked after the filter so that a filter matching nobody yields no targets,
            // including for the Self type.
            if (list.Count <= 0)
            {
                return;
            }
            switch (targetSelectType)
            {
                case ETargetSelect.Self:
                    // Self targeting ignores list membership and adds Self maxSelectCount times.
                    // For example, a maximum of 2 gives [Self, Self].
                    for (int i = 0; i < maxSelectCount; i++)
                    {
                        this.Self.CurrentBehaviourData.Targets.Add(this.Self);
                    }
                    break;

                case ETargetSelect.Self_Random:
                case ETargetSelect.Self_Single:
                case ETargetSelect.Ally_Single_ExceptSelf:
                    {
                        List<BattleRole> list3 = new List<BattleRole>();
                        // This branch picks the AI's own side: allies for an ally AI and enemies
                        // for an enemy AI, swapped while charmed. Dead roles are kept only when
                        // the skill allows choosing them.
                        list3 = ((this.IsAllyAI && !flag3) || (!this.IsAllyAI && flag3)) ? (!flag ? list.Where(o => !o.IsDeath && o.IsAlly).ToList<BattleRole>() : (list.Where(o => o.IsAlly)).ToList<BattleRole>()) : (!flag ? (list.Where(o => !o.IsDeath && !o.IsAlly)).ToList<BattleRole>() : (list.Where(o => !o.IsAlly)).ToList<BattleRole>());
                        if (targetSelectType == ETargetSelect.Self_Single)
                        {
                            BattleRole preferTarget = this.GetPreferTarget(preferData, list3, false);
                            if (preferTarget != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(preferTarget);
                                }
                            }
                            break;
                        }
                        if (targetSelectType == ETargetSelect.Self_Random)
                        {
                            if (list3.Count <= 0)
                            {
                                break;
                            }
                            // With randomSelectTarget set, each of the maxSelectCount draws is
                            // independent, so the same role can be picked more than once.
                            // Otherwise one random role is picked and repeated.
                            if (randomSelectTarget)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    BattleRole item = list3[BattleHelper.RandomRange(0, list3.Count)];
                                    if (item != null)
                                    {
                                        this.Self.CurrentBehaviourData.Targets.Add(item);
                                    }
                                }
                                break;
                            }
                            BattleRole role3 = list3[BattleHelper.RandomRange(0, list3.Count)];
                            if (role3 != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role3);
                                }
                            }
                            break;
                        }
                        if (targetSelectType == ETargetSelect.Ally_Single_ExceptSelf)
                        {
                            // Self is removed by reference here, while GetPreferTarget's
                            // removeSelf matches by role Data.
                            list3 = list3.Where(o => !ReferenceEquals(o, this.Self)).ToList<BattleRole>();
                            BattleRole preferTarget = this.GetPreferTarget(preferData, list3, false);
                            if (preferTarget != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(preferTarget);
                                }
                            }
                            break;
                        }
                        break;
                    }
                case ETargetSelect.All_Single:
                case ETargetSelect.All_Random:
                case ETargetSelect.All_Single_ExceptSelf:
                    {
                        List<BattleRole> list3 = new List<BattleRole>();
                        if (flag)
                        {
                            list3.AddRange(list);
                        }
                        else
                        {
                            list3 = list.Where(o => !o.IsDeath).ToList<BattleRole>();
                        }
                        if (targetSelectType == ETargetSelect.All_Single)
                        {
                            BattleRole preferTarget = null;
                            // A role carrying the PIG_HORN_BUFF_ID buff is taken before any
                            // preference rule. The first such role in list order wins.
                            for (int i = 0; i < list3.Count; i++)
                            {
                                if (BuffHelper.HaveBuff(list3[i], GameConstants.PIG_HORN_BUFF_ID))
                                {
                                    preferTarget = list3[i];
                                    break;
                                }
                            }
                            if (preferTarget == null)
                            {
                                preferTarget = this.GetPreferTarget(preferData, list3, false);
                            }
                            if (preferTarget != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(preferTarget);
                                }
                            }
                            break;
                        }
                        if (targetSelectType == ETargetSelect.All_Random)
                        {
                            if (list3.Count <= 0)
                            {
                                break;
                            }
                            if (randomSelectTarget)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    BattleRole item = list3[BattleHelper.RandomRange(0, list3.Count)];
                                    if (item != null)
                                    {
                                        this.Self.CurrentBehaviourData.Targets.Add(item);
                                    }
                                }
                                break;
                            }
                            BattleRole role3 = list3[BattleHelper.RandomRange(0, list3.Count)];
                            if (role3 != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role3);
                                }
                            }
                            break;
                        }
                        if (targetSelectType == ETargetSelect.All_Single_ExceptSelf)
                        {
                            // This rebuilds the live-or-all list from list rather than reusing
                            // list3, and then removes Self.
                            List<BattleRole> list5 = new List<BattleRole>();
                            if (flag)
                            {
                                list5.AddRange(list);
                            }
                            else
                            {
                                list5 = list.Where(o => !o.IsDeath).ToList<BattleRole>();
                            }
                            list5 = list5.Where(o => !ReferenceEquals(o, this.Self)).ToList<BattleRole>();
                            BattleRole preferTarget = null;
                            for (int i = 0; i < list5.Count; i++)
                            {
                                if (BuffHelper.HaveBuff(list5[i], GameConstants.PIG_HORN_BUFF_ID))
                                {
                                    preferTarget = list5[i];
                                    break;
                                }
                            }
                            if (preferTarget == null)
                            {
                                preferTarget = this.GetPreferTarget(preferData, list5, false);
                            }
                            if (preferTarget != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(preferTarget);
                                }
                            }
                        }
                        break;
                    }
                case ETargetSelect.Enemy_Single:
                    {
                        List<BattleRole> list5 = new List<BattleRole>();
                        BattleRole role3 = null;
                        // For an uncharmed ally AI this keeps non-allies, and the charm flag
                        // inverts that. Roles that reject selection by Self through
                        // CheckCanBeSelectedAsTarget are excluded here only, not in Enemy_Random.
                        if ((this.IsAllyAI && !flag3) || (!this.IsAllyAI && flag3))
                        {
                            if (flag)
                            {
                                list5 = list.Where(o => !o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false)).ToList<BattleRole>();
                            }
                            else
                            {
                                list5 = list.Where(o => !o.IsDeath && (!o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false))).ToList<BattleRole>();
                            }
                        }
                        else if (flag)
                        {
                            list5 = list.Where(o => o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false)).ToList<BattleRole>();
                        }
                        else
                        {
                            list5 = list.Where(o => !o.IsDeath && (o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false))).ToList<BattleRole>();
                        }
                        for (int i = 0; i < list5.Count; i++)
                        {
                            if (BuffHelper.HaveBuff(list5[i], GameConstants.PIG_HORN_BUFF_ID))
                            {
                                role3 = list5[i];
                                break;
                            }
                        }
                        if (role3 == null)
                        {
                            // removeSelf is true only for single enemy targeting.
                            role3 = this.GetPreferTarget(preferData, list5, true);
                        }
                        if (role3 != null)
                        {
                            for (int i = 0; i < maxSelectCount; i++)
                            {
                                this.Self.CurrentBehaviourData.Targets.Add(role3);
                            }
                        }
                        break;
                    }
                case ETargetSelect.Enemy_Random:
                    {
                        List<BattleRole> list5 = new List<BattleRole>();
                        BattleRole role3 = null;
                        if ((this.IsAllyAI && !flag3) || (!this.IsAllyAI && flag3))
                        {
                            if (flag)
                            {
                                list5 = list.Where(o => !o.IsAlly).ToList<BattleRole>();
                            }
                            else
                            {
                                list5 = list.Where(o => !o.IsDeath && !o.IsAlly).ToList<BattleRole>();
                            }
                        }
                        else if (flag)
                        {
                            list5 = list.Where(o => o.IsAlly).ToList<BattleRole>();
                        }
                        else
                        {
                            list5 = list.Where(o => !o.IsDeath && o.IsAlly).ToList<BattleRole>();
                        }
                        if (list5.Count <= 0)
                        {
                            break;
                        }
                        if (randomSelectTarget)
                        {
                            for (int i = 0; i < maxSelectCount; i++)
                            {
                                role3 = list5[BattleHelper.RandomRange(0, list5.Count)];
                                if (role3 != null)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role3);
                                }
                            }
                            break;
                        }
                        role3 = list5[BattleHelper.RandomRange(0, list5.Count)];
                        if (role3 != null)
                        {
                            for (int i = 0; i < maxSelectCount; i++)
                            {
                                this.Self.CurrentBehaviourData.Targets.Add(role3);
                            }
                        }
                        break;
                    }
                case ETargetSelect.Enemy_All:
                    {
                        List<BattleRole> list6 = new List<BattleRole>();
                        // The opposing team is read from the fight lists and then kept only where
                        // it also appears in list, so target order follows the fight lists. The
                        // whole team is repeated maxSelectCount times: 3 enemies with a maximum of
                        // 2 give 6 entries.
                        if (flag3)
                        {
                            list6 = this.IsAllyAI ? BattleHelper.FightContent.Allies : BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>();
                        }
                        else
                        {
                            list6 = this.IsAllyAI ? BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>() : BattleHelper.FightContent.Allies;
                        }
                        for (int i = 0; i < maxSelectCount; i++)
                        {
                            foreach (BattleRole role5 in list6)
                            {
                                if (list.Contains(role5))
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role5);
                                }
                            }
                        }
                        break;
                    }
                case ETargetSelect.Self_All:
                    {
                        List<BattleRole> list6 = new List<BattleRole>();
                        // Own team for an uncharmed AI, the opposite team while charmed. Order and
                        // repetition follow the same rule as Enemy_All.
                        if (flag3)
                        {
                            list6 = this.IsAllyAI ? BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>() : BattleHelper.FightContent.Allies;
                        }
                        else
                        {
                            list6 = this.IsAllyAI ? BattleHelper.FightContent.Allies : BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>();
                        }
                        for (int i = 0; i < maxSelectCount; i++)
                        {
                            foreach (BattleRole role5 in list6)
                            {
                                if (list.Contains(role5))
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role5);
                                }
                            }
                        }
                        break;
                    }
                case ETargetSelect.All:
                    {
                        List<BattleRole> list7 = new List<BattleRole>();
                        // Both sides are included. Dead roles are kept only when the skill allows
                        // choosing them, and the set is repeated maxSelectCount times.
                        if (!flag)
                        {
                            list7 = list.Where(o => !o.IsDeath).ToList<BattleRole>();
                        }
                        else
                        {
                            list7.AddRange(list);
                        }
                        for (int i = 0; i < maxSelectCount; i++)
                        {
                            list7.ForEach(delegate (BattleRole o)
                            {
                                this.Self.CurrentBehaviourData.Targets.Add(o);
                            });
                        }
                        break;
                    }
                case ETargetSelect.Fixed:
                    {
                        List<BattleRole> list8 = new List<BattleRole>();
                        // A fixed target is searched only among roles on the side opposite the AI,
                        // and the charm flag is not applied here. The first role whose ConfigId
                        // equals targetId ends the search. If that role is dead and dead roles are
                        // not allowed, no target is chosen, even if a later role has the same
                        // ConfigId.
                        list8 = list.Where(o => o.IsAlly != this.IsAllyAI).ToList<BattleRole>();
                        for (int i = 0; i < list8.Count; i++)
                        {
                            BattleRole role5 = list8[i];
                            if (role5.Data.ConfigId == targetId)
                            {
                                if (role5.IsDeath && !flag)
                                {
                                    break;
                                }
                                for (int j = 0; j < maxSelectCount; j++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role5);
                                }
                                break;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs target selection again with the candidates and preference cached by the last
        /// OnSelectAction. It does nothing if that selection found no candidates or no action.
        /// </summary>
        public void ReselectTarget()
        {
            if ((this._finalFilterTargets.Count > 0) && (this._validPreferSelectData != null))
            {
                this.AutoSelectTarget(this._finalFilterTargets, this._validPreferSelectData);
            }
        }

        /// <summary>
        /// Returns the side opposing this AI without considering charm. When fight content is
        /// missing, IsAllyAI is false and the allies list is read.
        /// </summary>
        public List<BattleRole> GetOpposeList()
        {
            if (!this.IsAllyAI)
            {
                return BattleHelper.FightContent.Allies;
            }
            return BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>();
        }

        /// <summary>
        /// Collects the candidate roles for a skill. In battle these are all allies plus the
        /// current enemy wave. Outside battle they are the hero team, the backup team and
        /// sceneAddFilter. A failing show check returns an empty list unless AnyCheckReach is set,
        /// in which case that check is skipped.
        /// </summary>
        public List<BattleRole> GetPassCheckRoleList(BattleSkillData skillData, List<BattleRole> sceneAddFilter = null)
        {
            List<BattleRole> list = new List<BattleRole>();
            if (BattleHelper.IsInBattle)
            {
                list.AddRange(BattleHelper.FightContent.Allies);
                list.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            }
            else
            {
                list.AddRange(BattleHelper.GetHeroTeamRoleList());
                list.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                if (sceneAddFilter != null)
                {
                    list.AddRange(sceneAddFilter);
                }
            }
            List<BattleRole> collection = new List<BattleRole>();
            if (skillData != null)
            {
                BattleSkillData local1 = skillData;
                if (local1.Config.ShowCheck != null)
                {
                    for (int i = 0; i < local1.Config.ShowCheck.Count; i++)
                    {
                        // A non-empty sceneAddFilter is copied into the check object itself, so
                        // the change persists on the skill config and affects later IsReach calls.
                        if (((sceneAddFilter != null) && (sceneAddFilter.Count > 0)) && (local1.Config.ShowCheck[i] is BattleSkillEvent.FilterCheck))
                        {
                            BattleSkillEvent.FilterCheck check = local1.Config.ShowCheck[i] as BattleSkillEvent.FilterCheck;
                            check.SceneAddFilter.Clear();
                            check.SceneAddFilter.AddRange(sceneAddFilter);
                        }
                        if (!local1.Config.ShowCheck[i].IsReach(this.Self))
                        {
                            if (local1.Config.AnyCheckReach)
                            {
                                continue;
                            }
                            return new List<BattleRole>();
                        }
                        if (local1.Config.ShowCheck[i] is BattleSkillEvent.FilterCheck)
                        {
                            BattleSkillEvent.FilterCheck check2 = local1.Config.ShowCheck[i] as BattleSkillEvent.FilterCheck;
                            // Results from every passing role-filter check are concatenated, so a
                            // role matched by two filters appears twice. If at least one filter
                            // produced roles, that union replaces the default candidates.
                            if ((check2.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter) && (check2.RoleFilter != null))
                            {
                                collection.AddRange(check2.RoleFilter.FilterResult);
                            }
                        }
                    }
                }
            }
            if (collection.Count > 0)
            {
                list.Clear();
                list.AddRange(collection);
            }
            return list;
        }

        /// <summary>
        /// Same rules as the skill overload, using the spell's CheckList and AnyLimitCheckReach.
        /// </summary>
        public List<BattleRole> GetPassCheckRoleList(MagicSkillData skillData, List<BattleRole> sceneAddFilter = null)
        {
            List<BattleRole> list = new List<BattleRole>();
            if (BattleHelper.IsInBattle)
            {
                list.AddRange(BattleHelper.FightContent.Allies);
                list.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            }
            else
            {
                list.AddRange(BattleHelper.GetHeroTeamRoleList());
                list.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                if (sceneAddFilter != null)
                {
                    list.AddRange(sceneAddFilter);
                }
            }
            List<BattleRole> collection = new List<BattleRole>();
            if (skillData != null)
            {
                MagicSkillData local1 = skillData;
                if (local1.Config.CheckList != null)
                {
                    for (int i = 0; i < local1.Config.CheckList.Count; i++)
                    {
                        if (((sceneAddFilter != null) && (sceneAddFilter.Count > 0)) && (local1.Config.CheckList[i] is BattleSkillEvent.FilterCheck))
                        {
                            BattleSkillEvent.FilterCheck check = local1.Config.CheckList[i] as BattleSkillEvent.FilterCheck;
                            check.SceneAddFilter.Clear();
                            check.SceneAddFilter.AddRange(sceneAddFilter);
                        }
                        if (!local1.Config.CheckList[i].IsReach(this.Self))
                        {
                            if (local1.Config.AnyLimitCheckReach)
                            {
                                continue;
                            }
                            return new List<BattleRole>();
                        }
                        if (local1.Config.CheckList[i] is BattleSkillEvent.FilterCheck)
                        {
                            BattleSkillEvent.FilterCheck check2 = local1.Config.CheckList[i] as BattleSkillEvent.FilterCheck;
                            if ((check2.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter) && (check2.RoleFilter != null))
                            {
                                collection.AddRange(check2.RoleFilter.FilterResult);
                            }
                        }
                    }
                }
            }
            if (collection.Count > 0)
            {
                list.Clear();
                list.AddRange(collection);
            }
            return list;
        }

        /// <summary>
        /// Picks one role by the preference in data. Returns null for an empty input. Falls back to
        /// a uniform random role from roles when random selection is forced or data is null.
        /// </summary>
        public BattleRole GetPreferTarget(RolePreferSelectData data, List<BattleRole> roles, bool removeSelf)
        {
            if (roles.Count == 0)
            {
                return null;
            }
            if (!this.RandomSelectSkillAndTargets)
            {
                List<BattleRole> list = new List<BattleRole>(roles);
                for (int i = 0; i < roles.Count; i++)
                {
                    // removeSelf drops only the first entry whose Data is Self's Data. The loop
                    // stops there, so the index shift caused by RemoveAt does not matter.
                    if ((roles[i].Data == this.Self.Data) & removeSelf)
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
                if (list.Count == 0)
                {
                    return null;
                }
                if (data != null)
                {
                    EActionPreferType type = data.Type;
                    if (type == EActionPreferType.MostHp)
                    {
                        // Sorting by negative current HP puts the highest first. Ties keep list
                        // order because OrderBy is stable.
                        return list.OrderBy(o => -o.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp)).First<BattleRole>();
                    }
                    if (type == EActionPreferType.LeastHp)
                    {
                        return list.OrderBy(o => o.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp)).First<BattleRole>();
                    }
                    if (type == EActionPreferType.Lately)
                    {
                        // Distance is the absolute gap in PositionInBattle. Self at 2 and roles at
                        // 0 and 5 give distances 2 and 3, so the role at 0 is nearest.
                        return list.OrderBy(o => Mathf.Abs(this.Self.PositionInBattle - o.PositionInBattle)).First<BattleRole>();
                    }
                    if (type == EActionPreferType.Furthest)
                    {
                        return list.OrderBy(o => -Mathf.Abs(this.Self.PositionInBattle - o.PositionInBattle)).First<BattleRole>();
                    }
                    if (type == EActionPreferType.ExistItem)
                    {
                        // Returns the first role carrying any item whose Id is in data.Ids, or
                        // null when none does. There is no random fallback for this case.
                        return list.Find(o => o.AllItem.Find(a => data.Ids.Contains(a.Id)) != null);
                    }
                    if (type == EActionPreferType.ExistRole)
                    {
                        return list.Find(o => data.Ids.Contains(o.Data.ConfigId));
                    }
                    if (type == EActionPreferType.ExistBuff)
                    {
                        // A BuffId of 0 means no buff preference, and the first remaining role is
                        // returned.
                        if (data.BuffId == 0)
                        {
                            return list[0];
                        }
                        BattleRole role1 = null;
                        switch (data.BuffType)
                        {
                            case EActionPreferBuffType.None:
                            case EActionPreferBuffType.Exist:
                                {
                                    List<BattleRole> list2 = list.FindAll(o => BuffHelper.HaveBuff(o, data.BuffId));
                                    if ((list2 != null) && (list2.Count != 0))
                                    {
                                        // Ordering by new Guids shuffles the roles, so any holder
                                        // of the buff may be chosen. If none holds it, a shuffled
                                        // pick from all roles is used.
                                        list2 = list2.OrderBy(o => Guid.NewGuid()).ToList<BattleRole>();
                                        return list2[0];
                                    }
                                    role1 = list.OrderBy(o => Guid.NewGuid()).ToList<BattleRole>()[0];
                                    break;
                                }
                            case EActionPreferBuffType.Least:
                                {
                                    // Roles without the buff are preferred. If every role has it,
                                    // the roles sharing the lowest layer count are kept.
                                    List<BattleRole> lastList2 = list.FindAll(o => !BuffHelper.HaveBuff(o, data.BuffId));
                                    if ((lastList2 != null) && (lastList2.Count != 0))
                                    {
                                        role1 = lastList2[UnityEngine.Random.Range(0, lastList2.Count - 1)];
                                        break;
                                    }
                                    // Starts at int.MaxValue so the first role's layer count
                                    // always becomes the minimum. Layers 3, 1, 1 keep the two
                                    // roles with 1.
                                    int num2 = 0x7fffffff;
                                    List<BattleRole> listh = new List<BattleRole>();
                                    for (int i = 0; i < list.Count; i++)
                                    {
                                        BuffData curBuffData = BuffHelper.GetBuff(list[i], data.BuffId);
                                        if (curBuffData.CurLayer < num2)
                                        {
                                            listh.Clear();
                                            num2 = curBuffData.CurLayer;
                                            listh.Add(list[i]);
                                        }
                                        else if (curBuffData.CurLayer == num2)
                                        {
                                            listh.Add(list[i]);
                                        }
                                    }
                                    role1 = listh[UnityEngine.Random.Range(0, listh.Count - 1)];
                                    break;
                                }
                            case EActionPreferBuffType.Most:
                                {
                                    List<BattleRole> lastList4 = list.FindAll(o => BuffHelper.HaveBuff(o, data.BuffId));
                                    if ((lastList4 != null) && (lastList4.Count != 0))
                                    {
                                        // Starts at 0, so a holder at layer 0 joins the tie list
                                        // without clearing it. Layers 2, 5, 5 keep the two roles
                                        // with 5.
                                        int num4 = 0;
                                        List<BattleRole> listj = new List<BattleRole>();
                                        for (int i = 0; i < lastList4.Count; i++)
                                        {
                                            BuffData curBuffData = BuffHelper.GetBuff(lastList4[i], data.BuffId);
                                            if (curBuffData.CurLayer > num4)
                                            {
                                                listj.Clear();
                                                num4 = curBuffData.CurLayer;
                                                listj.Add(lastList4[i]);
                                            }
                                            else if (curBuffData.CurLayer == num4)
                                            {
                                                listj.Add(lastList4[i]);
                                            }
                                        }
                                        role1 = listj[UnityEngine.Random.Range(0, listj.Count - 1)];
                                        break;
                                    }
                                    role1 = list[UnityEngine.Random.Range(0, list.Count - 1)];
                                    break;
                                }
                            default:
                                {
                                    // An unknown buff preference type returns null, and the caller
                                    // then adds no target.
                                    break;
                                }
                        }
                        return role1;
                    }
                }
            }
            return roles[BattleHelper.RandomRange(0, roles.Count)];
        }

        /// <summary>
        /// Sets HaveItem, the selected item, its effect info and the target-select type when a
        /// usable item is found. Otherwise it returns quietly and leaves HaveItem as the caller set
        /// it.
        /// </summary>
        public async Task AutoSelectItem(NpcActionData data)
        {
            if ((data != null) && ((data.IsItemUsage || data.IsThrowItem) && ((this.Self.AllItem != null) && (this.Self.AllItem.Count > 0))))
            {
                if (data.RandomUseItem)
                {
                    List<MOD_Dynamic_Item> source = this.Self.AllItem.FindAll(o => (o.CheckCanUseInBattle() || o.CheckCanThrowInBattle()) && this._CheckSatisfyItemFilter(o));
                    if (source.Count > 0)
                    {
                        MOD_Dynamic_Item item = source.ElementAt(BattleHelper.RandomRange(0, source.Count));
                        // Collects the item's battle-use entries and its throw entry, then drops
                        // entries that fail a usage check, entries whose target filter matches
                        // nobody and entries limited to exploration.
                        List<MOD.ItemInfoData> list2 = new List<MOD.ItemInfoData>();
                        List<MOD.ItemInfoData> list3 = new List<MOD.ItemInfoData>();
                        if (item.CheckCanUseInBattle())
                        {
                            list3.AddRange(item.Config.ConfigData);
                        }
                        if (item.CheckCanThrowInBattle())
                        {
                            list3.Add(item.Config.ThrowConfigData);
                        }
                        foreach (MOD.ItemInfoData data2 in list3)
                        {
                            bool usable = true;
                            if ((data2.UsageCheck != null) && (data2.UsageCheck.Count > 0))
                            {
                                for (int i = 0; i < data2.UsageCheck.Count; i++)
                                {
                                    if (!data2.UsageCheck[i].IsReach(item, this.Self))
                                    {
                                        usable = false;
                                        break;
                                    }
                                }
                            }
                            if (!usable)
                            {
                                continue;
                            }
                            if ((data2.TargetFilter != null) && (data2.TargetFilter.RoleFilter.Count > 0))
                            {
                                List<BattleRole> list = new List<BattleRole>();
                                list.AddRange(BattleHelper.FightContent.Allies);
                                list.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                                data2.TargetFilter.Filter(this.Self, list);
                                if (data2.TargetFilter.FilterResult.Count == 0)
                                {
                                    continue;
                                }
                            }
                            if (data2.LimitType != MOD.ItemInfoData.EUseLimit.Explore)
                            {
                                list2.Add(data2);
                            }
                        }
                        if (list2.Count == 0)
                        {
                            return;
                        }
                        MOD.ItemInfoData data3 = list2.ElementAt(BattleHelper.RandomRange(0, list2.Count));
                        Debug.LogError("select item:" + item.Name);
                        this.Self.CurrentBehaviourData.BattleSkillData.AddSelectItem(new List<MOD_Dynamic_Item> { item });
                        this.Self.CurrentBehaviourData.BattleSkillData.EffectItemInfo = data3;
                        // The target-select type from the item entry overrides the one UseSkill
                        // set from the skill.
                        this.Self.CurrentBehaviourData.TargetSelectType = data3.TargetSelect;
                        this.HaveItem = true;
                    }
                }
                else
                {
                    // A usage action needs ItemConfigIndex of 0 or more. A throw action does not
                    // use the index.
                    if (!data.IsThrowItem && (data.ItemConfigIndex < 0))
                    {
                        return;
                    }
                    MOD_Dynamic_Item item = this.Self.AllItem.Find(o => (o.Id == data.ItemId) && this._CheckSatisfyItemFilter(o));
                    if (item == null)
                    {
                        return;
                    }
                    // An item held in hand or equipped is taken off before use, so it leaves its
                    // slot even if the checks below then reject it.
                    if (item.InState != EItemInState.InBag)
                    {
                        if (item.InState == EItemInState.InHand)
                        {
                            await item.UnEquipWeapon(this.Self, false);
                        }
                        else if (item.InState == EItemInState.InEquip)
                        {
                            await item.UnEquipItem(this.Self, false);
                        }
                    }
                    if (item.Config.ConfigData != null)
                    {
                        MOD.ItemInfoData data4 = null;
                        // An index at or beyond the ConfigData count leaves data4 null for usage
                        // actions, and no item is selected.
                        if (data.IsItemUsage && (data.ItemConfigIndex < item.Config.ConfigData.Count))
                        {
                            data4 = item.Config.ConfigData[data.ItemConfigIndex];
                        }
                        else if (data.IsThrowItem)
                        {
                            data4 = item.Config.ThrowConfigData;
                        }
                        if (data4 != null)
                        {
                            // All usage checks must pass, and a non-empty target filter must match
                            // at least one role on either side.
                            bool flag = true;
                            if ((data4.UsageCheck != null) && (data4.UsageCheck.Count > 0))
                            {
                                for (int i = 0; i < data4.UsageCheck.Count; i++)
                                {
                                    if (!data4.UsageCheck[i].IsReach(item, this.Self))
                                    {
                                        flag = false;
                                        break;
                                    }
                                }
                            }
                            if ((data4.TargetFilter != null) && (data4.TargetFilter.RoleFilter.Count > 0))
                            {
                                List<BattleRole> list5 = new List<BattleRole>();
                                list5.AddRange(BattleHelper.FightContent.Allies);
                                list5.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                                data4.TargetFilter.Filter(this.Self, list5);
                                if (data4.TargetFilter.FilterResult.Count == 0)
                                {
                                    flag = false;
                                }
                            }
                            if (flag)
                            {
                                this.Self.CurrentBehaviourData.BattleSkillData.AddSelectItem(new List<MOD_Dynamic_Item> { item });
                                this.Self.CurrentBehaviourData.BattleSkillData.EffectItemInfo = data4;
                                this.Self.CurrentBehaviourData.TargetSelectType = data4.TargetSelect;
                                this.HaveItem = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty filter list accepts every non-null item. Otherwise the item is accepted by the
        /// first filter it satisfies: a DamageAttr filter accepts any item, and a TargetSelect
        /// filter needs a non-exploration config entry with a listed target type. If no filter
        /// matches, the item is rejected.
        /// </summary>
        private bool _CheckSatisfyItemFilter(MOD_Dynamic_Item item)
        {
            if (item == null)
            {
                return false;
            }
            if ((this.ItemFilterList == null) || (this.ItemFilterList.Count == 0))
            {
                return true;
            }
            for (int i = 0; i < this.ItemFilterList.Count; i++)
            {
                BattleSkillEvent.OpenItemSelectOption.EItemFilterType filterType = this.ItemFilterList[i].FilterType;
                if (filterType == BattleSkillEvent.OpenItemSelectOption.EItemFilterType.TargetSelect)
                {
                    if (item.Config.ConfigData != null)
                    {
                        int k = 0;
                        while (k < item.Config.ConfigData.Count)
                        {
                            MOD.ItemInfoData configData = item.Config.ConfigData[k];
                            if ((configData.LimitType != MOD.ItemInfoData.EUseLimit.Explore) && this.ItemFilterList[i].TargetSelectList.Contains(configData.TargetSelect))
                            {
                                return true;
                            }
                            k++;
                        }
                    }
                }
                else if (filterType == BattleSkillEvent.OpenItemSelectOption.EItemFilterType.DamageAttr)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The spell is unequipped before the skill is equipped, so only one of the two is active.
        /// The valid target data is refreshed for Self before it is read.
        /// </summary>
        protected async Task UseSkill(BattleSkillData skill)
        {
            if (skill != null)
            {
                await this.Self.CurrentBehaviourData.UnEquipMagic();
                await this.Self.CurrentBehaviourData.EquipSkill(skill);
                skill.UpdateValidTargetSelectData(this.Self);
                if (skill.CurValidTargetSelectData != null)
                {
                    ETargetSelect targetType = skill.CurValidTargetSelectData.TargetType;
                    // When the skill defers to the weapon, the main-hand weapon's target type
                    // replaces the skill's. If no such weapon is configured, the skill's own type
                    // stays.
                    if (skill.CurValidTargetSelectData.UseWeaponTargetType && ((skill.MasterHandWeapon != null) && ((skill.MasterHandWeapon.Config != null) && (skill.MasterHandWeapon.Config.Weapon != null))))
                    {
                        targetType = skill.MasterHandWeapon.Config.Weapon.TargetSelect;
                    }
                    this.Self.CurrentBehaviourData.TargetSelectType = targetType;
                }
            }
        }

        protected async Task UseMagic(MagicSkillData magic)
        {
            if (magic != null)
            {
                // Mirror of UseSkill: the skill is cleared before the spell is equipped.
                await this.Self.CurrentBehaviourData.UnEquipSkill();
                await this.Self.CurrentBehaviourData.EquipMagic(magic);
                magic.UpdateValidTargetSelectData(this.Self, null);
                if (magic.CurValidTargetSelectData != null)
                {
                    this.Self.CurrentBehaviourData.TargetSelectType = magic.CurValidTargetSelectData.TargetType;
                }
            }
        }

        /// <summary>
        /// Returns the highest-priority action. Ordering by negative priority sorts in descending
        /// order, and the stable sort leaves the earliest pool entry first among equal values. For
        /// priorities 5, 9, 9 this is the first 9.
        /// </summary>
        public NpcActionData GetMaxPriorityAction(List<NpcActionData> actions)
        {
            if (actions.Count == 0)
            {
                Debug.LogError(this.Self.Data.Name + "没有可执行的行动");
                return null;
            }
            List<NpcActionData> list = (from o in actions
                orderby -o.GetPriorityValue(this.Self)
                select o).ToList<NpcActionData>();
            if (list.Count > 1)
            {
                int maxValue = list.First<NpcActionData>().GetPriorityValue(this.Self);
                list = (from o in list
                    where o.GetPriorityValue(this.Self) == maxValue
                    select o).ToList<NpcActionData>();
            }
            return list[0];
        }

        /// <summary>
        /// Runs a random event only for investigators and partners in battle with random events
        /// enabled. It draws cards and acts only when exactly three come back, then runs every
        /// effect of one card chosen uniformly.
        /// </summary>
        public async Task OnSelectRandomEvent(BattleRole role)
        {
            if (role != null)
            {
                if (((role.Data.RoleType == ERoleType.Investigator) || (role.Data.RoleType == ERoleType.Partner)) && (BattleHelper.IsInBattle && (BattleHelper.FightContent.EnableRandomEvent && (BattleHelper.FightContent.RandomEventRecorder != null))))
                {
                    List<BattleRandomEventData> list = BattleHelper.FightContent.RandomEventRecorder.DrawCards(role);
                    if (list.Count == 3)
                    {
                        int num = BattleHelper.RandomRange(0, 3);
                        List<BattleRandomEventBaseOption> eventEffects = list[num].EventEffects;
                        if (eventEffects != null)
                        {
                            for (int i = 0; i < eventEffects.Count; i++)
                            {
                                await eventEffects[i].Run(role);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dead roles do nothing. The behaviour data is cleared before selection so that nothing
        /// from the previous turn leaks into it. The AIAfterEquipSkill buffs fire after the skill
        /// and targets are set.
        /// </summary>
        public async Task EnterAction(BattleRole self, bool skipSequenceUpdate = false)
        {
            if (this.Self == null)
            {
                GameHelper.MyDebug("Enter Action role null", 5);
                this.Self = self;
            }
            if (this.Self.Data.LifeState != ELifeState.Death)
            {
                await this.Self.CurrentBehaviourData.Clear();
                await this.OnSelectAction(null);
                await this.Self.TriggerBuffs(EBuffTriggerType.AIAfterEquipSkill, new object[0]);
                if (BattleHelper.IsInBattle && PrefabSingleton<UIBattlePanel>.HasInstance)
                {
                    // Callers that reorder the sequence themselves pass skipSequenceUpdate, which
                    // avoids a second CheckActionSequence.
                    if (!skipSequenceUpdate)
                    {
                        BattleHelper.FightContent.CheckActionSequence();
                    }
                    await PrefabSingleton<UIBattlePanel>.Instance.UpdateRoleHUDSkillAndOrderShow(this.Self, false);
                }
            }
        }

        public async Task UnequipAllWeapon()
        {
            // The loop iterates a snapshot of the weapon slots, so changes to Weapons during
            // unequipping do not affect it.
            List<MOD_Dynamic_Item> toUnequipWeapon = new List<MOD_Dynamic_Item>();
            if (this.Self.Data.Weapons != null)
            {
                for (int i = 0; i < this.Self.Data.Weapons.Count; i++)
                {
                    if (this.Self.Data.Weapons[i] != null)
                    {
                        toUnequipWeapon.Add(this.Self.Data.Weapons[i]);
                    }
                }
                for (int i = 0; i < toUnequipWeapon.Count; i++)
                {
                    await toUnequipWeapon[i].UnEquipWeapon(this.Self, true);
                }
            }
        }

        public virtual async Task OnBattleFirstRound()
        {
        }

        /// <summary>
        /// Chooses an action from the strategy pool, equips it, then selects targets. If no weapon,
        /// item or target is found, the turn ends with no action prepared.
        /// </summary>
        public virtual async Task OnSelectAction(BattleSkillData skillData = null)
        {
            GameHelper.MyDebug("---------------AI选取技能: " + this.Self.Data.Name, 5);
            NpcActionData actionData = null;
            string str = "";
            if ((BattleHelper.FightContent != null) && ((BattleHelper.FightContent.BattleAIStrategyKeyTable != null) && BattleHelper.FightContent.BattleAIStrategyKeyTable.ContainsKey(this.Self.Data.ConfigId)))
            {
                str = BattleHelper.FightContent.BattleAIStrategyKeyTable[this.Self.Data.ConfigId];
            }
            // A change of strategy key discards the remaining pool, so the new strategy starts
            // fresh.
            if (str != this.CurStrategyKey)
            {
                this.CurrentActionPool.Clear();
                this.CurStrategyKey = str;
            }
            if (this.CurrentActionPool.Count == 0)
            {
                // Without an AI config, the pool holds only the shared DefaultAction, and
                // reserving keeps it from being removed after use.
                if (this.AIConfig == null)
                {
                    this.CurrentActionPool.Add(this.DefaultAction);
                    this.IsReserveAfterSelect = true;
                }
                else
                {
                    NPCAIAddData addData = new NPCAIAddData();
                    this.CurrentActionPool.AddRange(this.AIConfig.GetStrategy(str, out addData));
                    if (addData != null)
                    {
                        // The selection flags are overwritten only when the strategy supplies
                        // add-data. Otherwise the previous values stay.
                        this.IsRandomSelect = addData.RandomAction;
                        this.IsFixedOrderSelect = addData.FixedOrderAction;
                        this.IsReserveAfterSelect = addData.ReserveAfterSelect;
                    }
                }
            }
            actionData = this.GetValidActionData();
            if (actionData != null)
            {
                GameHelper.MyDebug("AI选取技能: " + actionData.Name, 5);
                // Without reserve, a chosen action is consumed, so each entry is used at most once
                // before the pool refills.
                if (!this.IsReserveAfterSelect)
                {
                    this.CurrentActionPool.Remove(actionData);
                }
            }
            else if (this.CurrentActionPool.Count == 0)
            {
                if (this.AIConfig == null)
                {
                    this.CurrentActionPool.Add(this.DefaultAction);
                    this.IsReserveAfterSelect = true;
                }
                else
                {
                    NPCAIAddData addData = new NPCAIAddData();
                    this.CurrentActionPool.AddRange(this.AIConfig.GetStrategy(str, out addData));
                    if (addData != null)
                    {
                        this.IsRandomSelect = addData.RandomAction;
                        this.IsFixedOrderSelect = addData.FixedOrderAction;
                        this.IsReserveAfterSelect = addData.ReserveAfterSelect;
                    }
                }
                actionData = this.GetValidActionData();
                if (actionData != null)
                {
                    GameHelper.MyDebug("AI再选取技能: " + actionData.Name, 5);
                    if (!this.IsReserveAfterSelect)
                    {
                        this.CurrentActionPool.Remove(actionData);
                    }
                }
            }
            List<BattleRole> originRole = new List<BattleRole>();
            // The cache is reset before each selection, so ReselectTarget never reuses targets
            // from an earlier turn or from a failed selection.
            this._finalFilterTargets.Clear();
            this._validPreferSelectData = null;
            if (actionData == null)
            {
                GameHelper.MyDebug("AI选取技能为空", 5);
            }
            else
            {
                if (actionData.IsMagic)
                {
                    MagicSkillData magicData = this.Self.Data.MagicSkills.Find(o => o.Id == actionData.Id);
                    await this.UseMagic(magicData);
                    originRole = this.GetPassCheckRoleList(magicData, null);
                }
                else
                {
                    bool needMonsterSkill = actionData.IsMonster;
                    // A skill passed in by the caller takes precedence over the one looked up from
                    // the action.
                    if (skillData == null)
                    {
                        skillData = this.Self.Data.BattleSkills.Find(o => (needMonsterSkill == o.IsMonsterSkill) && (o.Id == actionData.Id));
                    }
                    // Non-monster skills with no trigger weapon type but weapon damage need a
                    // weapon swap here. The turn ends if no weapon can serve.
                    if ((((skillData != null) && !skillData.IsMonsterSkill) && (skillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.None)) && (skillData.Config.NeedDamage && skillData.Config.UseWeaponDamage))
                    {
                        await this.ChangeWeaponBySkill(skillData);
                        if (!this.HaveWeapon)
                        {
                            GameHelper.MyDebug("AI未选取到合适的武器", 5);
                            return;
                        }
                    }
                    await this.UseSkill(skillData);
                    originRole = this.GetPassCheckRoleList(skillData, null);
                    if (actionData.IsItemUsage || actionData.IsThrowItem)
                    {
                        this.HaveItem = false;
                        await this.AutoSelectItem(actionData);
                        if (!this.HaveItem)
                        {
                            GameHelper.MyDebug("AI未选取到合适的道具: " + actionData.ItemId, 5);
                            await this.Self.CurrentBehaviourData.Clear();
                            return;
                        }
                        else
                        {
                            // A non-empty target filter on the chosen item narrows the candidates
                            // to the roles that filter accepts.
                            if ((skillData.EffectItemInfo != null) && ((skillData.EffectItemInfo.TargetFilter != null) && (skillData.EffectItemInfo.TargetFilter.RoleFilter.Count > 0)))
                            {
                                skillData.EffectItemInfo.TargetFilter.Filter(this.Self, originRole);
                                originRole = skillData.EffectItemInfo.TargetFilter.FilterResult;
                            }
                        }
                    }
                }
                this._finalFilterTargets.AddRange(originRole);
                this._validPreferSelectData = actionData.PreferData;
                this.AutoSelectTarget(originRole, actionData.PreferData);
                // If no target was chosen, the prepared skill and item are cleared, so the role
                // ends the turn without a half-prepared action.
                if (this.Self.CurrentBehaviourData.TargetCount <= 0)
                {
                    GameHelper.MyDebug("AI未选取到合适的技能目标", 5);
                    await this.Self.CurrentBehaviourData.Clear();
                }
            }
        }

        /// <summary>
        /// Created on first use and shared by every later turn of this AI: an unarmed attack, Id 2,
        /// aimed at the lowest-HP role with priority 20.
        /// </summary>
        public NpcActionData DefaultAction
        {
            get
            {
                if (this._defaultActionData == null)
                {
                    this._defaultActionData = new NpcActionData();
                    this._defaultActionData.Id = 2;
                    this._defaultActionData.Name = "徒手攻击";
                    this._defaultActionData.PreferData = new RolePreferSelectData();
                    this._defaultActionData.PreferData.Type = EActionPreferType.LeastHp;
                    this._defaultActionData.PreferData.Priority = 20;
                }
                return this._defaultActionData;
            }
        }

        /// <summary>
        /// Null whenever Self, its data or its config is missing. OnSelectAction then falls back to
        /// DefaultAction.
        /// </summary>
        public NpcAI AIConfig
        {
            get
            {
                if (((this.Self == null) || (this.Self.Data == null)) || (this.Self.Data.ConfigData == null))
                {
                    return null;
                }
                return this.Self.Data.ConfigData.AI;
            }
        }

        /// <summary>
        /// True only while fight content exists and Self is in the allies list. Outside battle it
        /// is false.
        /// </summary>
        public bool IsAllyAI
        {
            get
            {
                return (((BattleHelper.FightContent != null) ? BattleHelper.FightContent.Allies.Contains(this.Self) : false) ? true : false);
            }
        }
    }
}
