/*
 * Map node unit that keeps its persistent state in the battle record. Install settles the node's
 * save key and moves any unit record stored under the legacy key. It then creates a default save
 * record, installs the base unit and reloads from the saved location. Scene item tips are tracked
 * by index in the save record, and each show or hide reapplies visibility to every bound object.
 * Action options come from the node's event tags plus a bound NPC's own options.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using MOD;

public class MOD_Entity_Node : MOD_Entity_BaseUnit
{
    /// <summary>
    /// The fallback instance is created anew on each read and is not stored here.
    /// </summary>
    public NodeSaveRecordData CurrentRecordData => GetSaveRecord<NodeSaveRecordData>() ?? new NodeSaveRecordData();

    public MOD_Data_Node GetNodeData()
    {
        return Data as MOD_Data_Node;
    }

    public MOD_Data_MapNode GetMapData()
    {
        return Data as MOD_Data_MapNode;
    }

    public override async Task Install(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        // The legacy key joins the room data key, object name and unit data key, so "R1", "Door",
        // "K" gives "R1_Door_K". A unit with a non-empty Key keeps the legacy key; otherwise
        // GetKey is used, falling back to the legacy key when that is empty.
        string oldKey = GetOldSaveKey(unitData, room);
        string key = "";
        if (string.IsNullOrEmpty(unitData.Key))
        {
            key = unitData.GetKey();
            if (string.IsNullOrEmpty(key))
            {
                key = oldKey;
            }
        }
        else
        {
            key = oldKey;
        }

        Key = key;
        // When the key changed, the unit record under the legacy key is moved to the new key,
        // overwriting any entry already there.
        if (key != oldKey && BattleHelper.Record.AllUnitRecordMap.ContainsKey(oldKey))
        {
            UnitRecordData data = BattleHelper.Record.AllUnitRecordMap[oldKey];
            if (!BattleHelper.Record.AllUnitRecordMap.ContainsKey(key))
            {
                BattleHelper.Record.AllUnitRecordMap.Add(key, data);
            }
            else
            {
                BattleHelper.Record.AllUnitRecordMap[key] = data;
            }

            BattleHelper.Record.AllUnitRecordMap.Remove(oldKey);
        }

        // The save record must exist before base install and Reload, because Reload reads its
        // location and _AutoActiveSceneItemTips writes into it.
        InstallSaveRecord(unitData, room);

        await base.Install(unitData, room);
        _AutoActiveSceneItemTips();
        await Reload();
    }

    public virtual void InstallSaveRecord(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        if (GetSaveRecord<NodeSaveRecordData>() == null)
        {
            // Captures the object's current activity, parent, position and room as the starting
            // location; a SeekerLayer of None is stored as Base.
            BattleHelper.Record.AllUnitSaveRecordMap.Add(Key, new NodeSaveRecordData
            {
                Loaction = new LocationRecordData()
                {
                    IsActive = gameObject.activeSelf,
                    Parent = transform.parent,
                    Pos = transform.position,
                    RoomKey = room.Data.DataKey
                },
                SeekerLayer = unitData.SeekerLayer == ESeekerType.None ? ESeekerType.Base : unitData.SeekerLayer
            });
        }
    }

    public override async Task UnInstall()
    {
        await base.UnInstall();
        ClearFxItemTip();
    }

    public override async Task Reload()
    {
        await base.Reload();
        await UseLocationRecord(CurrentRecordData.Loaction, true);
        // Transfer nodes get their power data seeded once from the data's repeat and consume
        // settings; an existing saved value is kept.
        if (Data != null && Data is MOD_Data_TransferMapNode && CurrentRecordData.MapPowerData == null)
        {
            var tempMapPowerData = new NodeMapPowerData();
            var tempData = Data as MOD_Data_TransferMapNode;
            if (tempData != null)
            {
                tempMapPowerData.IsRepeatConsume = tempData.IsRepeatConsume;
                tempMapPowerData.Consume = tempData.Consume;
            }

            CurrentRecordData.MapPowerData = tempMapPowerData;
        }
    }

    public override async Task SetActive(bool active)
    {
        await base.SetActive(active);
        _AutoActiveSceneItemTips();
    }

    /// <summary>
    /// For each scene item whose bind resolves in this room, finds or creates its record by index.
    /// A new record starts active only if both the bound object and this node are active. The
    /// stored state is then reapplied through ActiveSceneItemNode, which refreshes all tips.
    /// </summary>
    private void _AutoActiveSceneItemTips()
    {
        var items = GetNodeData().SceneItems;
        if (items == null)
        {
            return;
        }

        for (int i = 0; i < items.Count; i++)
        {
            var bind = items[i].GetBind(Room);
            if (bind != null)
            {
                var find = CurrentRecordData.SceneItemActive.Find(o => o.Index == i);
                if (find == null)
                {
                    find = new SceneItemRecordData
                    {
                        Index = i,
                        IsActive = bind.gameObject.activeSelf && gameObject.activeSelf
                    };
                    CurrentRecordData.SceneItemActive.Add(find);
                }

                ActiveSceneItemNode(i, find.IsActive);
            }
        }
    }

    [Button("预览物品提示效果")]
    public void PreviewSceneItemTip_Editor()
    {
        ClearPreviewSceneItemTip_Editor();
        GameObject sceneTipRoot = new GameObject("SceneTipRoot");
        GameHelper.RestTransform(sceneTipRoot.transform, transform.root.transform.Find("TimeLine/ArtRoot"));
        for (int i = 0; i < GetNodeData().SceneItems.Count; i++)
        {
            var item = GetNodeData().SceneItems[i];
            GameObject effect = GameHelper.Alloc<GameObject>("Effect/FX/SearchTip/FX_Searchitemtip");
            GameHelper.RestTransform(effect.transform, sceneTipRoot.transform);
            effect.transform.position = item.Bind.position + item.Offset;
            _cacheItemTips.Add(item.Bind, effect);
        }
    }

    [Button("清理物品提示效果")]
    public void ClearPreviewSceneItemTip_Editor()
    {
        ClearFxItemTip();
        var sceneTipRoot = transform.root.transform.Find("TimeLine/ArtRoot/SceneTipRoot");
        if (sceneTipRoot != null)
        {
            GameHelper.Recycle(sceneTipRoot.transform, true);
        }
    }

    [Button("刷新当前物品配置")]
    public void FreshSceneItemTip_Editor()
    {
        for (int i = 0; i < GetNodeData().SceneItems.Count; i++)
        {
            GetNodeData().SceneItems[i].FreshPath();
        }
    }

    public void ClearFxItemTip()
    {
        for (int i = 0; i < CurrentRecordData.SceneItemActive.Count; i++)
        {
            SceneItemRecordData item = CurrentRecordData.SceneItemActive[i];
            if (item.Index < GetNodeData().SceneItems.Count)
            {
                var tip = GetNodeData().SceneItems[item.Index];
                var bind = tip.GetBind(Room);
            }
        }

        // Every cached preview effect is recycled and the cache emptied, so a later preview starts
        // from nothing.
        foreach (var tip in _cacheItemTips)
        {
            GameHelper.Recycle(tip.Value.transform, true);
        }

        _cacheItemTips.Clear();
    }

    public void ActiveSceneItemNode(int index, bool active)
    {
        // An index with no record is not added here; the refresh still runs.
        var item = CurrentRecordData.SceneItemActive.Find(o => o.Index == index);
        if (item != null)
        {
            item.IsActive = active;
        }

        FreshSceneItemTip();
    }

    public void FreshSceneItemTip()
    {
        for (int i = 0; i < CurrentRecordData.SceneItemActive.Count; i++)
        {
            SceneItemRecordData item = CurrentRecordData.SceneItemActive[i];
            // Records whose index lies beyond the current item list are skipped; missing items or
            // binds are logged and skipped without stopping the loop.
            if (item.Index < GetNodeData().SceneItems.Count)
            {
                var tip = GetNodeData().SceneItems[item.Index];
                if (tip == null)
                {
                    Debug.LogError(gameObject.name + "节点丢失" + item.Index.ToString());
                    continue;
                }

                var bind = tip.GetBind(Room);
                if (bind == null)
                {
                    Debug.LogError(gameObject.name + "道具节点丢失" + item.Index.ToString());
                    continue;
                }

                bind.gameObject.SetActive(item.IsActive);
            }
        }
    }

    public override bool IsExitActionOptions()
    {
        var mapNode = GetNodeData();
        var eventData = mapNode.EventData;
        // Tags count only if some tag has a config that is not OnlyTriggerConfig and whose
        // CheckCreatOption passes for this node; the base key update calls run before the search.
        if (eventData != null && eventData.Tags != null && eventData.Tags.Tags != null)
        {
            eventData.Tags.UpdataTagBaseKey();
            eventData.Tags.CheckTagUseOldBaseKeyMode();
            if (eventData.Tags.Tags.Find(o => o != null && o.Config != null && !(o.Config is GamePlayTag.OnlyTriggerConfig) && o.Config.CheckCreatOption(this)) != null)
            {
                return true;
            }
        }

        // Without a qualifying tag, the answer falls to the bound NPC, and is false when none is
        // bound or found.
        if (string.IsNullOrEmpty(mapNode.BindNpc) || BattleHelper.GetTarNpcModel(mapNode.BindNpc) == null)
        {
            return false;
        }

        return BattleHelper.GetTarNpcModel(mapNode.BindNpc).IsExitActionOptions();
    }

    public override OperationViewData GetTagOptions(bool isForce = false)
    {
        OperationViewData result = new OperationViewData();
        var mapNode = GetNodeData();
        var eventData = mapNode.EventData;
        if (eventData != null && eventData.Tags != null)
        {
            eventData.Tags.GetOption(this, result.Options, isForce);
        }

        if (string.IsNullOrEmpty(mapNode.BindNpc) || BattleHelper.GetTarNpcModel(mapNode.BindNpc) == null)
        {
            return result;
        }

        MOD_Entity_Npc npc = BattleHelper.GetTarNpcModel(mapNode.BindNpc);
        OperationViewData selfOptions = npc.GetSelfOptions(false);
        OperationViewData npcOptions = new OperationViewData();
        npcOptions.Options.AddRange(selfOptions.Options);
        // If the NPC refuses relations, only its own options are returned and the node's tag
        // options are dropped; otherwise the NPC options are appended after the tag options.
        if (npc.IsRefuseRelation)
        {
            return npcOptions;
        }

        result.Options.AddRange(npcOptions.Options);
        return result;
    }

    /// <summary>
    /// Both overloads run the node's event triggers for the given type and do nothing when the node
    /// has no event data.
    /// </summary>
    public async Task OnTriggerEvent(GamePlayEvent.TriggerEvent.ETriggerType type)
    {
        var eventData = GetNodeData().EventData;
        if (eventData != null)
        {
            await GamePlayEvent.MapEventHelper.OnTriggerEvent(eventData.Triggers, type, this);
        }
    }

    public async Task OnTriggerEvent(EGameEvent_BattleTrigger type)
    {
        var eventData = GetNodeData().EventData;
        if (eventData != null)
        {
            await GamePlayEvent.MapEventHelper.OnTriggerEvent(eventData.Triggers, type, this);
        }
    }

    public virtual string GetOldSaveKey(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        return room.Data.DataKey + "_" + gameObject.name + "_" + unitData.Key;
    }

    /// <summary>
    /// Maps each scene item's bind transform to the effect spawned for it by the editor preview.
    /// </summary>
    private Dictionary<Transform, GameObject> _cacheItemTips = new Dictionary<Transform, GameObject>();
}
