/*
 * Brings summoned roles into a battle, removes every summoned role from it, and moves a role to
 * another slot on its own side. AddSummonRole creates the NPC through the active room and can swap
 * in another role's model. It fills partner data from the hall's library, registers the role in
 * the ally or enemy lists, places it, plays its entrance and fires follow-up buff triggers.
 * QuitRole undoes that registration for each role flagged IsSummonRole, and ChangeRolePosition
 * shifts the roles between the old and new slot by one. The methods share the ally and enemy
 * lists, this round's control list and the SummonRoleIndex counter, and they trigger buffs after
 * lineup changes.
 */
using System;
using Cinemachine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace Game
{
    public partial class BattleFightContent
    {
        //召唤角色： posIndex为角色站位(小于0时不设定站位)  isPartner 表示是否是伙伴  coverRoleKey用于同名npc的key覆盖  orginRole为外观来源角色  callBack成功回调  finalEffect为出场特效
        public async Task AddSummonRole(int id,int posIndex,bool isPartner=true,string coverRoleKey = "",BattleRole orginRole=null,UnityAction<BattleRole> callBack=null,BattleSkillEvent.RoleEffectShowData finalEffect = null)
        {
            // Slots below MAX_ONE_SIDE_ROLE_COUNT are the ally side and the rest are the enemy
            // side, so a negative posIndex (no slot) also counts as ally.
            bool inAllies;
            BattleRole role;
            inAllies = false;
            if (posIndex < MAX_ONE_SIDE_ROLE_COUNT)
            {
                inAllies = true;
            }
            role = null;
            // The room creates the NPC and hands it back through the callback; if none is
            // delivered, role stays null, all setup below is skipped, and the ally-side steps at
            // the end still run.
            await BattleHelper.WorldContent.CurrentActiveRoom.AddBattleNpc(id, (r) =>
            {
                role = r;
            }, "", isPartner);
            // The model stays hidden until the FadeIn further down, while its look and position
            // are still being set.
            role?.Model.PlayModelAnim("Invisible");
            if (role != null)
            {
                role.CoverRoleKey = coverRoleKey;
                MOD_Entity_Role map = role.Model.MapModel;
                // Appearance copy: load the origin role's model, trying its resource key first and
                // its custom model name second, and put it in place of the new role's model.
                if (orginRole != null && orginRole.Data != null && map != null)
                {
                    // The facing is read before the model swap and reapplied with FreshDir
                    // afterwards.
                    ERoleDir dir = map.CurrentRecordData.Loaction.Dir;
                    GameObject resModelObj = null;
                    if (orginRole.Data.ModelRes!=null && !string.IsNullOrEmpty(orginRole.Data.ModelRes.Key))
                    {
                        await ResourceLibraryHelper.GetResLoad(orginRole.Data.ModelRes, true, (go) =>
                        {
                            resModelObj = go;
                            RoleModel rm = resModelObj.GetComponent<RoleModel>();
                        });
                    }
                    else if (!string.IsNullOrEmpty(orginRole.Data.Custom_RoleModelName))
                    {
                        await MODHelper.LoadRoleModel(orginRole.Data.Custom_RoleModelName, (go) =>
                        {
                            resModelObj = go;
                            RoleModel rm = resModelObj.GetComponent<RoleModel>();
                        });
                    }
                    if (resModelObj != null)
                    {
                        RoleModel newRm = resModelObj.GetComponent<RoleModel>();
                        if (newRm != null)
                        {
                            // The loaded model is parented under the map entity with zeroed local
                            // position and rotation, so it sits where the old model stood.
                            resModelObj.transform.SetParent(map.transform);
                            resModelObj.transform.localPosition = Vector3.zero;
                            resModelObj.transform.localRotation = Quaternion.identity;
                            RoleData roleData = map.GetRoleData();
                            if (roleData != null)
                            {
                                BattleRole battleRole = roleData.Role;
                                if (battleRole != null)
                                {
                                    // The old model is uninstalled and recycled, then the new one
                                    // is installed and assigned as the model of both the map
                                    // entity and the battle role.
                                    map.Model.UnInstall();
                                    GameHelper.Recycle(map.Model.transform);
                                    newRm.Install(battleRole, map, true, false, true);
                                    map.Model = newRm;
                                    newRm.enabled = false;
                                    battleRole.Model = newRm;
                                    map.FreshDir(dir);
                                    resModelObj = null;
                                }
                                else
                                {
                                    // With no role data or no battle role, the loaded model is
                                    // recycled and the method returns here, skipping the callback,
                                    // list registration and the ally-side steps at the end.
                                    GameHelper.Recycle(resModelObj.transform);
                                    return;
                                }
                            }
                            else
                            {
                                GameHelper.Recycle(resModelObj.transform);
                                return;
                            }
                        }
                        else
                        {
                            // A loaded object without a RoleModel also ends the method here, with
                            // the same steps skipped.
                            return;
                        }
                    }
                }
                // The callback receives the role after any model swap but before partner data,
                // slot and list membership are set.
                callBack?.Invoke(role);
                // Partners take their data from the hall's partner library entry with the same
                // config id.
                if (isPartner && role.Data!=null && Singleton<HallWorld>.Instance.HallData!=null &&Singleton<HallWorld>.Instance.HallData.PartnerData!=null)
                {
                    PartnerLibraryData plb = Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners.Find(o=>o.BaseData.ConfigId==id);
                    if (plb != null && plb.BaseData!=null)
                    {
                        // The role's data is replaced with the result of GameHelper.Clone on the
                        // library entry's data, then the hall's items for that entry are added.
                        role.Data = GameHelper.Clone(plb.BaseData);
                        List<MOD_Dynamic_Item> roleItems = Singleton<HallWorld>.Instance.GetItems(plb.BaseData);
                        for (int j = 0; j < roleItems.Count; j++)
                        {
                            MOD_Dynamic_Item item = roleItems[j];
                            // Items are matched by Id, so one already in the bag is neither added
                            // again nor reloaded.
                            if (role.Data.BagItems.Find(o=>o.Id==item.Id)==null)
                            {
                                role.Data.BagItems.Add(item);
                                item.Reload(role);
                                item.InState = EItemInState.InBag;
                            }
                        }
                        // The data is reloaded once, after all items are in the bag.
                        await role.Data.Reload(role);
                    }
                }
                role.IsSummonRole = true;
                // Each summon takes the current value of the shared SummonRoleIndex counter, which
                // then moves up by one.
                role.SummonIndex = SummonRoleIndex;
                SummonRoleIndex++;
                int roleCount = 0;
                int relativeIndex = 0;
                if (inAllies)
                {
                    if (!AllAllies.Contains(role))
                    {
                        AllAllies.Add(role);
                    }
                    Allies.Add(role);
                    // Sorting uses the PositionInBattle values held at this point; the new role's
                    // slot is only assigned further down.
                    Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                    roleCount = Allies.Count;
                    // Allies are counted from the back: with 3 allies and posIndex 0,
                    // relativeIndex is 3 - 1 - 0 = 2.
                    relativeIndex = roleCount - 1 - posIndex;
                }
                else
                {
                    if (!AllEnemies.Contains(role as BattleNpcRole))
                    {
                        AllEnemies.Add(role as BattleNpcRole);
                    }
                    CurWaveEnemies.Add(role as BattleNpcRole);
                    CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                    roleCount = CurWaveEnemies.Count;
                    // Enemy slots are offset by MAX_ONE_SIDE_ROLE_COUNT, so the first enemy slot
                    // gives relativeIndex 0.
                    relativeIndex = posIndex - MAX_ONE_SIDE_ROLE_COUNT;
                }
                // This list stays empty when no slot is given, so the sun lantern check after the
                // fade-in then does nothing.
                List<BattleRole> buffTriggerRoles = new List<BattleRole>();
                if (posIndex >= 0)
                {//有正式索引就设置
                    role.SetPositionInBattle(posIndex);

                    // Any room that is not a battle room is used as an explore room to place the
                    // role.
                    MOD_Entity_BattleRoom battleRoom = Room.RoomEntity as MOD_Entity_BattleRoom;
                    MOD_Entity_ExploreRoom exploreRoom = Room.RoomEntity as MOD_Entity_ExploreRoom;
                    if (battleRoom == null)
                    {
                        await exploreRoom.SetRole(role, inAllies, relativeIndex, roleCount);
                    }
                    else
                    {
                        await battleRoom.SetRole(role, inAllies, relativeIndex, roleCount);
                    }

                    // DOKill stops any DOTween tweens still running on the models of the side that
                    // received the new role.
                    if (inAllies)
                    {
                        Allies.ForEach((ally) => {
                            if (ally != null && ally.Model != null)
                            {
                                if (ally.Model.transform != null)
                                {
                                    ally.Model.transform.DOKill();
                                }
                            }
                        });
                    }
                    else
                    {
                        CurWaveEnemies.ForEach((npc) => { 
                            if (npc!= null && npc.Model != null)
                            {
                                if (npc.Model.transform != null)
                                {
                                    npc.Model.transform.DOKill();
                                }
                            }
                        });
                    }

                    // Front/back buffs are recomputed for the changed side; the trigger candidates
                    // are all allies for an ally, otherwise the current wave's enemies.
                    await UpdateFrontAndBackBuff(inAllies);
                    if (role.IsAlly)
                    {
                        buffTriggerRoles.AddRange(BattleHelper.FightContent.AllAllies);
                    }
                    else
                    {
                        buffTriggerRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                    }
                }
                if (finalEffect!=null && finalEffect.FinalEffect!=null)
                {
                    // With IsUnBlock the effect runs without being awaited and only DelayTime is
                    // waited; otherwise the whole effect finishes before the fade-in.
                    if (finalEffect.IsUnBlock)
                    {
                        _ = finalEffect.FinalEffect.Play(role, new List<BattleRole> { role });
                        await new WaitForSeconds(finalEffect.DelayTime);
                    }
                    else
                    {
                        await finalEffect.FinalEffect.Play(role, new List<BattleRole> { role }); ;
                    }
                }
                // The 0.45 second wait lets the fade-in play before buffs react to the new role.
                role.Model.PlayModelAnim("FadeIn");
                await new WaitForSeconds(0.45f);
                // Only the first role found with the sun lantern buff fires its AddSummonRole
                // trigger; the loop stops after it.
                for (int i = 0; i < buffTriggerRoles.Count; i++)
                {
                    BattleRole battleRole = buffTriggerRoles[i];
                    if (BuffHelper.HaveBuff(battleRole, GameConstants.SUNLANTERN_BUFF_ID))
                    {
                        await battleRole.TriggerBuffs(EBuffTriggerType.AddSummonRole, role);
                        break;
                    }
                }
            }
            // Reached after full setup or when no role came back, but not after the early returns
            // above; during the action stage an AI-controllable ally joins this round's control
            // list, then the hero's ChangeTeammate trigger fires.
            if (inAllies)
            {
                if (CurrentPhase == EFightPhase.ActionStage)
                {
                    if (role!=null && role.Data != null && role.Data.CanControlAI)
                    {
                        CurRoundControlRoleList.Add(role);
                        UpdateCurrentRoundControlPosition();
                    }
                }
                await Hero.TriggerBuffs(EBuffTriggerType.ChangeTeammate);
            }
        }

        public async Task QuitRole(bool playFadeAnim = true)
        {
            // Summoned roles are gathered into separate lists first, so removing them from
            // AllAllies and AllEnemies below does not disturb the loops that find them.
            List<BattleRole> roles = new List<BattleRole>();
            for (int i = 0; i < AllAllies.Count; i++)
            {
                if (AllAllies[i].IsSummonRole)
                {
                    roles.Add(AllAllies[i]);
                }
            }
            List<BattleNpcRole> npcRoles = new List<BattleNpcRole>();
            for (int i = 0; i < AllEnemies.Count; i++)
            {
                if (AllEnemies[i].IsSummonRole)
                {
                    npcRoles.Add(AllEnemies[i]);
                }
            }
            // All death animations start together, and a single 1.3 second wait covers them.
            if (playFadeAnim)
            {
                for (int i = 0; i < roles.Count; i++)
                {
                    roles[i].Model.PlayDeathModelAnim();
                }
                for (int i = 0; i < npcRoles.Count; i++)
                {
                    npcRoles[i].Model.PlayDeathModelAnim();
                }
                await new WaitForSeconds(1.3f);
            }
            for (int i = 0; i < roles.Count; i++)
            {
                if (Allies.Contains(roles[i])){
                    Allies.Remove(roles[i]);
                }
                // The role leaves the lists before its QuitTeam trigger fires, and it is
                // uninstalled last.
                AllAllies.Remove(roles[i]);
                // The role is dropped from this round's control list only during the action stage,
                // and the control position is refreshed only when it was actually in that list.
                if (CurrentPhase == EFightPhase.ActionStage)
                {
                    if (roles[i].Data != null && roles[i].Data.CanControlAI)
                    {
                        if (CurRoundControlRoleList.Contains(roles[i]))
                        {
                            CurRoundControlRoleList.Remove(roles[i]);
                            UpdateCurrentRoundControlPosition();
                        }
                    }
                }
                await roles[i].TriggerBuffs(EBuffTriggerType.QuitTeam);
                roles[i].UnInstall();
            }
            for (int i = 0; i < npcRoles.Count; i++)
            {
                if (CurWaveEnemies.Contains(npcRoles[i]))
                {
                    CurWaveEnemies.Remove(npcRoles[i]);
                }
                AllEnemies.Remove(npcRoles[i]);
                // Enemies fire their own EnemyQuitTeamInBattle trigger after leaving
                // CurWaveEnemies and AllEnemies.
                await npcRoles[i].TriggerBuffs(EBuffTriggerType.EnemyQuitTeamInBattle);
                npcRoles[i].UnInstall();
            }
        }

        /// <param name="index">目标相对战场位置</param>
        public async Task ChangeRolePosition(BattleRole role, int index)
        {
            if (role == null)
            {
                return;
            }
            // index is an absolute slot: allies accept only slots below MAX_ONE_SIDE_ROLE_COUNT
            // and enemies only slots at or above it; any other index returns with nothing changed.
            if (role.IsAlly)
            {
                if (index >= MAX_ONE_SIDE_ROLE_COUNT)
                {
                    return;
                }
                else
                {
                    List<BattleRole> agents=new List<BattleRole>();
                    bool isBehind=false;
                    // Moving to a higher slot moves each ally between the old slot (excluded) and
                    // index (included) one slot lower; moving lower moves those in [index, old
                    // slot) one higher. Example: a role at 1 moved to 3 sends the allies at 2 and
                    // 3 to 1 and 2, then takes 3.
                    if (index > role.PositionInBattle)
                    {
                        isBehind = false;
                        agents = Allies.Where(o => o.PositionInBattle <= index && o.PositionInBattle > role.PositionInBattle).ToList();
                    }
                    else if (index < role.PositionInBattle)
                    {
                        isBehind = true;
                        agents = Allies.Where(o => o.PositionInBattle >= index && o.PositionInBattle < role.PositionInBattle).ToList();
                    }
                    // When index equals the current slot, no one is shifted and the role is set to
                    // the same slot again.
                    if (agents.Count > 0)
                    {
                        for (int i = 0; i < agents.Count; i++)
                        {
                            BattleRole agent = agents[i];
                            int pos = agent.PositionInBattle;
                            int targetPos;
                            if (isBehind)
                            {
                                targetPos = pos + 1;
                            }
                            else
                            {
                                targetPos = pos - 1;
                            }
                            ChangeRolePositionInBattle(agent, targetPos);
                        }
                    }
                    ChangeRolePositionInBattle(role, index);

                    // After a 0.3 second wait, the front/back buffs of the role's side are
                    // recomputed.
                    await new WaitForSeconds(0.3f);
                    await UpdateFrontAndBackBuff(role.IsAlly);
                }
            }
            else
            {
                if (index < MAX_ONE_SIDE_ROLE_COUNT)
                {
                    return;
                }
                else
                {
                    List<BattleNpcRole> agents = new List<BattleNpcRole>();
                    bool isBehind = false;
                    // Enemies shift the same way as allies, counting only roles in CurWaveEnemies.
                    if (index > role.PositionInBattle)
                    {
                        isBehind = false;
                        agents = CurWaveEnemies.Where(o => o.PositionInBattle <= index && o.PositionInBattle > role.PositionInBattle).ToList();
                    }
                    else if (index < role.PositionInBattle)
                    {
                        isBehind = true;
                        agents = CurWaveEnemies.Where(o => o.PositionInBattle >= index && o.PositionInBattle < role.PositionInBattle).ToList();
                    }
                    if (agents.Count > 0)
                    {
                        for (int i = 0; i < agents.Count; i++)
                        {
                            BattleRole agent = agents[i];
                            int pos = agent.PositionInBattle;
                            int targetPos;
                            if (isBehind)
                            {
                                targetPos = pos + 1;
                            }
                            else
                            {
                                targetPos = pos - 1;
                            }
                            ChangeRolePositionInBattle(agent, targetPos);
                        }
                    }
                    ChangeRolePositionInBattle(role, index);
                    await new WaitForSeconds(0.3f);
                    await UpdateFrontAndBackBuff(role.IsAlly);
                }
            }
        }
    }
}
