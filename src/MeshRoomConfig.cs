/*
 * Config for rule-module map nodes. It extends TextRoomConfig but overrides both of its methods:
 * CreateEntity attaches a MOD_Entity_MeshRoom under the map root, and the editor refresh builds
 * only the design root. The inspector button moves the room being edited to Position and
 * reinitializes its node view.
 */
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

[LabelText("规则模组房间")]
public class MeshRoomConfig : TextRoomConfig
{
    public enum EMeshRoomType
    {
        None,
        [LabelText("小型场景")]
        Normal, // 小型场景
        [LabelText("重要场景")]
        Important, // 重要场景
    }

    public enum EMeshRoomTipType
    {
        None,
        [LabelText("怪物")]
        Enemy,
        [LabelText("危险")]
        Danger,
        [LabelText("重要")]
        Important,
        [LabelText("未知")]
        Unknown,
    }

    public enum EEnterRMeshRoomActionType
    {
        None,
        [LabelText("显示剧情界面")]
        ShowAVGPanel, // 剧情面板
        [LabelText("显示地图界面")]
        ShowMeshMapPanel, // 地图面板
    }

    /// <summary>
    /// Applied as the room's local position; converting this Vector2 sets z to 0.
    /// </summary>
    [TabGroup("基础")]
    [LabelText("显示位置")]
    public Vector2 Position = Vector2.zero;


    [TabGroup("规则模组")]
    [LabelText("初始是否隐藏")]
    public bool InitHide = false;

    [TabGroup("规则模组")]
    [LabelText("默认显示 Icon")]
    public bool ShowOnNotVisit = false;

    [TabGroup("规则模组")]
    [LabelText("节点类型")]
    public EMeshRoomType RoomType = EMeshRoomType.Important;


    [TabGroup("规则模组")]
    public MeshRoomTipConfigData RoomTipConfigData = new MeshRoomTipConfigData();

    public override async Task CreateEntity(GameObject obj, UnityAction<MOD_Entity_BaseRoom> callback)
    {
        var roomEntity = obj.AddComponent<MOD_Entity_MeshRoom>();
        //设置父节点
        GameHelper.RestTransform(roomEntity.gameObject.transform, BattleHelper.WorldContent.MapRoot);
        //初始化房间
        await roomEntity.Install(this);
        callback?.Invoke(roomEntity);
    }

    public override void FreshEditorScene(MOD_Data_Room root)
    {
        // Replaces TextRoomConfig's mask, so no ArtRoot is built and any existing BattleRoot child
        // is deleted.
        var type = EEditorNodeType.DesignRoot;
        GenerateEditorNode(root, type);
    }

    [TabGroup("规则模组配置")]
    [Button("刷新地图表现")]
    public void UpdateRuleModuleNodeViewElement()
    {
        // Button path: targets the room currently open in the editor, and the overload ignores a
        // null room.
        var findRoom = CreatorHelper.ModuleEditorInfo.CurEditorRoom;
        UpdateRuleModuleNodeViewElement(findRoom);
    }

    /// <summary>
    /// Moves findRoom to Position. If a UIMeshMapNodeElement is found among its children, it
    /// activates it, calls Awake and then Reset on it directly, and renames it; for RoomKey "R7"
    /// the name becomes "NodeView_R7". Does nothing when findRoom is null.
    /// </summary>
    public void UpdateRuleModuleNodeViewElement(MOD_Data_Room findRoom)
    {
        if (findRoom == null)
        {
            return;
        }
        findRoom.transform.localPosition = Position;
        var moduleNodeView = findRoom.transform.GetComponentInChildren<UIMeshMapNodeElement>();
        if (moduleNodeView != null)
        {
            moduleNodeView.gameObject.SetActive(true);
            moduleNodeView.Awake();
            moduleNodeView.Reset();
            moduleNodeView.gameObject.name = "NodeView_" + RoomKey;
        }
    }
}
