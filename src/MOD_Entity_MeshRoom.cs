/*
 * Room entity for heroes entering a mesh map. Before entry it activates the AVG presenter; after
 * entry it stops pathfinding, marks the room's mesh node as current, refreshes the presenter and
 * fires the rule-module and room enter events. Both entry hooks ignore roles that are not heroes.
 * When AvgPresenterHelper.IsAvgRoomBreak is set, they skip the presenter work and the events.
 */
using System.Threading.Tasks;
using MOD;
using UnityEngine;

//文本地图MOD实体类
public class MOD_Entity_MeshRoom : MOD_Entity_TextRoom
{
    public MeshRoomConfig GetMeshMapConfig()
    {
        return Config as MeshRoomConfig;
    }

    protected override void FreshData()
    {
    }

    public override async Task PreEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        //英雄进入房间

        MOD_Entity_Hero hero = role as MOD_Entity_Hero;

        if (hero == null)
        {
            return;
        }

        if (!AvgPresenterHelper.IsAvgRoomBreak)
        {
            await MonoSingleton<AvgPresenter>.Instance.SetActive(true);
        }
    }

    public override async Task LaterEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        MOD_Entity_Hero hero = role as MOD_Entity_Hero;

        if (hero == null)
        {
            return;
        }

        hero.PathFind.enabled = false;

        PrefabSingleton<UIMapPanel>.Instance.EnergyBarCtrl.StopMove(false);
        hero.LookAtTarget(DesignRoot.transform);

        hero.gameObject.SetActive(true);

        role.Room.AddEnterRoomRecord();

        // The mesh node keyed by this room's RoomKey is flagged as the current position; if no
        // node matches, this step is skipped.
        UIMeshMapNodeElement elementNode = PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.GetNodeElement(Config.RoomKey);

        if (elementNode != null)
        {
            elementNode.SetCurPos(true);
        }

        if (AvgPresenterHelper.IsAvgRoomBreak)
        {
            return;
        }

        // Once the world has finished initialising, the presenter info is refreshed and the panel
        // is shown as a mesh map before the events fire. During initialisation only the presenter
        // info is refreshed, without waiting, and the panel is not shown here.
        if (BattleHelper.World.IsInitOver)
        {
            await MonoSingleton<AvgPresenter>.Instance.FreshPanelInfo(GetMeshMapConfig());
            await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.MeshMap, false);
            MonoSingleton<AvgPresenter>.Instance.IsMoveToRoom = false;
            await TriggerEnterRuleModuleRoomEvent();
            TriggerEnterRoomEvent();
        }
        else
        {
            MonoSingleton<AvgPresenter>.Instance.FreshPanelInfo(GetMeshMapConfig());
            await TriggerEnterRuleModuleRoomEvent();
            TriggerEnterRoomEvent();
        }
    }

    public override async Task OpenRoom(AudioTrigger overrideAudio = null)
    {
        // An explicit override track takes precedence; otherwise the config's own audio plays if
        // set, and with neither no music starts.
        if (overrideAudio == null)
        {
            if (Config.Auido != null)
            {
                Config.Auido.PlayBgm();
            }
        }
        else
        {
            overrideAudio.PlayBgm();
        }

        GetMeshMapConfig();
    }

    public MeshRoomTipConfigData.MeshRoomTipSwitchData GetValidTipSwitchData()
    {
        var config = GetMeshMapConfig();
        if (config != null && config.RoomTipConfigData != null && config.RoomTipConfigData.SwitchDatas != null)
        {
            for (int i = 0; i < config.RoomTipConfigData.SwitchDatas.Count; i++)
            {
                var data = config.RoomTipConfigData.SwitchDatas[i];
                // Entries with null or empty Checks are never chosen, so the result is the first
                // entry whose checks all pass; for checks [pass, fail] the entry is rejected and
                // the loop moves on.
                if (data.Checks != null && data.Checks.Count > 0)
                {
                    bool isReach = true;
                    for (int j = 0; j < data.Checks.Count; j++)
                    {
                        if (!data.Checks[j].IsReach(BattleHelper.MapHero))
                        {
                            isReach = false;
                            break;
                        }
                    }

                    if (isReach)
                    {
                        return data;
                    }
                }
            }
        }

        return null;
    }
}
