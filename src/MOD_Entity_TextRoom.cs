/*
 * Room entity presented as text through the adventure presenter rather than a visible scene. On
 * entry, PreEnterRoom activates the presenter for the hero. LaterEnterRoom then stops the hero's
 * pathfinding, shows the map hero, plays the text panel transition and refreshes the presenter
 * from the room's text config. OpenRoom only starts the background music.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Rendering;
using Game;
using Cinemachine;

#pragma warning disable
public class MOD_Entity_TextRoom : MOD_Entity_BaseRoom
{
    public TextRoomConfig GetTextConfig()
    {
        return Config as TextRoomConfig;;
    }
    
    protected override void FreshData()
    {
        
    }

    public override async Task PreEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        // Roles that are not the hero do nothing here.
        if (role as MOD_Entity_Hero == null)
        {
            return ; 
        }

        // When the room break flag is set, the presenter is left in its current state.
        if (!AvgPresenterHelper.IsAvgRoomBreak)
        {
            await MonoSingleton<AvgPresenter>.Instance.SetActive(true);
        }
    }

    public override async Task LaterEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        // LaterEnterRoom does nothing at all for roles that are not the hero, including firing the
        // enter event.
        if (role as MOD_Entity_Hero != null)
        {
            role.PathFind.enabled = false;
            PrefabSingleton<UIMapPanel>.Instance.EnergyBarCtrl.StopMove(false);
            BattleHelper.MapHero.gameObject.SetActive(true);
            if (!AvgPresenterHelper.IsAvgRoomBreak)
            { 
                // After world init, the panel shows a half-second transition before and after the
                // text content. During init, the presenter is refreshed straight away.
                if (BattleHelper.World.IsInitOver)
                {
                    PrefabSingleton<UIAvgPanel>.Instance.SetSwitchStateView(true);
                    await new WaitForSeconds(0.5f);
                    await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.TextContent, false);
                    PrefabSingleton<UIAvgPanel>.Instance.SetSwitchStateView(false);
                    await new WaitForSeconds(0.5f);
                    await MonoSingleton<AvgPresenter>.Instance.FreshPanelInfo(GetTextConfig());
                }
                else
                    MonoSingleton<AvgPresenter>.Instance.FreshPanelInfo(GetTextConfig());
            }
            // Fired for the hero whether or not the room break flag skipped the presenter steps.
            TriggerEnterRoomEvent();
        }
    }

    public override async Task OpenRoom(AudioTrigger overrideAudio = null)
    {
        // An override track replaces the room's own music. A room with no audio plays nothing.
        if (overrideAudio == null)
        { 
            if (Config.Auido != null)
              Config.Auido.PlayBgm();
        }
        else
            overrideAudio.PlayBgm();

        var vc = GetTextConfig();
    }
}
