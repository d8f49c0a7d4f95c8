/*
 * Takes a role out of its side's lineup and holds it next to the role that grabbed it, then later
 * puts it back. GrabRole removes the target from the allies or current-wave enemies, closes the
 * gap in that side's positions, and stores a GrabRoleData on the source. It then moves the
 * target's model under a "Grab" node beside the outer role of the source's side, and rechecks
 * enhancements and whether the fight is over. ClearGrabRoleData undoes this, returning the role to
 * the side saved in IsGrabRoleAlly. Both methods work on the lists held by
 * BattleHelper.FightContent, and AllGrabbedRoles holds every role currently grabbed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

namespace Game
{
    public partial class BattleFightContent
    {
        
        public async Task GrabRole(BattleRole source, BattleRole grabTarget, bool ignoreRoleTag)
        {
            if (source == null || grabTarget == null) return;
            // Passing ignoreRoleTag as true skips the CanBeGrabbed check, so a caller can grab any
            // role.
            if (!ignoreRoleTag && !grabTarget.HaveRoleTag(ERoleTag.CanBeGrabbed)) return;

            // GrabData is a single field, so any role the source already holds is released before
            // it takes a new one.
            if (source.GrabData != null)
            {
                await ClearGrabRoleData(source);
            }

            // Front and back position buffs are removed before the target leaves its lineup.
            if (BuffHelper.HaveBuff(grabTarget, GameConstants.FRONT_POS_BUFF_ID))
            {
                await BuffHelper.RemoveBuff(grabTarget, GameConstants.FRONT_POS_BUFF_ID, true, null);
            }

            if (BuffHelper.HaveBuff(grabTarget, GameConstants.BACK_POS_BUFF_ID))
            {
                await BuffHelper.RemoveBuff(grabTarget, GameConstants.BACK_POS_BUFF_ID, true, null);
            }

            BattleRole curRole = null;
            bool isAlly = false;
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                var role = BattleHelper.FightContent.Allies[i];
                if (ReferenceEquals(role, grabTarget))
                {
                    curRole = role;
                }
            }

            // The side is taken from the role's own IsAlly flag. If the target is in neither list,
            // curRole stays null, isAlly stays false, and the enemy side is renumbered below
            // anyway.
            if (curRole != null)
            {
                isAlly = curRole.IsAlly;
                BattleHelper.FightContent.Allies.Remove(curRole);
                // QuitTeam buffs fire only when the role was also in AllAllies, not just in
                // Allies.
                if (BattleHelper.FightContent.AllAllies.Contains(curRole))
                {
                    BattleHelper.FightContent.AllAllies.Remove(curRole);
                    await curRole.TriggerBuffs(EBuffTriggerType.QuitTeam);
                }
            }
            else
            {
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    var role = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (ReferenceEquals(role, grabTarget))
                    {
                        curRole = role;
                    }
                }

                if (curRole != null)
                {
                    isAlly = curRole.IsAlly;
                    BattleHelper.FightContent.CurWaveEnemies.Remove(curRole as BattleNpcRole);
                    if (BattleHelper.FightContent.AllEnemies.Contains(curRole))
                    {
                        BattleHelper.FightContent.AllEnemies.Remove(curRole as BattleNpcRole);
                        await curRole.TriggerBuffs(EBuffTriggerType.EnemyQuitTeamInBattle);
                    }
                }
            }

            // The HUD is hidden only after the 1.2 second fade-out finishes, so it vanishes
            // together with the model.
            if (grabTarget.Model != null)
            {
                grabTarget.Model.PlayModelAnim("FadeOut", 0f);
                await new WaitForSeconds(1.2f); //等待消失动画完毕
                if (grabTarget.Model.Hud != null)
                {
                    grabTarget.Model.Hud.gameObject.SetActive(false);
                }
            }

            if (isAlly)
            {
                // Sorting by the old positions and then numbering from zero closes the gap. For
                // example, allies left at 0, 2 and 3 become 0, 1 and 2, and each one is moved to
                // its new slot.
                BattleHelper.FightContent.Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    BattleHelper.FightContent.Allies[i].SetPositionInBattle(i);
                }
                BattleHelper.FightContent.Allies.ForEach(o =>
                {
                    BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle);
                });
                await new WaitForSeconds(0.3f);
            }
            else
            {
                BattleHelper.FightContent.CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    // Enemy slots start at MAX_ONE_SIDE_ROLE_COUNT, so the i-th enemy after
                    // sorting gets that value plus i.
                    BattleHelper.FightContent.CurWaveEnemies[i].SetPositionInBattle(BattleFightContent.MAX_ONE_SIDE_ROLE_COUNT + i);
                }
                BattleHelper.FightContent.CurWaveEnemies.ForEach(o =>
                {
                    BattleHelper.FightContent.ChangeRolePositionInBattle(o, o.PositionInBattle);
                });
                await new WaitForSeconds(0.3f);
            }

            source.GrabData = new GrabRoleData() { Source = source, Role = grabTarget };
            grabTarget.IsGrabbed = true;
            grabTarget.IsGrabRoleAlly = isAlly;
            // The grabbed role takes the source's position number while it is held.
            grabTarget.SetPositionInBattle(source.PositionInBattle);
            BattleHelper.FightContent.AllGrabbedRoles.Add(grabTarget);

            if (BattleHelper.FightContent.Room != null && BattleHelper.FightContent.Room.RoomEntity != null)
            {
                Transform root = null;
                if (BattleHelper.FightContent.Room.RoomEntity.NodeData != null)
                {
                    root = BattleHelper.FightContent.Room.RoomEntity.NodeData.transform;
                }
                else
                {
                    root = BattleHelper.FightContent.Room.RoomEntity.DesignRoot.transform;
                }

                if (root != null)
                {
                    // The "Grab" node is made only the first time it is needed and sits at the
                    // room root's origin. Later grabs reuse it.
                    Transform grabRoot = root.Find("Grab");
                    if (grabRoot == null)
                    {
                        GameObject grabObject = new GameObject("Grab");
                        grabObject.transform.SetParent(root);
                        grabObject.transform.localPosition = Vector3.zero;
                        grabRoot = grabObject.transform;
                    }

                    if (grabRoot != null && grabTarget.Model != null && grabTarget.Model.MapModel != null)
                    {
                        GameHelper.RestTransform(grabTarget.Model.MapModel.transform, grabRoot);
                        bool sourceIsAlly = source.IsAlly;
                        BattleRole edgeRole = null;
                        // The reference role for an ally source is at the last ally slot,
                        // Allies.Count - 1, after the gap was closed. For an enemy source it is
                        // the role at position 4.
                        if (source.IsAlly)
                        {
                            edgeRole = GetPositionRole(Allies.Count - 1);
                        }
                        else
                        {
                            edgeRole = GetPositionRole(4);
                        }

                        // X comes from the edge role's front point and Y from its base point. The
                        // offset is the absolute X of the target's front point plus 0.3. For
                        // example, with an edge front X of 2 and a target front X of -1, an ally
                        // source places the model at X 3.3, and an enemy source places it at X
                        // 0.7. In both cases the model ends up 0.3 below the base Y.
                        Vector3 basePosition = new Vector3(edgeRole.Model.Trans_Front.position.x, edgeRole.Model.Trans_Base.position.y, 0f);
                        Vector3 offset = new Vector3(Mathf.Abs(grabTarget.Model.Trans_Front.position.x) + 0.3f, sourceIsAlly ? -0.3f : 0.3f, 0f);
                        grabTarget.Model.MapModel.transform.position = sourceIsAlly ? basePosition + offset : basePosition - offset;
                        // The model faces Right when the source is an ally and Left otherwise.
                        grabTarget.Model.MapModel.FreshDir(sourceIsAlly ? ERoleDir.Right : ERoleDir.Left);
                    }
                }
            }

            await new WaitForSeconds(0.1f);

            if (grabTarget.Model != null)
            {
                grabTarget.Model.PlayModelAnim("FadeIn", 0f);
                await new WaitForSeconds(1.2f); //等待出现动画完毕
                if (grabTarget.Model.Hud != null)
                {
                    grabTarget.Model.Hud.gameObject.SetActive(true);
                }
            }

            // Enhancement effects are applied again after the lineup changed. Fight-over is
            // checked last, because removing the target may leave a side empty.
            await TriggerBattleEnhanceEffect();

            if (grabTarget.Model != null && grabTarget.Model.Hud != null)
            {
                await grabTarget.Model.Hud.ShowRoleBuff(grabTarget);
            }

            await BattleHelper.FightContent.CheckFightOver(false, true);
        }
        
        public async Task ClearGrabRoleData(BattleRole source)
        {
            // Nothing is done unless the source holds a grabbed role.
            if (source == null || source.GrabData == null || source.GrabData.Role == null) return;
            var curModel = source.GrabData.Role.Model;
            var role = source.GrabData.Role;
            bool isAlly = false;
            // The grabbed flags are cleared before the death check, so a dead role also leaves
            // AllGrabbedRoles.
            role.IsGrabbed = false;
            isAlly = role.IsGrabRoleAlly;
            if (AllGrabbedRoles.Contains(role))
            {
                AllGrabbedRoles.Remove(role);
            }

            // A dead role that is not human is not added back to any side; only its map model is
            // hidden.
            if (role.IsDeath && !role.Data.IsHuman)
            {
                if (curModel != null && curModel.MapModel != null)
                {
                    await curModel.MapModel.SetActive(false);
                }
                return;
            }

            // A returning ally goes to the last ally slot. A returning enemy goes to position 4.
            int addPositionIndex = 0;
            if (isAlly)
            {
                BattleHelper.FightContent.Allies.Add(role);
                BattleHelper.FightContent.AllAllies.Add(role);
                // Adding the role can push a side over MAX_ONE_SIDE_ROLE_COUNT, and
                // RemoveEarliestSummonRole trims it. The ally index is read after this, so it
                // matches the trimmed count.
                if (BattleHelper.FightContent.Allies.Count > BattleFightContent.MAX_ONE_SIDE_ROLE_COUNT)
                {
                    await RemoveEarliestSummonRole(true);
                }
                addPositionIndex = BattleHelper.FightContent.Allies.Count - 1;
            }
            else
            {
                BattleHelper.FightContent.CurWaveEnemies.Add(role as BattleNpcRole);
                BattleHelper.FightContent.AllEnemies.Add(role as BattleNpcRole);
                if (BattleHelper.FightContent.CurWaveEnemies.Count > BattleFightContent.MAX_ONE_SIDE_ROLE_COUNT)
                {
                    await RemoveEarliestSummonRole(false);
                }
                addPositionIndex = 4;
            }
            
            // The position number is set before the fade-out and before AddRoleToPosition moves
            // the model.
            role.SetPositionInBattle(addPositionIndex);
            if (curModel != null)
            {
                curModel.PlayModelAnim("FadeOut", 0f);
                await new WaitForSeconds(1.2f); //等待消失动画完毕
            }

            if (curModel != null && curModel.MapModel != null)
            {
                // Here the facing follows the returned role's own side, while GrabRole used the
                // source's side.
                curModel.MapModel.FreshDir(isAlly ? ERoleDir.Right : ERoleDir.Left);
            }
            
            await AddRoleToPosition(role, addPositionIndex);

            if (curModel != null)
            {
                curModel.PlayModelAnim("FadeIn", 0f);
                await new WaitForSeconds(1.2f); //等待出现动画完毕
            }
            
            await TriggerBattleEnhanceEffect();
            // GrabData is cleared only after the role has been placed and the enhancement effects
            // have run.
            source.GrabData = null;
        }
    }
}
