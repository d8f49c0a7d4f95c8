/*
 * Keeps the two sides of a battle in order: the current enemy wave, role positions, the per-round
 * order of player-controlled roles, front/back position buffs, death-immunity counts, enemy loot
 * records, and the battle start and end triggers. Positions form one shared index, with allies
 * numbered from 0 upward and current-wave enemies from MAX_ONE_SIDE_ROLE_COUNT upward; every
 * renumbering of a side ends in UpdateFrontAndBackBuff for that side. Control flows from
 * UpdateControlRoleOnRoundStart, which builds CurRoundControlRoleList front-first, through
 * UpdateNextControlRole, which walks forward along it, and CheckRoleSelectActionOver compares
 * indexes in it. The IsHero flag marks the role being controlled and is moved along with
 * CurControlRole. Waves advance when _ClearDeathRole prunes dead non-human roles and
 * UpdateNextWaveEnemyState empties a finished wave, while _UpdateCustomWaveCurrentWaveEnemies
 * refills CurWaveEnemies from CreateInfo.CustomWaveEnemeys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Game
{
    public partial class BattleFightContent
    {
        /// <summary>
        /// 添加角色到当前波敌人
        /// </summary>
        /// <param name="role"></param>
        /// <param name="posIndex"></param>
        /// <param name="isTempRole"></param>
        /// <returns></returns>
        public async Task AddRoleToCurrentWaveEnemies(BattleNpcRole role, int posIndex, bool isTempRole)
        {
            // Registers an enemy-side role and, when posIndex is positive, places it in the
            // current wave, asks the room entity to spawn it, then renumbers the wave and
            // refreshes its position buffs. A null role is ignored.
            if (role == null)
            {
                return;
            }
            // The current wave holds at most four roles; a fifth is dropped without being added to
            // TmpEnemies or AllEnemies.
            if (CurWaveEnemies.Count == 4)
            {
                return;
            }
            // Only non-ally temporary roles go into TmpEnemies, and TriggerBattleEndEffect skips
            // those roles when firing BattleEnd buffs.
            if (!role.IsAlly && isTempRole)
            {
                TmpEnemies.Add(role);
            }
            // The Contains check keeps AllEnemies free of duplicates when the same role is added
            // again.
            if (!AllEnemies.Contains(role)) AllEnemies.Add(role);
            // With posIndex 0 or less, the role is registered in AllEnemies (and TmpEnemies) but
            // never joins the current wave or gets a model placed.
            if (posIndex > 0)
            {
                role.SetPositionInBattle(posIndex);
                CurWaveEnemies.Add(role);
                // Sorting by position before UpdateEnemiesPos means the later renumbering keeps
                // the order implied by posIndex.
                CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                // The room entity is either a battle room or an explore room; the explore room is
                // used whenever the battle-room cast gives null.
                var battleRoom = Room.RoomEntity as MOD_Entity_BattleRoom;
                var exploreRoom = Room.RoomEntity as MOD_Entity_ExploreRoom;
                if (battleRoom == null)
                {
                    // The room receives a slot relative to the enemy side, so posIndex
                    // MAX_ONE_SIDE_ROLE_COUNT + 1 becomes slot 1, along with the new wave size.
                    await exploreRoom.SetRole(role, false, posIndex - MAX_ONE_SIDE_ROLE_COUNT, CurWaveEnemies.Count);
                }
                else
                {
                    await battleRoom.SetRole(role, false, posIndex - MAX_ONE_SIDE_ROLE_COUNT, CurWaveEnemies.Count);
                }

                // Renumbering compacts enemy positions to MAX_ONE_SIDE_ROLE_COUNT + 0, +1, … in
                // list order, so posIndex only fixes the role's rank; for example, existing
                // enemies at offsets 0 and 2 plus a new one at 1 end up at offsets 0, 1, 2.
                await UpdateEnemiesPos();
            }
        }

        private void _ClearDeathRole()
        {
            // Dead roles are collected first and removed afterwards, because removing by index
            // inside the forward loop would skip the entry after each removal.
            List<BattleRole> removeAlies = new List<BattleRole>();
            for (int i = 0; i < Allies.Count; i++)
            {
                BattleRole role = Allies[i];
                // Dead roles whose data is human stay in Allies; only non-human dead roles are
                // pruned.
                if (role.IsDeath && !role.Data.IsHuman)
                {
                    removeAlies.Add(role);
                }
            }
            for (int i = 0; i < removeAlies.Count; i++)
            {
                Allies.Remove(removeAlies[i]);
            }
            // Positions are renumbered only when at least one removed ally was a summon; otherwise
            // the survivors keep their gaps. Example: allies at 0, 1, 2 with the summon at 1 dying
            // sort to 0, 2 and are reassigned 0, 1.
            if (removeAlies.Find(o => o.IsSummonRole) != null)
            {
                Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                for (int i = 0; i < Allies.Count; i++)
                {
                    ChangeRolePositionInBattle(Allies[i], i);
                }
            }
            List<BattleNpcRole> removeEnemies = new List<BattleNpcRole>();
            for (int i = 0; i < CurWaveEnemies.Count; i++)
            {
                BattleNpcRole role = CurWaveEnemies[i];
                if (role.IsDeath && !role.Data.IsHuman)
                {
                    removeEnemies.Add(role);
                }
            }
            for (int i = 0; i < removeEnemies.Count; i++)
            {
                CurWaveEnemies.Remove(removeEnemies[i]);
            }
            if (removeEnemies.Find(o => o.IsSummonRole) != null)
            {
                // Same pruning for the current wave, except renumbered enemy positions start at
                // MAX_ONE_SIDE_ROLE_COUNT.
                CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    ChangeRolePositionInBattle(CurWaveEnemies[i], i + MAX_ONE_SIDE_ROLE_COUNT);
                }
            }
            // Runs after pruning so that a wave emptied by this call is cleared when other enemies
            // still live.
            UpdateNextWaveEnemyState();
        }

        public void UpdateNextWaveEnemyState()
        {
            // Acts only when the current wave is empty or has no living role.
            if (CurWaveEnemies.Count == 0 || CurWaveEnemies.Find(o => !o.IsDeath) == null)
            {
                // The wave is cleared only if some enemy in AllEnemies is still alive; when every
                // enemy is dead, CurWaveEnemies keeps its dead roles untouched.
                if (AllEnemies.Find(o => !o.IsDeath) != null)
                {
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        BattleNpcRole role = CurWaveEnemies[i];
                        // Roles with a model fade out before the list is cleared; roles without
                        // one are removed silently.
                        if (role.Model != null)
                            role.Model.PlayModelAnim("FadeOut", 0);
                    }
                    CurWaveEnemies.Clear();
                }
            }
        }

        private async Task _UpdateCustomWaveCurrentWaveEnemies()
        {
            // Fills CurWaveEnemies from the custom wave at index CurWave, calling itself to move
            // CurWave forward past waves that give nothing. An out-of-range CurWave does nothing,
            // which ends the recursion once CurWave passes the last wave.
            var customWaveEnemies = CreateInfo.CustomWaveEnemeys;
            if (CurWave >= 0 && CurWave < customWaveEnemies.Count)
            {
                var enemies = customWaveEnemies[CurWave];
                // An empty wave or one whose roles are all dead is skipped by advancing CurWave.
                if (enemies.Count == 0 || enemies.Find(o => !o.IsDeath) == null)
                {
                    CurWave++;
                    await _UpdateCustomWaveCurrentWaveEnemies();
                }
                else
                {
                    for (int i = 0; i < enemies.Count; i++)
                    {
                        BattleNpcRole role = enemies[i];
                        // Once CurWaveEnemies reaches three, every later role in this wave, dead
                        // or alive, has its map model hidden instead of being added.
                        if (CurWaveEnemies.Count == 3)
                        {
                            if (role.Model != null && role.Model.MapModel != null)
                            {
                                await enemies[i].Model.MapModel.SetActive(false);
                            }
                        }
                        else if (!enemies[i].IsDeath && AllEnemies.Contains(role))
                        {
                            if (role.Model != null && role.Model.MapModel != null)
                            {
                                await enemies[i].Model.MapModel.SetActive(true);
                            }
                            // Only living roles still in AllEnemies are added, and their map
                            // models are made visible first.
                            CurWaveEnemies.Add(enemies[i]);
                        }
                    }
                    // If nothing could be added (for example, every living role was missing from
                    // AllEnemies), the next wave is tried.
                    if (this.CurWaveEnemies.Count == 0)
                    {
                        CurWave++;
                        await _UpdateCustomWaveCurrentWaveEnemies();
                    }
                }
            }
        }

        public async Task UpdateAlliesPos()
        {
            // Allies are numbered in reverse list order: three allies get 2, 1, 0, so the first
            // entry takes the highest position, which the buff code treats as the ally front.
            for (int i = 0; i < Allies.Count; i++)
            {
                Allies[i].SetPositionInBattle(Allies.Count - 1 - i);
            }
            await UpdateFrontAndBackBuff(true);
        }

        public async Task UpdateEnemiesPos()
        {
            for (int i = 0; i < CurWaveEnemies.Count; i++)
            {
                // Enemies get MAX_ONE_SIDE_ROLE_COUNT + i in list order, so the first entry takes
                // the lowest enemy position, which the buff code treats as the enemy front.
                CurWaveEnemies[i].SetPositionInBattle(MAX_ONE_SIDE_ROLE_COUNT + i);
            }
            await UpdateFrontAndBackBuff(false);
        }

        public BattleRole GetPositionRole(int index)
        {
            BattleRole role = default;
            // Allies are searched before current-wave enemies; the result is null when no role
            // holds that index.
            role = Allies.Find(o => o.PositionInBattle == index);
            if (role == null)
            {
                role = CurWaveEnemies.Find(o => o.PositionInBattle == index);
            }
            return role;
        }

        /// <summary>
        /// 行动结束后检查角色道具状态
        /// </summary>
        private async Task _UpdateRoleItems(BattleRole role)
        {
            // Runs each item's after-action check in a fixed order: weapons, then equips, then bag
            // items, awaiting each one and skipping null slots and null lists.
            if (role == null || role.Data == null)
            {
                return;
            }
            if (role.Data.Weapons != null)
            {
                for (int i = 0; i < role.Data.Weapons.Count; i++)
                {
                    if (role.Data.Weapons[i] != null)
                    {
                        await role.Data.Weapons[i].CheckItemStateAfterActionEnd(role);
                    }
                }
            }
            if (role.Data.Equips != null)
            {
                for (int i = 0; i < role.Data.Equips.Count; i++)
                {
                    if (role.Data.Equips[i] != null)
                    {
                        await role.Data.Equips[i].CheckItemStateAfterActionEnd(role);
                    }
                }
            }
            if (role.Data.BagItems != null)
            {
                for (int i = 0; i < role.Data.BagItems.Count; i++)
                {
                    if (role.Data.BagItems[i] != null)
                    {
                        await role.Data.BagItems[i].CheckItemStateAfterActionEnd(role);
                    }
                }
            }
        }

        /// <summary>
        /// 收集敌人掉落的道具和货币
        /// </summary>
        private async Task _UpdateEnemyItems(List<BattleNpcRole> roleList)
        {
            // Appends loot records for every searchable enemy to EnemyBagItemList,
            // EnemyEquipItemList and EnemyTokenList. The lists are not cleared here, so repeated
            // calls keep adding records.
            if (roleList == null)
            {
                return;
            }
            for (int i = 0; i < roleList.Count; i++)
            {
                BattleNpcRole role = roleList[i];
                // Enemies with no data or with CanBeSearchedItems false contribute nothing.
                if (role.Data != null && role.Data.CanBeSearchedItems)
                {
                    if (role.Data.BagItems != null)
                    {
                        for (int j = 0; j < role.Data.BagItems.Count; j++)
                        {
                            MOD_Dynamic_Item bagItem = role.Data.BagItems[j];
                            // Bag items are only recorded; they stay in the enemy's bag, unlike
                            // weapons and equips below.
                            if (bagItem != null) EnemyBagItemList.Add(new BattleEnemyItemRecord { Role = role, Item = bagItem });
                        }
                    }
                    if (role.Data.Weapons != null)
                    {
                        // Weapons are copied to a separate list first so that unequipping, which
                        // may change role.Data.Weapons, does not disturb the loop.
                        List<MOD_Dynamic_Item> toUnequipWeapons = new List<MOD_Dynamic_Item>();
                        for (int j = 0; j < role.Data.Weapons.Count; j++)
                        {
                            MOD_Dynamic_Item weapon = role.Data.Weapons[j];
                            if (weapon != null)
                            {
                                toUnequipWeapons.Add(weapon);
                            }
                        }
                        for (int j = 0; j < toUnequipWeapons.Count; j++)
                        {
                            MOD_Dynamic_Item weapon = toUnequipWeapons[j];
                            if (weapon != null)
                            {
                                // Each weapon is unequipped from the enemy before its record is
                                // added.
                                await weapon.UnEquipWeapon(role, false);
                                EnemyEquipItemList.Add(new BattleEnemyItemRecord { Role = role, Item = weapon });
                            }
                        }
                    }
                    if (role.Data.Equips != null)
                    {
                        // Same copy-then-unequip pattern for equips, recorded into the same
                        // EnemyEquipItemList as weapons.
                        List<MOD_Dynamic_Item> toUnequipItems = new List<MOD_Dynamic_Item>();
                        for (int j = 0; j < role.Data.Equips.Count; j++)
                        {
                            MOD_Dynamic_Item equip = role.Data.Equips[j];
                            if (equip != null)
                            {
                                toUnequipItems.Add(equip);
                            }
                        }
                        for (int j = 0; j < toUnequipItems.Count; j++)
                        {
                            MOD_Dynamic_Item equip = toUnequipItems[j];
                            if (equip != null)
                            {
                                await equip.UnEquipItem(role, false);
                                EnemyEquipItemList.Add(new BattleEnemyItemRecord { Role = role, Item = equip });
                            }
                        }
                    }
                    // Gold, bullets, parts and moonlight stones each become one token record, and
                    // only when the amount is positive; zero or negative values add nothing.
                    int gold = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold);
                    if (gold > 0)
                    {
                        EnemyTokenList.Add(new BattleEnemyItemRecord { Role = role, TokenType = ERoleExtraAttribute.Gold, TokenValue = gold });
                    }
                    int bullet = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
                    if (bullet > 0)
                    {
                        EnemyTokenList.Add(new BattleEnemyItemRecord { Role = role, TokenType = ERoleExtraAttribute.Bullet, TokenValue = bullet });
                    }
                    int parts = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
                    if (parts > 0)
                    {
                        EnemyTokenList.Add(new BattleEnemyItemRecord { Role = role, TokenType = ERoleExtraAttribute.Parts, TokenValue = parts });
                    }
                    int moonLightStone = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.MoonLightStone);
                    if (moonLightStone > 0)
                    {
                        EnemyTokenList.Add(new BattleEnemyItemRecord { Role = role, TokenType = ERoleExtraAttribute.MoonLightStone, TokenValue = moonLightStone });
                    }
                }
            }
            // Both item lists are sorted by item Id so that drops from several enemies group by
            // item type. Empty bag slots are skipped above, so every record here has an item.
            EnemyEquipItemList.Sort((x, y) => x.Item.Id.CompareTo(y.Item.Id));
            EnemyBagItemList.Sort((x, y) => x.Item.Id.CompareTo(y.Item.Id));
        }

        /// <summary>
        /// 重置可操作道具
        /// </summary>
        public void ResetReorganizeItemCount()
        {
            // Gives one reorganize-item action to each ally that is player-controllable or is the
            // Hero; other allies keep their current count.
            if (Allies != null)
            {
                for (int i = 0; i < Allies.Count; i++)
                {
                    BattleRole role = Allies[i];
                    if (role.Data.CanControlAI || role == Hero)
                    {
                        role.ReorganizeItemCount = 1;
                    }
                }
            }
        }

        /// <summary>
        /// 重置操作权限
        /// </summary>
        public void ResetControlRole()
        {
            // Clears IsHero on controllable roles among AllAllies and EscapeAllies, then returns
            // control to Hero and marks it.
            for (int i = 0; i < AllAllies.Count; i++)
            {
                BattleRole role = AllAllies[i];
                if (role.Data.CanControlAI)
                {
                    role.IsHero = false;
                }
            }
            for (int i = 0; i < EscapeAllies.Count; i++)
            {
                BattleRole role = EscapeAllies[i];
                if (role.Data.CanControlAI)
                {
                    role.IsHero = false;
                }
            }
            // Hero is marked before SetCurrentControlRole so the room view refresh sees the flag
            // already set.
            Hero.IsHero = true;
            SetCurrentControlRole(Hero);
        }

        /// <summary>
        /// 角色是否已经执行行动
        /// </summary>
        public bool CheckRoleSelectActionOver(BattleRole role)
        {
            // Returns true when the role comes before the currently controlled role in
            // CurRoundControlRoleList, read through BattleHelper.FightContent. With order [A, B,
            // C] and B in control, A gives true and C gives false. A role not in the list has
            // index -1, so it gives true whenever the controlled role is in the list. If the
            // controlled role is not in the list, the result is always false.
            int indexOfControl = BattleHelper.FightContent.CurRoundControlRoleList.IndexOf(BattleHelper.FightContent.CurControlRole);
            if (BattleHelper.FightContent.CurRoundControlRoleList.IndexOf(role) < indexOfControl)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新当前可操作回合的位置
        /// </summary>
        public void UpdateCurrentRoundControlPosition()
        {
            if (CurRoundControlRoleList.Count > 0)
            {
                // Descending position order puts the front role first, matching the order built in
                // UpdateControlRoleOnRoundStart.
                CurRoundControlRoleList.Sort((x, y) => y.PositionInBattle.CompareTo(x.PositionInBattle));
            }
        }

        /// <summary>
        /// 更新下一个可操作的角色
        /// </summary>
        public void UpdateNextControlRole(bool ignoreSelectFinish)
        {
            if (CurRoundControlRoleList.Count > 0)
            {
                // Moves control to the first later role in CurRoundControlRoleList that may act.
                // Nothing changes when the current role is last, is not in the list, or no later
                // role qualifies; the search never wraps to the start.
                int indexOfControl = CurRoundControlRoleList.IndexOf(CurControlRole);
                if (indexOfControl >= 0 && indexOfControl < CurRoundControlRoleList.Count - 1)
                {
                    for (int i = indexOfControl + 1; i < CurRoundControlRoleList.Count; i++)
                    {
                        BattleRole nextRole = CurRoundControlRoleList[i];
                        bool addCondition = false;
                        // With ignoreSelectFinish set, roles that already finished choosing an
                        // action can be selected again; otherwise they are skipped.
                        if (ignoreSelectFinish)
                        {
                            addCondition = !nextRole.IsUnableAct && !nextRole.IsGrabbed;
                        }
                        else
                        {
                            addCondition = !nextRole.IsUnableAct && !nextRole.IsGrabbed && !nextRole.IsActionSelectionFinish;
                        }
                        if (addCondition)
                        {
                            // The IsHero flag is cleared on the old role and set on the new one,
                            // so only the controlled role carries it.
                            CurControlRole.IsHero = false;
                            SetCurrentControlRole(nextRole);
                            CurControlRole.IsHero = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置当前控制的角色
        /// </summary>
        public void SetCurrentControlRole(BattleRole role)
        {
            // Null is allowed and clears control; the room's look groups are refreshed only when a
            // room entity exists.
            CurControlRole = role;
            if (Room != null && Room.RoomEntity != null)
            {
                Room.RoomEntity.UpdateLookAllTargetGroup();
                Room.RoomEntity.UpdateBattleLookSelectRole();
            }
        }

        /// <summary>
        /// 回合开始时更新操作权限
        /// </summary>
        public void UpdateControlRoleOnRoundStart()
        {
            // Control and IsHero flags are reset on every ally list before the new order is built.
            SetCurrentControlRole(null);
            CurRoundControlRoleList.Clear();
            AllAllies.ForEach(o => o.IsHero = false);
            EscapeAllies.ForEach(o => o.IsHero = false);
            if (Allies != null)
            {
                // Allies are sorted by descending position so the list starts at the front.
                // Example: allies at 0, 1, 2 are all controllable, so the order is 2, 1, 0 and the
                // ally at 2 acts first.
                Allies.Sort((x, y) => y.PositionInBattle.CompareTo(x.PositionInBattle));
                for (int i = 0; i < Allies.Count; i++)
                {
                    BattleRole ally = Allies[i];
                    if (ally.Data.CanControlAI || ally == Hero)
                    {
                        // 非AI角色, 非行动权无法操控, 角色的可行动权限
                        if (!ally.IsUnableAct && !ally.IsEscape && !ally.SkipBattleAction)
                        {
                            CurRoundControlRoleList.Add(ally);
                        }
                    }
                }
            }
            // The first eligible role takes control and the IsHero flag.
            if (CurRoundControlRoleList.Count > 0)
            {
                SetCurrentControlRole(CurRoundControlRoleList[0]);
                CurRoundControlRoleList[0].IsHero = true;
            }
            // When no ally is eligible, control falls back to Hero without setting its IsHero
            // flag.
            if (CurControlRole == null)
            {
                SetCurrentControlRole(Hero);
            }
        }

        /// <summary>
        /// 更新buff
        /// </summary>
        public async Task UpdateFrontAndBackBuff(bool isAlly)
        {
            // Rebuilds the front and back position buffs for one side. Both buffs are removed from
            // every role on that side, dead roles included, before being given again to living
            // roles only.
            if (isAlly)
            {
                for (int i = 0; i < Allies.Count; i++)
                {
                    await BuffHelper.RemoveBuff(Allies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(Allies[i], GameConstants.BACK_POS_BUFF_ID);
                }
                List<BattleRole> aliveAlly = Allies.Where(o => !o.IsDeath).ToList();
                // With fewer than two living roles on a side, no position buff is given.
                if (aliveAlly.Count > 1)
                {
                    if (aliveAlly.Count == 2)
                    {
                        // For allies, the higher position is the front: allies at 0 and 1 give
                        // front to 1 and back to 0.
                        if (aliveAlly[0].PositionInBattle > aliveAlly[1].PositionInBattle)
                        {
                            await BuffHelper.AddBuff(aliveAlly[0], aliveAlly[0], GameConstants.FRONT_POS_BUFF_ID);
                            await BuffHelper.AddBuff(aliveAlly[1], aliveAlly[1], GameConstants.BACK_POS_BUFF_ID);
                        }
                        else
                        {
                            await BuffHelper.AddBuff(aliveAlly[1], aliveAlly[1], GameConstants.FRONT_POS_BUFF_ID);
                            await BuffHelper.AddBuff(aliveAlly[0], aliveAlly[0], GameConstants.BACK_POS_BUFF_ID);
                        }
                    }
                    else
                    {
                        // With three or more living allies, they are sorted ascending; the lowest
                        // position gets the back buff, and the front buff call names the last
                        // (highest) entry as its first argument.
                        aliveAlly.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                        await BuffHelper.AddBuff(aliveAlly[0], aliveAlly[0], GameConstants.BACK_POS_BUFF_ID);
                        await BuffHelper.AddBuff(aliveAlly.Last(), aliveAlly[1], GameConstants.FRONT_POS_BUFF_ID);
                    }
                }
            }
            else
            {
                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    await BuffHelper.RemoveBuff(CurWaveEnemies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(CurWaveEnemies[i], GameConstants.BACK_POS_BUFF_ID);
                }
                // Enemies use the opposite direction, because their front is the position closest
                // to MAX_ONE_SIDE_ROLE_COUNT.
                List<BattleNpcRole> aliveEnemy = CurWaveEnemies.Where(o => !o.IsDeath).ToList();
                if (aliveEnemy.Count > 1)
                {
                    if (aliveEnemy.Count == 2)
                    {
                        // Of two living enemies, the lower position takes the front buff and the
                        // other takes the back buff.
                        if (aliveEnemy[0].PositionInBattle < aliveEnemy[1].PositionInBattle)
                        {
                            await BuffHelper.AddBuff(aliveEnemy[0], aliveEnemy[0], GameConstants.FRONT_POS_BUFF_ID);
                            await BuffHelper.AddBuff(aliveEnemy[1], aliveEnemy[1], GameConstants.BACK_POS_BUFF_ID);
                        }
                        else
                        {
                            await BuffHelper.AddBuff(aliveEnemy[1], aliveEnemy[1], GameConstants.FRONT_POS_BUFF_ID);
                            await BuffHelper.AddBuff(aliveEnemy[0], aliveEnemy[0], GameConstants.BACK_POS_BUFF_ID);
                        }
                    }
                    else
                    {
                        // After an ascending sort, the lowest enemy position gets the front buff
                        // and the back buff call names the last entry as its first argument.
                        aliveEnemy.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                        await BuffHelper.AddBuff(aliveEnemy[0], aliveEnemy[0], GameConstants.FRONT_POS_BUFF_ID);
                        await BuffHelper.AddBuff(aliveEnemy.Last(), aliveEnemy[1], GameConstants.BACK_POS_BUFF_ID);
                    }
                }
            }
        }
        
        public void AddAIStrategyKey(int characterId, string key)
        {
            // Non-positive character ids are ignored; a later key for the same id replaces the
            // earlier one.
            if (characterId <= 0)
            {
                return;
            }
            BattleAIStrategyKeyTable[characterId] = key;
        }

        public void AddImmuDeathData(BattleRole role, int count)
        {
            if (role == null)
            {
                return;
            }
            // Counts add up across calls: adding 2 and then 1 leaves 3.
            if (!ImmuDeathTable.ContainsKey(role))
            {
                ImmuDeathTable[role] = count;
            }
            else
            {
                ImmuDeathTable[role] += count;
            }
        }

        public void RemoveImmuDeathData(BattleRole role)
        {
            if (role == null)
            {
                return;
            }
            // Drops the role's entry entirely, whatever count it had left.
            if (ImmuDeathTable.ContainsKey(role))
            {
                ImmuDeathTable.Remove(role);
            }
        }

        public void RemoveImmuDeathCount(BattleRole role)
        {
            if (role == null)
            {
                return;
            }
            if (ImmuDeathTable.ContainsKey(role))
            {
                // Uses one count; the entry is removed only when the count reaches exactly 0.
                // Example: 2 goes to 1 and stays, then to 0 and is removed.
                ImmuDeathTable[role] -= 1;
                if (ImmuDeathTable[role] == 0)
                {
                    ImmuDeathTable.Remove(role);
                }
            }
        }

        /// <summary>
        /// 触发战斗开始时所有角色装备道具效果
        /// </summary>
        public async Task TriggerAllRoleItemBattleStart()
        {
            // Reads the lists from GameWorld.Instance.FightContent rather than this instance,
            // firing BattleStart equip effects on Allies first and then on AllEnemies, one awaited
            // call at a time.
            var alliesRole = GameWorld.Instance.FightContent.Allies;
            for (int i = 0; i < alliesRole.Count; i++)
            {
                await alliesRole[i].TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.BattleStart, null);
            }
            var allEnemys = GameWorld.Instance.FightContent.AllEnemies;
            for (int i = 0; i < allEnemys.Count; i++)
            {
                await allEnemys[i].TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.BattleStart, null);
            }
        }

        public void ActiveRoleHUDElementTargetSelect(bool active)
        {
            // Shows or hides the target-select marker on every role in all four ally and enemy
            // lists, skipping roles without a model or HUD.
            if (AllAllies != null)
            {
                for (int i = 0; i < AllAllies.Count; i++)
                {
                    BattleRole role = AllAllies[i];
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        role.Model.Hud.ShowTargetSelect(active);
                    }
                }
            }
            if (EscapeAllies != null)
            {
                for (int i = 0; i < EscapeAllies.Count; i++)
                {
                    BattleRole role = EscapeAllies[i];
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        role.Model.Hud.ShowTargetSelect(active);
                    }
                }
            }
            if (AllEnemies != null)
            {
                for (int i = 0; i < AllEnemies.Count; i++)
                {
                    BattleNpcRole role = AllEnemies[i];
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        role.Model.Hud.ShowTargetSelect(active);
                    }
                }
            }
            if (EscapeEnemies != null)
            {
                for (int i = 0; i < EscapeEnemies.Count; i++)
                {
                    BattleNpcRole role = EscapeEnemies[i];
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        role.Model.Hud.ShowTargetSelect(active);
                    }
                }
            }
        }

        /// <summary>
        /// 更新角色HUD显示/隐藏
        /// </summary>
        private async Task _UpdateHUDSkillShow(bool beforeAction = true)
        {
            // For allies and current-wave enemies, closes the skill icon when CheckCloseSkillIcon
            // says so for this phase and shows it otherwise. Closing is awaited, while showing is
            // immediate.
            for (int i = 0; i < Allies.Count; i++)
            {
                if (Allies[i].Model == null || Allies[i].Model.Hud == null)
                {
                    continue;
                }
                if (Allies[i].CheckCloseSkillIcon(beforeAction))
                {
                    await Allies[i].Model.Hud.CloseSkillIcon(false);
                }
                else
                {
                    Allies[i].Model.Hud.ActiveSkillIcon();
                }
            }
            for (int i = 0; i < CurWaveEnemies.Count; i++)
            {
                if (CurWaveEnemies[i].Model == null || CurWaveEnemies[i].Model.Hud == null)
                {
                    continue;
                }
                if (CurWaveEnemies[i].CheckCloseSkillIcon(beforeAction))
                {
                    await CurWaveEnemies[i].Model.Hud.CloseSkillIcon(false);
                }
                else
                {
                    CurWaveEnemies[i].Model.Hud.ActiveSkillIcon();
                }
            }
        }

        /// <summary>
        /// 触发全部角色战斗结算效果
        /// </summary>
        public async Task TriggerBattleEndEffect()
        {
            // Fires BattleEnd buffs, passing CurrentResult, and deletes the first-aid revive
            // effect record on each role's map model. The lists run in this order: enemies,
            // removed roles, escaped enemies, allies, escaped allies, grabbed roles. A role held
            // in more than one of these lists is triggered once per list.
            if (AllEnemies != null)
            {
                List<BattleNpcRole> roles = new List<BattleNpcRole>();
                // The loop runs over a copy, so changes to AllEnemies made by the triggered buffs
                // do not affect it.
                roles.AddRange(AllEnemies);
                for (int i = 0; i < roles.Count; i++)
                {
                    // Temporary enemies registered through AddRoleToCurrentWaveEnemies get no
                    // BattleEnd trigger.
                    if (TmpEnemies == null || !TmpEnemies.Contains(roles[i]))
                    {
                        await roles[i].TriggerBuffs(EBuffTriggerType.BattleEnd, CurrentResult);
                        if (roles[i].Model != null && roles[i].Model.MapModel != null)
                        {
                            RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, GamePlayEvent.Record.ERecordType.Element, roles[i].Model.MapModel);
                        }
                    }
                }
            }
            if (AllRemovedRoles != null)
            {
                // Removed roles are iterated directly rather than copied, and null records or
                // records without a role are skipped.
                for (var i = 0; i < AllRemovedRoles.Count; i++)
                {
                    var removed = AllRemovedRoles[i];
                    if (removed is not null && removed.Role is not null)
                    {
                        var role = AllRemovedRoles[i].Role;
                        await role.TriggerBuffs(EBuffTriggerType.BattleEnd, CurrentResult);
                        if (role.Model != null && role.Model.MapModel != null)
                        {
                            RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, GamePlayEvent.Record.ERecordType.Element, role.Model.MapModel);
                        }
                    }
                }
            }
            if (EscapeEnemies != null)
            {
                List<BattleNpcRole> roles = new List<BattleNpcRole>();
                roles.AddRange(EscapeEnemies);
                for (int i = 0; i < roles.Count; i++)
                {
                    if (TmpEnemies == null || !TmpEnemies.Contains(roles[i]))
                    {
                        await roles[i].TriggerBuffs(EBuffTriggerType.BattleEnd, CurrentResult);
                        if (roles[i].Model != null && roles[i].Model.MapModel != null)
                        {
                            RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, GamePlayEvent.Record.ERecordType.Element, roles[i].Model.MapModel);
                        }
                    }
                }
            }
            {
                // Ally-side lists get no temporary-role filter; each one is copied before being
                // iterated.
                List<BattleRole> roles = default;
                if (AllAllies != null)
                {
                    roles = new List<BattleRole>();
                    roles.AddRange(AllAllies);
                    for (int i = 0; i < roles.Count; i++)
                    {
                        await roles[i].TriggerBuffs(EBuffTriggerType.BattleEnd, CurrentResult);
                        if (roles[i].Model != null && roles[i].Model.MapModel != null)
                        {
                            RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, GamePlayEvent.Record.ERecordType.Element, roles[i].Model.MapModel);
                        }
                    }
                }
                if (EscapeAllies != null)
                {
                    roles = new List<BattleRole>();
                    roles.AddRange(EscapeAllies);
                    for (int i = 0; i < roles.Count; i++)
                    {
                        await roles[i].TriggerBuffs(EBuffTriggerType.BattleEnd, CurrentResult);
                        if (roles[i].Model != null && roles[i].Model.MapModel != null)
                        {
                            RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, GamePlayEvent.Record.ERecordType.Element, roles[i].Model.MapModel);
                        }
                    }
                }
                if (AllGrabbedRoles != null)
                {
                    roles = new List<BattleRole>();
                    roles.AddRange(AllGrabbedRoles);
                    for (int i = 0; i < roles.Count; i++)
                    {
                        await roles[i].TriggerBuffs(EBuffTriggerType.BattleEnd, CurrentResult);
                        if (roles[i].Model != null && roles[i].Model.MapModel != null)
                        {
                            RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, GamePlayEvent.Record.ERecordType.Element, roles[i].Model.MapModel);
                        }
                    }
                }
            }
            
            // The career BattleSuccess effect runs only on a hero win, with CreateInfo present,
            // outside role-relation battles, and when no escaped ally is active.
            if (CurrentResult == EFightResult.HeroWin)
            {
                if (this.CreateInfo != null && !this.CreateInfo.IsRoleRelationTrigger)
                {
                    if (!HaveActiveEscapeAlly)
                    {
                        await CareerHelper.TriggerAllTeammatesCareerFocusSkillEffect(MOD.ECareerEffectTrigger.BattleSuccess);
                    }
                }
            }
        }
    }
}
