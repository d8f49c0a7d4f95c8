/*
 * Room entity shown as a visible scene through a virtual camera. The optional VisualRoomConfig
 * supplies the camera size, the camera position, a person dialog key and a flag to keep the follow
 * target. Entry wraps the load in the switch panel's leave and enter transitions, and hides and
 * halts the entering role. OpenRoom plays the music, sets up the camera, opens the optional dialog
 * and then waits half a second.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Rendering;
using Game;
using Cinemachine;

#pragma warning disable
public class MOD_Entity_VisualRoom : MOD_Entity_BaseRoom
{
    public VisualRoomConfig GetVisualConfig()
    {
        return Config as VisualRoomConfig;
    }

    protected override void FreshData()
    {
        base.FreshData();
    }

    public override float GetRoomCameraSize()
    {
        var vc = GetVisualConfig();
        // Without a visual config, the size falls back to the current virtual camera's
        // orthographic size, or to 3.81 when there is no camera.
        if (vc == null)
        {
            if(VirtualCam)
               return VirtualCam.m_Lens.OrthographicSize * 1.0f; 
            else
               return 3.81f;
        }
        else
        {
            return vc.CameraSize;
        }
    }

    public override async Task PreEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        // The leave transition runs only when loading is shown. It pairs with the EnterRoom call
        // in LaterEnterRoom.
        if (isShowLoad)
        {
            await PrefabSingleton<UISwitchPanel>.Instance.LeaveRoom();
        }
    }

    public override async Task LaterEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        if (isShowLoad)
        {
            PrefabSingleton<UISwitchPanel>.Instance.EnterRoom();
        }
        // Any role entering, not only the hero, has pathfinding disabled and is hidden.
        role.PathFind.enabled = false;
        await role.SetActive(false);
        PrefabSingleton<UIMapPanel>.Instance.EnergyBarCtrl.StopMove(false);
        TriggerEnterRoomEvent();
    }

    public override async Task OpenRoom(AudioTrigger overrideAudio = null)
    {
        if (overrideAudio == null)
        { 
            if (Config.Auido != null)
              Config.Auido.PlayBgm();
        }
        else
            overrideAudio.PlayBgm();

        var vc = GetVisualConfig();
        // The size is set from GetRoomCameraSize, so it also follows the fallback when there is no
        // visual config.
        SetRoomCameraSize(GetRoomCameraSize());
        if (vc != null)
        {
             // The config position is applied to the camera's local position and only when a
             // config exists.
             VirtualCam.transform.localPosition = vc.CameraPos;
        }

        // The dialog opens only for a non-empty key, and it is awaited before the final wait.
        if (vc != null && !string.IsNullOrEmpty(vc.PersonDialogKey))
        {
            await PrefabSingleton<UIPersonRoomPanel>.Instance.Open(vc.PersonDialogKey);
        }

        await new WaitForSeconds(0.5f);
    }

    public override async Task SetFollowCamera(Transform target)
    {
        if (Config != null)
        {
            var vc = Config as VisualRoomConfig;
            // The flag leaves the current follow target in place and also skips the 0.2 second
            // wait.
            if (vc != null && vc.IsNotSetCamTarget)
            {
                return;
            }
        }

        VirtualCam.Follow = target;
        await new WaitForSeconds(0.2f);
    }
}
