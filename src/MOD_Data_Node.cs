/*
 * Node data in the room editor that adds a MOD_Entity_Node to a BattleRoom. If an entity already
 * exists, it is registered again without being reinstalled. RestComponent removes it first to
 * force a fresh install and Init trigger. CreateNpcBind sets up the collider, hero-follow and tip
 * object for a bound NPC.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using System.Threading.Tasks;
using MOD;

/// <summary>
/// 节点数据
/// </summary>
public class MOD_Data_Node : MOD_Data_BaseUnit
{

    /// <summary>
    /// Hidden on MOD_Data_Door. The two fields below depend on it: item tips show only in explore
    /// rooms with no NPC bound, and the look-at option only when one is bound.
    /// </summary>
    [TabGroup("基础"), LabelText("绑定角色"), ShowIf("@!(this is MOD_Data_Door)"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]
    public string BindNpc;
    [TabGroup("基础"), LabelText("物品道具提示"), ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)&&string.IsNullOrEmpty(BindNpc)")]
    public List<SceneItemTipData> SceneItems = new List<SceneItemTipData>();

    [TabGroup("基础"), LabelText("对话时不看向主角"), ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)&&!string.IsNullOrEmpty(BindNpc)")]
    public bool IsDialogNoLookHero;

    public override async Task CreateComponent(BattleRoom room)
    {
        var e = gameObject.GetComponent<MOD_Entity_Node>();
        if (e != null)
        {
            // An existing entity is added to the room again but is neither reinstalled nor sent
            // Init.
            room.Nodes.Add(e);
            return;
        }
        MOD_Entity_Node entity = gameObject.AddComponent<MOD_Entity_Node>();
        room.Nodes.Add(entity);
        // Install is awaited before the Init trigger so the event runs on an installed entity.
        await entity.Install(this, room);
        await entity.OnTriggerEvent(GamePlayEvent.TriggerEvent.ETriggerType.Init);
    }
    /// <summary>
    /// 重新加载
    /// </summary>
    public async Task RestComponent(BattleRoom room)
    {
        var e = gameObject.GetComponent<MOD_Entity_Node>();
        if (e != null)
        {
            // Removed immediately so CreateComponent below adds and installs a fresh entity.
            GameObject.DestroyImmediate(e);
        }
        await CreateComponent(room);
    }

    [Button("创建角色跟随交互")]
    public void CreateNpcBind()
    {
        // Requires a BoxCollider already on this object, since its result is used without a null
        // check.
        var box = gameObject.GetComponent<BoxCollider>();
        box.size = new Vector3(0.5f, 0.5f, 1f);
        box.center = new Vector3(0f, 0.25f, 0f);
        var follow = gameObject.GetComponent<SceneObjectFollowHero>();
        if (follow == null)
        {
            follow = gameObject.AddComponent<SceneObjectFollowHero>();
        }
        follow.Target_Role.TargetNpcKey = BindNpc;
        // The tip object is created once and reused, but its local position is reset on every
        // call.
        if (InteractiveTip == null)
        {
            InteractiveTip = new GameObject("交互提示");
            GameHelper.RestTransform(InteractiveTip.transform, transform);
        }
        InteractiveTip.transform.localPosition = new Vector3(0f, 0.8f, 0f);
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            InteractiveTip.AddComponent<ExposeToEditor>();
        }
    }
}
