/*
 * Chooses and prepares one battle action for an AI-controlled role. EnterAction runs
 * OnSelectAction, which builds a pool of NpcActionData from the role's AI config. It filters the
 * pool through CheckActionCanUse and picks one action at random, in fixed order or by highest
 * priority. The action is then equipped through UseMagic or UseSkill, with ChangeWeaponBySkill and
 * AutoSelectItem supplying a weapon or item. GetPassCheckRoleList narrows the roster to candidate
 * roles, and AutoSelectTarget writes the final targets into Self.CurrentBehaviourData. The pool,
 * its selection flags and the last candidates persist between calls, so removed actions stay gone
 * until a refill and ReselectTarget can redo targeting.
 */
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
    /// Per-role AI state kept across turns. Nearly every member dereferences Self and Self.Data, so
    /// Install must bind the role first; EnterAction binds it only if Self is still null.
    /// </summary>
    public class BattleBaseAI
    {
        /// <summary>
        /// Marked ES3NonSerializable, so the role reference is left out when this object is saved
        /// with ES3; Install or EnterAction must set it again afterwards.
        /// </summary>
        [ES3NonSerializable]
        public BattleRole Self;
        /// <summary>
        /// Built lazily by DefaultAction and then reused, so every fallback to the default adds
        /// this same instance to the pool.
        /// </summary>
        private NpcActionData _defaultActionData;
        /// <summary>
        /// Strategy key that the current pool was built from. OnSelectAction clears the pool
        /// whenever the looked-up key differs. Install resets this to empty, the same key
        /// OnSelectAction uses for a role missing from the fight's strategy table.
        /// </summary>
        public string CurStrategyKey;
        /// <summary>
        /// Actions still available under the current strategy. Picked actions and unusable actions
        /// are removed unless IsReserveAfterSelect is set. When the pool is empty, OnSelectAction
        /// refills it from the AI config, or with DefaultAction when there is no config.
        /// </summary>
        public List<NpcActionData> CurrentActionPool = new List<NpcActionData>();
        /// <summary>
        /// Copied from the strategy's NPCAIAddData. GetValidActionData tests random selection
        /// before fixed order, so this flag wins when both are set.
        /// </summary>
        public bool IsRandomSelect;
        /// <summary>
        /// When set and random selection is off, the first usable action in pool order is taken,
        /// not the highest-priority one.
        /// </summary>
        public bool IsFixedOrderSelect;
        /// <summary>
        /// When true, picked and unusable actions stay in the pool. Falling back to DefaultAction
        /// forces this to true, so the single hand attack is never removed.
        /// </summary>
        public bool IsReserveAfterSelect;
        /// <summary>
        /// Filters used by _CheckSatisfyItemFilter when item actions look for items. An empty list
        /// lets every item pass. Install replaces it with a new empty list.
        /// </summary>
        public List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData> ItemFilterList = new List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>();
        /// <summary>
        /// Result of ChangeWeaponBySkill. It is reset to false at the start of each call, and
        /// OnSelectAction reads it to abort when no weapon was found.
        /// </summary>
        public bool HaveWeapon;
        /// <summary>
        /// Result of AutoSelectItem. OnSelectAction sets it to false before the call and abandons
        /// the action if it is still false afterwards.
        /// </summary>
        public bool HaveItem;
        /// <summary>
        /// When true, GetValidActionData picks a random usable action. GetPreferTarget also skips
        /// every prefer rule and draws one role at random from its list.
        /// </summary>
        public bool RandomSelectSkillAndTargets;
        /// <summary>
        /// Candidate roles saved by the last OnSelectAction for ReselectTarget. It is cleared at
        /// the start of each target phase and filled only once an action gets as far as target
        /// selection.
        /// </summary>
        private List<BattleRole> _finalFilterTargets = new List<BattleRole>();
        /// <summary>
        /// Prefer data of the last selected action, saved alongside _finalFilterTargets. It can be
        /// null, and ReselectTarget then does nothing.
        /// </summary>
        private RolePreferSelectData _validPreferSelectData;

        public BattleBaseAI()
        {
        }

        /// <summary>
        /// Binds the AI to its role and resets item filters and the strategy key. CurrentActionPool
        /// and the selection flags keep their values. A later OnSelectAction clears the pool only
        /// if the strategy key it looks up differs from the empty key set here.
        /// </summary>
        public void Install(BattleRole self)
        {
            this.Self = self;
            this.ItemFilterList = new List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>();
            this.CurStrategyKey = "";
        }

        /// <summary>
        /// Decides whether one pool action can run now. Magic needs the role to own the magic and
        /// to get a non-empty list from GetPassCheckRoleList. Other actions need the matching
        /// battle skill, and item actions need a qualifying item. Weapon-triggered skills need a
        /// usable weapon, and every path that does not return early must also pass the
        /// candidate-role check. The weapon branches call ChangeWeaponBySkill, so checking an
        /// action can change the role's equipped weapons.
        /// </summary>
        public async Task<bool> CheckActionCanUse(NpcActionData data)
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
                // Magic is matched by Id alone, and the first match in MagicSkills is used.
                MagicSkillData magicSkillData = this.Self.Data.MagicSkills.Find(o => o.Id == data.Id);
                if (magicSkillData == null)
                {
                    GameHelper.MyDebug("法术为空，无法使用:" + data.Id, 5);
                    return false;
                }
                // For magic, only the candidate list matters; no item or weapon requirement
                // applies. GetPassCheckRoleList returns the whole roster unless a role filter
                // produced results. The count is therefore zero mainly when a required check fails
                // or the roster is empty.
                return (this.GetPassCheckRoleList(magicSkillData, null).Count > 0);
            }
            // Battle skills must match both Id and the monster flag, so a monster skill and a
            // normal skill that share an Id are kept apart.
            bool needMonsterSkill = data.IsMonster;
            BattleSkillData battleSkillData = this.Self.Data.BattleSkills.Find(o => (needMonsterSkill == o.IsMonsterSkill) && (o.Id == data.Id));
            if (battleSkillData == null)
            {
                GameHelper.MyDebug("技能为空，无法使用:" + data.Id, 5);
                return false;
            }
            // Item actions skip all weapon checks. They only need a qualifying item, and then, for
            // a specific item, the shared candidate-role check.
            if (data.IsItemUsage || data.IsThrowItem)
            {
                if ((this.Self.AllItem == null) || (this.Self.AllItem.Count == 0))
                {
                    return false;
                }
                // With RandomUseItem, any item usable or throwable in battle that passes the item
                // filters is enough. The method returns here, so this path never runs the
                // candidate-role check.
                if (data.RandomUseItem)
                {
                    List<MOD_Dynamic_Item> usableItems = this.Self.AllItem.FindAll(o => (o.CheckCanUseInBattle() || o.CheckCanThrowInBattle()) && this._CheckSatisfyItemFilter(o));
                    bool hasUsableItem = (usableItems != null) && (usableItems.Count > 0);
                    GameHelper.MyDebug("可使用道具检查结果:" + hasUsableItem, 5);
                    return hasUsableItem;
                }
                // A specific item must match data.ItemId and pass the filters. When one is found,
                // control falls through to the candidate-role check at the end.
                if (this.Self.AllItem.Find(o => (o.Id == data.ItemId) && this._CheckSatisfyItemFilter(o)) == null)
                {
                    GameHelper.MyDebug("具体道具筛选为空，无法使用:" + data.ItemId, 5);
                    return false;
                }
            }
            else if (battleSkillData.Config != null)
            {
                int usableWeaponCount;
                // Melee skills count melee items that either have no charge or still have charge
                // left. They also accept a melee base weapon. Example: two melee items, one
                // charged with 0 left and one uncharged, give a count of 1, so the skill passes.
                if (battleSkillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.Melee)
                {
                    List<MOD_Dynamic_Item> meleeItems = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)).ToList<MOD_Dynamic_Item>();
                    int usableMeleeCount = 0;
                    if (meleeItems.Count > 0)
                    {
                        foreach (MOD_Dynamic_Item meleeItem in meleeItems)
                        {
                            // An item with IsExitCharge counts only while GetCharge for this role
                            // is above zero. Other melee items always count.
                            if (meleeItem.IsExitCharge)
                            {
                                if (meleeItem.GetCharge(this.Self.Data) > 0)
                                {
                                    usableMeleeCount++;
                                }
                            }
                            else
                            {
                                usableMeleeCount++;
                            }
                        }
                    }
                    bool hasMeleeItem = usableMeleeCount > 0;
                    // Here the base weapon counts only if its own weapon config is melee, unlike
                    // the any-type base weapon accepted by the branch for skills with
                    // TriggerWeaponType Both.
                    bool hasMeleeBaseWeapon = (this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null) && ((this.Self.Data.BaseWeapon.Config.Weapon != null) && (this.Self.Data.BaseWeapon.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee));
                    if (!hasMeleeItem && !hasMeleeBaseWeapon)
                    {
                        GameHelper.MyDebug("近战武器筛选为空，无法使用:" + data.Id, 5);
                        return false;
                    }
                    // Passing the weapon check equips the weapon right away, so the role is
                    // already armed when later checks and the skill itself run.
                    await this.ChangeWeaponBySkill(battleSkillData);
                }
                else if (battleSkillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.Remote)
                {
                    // Remote skills take no base weapon. Only remote items count, and items that
                    // use bullets or charge need GetCharge above zero.
                    List<MOD_Dynamic_Item> remoteItems = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote)).ToList<MOD_Dynamic_Item>();
                    int usableRemoteCount = 0;
                    if (remoteItems.Count > 0)
                    {
                        foreach (MOD_Dynamic_Item remoteItem in remoteItems)
                        {
                            if (remoteItem.IsUseBullet || remoteItem.IsExitCharge)
                            {
                                if (remoteItem.GetCharge(this.Self.Data) > 0)
                                {
                                    usableRemoteCount++;
                                }
                            }
                            else
                            {
                                usableRemoteCount++;
                            }
                        }
                    }
                    // Zero usable remote items rejects the skill even when the role has a base
                    // weapon of any kind.
                    if (usableRemoteCount <= 0)
                    {
                        GameHelper.MyDebug("远程武器筛选为空，无法使用:" + data.Id, 5);
                        return false;
                    }
                    await this.ChangeWeaponBySkill(battleSkillData);
                }
                else if ((battleSkillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.Both) || (battleSkillData.Config.NeedDamage && battleSkillData.Config.UseWeaponDamage))
                {
                    // Reached by skills with TriggerWeaponType Both, and by other non-melee,
                    // non-remote skills that need damage and use weapon damage. Melee items are
                    // counted first.
                    usableWeaponCount = 0;
                    List<MOD_Dynamic_Item> meleeItems = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)).ToList<MOD_Dynamic_Item>();
                    bool hasMeleeWeapon = false;
                    if (meleeItems.Count > 0)
                    {
                        foreach (MOD_Dynamic_Item meleeItem in meleeItems)
                        {
                            if (meleeItem.IsExitCharge)
                            {
                                if (meleeItem.GetCharge(this.Self.Data) > 0)
                                {
                                    usableWeaponCount++;
                                }
                            }
                            else
                            {
                                usableWeaponCount++;
                            }
                        }
                    }
                    hasMeleeWeapon = usableWeaponCount > 0;
                    bool hasRemoteWeapon = false;
                    // The same counter is reused, so remote items are counted only when no melee
                    // item qualified, and hasRemoteWeapon stays false otherwise.
                    if (usableWeaponCount == 0)
                    {
                        List<MOD_Dynamic_Item> remoteSource = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote)).ToList<MOD_Dynamic_Item>();
                        if (remoteSource.Count > 0)
                        {
                            foreach (MOD_Dynamic_Item remoteItem in remoteSource)
                            {
                                if (remoteItem.IsUseBullet || remoteItem.IsExitCharge)
                                {
                                    if (remoteItem.GetCharge(this.Self.Data) > 0)
                                    {
                                        usableWeaponCount++;
                                    }
                                }
                                else
                                {
                                    usableWeaponCount++;
                                }
                            }
                        }
                        hasRemoteWeapon = usableWeaponCount > 0;
                    }
                    // Any base weapon with a weapon config passes here, whatever its attack type.
                    bool hasBaseWeapon = (this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null) && (this.Self.Data.BaseWeapon.Config.Weapon != null);
                    if ((!hasMeleeWeapon && !hasRemoteWeapon) && !hasBaseWeapon)
                    {
                        GameHelper.MyDebug("所有武器筛选为空，无法使用:" + data.Id, 5);
                        return false;
                    }
                    // As in the other weapon branches, the weapon is equipped before the
                    // candidate-role check, even if that check then rejects the skill.
                    await this.ChangeWeaponBySkill(battleSkillData);
                }
            }
            // Every non-magic path that did not return earlier reaches this check. That includes
            // specific-item actions and skills whose Config is null.
            if (this.GetPassCheckRoleList(battleSkillData, null).Count == 0)
            {
                GameHelper.MyDebug("目标筛选为空，无法使用:" + data.Id, 5);
                return false;
            }
            GameHelper.MyDebug("该技能可以使用:" + data.Id, 5);
            return true;
        }

        /// <summary>
        /// Runs CheckActionCanUse on every pool action in order and splits them into usable and
        /// unusable. It then picks one usable action: random first, then fixed order, then highest
        /// priority. It returns null when the pool is empty or nothing is usable. Since each check
        /// may call ChangeWeaponBySkill, walking the pool can re-equip weapons several times before
        /// the pick.
        /// </summary>
        public async Task<NpcActionData> GetValidActionData()
        {
            NpcActionData actionData = null;
            if ((this.CurrentActionPool != null) && (this.CurrentActionPool.Count > 0))
            {
                List<NpcActionData> usableList = new List<NpcActionData>();
                List<NpcActionData> unusableList = new List<NpcActionData>();
                for (int i = 0; i < this.CurrentActionPool.Count; i++)
                {
                    NpcActionData action = this.CurrentActionPool[i];
                    if (await this.CheckActionCanUse(action))
                    {
                        usableList.Add(action);
                    }
                    else
                    {
                        // An unusable plain skill with Id 3, that is not monster, item, throw or
                        // magic, gets a cloned replacement that uses the hand-attack id. The role
                        // can then still attack bare-handed. The original still goes to
                        // unusableList. The clone never joins the pool, so removing it in
                        // OnSelectAction leaves the pool unchanged.
                        if (!action.IsMonster && !action.IsItemUsage && !action.IsMagic && !action.IsThrowItem && (action.Id == 3))
                        {
                            NpcActionData unarmedAction = GameHelper.Clone<NpcActionData>(action);
                            unarmedAction.Id = GameConstants.HAND_ATTACK_ID;
                            unarmedAction.Name = "徒手攻击";
                            usableList.Add(unarmedAction);
                        }
                        unusableList.Add(action);
                    }
                }
                if (usableList.Count > 0)
                {
                    // Either random flag makes the choice uniform over usable actions, ignoring
                    // fixed order and priority.
                    if (this.IsRandomSelect || this.RandomSelectSkillAndTargets)
                    {
                        actionData = usableList[BattleHelper.RandomRange(0, usableList.Count)];
                    }
                    else if (this.IsFixedOrderSelect)
                    {
                        // Fixed order takes the first usable action by pool position. With removal
                        // on, each turn's pick leaves the pool, so the next turn moves on to the
                        // following action.
                        actionData = usableList[0];
                    }
                    else
                    {
                        // Neither flag set: the highest GetPriorityValue wins, with ties going to
                        // the earliest action in the pool.
                        actionData = this.GetMaxPriorityAction(usableList);
                    }
                }
                else if ((unusableList.Count > 0) && !this.IsReserveAfterSelect)
                {
                    // Unusable actions are dropped only when nothing was usable, which can empty
                    // the pool and let OnSelectAction refill it at once.
                    for (int i = 0; i < unusableList.Count; i++)
                    {
                        this.CurrentActionPool.Remove(unusableList[i]);
                    }
                }
            }
            return actionData;
        }

        /// <summary>
        /// Unequips the role's current weapons and equips the first qualifying item for the skill's
        /// weapon type, recording success in HaveWeapon. Melee tries melee items, then accepts a
        /// melee base weapon without equipping it. Remote tries only charged remote items. Both or
        /// weapon-damage skills try melee, then remote, then any base weapon. A null skill returns
        /// before unequipping. A skill without Config is unequipped but gets no new weapon.
        /// </summary>
        public async Task ChangeWeaponBySkill(BattleSkillData data)
        {
            this.HaveWeapon = false;
            if (data == null)
            {
                return;
            }
            // Only a weapon list of one or two entries is unequipped, slot by slot, skipping null
            // slots. Any other count leaves the weapons as they are.
            if (this.Self.Data.Weapons != null)
            {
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
                    // Melee candidates are every item whose weapon config is melee, charged or
                    // not. The loop below then skips items whose charge has run out.
                    List<MOD_Dynamic_Item> itemList = this.Self.AllItem.FindAll(o => (o.Config != null) && (o.Config.Weapon != null) && (o.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)).ToList<MOD_Dynamic_Item>();
                    if (itemList.Count > 0)
                    {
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
                            // HaveWeapon was false on entry, so the first item that sets it is
                            // equipped, with arguments 0 and true, and the loop stops at that one
                            // item.
                            if (this.HaveWeapon)
                            {
                                await itemList[i].EquipWeapon(this.Self, 0, true);
                                break;
                            }
                        }
                    }
                    else if (((this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null)) && ((this.Self.Data.BaseWeapon.Config.Weapon != null) && (this.Self.Data.BaseWeapon.Config.Weapon.AttackType == Game.SkillData.EAttackType.Melee)))
                    {
                        // The melee base weapon is accepted only when the role has no melee item
                        // at all. If melee items exist but all are out of charge, HaveWeapon stays
                        // false.
                        this.HaveWeapon = true;
                    }
                }
                else if (data.Config.TriggerWeaponType == Game.SkillData.EAttackType.Remote)
                {
                    // This filter already requires GetCharge above zero, so the loop below sets
                    // HaveWeapon on its first item and equips it. Remote skills never fall back to
                    // the base weapon.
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
                    // Same melee pass as the Melee branch. Its result decides whether the remote
                    // pass below runs at all.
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
                    // Remote items are tried only when no melee item was equipped, using the same
                    // charged-only filter as the Remote branch.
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
                        // As a last resort, any base weapon with a weapon config ends the search
                        // as a success without equipping anything.
                        if (!this.HaveWeapon && ((this.Self.Data.BaseWeapon != null) && (this.Self.Data.BaseWeapon.Config != null)) && (this.Self.Data.BaseWeapon.Config.Weapon != null))
                        {
                            this.HaveWeapon = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears Self's current targets and refills them from roles based on
        /// CurrentBehaviourData.TargetSelectType. Skill or magic target-select data sets three
        /// things: whether dead roles may be chosen, whether each of the maxSelectCount slots is
        /// drawn separately, and the config id for fixed targets. A target-select filter restricts
        /// roles to its filter list. Single-target modes repeat one role in every slot, so Targets
        /// can hold the same role several times.
        /// </summary>
        public void AutoSelectTarget(List<BattleRole> roles, RolePreferSelectData preferData)
        {
            this.Self.CurrentBehaviourData.Targets.Clear();
            ETargetSelect targetSelectType = this.Self.CurrentBehaviourData.TargetSelectType;
            // Number of target slots to fill. Every branch below loops this many times, so zero
            // leaves Targets empty whatever the mode.
            int maxSelectCount = this.Self.CurrentBehaviourData.GetMaxSelectCount();
            bool canChooseDeathRole = false;
            bool randomSelectTarget = false;
            List<BattleRole> filteredRoles = new List<BattleRole>();
            int targetId = 0;
            // Skill target data takes precedence over magic data. With neither, every role passes,
            // dead roles are excluded and one draw fills all slots, since the defaults stay false
            // and targetId stays 0.
            if ((this.Self.CurrentBehaviourData.BattleSkillData != null) && (this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData != null))
            {
                canChooseDeathRole = this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.CanChooseDeathRole;
                randomSelectTarget = this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.RandomSelectTarget;
                targetId = this.Self.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.TargetId;
                // With no filter flag, every passed role is eligible. With the flag, only roles
                // also in TargetSelectCheckFilterRole are kept, in the order of the roles
                // argument.
                if (this.Self.CurrentBehaviourData.BattleSkillData.HaveTargetSelectFilter)
                {
                    // When the skill has a target-select filter but that filter is empty, filteredRoles
                    // stays empty, and the method returns with no targets.
                    if (this.Self.CurrentBehaviourData.BattleSkillData.TargetSelectCheckFilterRole.Count > 0)
                    {
                        for (int i = 0; i < roles.Count; i++)
                        {
                            BattleRole role = roles[i];
                            if (this.Self.CurrentBehaviourData.BattleSkillData.TargetSelectCheckFilterRole.Contains(role))
                            {
                                filteredRoles.Add(role);
                            }
                        }
                    }
                }
                else
                {
                    filteredRoles.AddRange(roles);
                }
            }
            else if ((this.Self.CurrentBehaviourData.MagicData != null) && (this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData != null))
            {
                canChooseDeathRole = this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData.CanChooseDeathRole;
                randomSelectTarget = this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData.RandomSelectTarget;
                targetId = this.Self.CurrentBehaviourData.MagicData.CurValidTargetSelectData.TargetId;
                if (this.Self.CurrentBehaviourData.MagicData.HaveTargetSelectFilter)
                {
                    // Same filtering as the skill branch, read from the magic's own filter list.
                    if (this.Self.CurrentBehaviourData.MagicData.TargetSelectCheckFilterRole.Count > 0)
                    {
                        for (int i = 0; i < roles.Count; i++)
                        {
                            BattleRole role = roles[i];
                            if (this.Self.CurrentBehaviourData.MagicData.TargetSelectCheckFilterRole.Contains(role))
                            {
                                filteredRoles.Add(role);
                            }
                        }
                    }
                }
                else
                {
                    filteredRoles.AddRange(roles);
                }
            }
            else
            {
                filteredRoles.AddRange(roles);
            }
            // A charmed role picks sides as if it were on the other team. The own-side and
            // enemy-side tests below flip when isCharmed is true.
            bool isCharmed = this.Self.HaveRoleTag(ERoleTag.BeCharmed);
            // Returning here leaves Targets empty, which OnSelectAction treats as finding no valid
            // target.
            if (filteredRoles.Count <= 0)
            {
                return;
            }
            switch (targetSelectType)
            {
                case ETargetSelect.Self:
                    // Self targeting ignores filteredRoles membership and adds Self maxSelectCount times.
                    // For example, a maximum of 2 gives [Self, Self].
                    for (int i = 0; i < maxSelectCount; i++)
                    {
                        this.Self.CurrentBehaviourData.Targets.Add(this.Self);
                    }
                    break;

                // These modes draw from Self's own side, with the charm flip applied. That means
                // allies for an ally AI and non-allies otherwise. Dead roles are dropped unless
                // allowed.
                case ETargetSelect.Self_Random:
                case ETargetSelect.Self_Single:
                case ETargetSelect.Ally_Single_ExceptSelf:
                    {
                        List<BattleRole> sideRoles = new List<BattleRole>();
                        sideRoles = ((this.IsAllyAI && !isCharmed) || (!this.IsAllyAI && isCharmed)) ? (!canChooseDeathRole ? filteredRoles.Where(o => !o.IsDeath && o.IsAlly).ToList<BattleRole>() : (filteredRoles.Where(o => o.IsAlly)).ToList<BattleRole>()) : (!canChooseDeathRole ? (filteredRoles.Where(o => !o.IsDeath && !o.IsAlly)).ToList<BattleRole>() : (filteredRoles.Where(o => !o.IsAlly)).ToList<BattleRole>());
                        if (targetSelectType == ETargetSelect.Self_Single)
                        {
                            // removeSelf is false, so Self_Single may choose Self itself when the
                            // prefer rule ranks it first.
                            BattleRole preferTarget = this.GetPreferTarget(preferData, sideRoles, false);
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
                            // An empty own side leaves no target, and the switch ends with Targets
                            // still empty.
                            if (sideRoles.Count <= 0)
                            {
                                break;
                            }
                            // With randomSelectTarget, each slot draws on its own, so the same
                            // role can appear more than once. Otherwise a single draw fills every
                            // slot.
                            if (randomSelectTarget)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    BattleRole drawnRole = sideRoles[BattleHelper.RandomRange(0, sideRoles.Count)];
                                    if (drawnRole != null)
                                    {
                                        this.Self.CurrentBehaviourData.Targets.Add(drawnRole);
                                    }
                                }
                                break;
                            }
                            BattleRole randomRole = sideRoles[BattleHelper.RandomRange(0, sideRoles.Count)];
                            if (randomRole != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(randomRole);
                                }
                            }
                            break;
                        }
                        if (targetSelectType == ETargetSelect.Ally_Single_ExceptSelf)
                        {
                            // Self is removed by reference before prefer rules run.
                            // GetPreferTarget still returns null if no one else is left.
                            sideRoles = sideRoles.Where(o => !ReferenceEquals(o, this.Self)).ToList<BattleRole>();
                            BattleRole preferTarget = this.GetPreferTarget(preferData, sideRoles, false);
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
                        // These modes ignore sides entirely and consider every role in
                        // filteredRoles, dropping dead ones unless allowed.
                        List<BattleRole> selectableRoles = new List<BattleRole>();
                        if (canChooseDeathRole)
                        {
                            selectableRoles.AddRange(filteredRoles);
                        }
                        else
                        {
                            selectableRoles = filteredRoles.Where(o => !o.IsDeath).ToList<BattleRole>();
                        }
                        // A role with the PIG_HORN_BUFF_ID buff is taken first, scanning in list
                        // order. GetPreferTarget is consulted only when no role has that buff. The
                        // same rule applies to All_Single_ExceptSelf and Enemy_Single.
                        if (targetSelectType == ETargetSelect.All_Single)
                        {
                            BattleRole preferTarget = null;
                            for (int i = 0; i < selectableRoles.Count; i++)
                            {
                                if (BuffHelper.HaveBuff(selectableRoles[i], GameConstants.PIG_HORN_BUFF_ID))
                                {
                                    preferTarget = selectableRoles[i];
                                    break;
                                }
                            }
                            if (preferTarget == null)
                            {
                                preferTarget = this.GetPreferTarget(preferData, selectableRoles, false);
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
                        // Same per-slot or single-draw behaviour as Self_Random, but over roles of
                        // both sides.
                        if (targetSelectType == ETargetSelect.All_Random)
                        {
                            if (selectableRoles.Count <= 0)
                            {
                                break;
                            }
                            if (randomSelectTarget)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    BattleRole drawnRole = selectableRoles[BattleHelper.RandomRange(0, selectableRoles.Count)];
                                    if (drawnRole != null)
                                    {
                                        this.Self.CurrentBehaviourData.Targets.Add(drawnRole);
                                    }
                                }
                                break;
                            }
                            BattleRole randomRole = selectableRoles[BattleHelper.RandomRange(0, selectableRoles.Count)];
                            if (randomRole != null)
                            {
                                for (int i = 0; i < maxSelectCount; i++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(randomRole);
                                }
                            }
                            break;
                        }
                        if (targetSelectType == ETargetSelect.All_Single_ExceptSelf)
                        {
                            // This rebuilds the live-or-all list from filteredRoles rather than reusing
                            // selectableRoles, and then removes Self.
                            List<BattleRole> rolesExceptSelf = new List<BattleRole>();
                            if (canChooseDeathRole)
                            {
                                rolesExceptSelf.AddRange(filteredRoles);
                            }
                            else
                            {
                                rolesExceptSelf = filteredRoles.Where(o => !o.IsDeath).ToList<BattleRole>();
                            }
                            rolesExceptSelf = rolesExceptSelf.Where(o => !ReferenceEquals(o, this.Self)).ToList<BattleRole>();
                            BattleRole preferTarget = null;
                            for (int i = 0; i < rolesExceptSelf.Count; i++)
                            {
                                if (BuffHelper.HaveBuff(rolesExceptSelf[i], GameConstants.PIG_HORN_BUFF_ID))
                                {
                                    preferTarget = rolesExceptSelf[i];
                                    break;
                                }
                            }
                            if (preferTarget == null)
                            {
                                preferTarget = this.GetPreferTarget(preferData, rolesExceptSelf, false);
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
                // Enemies are the opposite side with the charm flip, and must also pass
                // CheckCanBeSelectedAsTarget. A buff-marked role wins first; otherwise
                // GetPreferTarget picks with removeSelf set.
                case ETargetSelect.Enemy_Single:
                    {
                        List<BattleRole> enemyRoles = new List<BattleRole>();
                        BattleRole target = null;
                        if ((this.IsAllyAI && !isCharmed) || (!this.IsAllyAI && isCharmed))
                        {
                            if (canChooseDeathRole)
                            {
                                enemyRoles = filteredRoles.Where(o => !o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false)).ToList<BattleRole>();
                            }
                            else
                            {
                                enemyRoles = filteredRoles.Where(o => !o.IsDeath && (!o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false))).ToList<BattleRole>();
                            }
                        }
                        else if (canChooseDeathRole)
                        {
                            enemyRoles = filteredRoles.Where(o => o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false)).ToList<BattleRole>();
                        }
                        else
                        {
                            enemyRoles = filteredRoles.Where(o => !o.IsDeath && (o.IsAlly && o.CheckCanBeSelectedAsTarget(this.Self, false))).ToList<BattleRole>();
                        }
                        for (int i = 0; i < enemyRoles.Count; i++)
                        {
                            if (BuffHelper.HaveBuff(enemyRoles[i], GameConstants.PIG_HORN_BUFF_ID))
                            {
                                target = enemyRoles[i];
                                break;
                            }
                        }
                        if (target == null)
                        {
                            target = this.GetPreferTarget(preferData, enemyRoles, true);
                        }
                        if (target != null)
                        {
                            for (int i = 0; i < maxSelectCount; i++)
                            {
                                this.Self.CurrentBehaviourData.Targets.Add(target);
                            }
                        }
                        break;
                    }
                // Unlike Enemy_Single, this mode skips CheckCanBeSelectedAsTarget and the buff
                // priority, and draws at random as Self_Random does.
                case ETargetSelect.Enemy_Random:
                    {
                        List<BattleRole> enemyRoles = new List<BattleRole>();
                        BattleRole target = null;
                        if ((this.IsAllyAI && !isCharmed) || (!this.IsAllyAI && isCharmed))
                        {
                            if (canChooseDeathRole)
                            {
                                enemyRoles = filteredRoles.Where(o => !o.IsAlly).ToList<BattleRole>();
                            }
                            else
                            {
                                enemyRoles = filteredRoles.Where(o => !o.IsDeath && !o.IsAlly).ToList<BattleRole>();
                            }
                        }
                        else if (canChooseDeathRole)
                        {
                            enemyRoles = filteredRoles.Where(o => o.IsAlly).ToList<BattleRole>();
                        }
                        else
                        {
                            enemyRoles = filteredRoles.Where(o => !o.IsDeath && o.IsAlly).ToList<BattleRole>();
                        }
                        if (enemyRoles.Count <= 0)
                        {
                            break;
                        }
                        if (randomSelectTarget)
                        {
                            for (int i = 0; i < maxSelectCount; i++)
                            {
                                target = enemyRoles[BattleHelper.RandomRange(0, enemyRoles.Count)];
                                if (target != null)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(target);
                                }
                            }
                            break;
                        }
                        target = enemyRoles[BattleHelper.RandomRange(0, enemyRoles.Count)];
                        if (target != null)
                        {
                            for (int i = 0; i < maxSelectCount; i++)
                            {
                                this.Self.CurrentBehaviourData.Targets.Add(target);
                            }
                        }
                        break;
                    }
                case ETargetSelect.Enemy_All:
                    {
                        List<BattleRole> teamRoles = new List<BattleRole>();
                        // The opposing team is read from the fight lists and then kept only where
                        // it also appears in filteredRoles, so target order follows the fight lists. The
                        // whole team is repeated maxSelectCount times: 3 enemies with a maximum of
                        // 2 give 6 entries.
                        if (isCharmed)
                        {
                            teamRoles = this.IsAllyAI ? BattleHelper.FightContent.Allies : BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>();
                        }
                        else
                        {
                            teamRoles = this.IsAllyAI ? BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>() : BattleHelper.FightContent.Allies;
                        }
                        for (int i = 0; i < maxSelectCount; i++)
                        {
                            foreach (BattleRole role in teamRoles)
                            {
                                if (filteredRoles.Contains(role))
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role);
                                }
                            }
                        }
                        break;
                    }
                // Mirror of Enemy_All for Self's own team, using the same charm flip and repeating
                // the whole team once per slot.
                case ETargetSelect.Self_All:
                    {
                        List<BattleRole> teamRoles = new List<BattleRole>();
                        if (isCharmed)
                        {
                            teamRoles = this.IsAllyAI ? BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>() : BattleHelper.FightContent.Allies;
                        }
                        else
                        {
                            teamRoles = this.IsAllyAI ? BattleHelper.FightContent.Allies : BattleHelper.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList<BattleRole>();
                        }
                        for (int i = 0; i < maxSelectCount; i++)
                        {
                            foreach (BattleRole role in teamRoles)
                            {
                                if (filteredRoles.Contains(role))
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role);
                                }
                            }
                        }
                        break;
                    }
                // Every selectable role is added once per slot, in filteredRoles order. For
                // example, 3 living roles with a maximum of 2 give 6 entries.
                case ETargetSelect.All:
                    {
                        List<BattleRole> selectableRoles = new List<BattleRole>();
                        if (!canChooseDeathRole)
                        {
                            selectableRoles = filteredRoles.Where(o => !o.IsDeath).ToList<BattleRole>();
                        }
                        else
                        {
                            selectableRoles.AddRange(filteredRoles);
                        }
                        for (int i = 0; i < maxSelectCount; i++)
                        {
                            selectableRoles.ForEach(delegate (BattleRole o)
                            {
                                this.Self.CurrentBehaviourData.Targets.Add(o);
                            });
                        }
                        break;
                    }
                // Searches the side opposite IsAllyAI, with no charm flip, for the first role
                // whose ConfigId equals targetId. If that role is dead and dead roles are not
                // allowed, the search stops with no target and does not try a later match.
                case ETargetSelect.Fixed:
                    {
                        List<BattleRole> opposingRoles = new List<BattleRole>();
                        opposingRoles = filteredRoles.Where(o => o.IsAlly != this.IsAllyAI).ToList<BattleRole>();
                        for (int i = 0; i < opposingRoles.Count; i++)
                        {
                            BattleRole role = opposingRoles[i];
                            if (role.Data.ConfigId == targetId)
                            {
                                if (role.IsDeath && !canChooseDeathRole)
                                {
                                    break;
                                }
                                for (int j = 0; j < maxSelectCount; j++)
                                {
                                    this.Self.CurrentBehaviourData.Targets.Add(role);
                                }
                                break;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Reruns AutoSelectTarget on the candidates and prefer data saved by the last
        /// OnSelectAction. Nothing happens when no candidates were saved or the action's prefer
        /// data was null.
        /// </summary>
        public void ReselectTarget()
        {
            if ((this._finalFilterTargets.Count > 0) && (this._validPreferSelectData != null))
            {
                this.AutoSelectTarget(this._finalFilterTargets, this._validPreferSelectData);
            }
        }

        /// <summary>
        /// Returns the fight's Allies for a non-ally AI, and a new list of the current wave enemies
        /// for an ally AI. Charm is not considered here.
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
        /// Builds the list of roles a battle skill could target. In battle the roster is allies
        /// plus current wave enemies; outside battle it is the hero team, the backup team and
        /// sceneAddFilter. Each ShowCheck is tested against Self. A failing check returns an empty
        /// list unless AnyCheckReach is set, which skips that check. Results of passing role-filter
        /// checks are concatenated and, when any exist, replace the roster.
        /// </summary>
        public List<BattleRole> GetPassCheckRoleList(BattleSkillData skillData, List<BattleRole> sceneAddFilter = null)
        {
            List<BattleRole> candidates = new List<BattleRole>();
            if (BattleHelper.IsInBattle)
            {
                candidates.AddRange(BattleHelper.FightContent.Allies);
                candidates.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            }
            else
            {
                candidates.AddRange(BattleHelper.GetHeroTeamRoleList());
                candidates.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                if (sceneAddFilter != null)
                {
                    candidates.AddRange(sceneAddFilter);
                }
            }
            List<BattleRole> filterResults = new List<BattleRole>();
            if (skillData != null)
            {
                if (skillData.Config.ShowCheck != null)
                {
                    for (int i = 0; i < skillData.Config.ShowCheck.Count; i++)
                    {
                        // A non-empty sceneAddFilter is copied into each FilterCheck's
                        // SceneAddFilter before IsReach runs, replacing what it held. A null or
                        // empty list leaves the previous contents in place.
                        if (((sceneAddFilter != null) && (sceneAddFilter.Count > 0)) && (skillData.Config.ShowCheck[i] is BattleSkillEvent.FilterCheck))
                        {
                            BattleSkillEvent.FilterCheck sceneFilterCheck = skillData.Config.ShowCheck[i] as BattleSkillEvent.FilterCheck;
                            sceneFilterCheck.SceneAddFilter.Clear();
                            sceneFilterCheck.SceneAddFilter.AddRange(sceneAddFilter);
                        }
                        if (!skillData.Config.ShowCheck[i].IsReach(this.Self))
                        {
                            if (skillData.Config.AnyCheckReach)
                            {
                                continue;
                            }
                            // An empty list reports failure. CheckActionCanUse treats a count of
                            // zero as unusable, and OnSelectAction passes it on as no candidates.
                            return new List<BattleRole>();
                        }
                        if (skillData.Config.ShowCheck[i] is BattleSkillEvent.FilterCheck)
                        {
                            BattleSkillEvent.FilterCheck roleFilterCheck = skillData.Config.ShowCheck[i] as BattleSkillEvent.FilterCheck;
                            if ((roleFilterCheck.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter) && (roleFilterCheck.RoleFilter != null))
                            {
                                // FilterResult is read right after IsReach, so it holds the roles
                                // produced by this check's run. Roles found by several checks are
                                // added once per check.
                                filterResults.AddRange(roleFilterCheck.RoleFilter.FilterResult);
                            }
                        }
                    }
                }
            }
            // With no filter results the full roster stands. For example, in battle with 3 allies,
            // 4 enemies and no role filter, all 7 roles are returned.
            if (filterResults.Count > 0)
            {
                candidates.Clear();
                candidates.AddRange(filterResults);
            }
            return candidates;
        }

        /// <summary>
        /// Same algorithm for magic, reading CheckList and AnyLimitCheckReach where the
        /// battle-skill overload reads ShowCheck and AnyCheckReach.
        /// </summary>
        public List<BattleRole> GetPassCheckRoleList(MagicSkillData skillData, List<BattleRole> sceneAddFilter = null)
        {
            List<BattleRole> candidates = new List<BattleRole>();
            if (BattleHelper.IsInBattle)
            {
                candidates.AddRange(BattleHelper.FightContent.Allies);
                candidates.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            }
            else
            {
                candidates.AddRange(BattleHelper.GetHeroTeamRoleList());
                candidates.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                if (sceneAddFilter != null)
                {
                    candidates.AddRange(sceneAddFilter);
                }
            }
            List<BattleRole> filterResults = new List<BattleRole>();
            if (skillData != null)
            {
                if (skillData.Config.CheckList != null)
                {
                    for (int i = 0; i < skillData.Config.CheckList.Count; i++)
                    {
                        if (((sceneAddFilter != null) && (sceneAddFilter.Count > 0)) && (skillData.Config.CheckList[i] is BattleSkillEvent.FilterCheck))
                        {
                            BattleSkillEvent.FilterCheck sceneFilterCheck = skillData.Config.CheckList[i] as BattleSkillEvent.FilterCheck;
                            sceneFilterCheck.SceneAddFilter.Clear();
                            sceneFilterCheck.SceneAddFilter.AddRange(sceneAddFilter);
                        }
                        if (!skillData.Config.CheckList[i].IsReach(this.Self))
                        {
                            if (skillData.Config.AnyLimitCheckReach)
                            {
                                continue;
                            }
                            return new List<BattleRole>();
                        }
                        if (skillData.Config.CheckList[i] is BattleSkillEvent.FilterCheck)
                        {
                            BattleSkillEvent.FilterCheck roleFilterCheck = skillData.Config.CheckList[i] as BattleSkillEvent.FilterCheck;
                            if ((roleFilterCheck.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter) && (roleFilterCheck.RoleFilter != null))
                            {
                                filterResults.AddRange(roleFilterCheck.RoleFilter.FilterResult);
                            }
                        }
                    }
                }
            }
            if (filterResults.Count > 0)
            {
                candidates.Clear();
                candidates.AddRange(filterResults);
            }
            return candidates;
        }

        /// <summary>
        /// Picks one role from roles using the prefer rule in data. It returns null for an empty
        /// list. Random mode, null data or an unhandled Type fall through to a random pick from the
        /// original roles list. The ExistItem and ExistRole rules can return null when no candidate
        /// matches.
        /// </summary>
        public BattleRole GetPreferTarget(RolePreferSelectData data, List<BattleRole> roles, bool removeSelf)
        {
            if (roles.Count == 0)
            {
                return null;
            }
            if (!this.RandomSelectSkillAndTargets)
            {
                List<BattleRole> candidates = new List<BattleRole>(roles);
                for (int i = 0; i < roles.Count; i++)
                {
                    // Self is matched by its Data reference, and only the first match is removed.
                    // The index also fits candidates, because candidates is an unchanged copy of
                    // roles and the loop stops after one removal.
                    if ((roles[i].Data == this.Self.Data) & removeSelf)
                    {
                        candidates.RemoveAt(i);
                        break;
                    }
                }
                if (candidates.Count == 0)
                {
                    return null;
                }
                if (data != null)
                {
                    EActionPreferType type = data.Type;
                    // OrderBy on negated current HP puts the highest first. OrderBy is stable, so
                    // ties keep list order: HP values 30, 80, 80 return the first 80.
                    if (type == EActionPreferType.MostHp)
                    {
                        return candidates.OrderBy(o => -o.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp)).First<BattleRole>();
                    }
                    if (type == EActionPreferType.LeastHp)
                    {
                        return candidates.OrderBy(o => o.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp)).First<BattleRole>();
                    }
                    // Nearest by distance in PositionInBattle. With Self at 2 and candidates at 0,
                    // 3 and 5, the distances are 2, 1 and 3, so the role at 3 is chosen.
                    if (type == EActionPreferType.Lately)
                    {
                        return candidates.OrderBy(o => Mathf.Abs(this.Self.PositionInBattle - o.PositionInBattle)).First<BattleRole>();
                    }
                    // Furthest by the same distance, negated. In the example above, the role at 5
                    // with distance 3 is chosen.
                    if (type == EActionPreferType.Furthest)
                    {
                        return candidates.OrderBy(o => -Mathf.Abs(this.Self.PositionInBattle - o.PositionInBattle)).First<BattleRole>();
                    }
                    // First candidate holding any item whose Id is in data.Ids, or null when none
                    // holds one; there is no random fallback here.
                    if (type == EActionPreferType.ExistItem)
                    {
                        return candidates.Find(o => o.AllItem.Find(a => data.Ids.Contains(a.Id)) != null);
                    }
                    // First candidate whose ConfigId is in data.Ids, or null if none matches.
                    if (type == EActionPreferType.ExistRole)
                    {
                        return candidates.Find(o => data.Ids.Contains(o.Data.ConfigId));
                    }
                    if (type == EActionPreferType.ExistBuff)
                    {
                        // A BuffId of 0 skips all buff logic and returns the first remaining
                        // candidate.
                        if (data.BuffId == 0)
                        {
                            return candidates[0];
                        }
                        BattleRole preferTarget = null;
                        switch (data.BuffType)
                        {
                            // None and Exist prefer a buff holder, shuffled by ordering on new
                            // GUIDs. With no holder, a shuffled pick from all candidates is used.
                            case EActionPreferBuffType.None:
                            case EActionPreferBuffType.Exist:
                                {
                                    List<BattleRole> buffHolders = candidates.FindAll(o => BuffHelper.HaveBuff(o, data.BuffId));
                                    if ((buffHolders != null) && (buffHolders.Count != 0))
                                    {
                                        buffHolders = buffHolders.OrderBy(o => Guid.NewGuid()).ToList<BattleRole>();
                                        return buffHolders[0];
                                    }
                                    preferTarget = candidates.OrderBy(o => Guid.NewGuid()).ToList<BattleRole>()[0];
                                    break;
                                }
                            // Prefers roles without the buff. If every candidate has it, the roles
                            // sharing the lowest CurLayer are collected, the tie list being reset
                            // on each new low, and one of them is picked.
                            case EActionPreferBuffType.Least:
                                {
                                    List<BattleRole> rolesWithoutBuff = candidates.FindAll(o => !BuffHelper.HaveBuff(o, data.BuffId));
                                    if ((rolesWithoutBuff != null) && (rolesWithoutBuff.Count != 0))
                                    {
                                        preferTarget = rolesWithoutBuff[UnityEngine.Random.Range(0, rolesWithoutBuff.Count - 1)];
                                        break;
                                    }
                                    int leastLayer = int.MaxValue;
                                    List<BattleRole> leastLayerRoles = new List<BattleRole>();
                                    for (int i = 0; i < candidates.Count; i++)
                                    {
                                        // At this point every candidate holds the buff, since no
                                        // candidate without it was found, so GetBuff is expected
                                        // to find an entry for each one.
                                        BuffData curBuffData = BuffHelper.GetBuff(candidates[i], data.BuffId);
                                        if (curBuffData.CurLayer < leastLayer)
                                        {
                                            leastLayerRoles.Clear();
                                            leastLayer = curBuffData.CurLayer;
                                            leastLayerRoles.Add(candidates[i]);
                                        }
                                        else if (curBuffData.CurLayer == leastLayer)
                                        {
                                            leastLayerRoles.Add(candidates[i]);
                                        }
                                    }
                                    preferTarget = leastLayerRoles[UnityEngine.Random.Range(0, leastLayerRoles.Count - 1)];
                                    break;
                                }
                            // Among holders, tracks the highest CurLayer starting from 0 and
                            // collects ties. For example, layers 2, 5, 5 leave the two roles at 5.
                            // With no holder, any candidate may be picked.
                            case EActionPreferBuffType.Most:
                                {
                                    List<BattleRole> buffHolders = candidates.FindAll(o => BuffHelper.HaveBuff(o, data.BuffId));
                                    if ((buffHolders != null) && (buffHolders.Count != 0))
                                    {
                                        int mostLayer = 0;
                                        List<BattleRole> mostLayerRoles = new List<BattleRole>();
                                        for (int i = 0; i < buffHolders.Count; i++)
                                        {
                                            BuffData curBuffData = BuffHelper.GetBuff(buffHolders[i], data.BuffId);
                                            if (curBuffData.CurLayer > mostLayer)
                                            {
                                                mostLayerRoles.Clear();
                                                mostLayer = curBuffData.CurLayer;
                                                mostLayerRoles.Add(buffHolders[i]);
                                            }
                                            else if (curBuffData.CurLayer == mostLayer)
                                            {
                                                mostLayerRoles.Add(buffHolders[i]);
                                            }
                                        }
                                        preferTarget = mostLayerRoles[UnityEngine.Random.Range(0, mostLayerRoles.Count - 1)];
                                        break;
                                    }
                                    preferTarget = candidates[UnityEngine.Random.Range(0, candidates.Count - 1)];
                                    break;
                                }
                            default:
                                {
                                    // Other buff types leave preferTarget null, so the method
                                    // returns null.
                                    break;
                                }
                        }
                        return preferTarget;
                    }
                }
            }
            // Random fallback over the original roles, ignoring removeSelf, the prefer rule and
            // any candidate removed above.
            return roles[BattleHelper.RandomRange(0, roles.Count)];
        }

        /// <summary>
        /// For item actions, picks an item and one of its use entries and stores both on the
        /// current battle skill. It also sets the target-select type from the entry and sets
        /// HaveItem on success. UseSkill must already have set
        /// CurrentBehaviourData.BattleSkillData, because results are written there. With
        /// RandomUseItem both the item and a valid entry are random; otherwise ItemId and
        /// ItemConfigIndex, or the throw entry, fix them.
        /// </summary>
        public async Task AutoSelectItem(NpcActionData data)
        {
            if ((data != null) && ((data.IsItemUsage || data.IsThrowItem) && ((this.Self.AllItem != null) && (this.Self.AllItem.Count > 0))))
            {
                if (data.RandomUseItem)
                {
                    List<MOD_Dynamic_Item> usableItems = this.Self.AllItem.FindAll(o => (o.CheckCanUseInBattle() || o.CheckCanThrowInBattle()) && this._CheckSatisfyItemFilter(o));
                    if (usableItems.Count > 0)
                    {
                        MOD_Dynamic_Item item = usableItems.ElementAt(BattleHelper.RandomRange(0, usableItems.Count));
                        // Collects the item's battle-use entries and its throw entry, then drops
                        // entries that fail a usage check, entries whose target filter matches
                        // nobody and entries limited to exploration.
                        List<MOD.ItemInfoData> validInfos = new List<MOD.ItemInfoData>();
                        List<MOD.ItemInfoData> itemInfos = new List<MOD.ItemInfoData>();
                        if (item.CheckCanUseInBattle())
                        {
                            itemInfos.AddRange(item.Config.ConfigData);
                        }
                        if (item.CheckCanThrowInBattle())
                        {
                            itemInfos.Add(item.Config.ThrowConfigData);
                        }
                        foreach (MOD.ItemInfoData info in itemInfos)
                        {
                            bool usable = true;
                            if ((info.UsageCheck != null) && (info.UsageCheck.Count > 0))
                            {
                                for (int i = 0; i < info.UsageCheck.Count; i++)
                                {
                                    if (!info.UsageCheck[i].IsReach(item, this.Self))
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
                            if ((info.TargetFilter != null) && (info.TargetFilter.RoleFilter.Count > 0))
                            {
                                List<BattleRole> fightRoles = new List<BattleRole>();
                                fightRoles.AddRange(BattleHelper.FightContent.Allies);
                                fightRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                                info.TargetFilter.Filter(this.Self, fightRoles);
                                if (info.TargetFilter.FilterResult.Count == 0)
                                {
                                    continue;
                                }
                            }
                            // Explore-limited entries are left out only after passing the other
                            // checks, so they never count as valid battle uses.
                            if (info.LimitType != MOD.ItemInfoData.EUseLimit.Explore)
                            {
                                validInfos.Add(info);
                            }
                        }
                        // A randomly chosen item with no valid entry ends the call without trying
                        // another item, so HaveItem stays false.
                        if (validInfos.Count == 0)
                        {
                            return;
                        }
                        MOD.ItemInfoData chosenInfo = validInfos.ElementAt(BattleHelper.RandomRange(0, validInfos.Count));
                        Debug.LogError("select item:" + item.Name);
                        // The item is passed as a one-item list. The entry's TargetSelect then
                        // replaces the type set by UseSkill, so AutoSelectTarget follows the
                        // item's targeting.
                        this.Self.CurrentBehaviourData.BattleSkillData.AddSelectItem(new List<MOD_Dynamic_Item> { item });
                        this.Self.CurrentBehaviourData.BattleSkillData.EffectItemInfo = chosenInfo;
                        this.Self.CurrentBehaviourData.TargetSelectType = chosenInfo.TargetSelect;
                        this.HaveItem = true;
                    }
                }
                else
                {
                    // A usage action with a negative ItemConfigIndex is rejected, while throw
                    // actions skip the index check.
                    if (!data.IsThrowItem && (data.ItemConfigIndex < 0))
                    {
                        return;
                    }
                    MOD_Dynamic_Item item = this.Self.AllItem.Find(o => (o.Id == data.ItemId) && this._CheckSatisfyItemFilter(o));
                    if (item == null)
                    {
                        return;
                    }
                    // An item held in hand or equipped is unequipped first, through the method
                    // that matches its state.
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
                        MOD.ItemInfoData itemInfo = null;
                        // An index at or beyond the ConfigData count leaves itemInfo null for usage
                        // actions, and no item is selected.
                        if (data.IsItemUsage && (data.ItemConfigIndex < item.Config.ConfigData.Count))
                        {
                            itemInfo = item.Config.ConfigData[data.ItemConfigIndex];
                        }
                        else if (data.IsThrowItem)
                        {
                            itemInfo = item.Config.ThrowConfigData;
                        }
                        if (itemInfo != null)
                        {
                            bool canUse = true;
                            if ((itemInfo.UsageCheck != null) && (itemInfo.UsageCheck.Count > 0))
                            {
                                for (int i = 0; i < itemInfo.UsageCheck.Count; i++)
                                {
                                    if (!itemInfo.UsageCheck[i].IsReach(item, this.Self))
                                    {
                                        canUse = false;
                                        break;
                                    }
                                }
                            }
                            // Both the usage checks and the target filter are evaluated, and
                            // either one can clear canUse. Explore-limited entries are not
                            // screened out on this path.
                            if ((itemInfo.TargetFilter != null) && (itemInfo.TargetFilter.RoleFilter.Count > 0))
                            {
                                List<BattleRole> fightRoles = new List<BattleRole>();
                                fightRoles.AddRange(BattleHelper.FightContent.Allies);
                                fightRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                                itemInfo.TargetFilter.Filter(this.Self, fightRoles);
                                if (itemInfo.TargetFilter.FilterResult.Count == 0)
                                {
                                    canUse = false;
                                }
                            }
                            if (canUse)
                            {
                                this.Self.CurrentBehaviourData.BattleSkillData.AddSelectItem(new List<MOD_Dynamic_Item> { item });
                                this.Self.CurrentBehaviourData.BattleSkillData.EffectItemInfo = itemInfo;
                                this.Self.CurrentBehaviourData.TargetSelectType = itemInfo.TargetSelect;
                                this.HaveItem = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no filters, every non-null item passes. Otherwise filters are tried in order and
        /// the first match returns true. A TargetSelect filter matches when a non-explore
        /// ConfigData entry has a TargetSelect in its list. A DamageAttr filter matches every item.
        /// An item matching no filter returns false.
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
        /// Unequips any magic, equips the skill, refreshes its valid target-select data and copies
        /// the target type into CurrentBehaviourData. If the data asks for the weapon's target type
        /// and the master-hand weapon has a weapon config, that weapon's TargetSelect is used
        /// instead. A null skill changes nothing.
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
                    if (skill.CurValidTargetSelectData.UseWeaponTargetType && ((skill.MasterHandWeapon != null) && ((skill.MasterHandWeapon.Config != null) && (skill.MasterHandWeapon.Config.Weapon != null))))
                    {
                        targetType = skill.MasterHandWeapon.Config.Weapon.TargetSelect;
                    }
                    this.Self.CurrentBehaviourData.TargetSelectType = targetType;
                }
            }
        }

        /// <summary>
        /// Mirror of UseSkill for magic. It unequips any skill first and never takes a target type
        /// from a weapon.
        /// </summary>
        protected async Task UseMagic(MagicSkillData magic)
        {
            if (magic != null)
            {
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
        /// Sorts by descending GetPriorityValue and keeps only actions tied at the top. The stable
        /// sort makes the first of them the earliest in the input. Example: priorities 5, 9, 9
        /// return the first 9. An empty list logs an error and returns null.
        /// </summary>
        public NpcActionData GetMaxPriorityAction(List<NpcActionData> actions)
        {
            if (actions.Count == 0)
            {
                Debug.LogError(this.Self.Data.Name + "没有可执行的行动");
                return null;
            }
            List<NpcActionData> sortedActions = (from o in actions
                orderby -o.GetPriorityValue(this.Self)
                select o).ToList<NpcActionData>();
            if (sortedActions.Count > 1)
            {
                int maxValue = sortedActions.First<NpcActionData>().GetPriorityValue(this.Self);
                sortedActions = (from o in sortedActions
                    where o.GetPriorityValue(this.Self) == maxValue
                    select o).ToList<NpcActionData>();
            }
            return sortedActions[0];
        }

        /// <summary>
        /// Applies only to investigator or partner roles in a battle with random events enabled and
        /// a recorder present. It draws cards for the role, and only when exactly three come back
        /// it picks one and runs its effects in order, awaiting each.
        /// </summary>
        public async Task OnSelectRandomEvent(BattleRole role)
        {
            if (role != null)
            {
                if (((role.Data.RoleType == ERoleType.Investigator) || (role.Data.RoleType == ERoleType.Partner)) && (BattleHelper.IsInBattle && (BattleHelper.FightContent.EnableRandomEvent && (BattleHelper.FightContent.RandomEventRecorder != null))))
                {
                    List<BattleRandomEventData> cards = BattleHelper.FightContent.RandomEventRecorder.DrawCards(role);
                    if (cards.Count == 3)
                    {
                        int cardIndex = BattleHelper.RandomRange(0, 3);
                        List<BattleRandomEventBaseOption> eventEffects = cards[cardIndex].EventEffects;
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
        /// Entry point for a role's turn. For a living role it clears behaviour data, runs
        /// OnSelectAction without a preset skill, then fires AIAfterEquipSkill buffs. In battle
        /// with the battle panel present, it rechecks the action order unless skipSequenceUpdate is
        /// set and then updates the role's HUD. Buffs fire only after the skill and targets are
        /// chosen.
        /// </summary>
        public async Task EnterAction(BattleRole self, bool skipSequenceUpdate = false)
        {
            // A Self that is already bound is kept even when a different role is passed in.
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
                    if (!skipSequenceUpdate)
                    {
                        BattleHelper.FightContent.CheckActionSequence();
                    }
                    await PrefabSingleton<UIBattlePanel>.Instance.UpdateRoleHUDSkillAndOrderShow(this.Self, false);
                }
            }
        }

        /// <summary>
        /// Collects the non-null weapons before awaiting any UnEquipWeapon call, so changes those
        /// calls make to Weapons do not affect which items are processed. Here the flag passed is
        /// true, while ChangeWeaponBySkill passes false.
        /// </summary>
        public async Task UnequipAllWeapon()
        {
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

        /// <summary>
        /// Virtual hook with an empty body, awaited by nothing in this class; subclasses override
        /// it to add first-round behaviour.
        /// </summary>
        public virtual async Task OnBattleFirstRound()
        {
        }

        /// <summary>
        /// Chooses one action for the turn. It looks up the strategy key, rebuilds the pool when
        /// the key changes or the pool is empty, and picks an action; if none comes back and the
        /// pool has emptied, it refills once and retries. The action is then equipped as magic or a
        /// skill, an item is chosen for item actions, and candidates are computed, saved and
        /// targeted. A caller-supplied skillData replaces the lookup by Id.
        /// </summary>
        public virtual async Task OnSelectAction(BattleSkillData skillData = null)
        {
            GameHelper.MyDebug("---------------AI选取技能: " + this.Self.Data.Name, 5);
            NpcActionData actionData = null;
            string strategyKey = "";
            // Roles with no entry in the fight's strategy table use the empty key, which also
            // matches the key set by Install.
            if ((BattleHelper.FightContent != null) && ((BattleHelper.FightContent.BattleAIStrategyKeyTable != null) && BattleHelper.FightContent.BattleAIStrategyKeyTable.ContainsKey(this.Self.Data.ConfigId)))
            {
                strategyKey = BattleHelper.FightContent.BattleAIStrategyKeyTable[this.Self.Data.ConfigId];
            }
            if (strategyKey != this.CurStrategyKey)
            {
                this.CurrentActionPool.Clear();
                this.CurStrategyKey = strategyKey;
            }
            if (this.CurrentActionPool.Count == 0)
            {
                // Without an AI config, the pool is just DefaultAction, and it is kept after
                // selection so it can be picked every turn.
                if (this.AIConfig == null)
                {
                    this.CurrentActionPool.Add(this.DefaultAction);
                    this.IsReserveAfterSelect = true;
                }
                else
                {
                    NPCAIAddData addData = new NPCAIAddData();
                    // GetStrategy's out value replaces addData. When it returns null, the previous
                    // selection flags remain in force.
                    this.CurrentActionPool.AddRange(this.AIConfig.GetStrategy(strategyKey, out addData));
                    if (addData != null)
                    {
                        this.IsRandomSelect = addData.RandomAction;
                        this.IsFixedOrderSelect = addData.FixedOrderAction;
                        this.IsReserveAfterSelect = addData.ReserveAfterSelect;
                    }
                }
            }
            actionData = await this.GetValidActionData();
            if (actionData != null)
            {
                GameHelper.MyDebug("AI选取技能: " + actionData.Name, 5);
                if (!this.IsReserveAfterSelect)
                {
                    this.CurrentActionPool.Remove(actionData);
                }
            }
            else if (this.CurrentActionPool.Count == 0)
            {
                // Same refill as above. It runs only when GetValidActionData returned null and had
                // emptied the pool by dropping unusable actions.
                if (this.AIConfig == null)
                {
                    this.CurrentActionPool.Add(this.DefaultAction);
                    this.IsReserveAfterSelect = true;
                }
                else
                {
                    NPCAIAddData addData = new NPCAIAddData();
                    this.CurrentActionPool.AddRange(this.AIConfig.GetStrategy(strategyKey, out addData));
                    if (addData != null)
                    {
                        this.IsRandomSelect = addData.RandomAction;
                        this.IsFixedOrderSelect = addData.FixedOrderAction;
                        this.IsReserveAfterSelect = addData.ReserveAfterSelect;
                    }
                }
                actionData = await this.GetValidActionData();
                if (actionData != null)
                {
                    GameHelper.MyDebug("AI再选取技能: " + actionData.Name, 5);
                    if (!this.IsReserveAfterSelect)
                    {
                        this.CurrentActionPool.Remove(actionData);
                    }
                }
            }
            // Saved candidates and prefer data are reset before the outcome is known, so
            // ReselectTarget does nothing after a weapon or item failure.
            List<BattleRole> originRole = new List<BattleRole>();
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
                    // A magic the role does not own gives null. UseMagic then does nothing, though
                    // the candidate list is still computed.
                    MagicSkillData magicData = this.Self.Data.MagicSkills.Find(o => o.Id == actionData.Id);
                    await this.UseMagic(magicData);
                    originRole = this.GetPassCheckRoleList(magicData, null);
                }
                else
                {
                    bool needMonsterSkill = actionData.IsMonster;
                    if (skillData == null)
                    {
                        skillData = this.Self.Data.BattleSkills.Find(o => (needMonsterSkill == o.IsMonsterSkill) && (o.Id == actionData.Id));
                    }
                    // Only non-monster skills with no trigger weapon type that still deal weapon
                    // damage pick a weapon here. Other skills do not change weapons at this point.
                    if ((((skillData != null) && !skillData.IsMonsterSkill) && (skillData.Config.TriggerWeaponType == Game.SkillData.EAttackType.None)) && (skillData.Config.NeedDamage && skillData.Config.UseWeaponDamage))
                    {
                        await this.ChangeWeaponBySkill(skillData);
                        if (!this.HaveWeapon)
                        {
                            GameHelper.MyDebug("AI未选取到合适的武器", 5);
                            // Returning before UseSkill leaves the skill unequipped and no targets
                            // chosen, with behaviour data as EnterAction cleared it.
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
                            if ((skillData.EffectItemInfo != null) && ((skillData.EffectItemInfo.TargetFilter != null) && (skillData.EffectItemInfo.TargetFilter.RoleFilter.Count > 0)))
                            {
                                // The item entry's target filter is rerun on the skill's
                                // candidates. originRole then refers to that filter's FilterResult
                                // list; AddRange below saves a separate copy.
                                skillData.EffectItemInfo.TargetFilter.Filter(this.Self, originRole);
                                originRole = skillData.EffectItemInfo.TargetFilter.FilterResult;
                            }
                        }
                    }
                }
                this._finalFilterTargets.AddRange(originRole);
                this._validPreferSelectData = actionData.PreferData;
                this.AutoSelectTarget(originRole, actionData.PreferData);
                // No targets after selection counts as failure, and behaviour data is cleared so
                // the role does not act with an equipped skill but no targets.
                if (this.Self.CurrentBehaviourData.TargetCount <= 0)
                {
                    GameHelper.MyDebug("AI未选取到合适的技能目标", 5);
                    await this.Self.CurrentBehaviourData.Clear();
                }
            }
        }

        /// <summary>
        /// Lazily creates a single hand-attack action that prefers the least-HP target, with
        /// PreferData priority 20, and returns the same instance on every later call.
        /// </summary>
        public NpcActionData DefaultAction
        {
            get
            {
                if (this._defaultActionData == null)
                {
                    this._defaultActionData = new NpcActionData();
                    this._defaultActionData.Id = GameConstants.HAND_ATTACK_ID;
                    this._defaultActionData.Name = "徒手攻击";
                    this._defaultActionData.PreferData = new RolePreferSelectData();
                    this._defaultActionData.PreferData.Type = EActionPreferType.LeastHp;
                    this._defaultActionData.PreferData.Priority = 20;
                }
                return this._defaultActionData;
            }
        }

        /// <summary>
        /// Null when Self, its data or its config data is missing. OnSelectAction then falls back
        /// to DefaultAction.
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
        /// True only when a fight exists and its Allies list contains Self. Outside a fight every
        /// AI counts as non-ally.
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
