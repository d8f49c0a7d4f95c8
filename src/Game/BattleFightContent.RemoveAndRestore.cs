using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;
using LitJson;
using System.Linq;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace Game
{
    /// <summary>
    /// 战斗的固定内容
    /// </summary>
    public partial class BattleFightContent
    {
        /// <summary>
        /// Stage one of taking a combatant off the field: drops its front and back position buffs,
        /// unlinks it from its side's lists, fades it out, packs the rest of that side into
        /// consecutive slots, then files it under a fresh key that is handed to callBack.
        /// StartJoinRoleStage2 needs that key to bring the same role back.
        /// </summary>
        public async Task RemoveBattleRole(BattleRole role, UnityAction<string> callBack)
        {
            BattleRemovedRole removedRole = new BattleRemovedRole();
            // The side is recorded here, before the role is unlinked; the local isAlly further
            // down stays false unless the role is found in one of the lists.
            removedRole.IsAlly = role.IsAlly;
            if (BuffHelper.HaveBuff(role, GameConstants.FRONT_POS_BUFF_ID))
            {
                await BuffHelper.RemoveBuff(role, GameConstants.FRONT_POS_BUFF_ID);
            }
            if (BuffHelper.HaveBuff(role, GameConstants.BACK_POS_BUFF_ID))
            {
                await BuffHelper.RemoveBuff(role, GameConstants.BACK_POS_BUFF_ID);
            }
            // Allies are searched first and enemies only when no ally matches, so the role leaves
            // just one side's lists.
            BattleRole battleRole = null;
            bool isAlly = false;
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                var cur = BattleHelper.FightContent.Allies[i];
                if (cur == role)
                {
                    battleRole = cur;
                }
            }
            if (battleRole != null)
            {
                isAlly = battleRole.IsAlly;
                BattleHelper.FightContent.Allies.Remove(battleRole);
                if (BattleHelper.FightContent.AllAllies.Contains(battleRole))
                {
                    BattleHelper.FightContent.AllAllies.Remove(battleRole);
                    // QuitTeam buffs fire only when the role was still in AllAllies, so a role
                    // missing from that list leaves without triggering them.
                    await battleRole.TriggerBuffs(EBuffTriggerType.QuitTeam);
                }
            }
            else
            {
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    var cur = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (cur == role)
                    {
                        battleRole = cur;
                    }
                }
                if (battleRole != null)
                {
                    isAlly = battleRole.IsAlly;
                    BattleHelper.FightContent.CurWaveEnemies.Remove(battleRole as BattleNpcRole);
                    if (BattleHelper.FightContent.AllEnemies.Contains(battleRole))
                    {
                        BattleHelper.FightContent.AllEnemies.Remove(battleRole as BattleNpcRole);
                    }
                }
            }

            // The 1.2 second wait lets the fade-out play before the HUD and map model are hidden;
            // shortening it cuts the animation off.
            if(role.Model != null)
            {
                role.Model.PlayModelAnim("FadeOut");
                await new WaitForSeconds(1.2f);
                if (role.Model.Hud != null)
                { 
                    role.Model.Hud.gameObject.SetActive(false);
                }
                await role.Model.MapModel.SetActive(false);
            }
               

            // If the role was found in neither list, isAlly stays false and the enemy side is
            // repacked even when an ally was passed in.
            if (isAlly)
            {
                //刷新左右两边布局
                BattleHelper.FightContent.Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    var cur = BattleHelper.FightContent.Allies[i];
                    cur.SetPositionInBattle(i);
                }
                BattleHelper.FightContent.Allies.ForEach(o => BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle));
                await new WaitForSeconds(0.3f);
            }
            else
            {
                //刷新左右两边布局
                BattleHelper.FightContent.CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    var cur = BattleHelper.FightContent.CurWaveEnemies[i];
                    // Enemies take slots from MAX_ONE_SIDE_ROLE_COUNT upward, so they sit after
                    // every ally slot. For example, with a limit of 5 the three remaining enemies
                    // end up in slots 5, 6 and 7.
                    cur.SetPositionInBattle(MAX_ONE_SIDE_ROLE_COUNT + i);
                }
                BattleHelper.FightContent.CurWaveEnemies.ForEach(o => BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle));
                await new WaitForSeconds(0.3f);
            }


            // The key is the GUID as 32 upper-case hex digits with no dashes. It only has to be
            // unique among AllRemovedRoles for the Find in StartJoinRoleStage2.
            var guid = Guid.NewGuid();
            string key = guid.ToString().Replace("-", "").ToUpper();
            removedRole.LinkKey = key;
            removedRole.Role = role;
            AllRemovedRoles.Add(removedRole);


            callBack?.Invoke(key);
        }

        /// <summary>
        /// Stage two: brings back the role filed under key. An unknown key, or one already used,
        /// does nothing. The side comes from isAlly rather than from the stored IsAlly, so the
        /// caller chooses which team the role rejoins.
        /// </summary>
        public async Task RestoreBattleRole(string key, bool isAlly)
        {
            var removedRole = AllRemovedRoles.Find(o => o.LinkKey == key);
            if (removedRole != null)
            {
                // The entry is removed before anything is awaited, so the same key cannot bring
                // the role back twice.
                AllRemovedRoles.Remove(removedRole);
                if (isAlly)
                {
                    BattleHelper.FightContent.Allies.Add(removedRole.Role);
                    BattleHelper.FightContent.AllAllies.Add(removedRole.Role);
                    // Rejoining can push a side over MAX_ONE_SIDE_ROLE_COUNT; the earliest summon
                    // on that side is then dropped before the slots are repacked.
                    if (BattleHelper.FightContent.Allies.Count > MAX_ONE_SIDE_ROLE_COUNT)
                    {
                        await BattleHelper.FightContent.RemoveEarliestSummonRole(true);
                    }
                }
                else
                {
                    // On the enemy side a role that is not a BattleNpcRole becomes null after the
                    // cast, and that null is what gets added to the enemy lists.
                    BattleNpcRole battleRole = removedRole.Role as BattleNpcRole;
                    BattleHelper.FightContent.CurWaveEnemies.Add(battleRole);
                    BattleHelper.FightContent.AllEnemies.Add(battleRole);
                    if (BattleHelper.FightContent.CurWaveEnemies.Count > MAX_ONE_SIDE_ROLE_COUNT)
                    {
                        await BattleHelper.FightContent.RemoveEarliestSummonRole(false);
                    }
                }

                // Sorting by the old PositionInBattle keeps the rejoined role near its former
                // place. It still holds the slot it had when it was taken off.
                if (isAlly)
                {
                    //刷新左右两边布局
                    BattleHelper.FightContent.Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                    {
                        var cur = BattleHelper.FightContent.Allies[i];
                        cur.SetPositionInBattle(i);
                    }
                    BattleHelper.FightContent.Allies.ForEach(o => BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle));
                    await new WaitForSeconds(0.3f);
                }
                else
                {
                    //刷新左右两边布局
                    BattleHelper.FightContent.CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                    {
                        var cur = BattleHelper.FightContent.CurWaveEnemies[i];
                        cur.SetPositionInBattle(MAX_ONE_SIDE_ROLE_COUNT + i);
                    }
                    BattleHelper.FightContent.CurWaveEnemies.ForEach(o => BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle));
                    await new WaitForSeconds(0.3f);
                }

                if (removedRole.Role.Model != null && removedRole.Role.Model.MapModel != null)
                {
                    // Allies face right and enemies face left, matching the sides they stand on.
                    removedRole.Role.Model.MapModel.FreshDir(isAlly ? ERoleDir.Right : ERoleDir.Left);
                }
                if (removedRole.Role.Model != null)
                {
                    removedRole.Role.Model.PlayModelAnim("FadeIn");
                    await new WaitForSeconds(1.2f);
                    if (removedRole.Role.Model.Hud != null)
                    { 
                        removedRole.Role.Model.Hud.gameObject.SetActive(true);
                    }
                   await removedRole.Role.Model.MapModel.SetActive(true);
                }
                
            }

        }
#if OTHER_VERSION // another version's summon (AllyMainRole, RoleInfo, Entity_MapEntity_Builder); no callers, the game's is in BattleFightContent.SummonAndQuit.cs
        /// <summary>
        /// Summons a partner or an enemy into posIndex. The last non-main ally, or the last enemy
        /// of the wave, is faded out first to free room for it. A partner gets 80% of the
        /// summoner's ATK, while an enemy gets the summoner's full ATK.
        /// </summary>
        public async Task AddSummonOrEnemyRole(int id, int posIndex
            , bool isPartner, string coverRoleKey, BattleRole orginRole,
            UnityAction<BattleRole> callBack, BattleSkillEvent.RoleEffectShowData finalEffect)
        {
            BattleRole role = null;
            if (isPartner) 
            { 
                // ForEach keeps overwriting role, so the last ally in the list that is not an
                // AllyMainRole is the one replaced. Allies are dropped from Allies only here,
                // while AllAllies keeps them.
                BattleHelper.FightContent.Allies.ForEach(o => {
                    if (!(o is AllyMainRole))
                    {
                        role = o;
                    }
                });
                BattleHelper.FightContent.Allies.Remove(role);
            }
            else
            {
                // The last enemy of the current wave is the one replaced. If the wave is empty,
                // role stays null and nothing fades out.
                BattleHelper.FightContent.CurWaveEnemies.ForEach(o => { role = o; });
                BattleHelper.FightContent.CurWaveEnemies.Remove(role as BattleNpcRole);
                BattleHelper.FightContent.AllEnemies.Remove(role as BattleNpcRole);
            }
        
            if (role != null && role.Model != null)
            {
                role.Model.PlayModelAnim(EntityEvent.FadeOut,  0.8f);
                await new WaitForSeconds(0.8f);
                if (role.Model.Hud != null)
                {
                    role.Model.Hud.gameObject.SetActive(false);
                }
                await role.Model.MapModel.SetActive(false);
            }

            GameObject resModelObj = null;
            if (isPartner)
            {
                var partner = PartnerLibraryData.AllPartnerDataList.Find(o => o.BaseData.ConfigId == id);
                await partner.LoadPrefabModel();
                resModelObj = partner.BaseResModelObj;
            }
            else
            {
                // Enemies always load the shared "BattleEnemy" NPC prefab; id is used only to
                // build the role.
                await Module.ResourceModule.LoadAsync("NPC", "BattleEnemy", o => resModelObj = o);
            }
            if (resModelObj != null)
            {
                BattleNpcRole enemyRole;
                var model = resModelObj.GetDyComponent<Entity_Role>();
                if (isPartner)
                {
                    var partner = PartnerLibraryData.AllPartnerDataList.Find(o => o.BaseData.ConfigId == id);
                    enemyRole = new BattleNpcRole(model, partner.BaseData.ConfigId);
                }
                else
                {
                    enemyRole = new BattleNpcRole(model, id);
                }
                var globalPosition = BattleHelper.FightContent.GetRolePositonInBattle(posIndex, isPartner);
                string dir;
                if (!string.IsNullOrEmpty(enemyRole.RoleInfo.BaseData.Entity.Dir))
                {
                    if (enemyRole.RoleInfo.BaseData.Entity.Dir.Contains("@"))
                    {
                        // A Dir containing '@' uses its second part as a flag: 1 means Right and
                        // any other number means Left. That part must parse as an int or int.Parse
                        // throws.
                        dir = int.Parse(enemyRole.RoleInfo.BaseData.Entity.Dir.Split('@')[1]) == 1 ? "Right" : "Left";

                    }
                    else
                    {
                        dir = enemyRole.RoleInfo.BaseData.Entity.Dir;
                    }
                }
                else
                {
                    // With no configured Dir, partners default to facing left and enemies to
                    // facing right.
                    dir = isPartner ? "Left" : "Right";
                }
                model.MapModel = await Entity_MapEntity_Builder.Instance.AddMapEntity(resModelObj, globalPosition, dir, enemyRole.RoleBattleLayer, EntityEvent.FadeIn);
                await new WaitForSeconds(0.8f);
                if (model.Hud != null)
                {
                    model.Hud.gameObject.SetActive(true);
                }
                await model.MapModel.SetActive(true);
                // posIndex is set only after the model is shown, and it sets the order for the
                // repack below.
                enemyRole.PositionInBattle = posIndex;
                enemyRole.RoleInfo.RoleInBattle = enemyRole;
                // For example, a summon with 1200 CurHp at this point gets MaxPartnerHp 1200.
                enemyRole.MaxPartnerHp = enemyRole.CurHp;
                if (isPartner)
                {
                    BattleHelper.FightContent.Allies.Add(enemyRole);
                    BattleHelper.FightContent.AllAllies.Add(enemyRole);
                    if (BattleHelper.FightContent.Allies.Count > MAX_ONE_SIDE_ROLE_COUNT)
                    {
                        await BattleHelper.FightContent.RemoveEarliestSummonRole(true);
                    }

                    // For example, a summoner with 1000 ATK gives the partner an OriginAtk of 800;
                    // the cast drops any fraction.
                    enemyRole.RoleInfo.BaseData.AttributeInfo.OriginAtk = (int)(orginRole.ATK * 0.8);
                    enemyRole.RoleInfo.BaseData.AttributeInfo.FinalAtkAdd = 0;

                    //此相关属性来自被召唤的目标
                    enemyRole.RoleGroup = orginRole.RoleGroup;
                    enemyRole.GroupId = orginRole.GroupId;

                    //召唤的伙伴默认追随召唤者  主线任务中的伙伴可能是不追随主角的
                    enemyRole.FollowRoleKey = orginRole.Model.Key;
                    enemyRole.FollowOffset = orginRole.FollowOffset;
                }
                else
                {
                    BattleHelper.FightContent.CurWaveEnemies.Add(enemyRole);
                    BattleHelper.FightContent.AllEnemies.Add(enemyRole);
                    if (BattleHelper.FightContent.CurWaveEnemies.Count > MAX_ONE_SIDE_ROLE_COUNT)
                    {
                        await BattleHelper.FightContent.RemoveEarliestSummonRole(false);
                    }
                    enemyRole.RoleInfo.BaseData.AttributeInfo.OriginAtk = orginRole.ATK;
                    enemyRole.RoleInfo.BaseData.AttributeInfo.FinalAtkAdd = 0;
                }
                // Slots are repacked only when no coverRoleKey is given; with a key the new role
                // keeps posIndex as it is.
                if (string.IsNullOrEmpty(coverRoleKey))
                {
                    if (isPartner)
                    {
                        BattleHelper.FightContent.Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            var cur = BattleHelper.FightContent.Allies[i];
                            cur.SetPositionInBattle(i);
                        }
                        BattleHelper.FightContent.Allies.ForEach(o => BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle));
                        await new WaitForSeconds(0.3f);
                    }
                    else
                    {
                        BattleHelper.FightContent.CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            var cur = BattleHelper.FightContent.CurWaveEnemies[i];
                            cur.SetPositionInBattle(MAX_ONE_SIDE_ROLE_COUNT + i);
                        }
                        BattleHelper.FightContent.CurWaveEnemies.ForEach(o => BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle));
                        await new WaitForSeconds(0.3f);
                    }
                }

                callBack?.Invoke(enemyRole);
            }
        }
#endif
    }
}
