/*
 * Implements a room on an exploration map that adds entry handling, camera setup and battle
 * placement on top of the base room. Entering runs in two steps. PreEnterRoom optionally plays the
 * leave transition, hides the running AVG presenter, takes the map camera off the hero and points
 * the room camera at the hero. LaterEnterRoom then re-enables path finding, shows the role, turns
 * it toward the room and fires the enter event. OpenRoom starts music, sizes the camera and adds
 * two render layers. The SetRole overloads move battle roles into the fight room at NodeData slot
 * transforms and choose their starting animation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public class MOD_Entity_ExploreRoom : MOD_Entity_BaseRoom
{
    public ExploreRoomConfig GetExploreConfig()
    {
        // Yields null when Config is another BaseRoomConfig subtype, and GetRoomCameraSize
        // dereferences it without a check.
        return Config as ExploreRoomConfig;
    }
    public override async Task Install(BaseRoomConfig config)
    {
        await base.Install(config);
    }

    public override bool IsExitMap()
    {
        return true;
    }

    public override async Task SetFollowCamera(Transform target)
    {
        VirtualCam.Follow = target;
        // Waits 0.7 seconds after retargeting so the camera can settle before the caller
        // continues.
        await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.7f));
    }

    public override async Task PreEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        if(isShowLoad)
            await PrefabSingleton<UISwitchPanel>.Instance.LeaveRoom();
        if (MonoSingleton<AvgPresenter>.Instance.IsRun)
        {
            await MonoSingleton<AvgPresenter>.Instance.SetActive(false);
        }

        //有虚拟相机
        if (VirtualCam != null && VirtualCam != BattleHelper.MapVirtualCam && BattleHelper.MapVirtualCam !=null && role.Model != null)
        {
            //主角已经设置为虚拟相机跟随的目标
            if (BattleHelper.MapVirtualCam.Follow == role.Model.Trans_Center ||
                BattleHelper.MapVirtualCam.Follow == role.Model.Trans_Head)
            {
                // Only clears the map camera's target when it is tracking this hero, so the room's
                // own camera can take over.
                BattleHelper.MapVirtualCam.Follow = null;
            }
        }
        // Only the map hero gets the room camera; other roles skip the 0.7 second wait.
        if (BattleHelper.MapHero == role)
            await SetFollowCamera(role.Model.Trans_Center);
    }

    public override async Task LaterEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        if(isShowLoad)
            PrefabSingleton<UISwitchPanel>.Instance.EnterRoom();
        role.PathFind.enabled = true;
        await role.SetActive(true);
        role.LookAtTarget(gameObject.transform);
        TriggerEnterRoomEvent();
    }

    public override void ActionInteractive(MOD_Entity_Hero hero)
    {
        hero.CheckEnemeyAlert();
        // The enemy alert check runs first, and if a battle starts the move trigger is skipped.
        if (hero.CheckEnterBattle())
            return;
        hero.MoveTrigger();
    }

    public override async Task OpenRoom(AudioTrigger overrideAudio = null)
    {
        if (overrideAudio == null)
        {
            Config.Auido?.PlayBgm();
        }
        else
        {
            overrideAudio.PlayBgm();
        }
        
        SetRoomCameraSize(GetRoomCameraSize());

        // OR-ing the layer bit adds Light and RoleBuff to what the camera already renders without
        // dropping other layers.
        Cam.cullingMask = Cam.cullingMask | 1 << LayerMask.NameToLayer("Light");
        Cam.cullingMask = Cam.cullingMask | 1 << LayerMask.NameToLayer("RoleBuff");
    }

    public override float GetRoomCameraSize()
    {
        Dictionary<ECameraRoomType,float> m_cameraRoomSize = BattleConfig.Instance.CameraRoomSize_PC;
        // This fallback of 2.7 is returned for any size type not handled below.
        float cameraSize = 2.7f;
        switch (GetExploreConfig().CameraSizeType)
        {
            case ECameraRoomType.SmallRoom:
            case ECameraRoomType.MediumRoom:
            case ECameraRoomType.BigRoom:
                // Preset sizes come from the PC table, and the indexer throws KeyNotFoundException
                // if the table lacks that type.
                cameraSize = m_cameraRoomSize[GetExploreConfig().CameraSizeType];
                break;
            case ECameraRoomType.Custom:
                cameraSize = GetExploreConfig().CameraSize_PC;
                break;
            default:
                break;
        }
        return cameraSize;
    }


    public async Task SwitchCamera(Game.ECameraState state)
    {
        // The look-control role object is shown only in the hero skill select state.
        CameraData.LookControlRole.gameObject.SetActive(state == Game.ECameraState.HeroSkillSelect);
        await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.6f));
    }

    #region 布局阶段处理data

    //只传对应的role，pos需要自己管理
    public async Task SetRole(List<Game.BattleRole> roleList, bool isAlly)
    {

        for (int i = 0; i < roleList.Count;i++)
        {
            var role = roleList[i];
            if (role != null)
            {
                if (role.Model == null)
                {
                    Debug.LogError("角色模型不存在:" + role.Data.Name);
                    // A missing model logs an error and skips only this role.
                    continue;
                }
                // The slot depends on the full list count and the index, so a null entry still
                // keeps its slot. For example, the ally at index 2 of 3 gets the third of three
                // slots.
                await role.Model.MapModel.EnterBattleRoom(BattleHelper.FightContent.Room, NodeData.GetPosTransform(roleList.Count, i, isAlly));

                if(!role.Model.gameObject.activeSelf)
                    role.Model.gameObject.SetActive(true);
                
                string anim = "";
                if (role.Model.MapModel.Npc != null && role.Model.MapModel.Npc.GetNpcUnitData() != null)
                {
                    var npcData = role.Model.MapModel.Npc.GetNpcUnitData();
                    if (npcData.InitAnim != null && !string.IsNullOrEmpty(npcData.InitAnim.SpriteAnimName))
                    {
                        //优先使用npc的动画名称，否则使用默认的
                        if (npcData.InitAnim.UseDefaultAnimInBattle)
                        {
                            // The npc animation is used only when UseDefaultAnimInBattle is set.
                            // Otherwise anim stays empty and the fight idle plays.
                            anim = npcData.InitAnim.SpriteAnimName;
                        }
                    }
                }
                if (string.IsNullOrEmpty(anim))
                    role.Model.PlayIdle(isFight:true);
                else
                    role.Model.PlaySpriteAnim(anim);
            }
        }
    }
    
    //pos:真正的那个无效位置
    public async Task SetRole(Game.BattleRole role, bool isAlly, int pos, int totalRoleCount)
    {
        if (role != null)
        {
            if (role.Model == null)
            {
                Debug.LogError("角色模型不存在:" + role.Data.Name);
                return;
            }
            await role.Model.MapModel.EnterBattleRoom(BattleHelper.FightContent.Room, NodeData.GetPosTransform(totalRoleCount, pos, isAlly));

            // A sprite that has a "battle_idle" clip makes it the default and plays the fight
            // idle. Any other sprite plays the normal idle.
            if (role.Model.SpriteAnim.CheckExitAnim("battle_idle"))
            {
                role.Model.SpriteAnim.DefaultName = "battle_idle";
                role.Model.PlayIdle(isFight:true);
            }
            else
            {
                role.Model.PlayIdle(isFight:false);
            }
        }
    }

    #endregion

}
