/*
 * Config for explore rooms. CreateEntity attaches a MOD_Entity_ExploreRoom under the map root. In
 * the editor it builds the full set of room nodes, adding BattleRoot when BattleConfig is present.
 */
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

[LabelText("探索模组房间")]
public class ExploreRoomConfig : BaseRoomConfig
{
    [TabGroup("镜头")]
    [LabelText("房间相机镜头大小")]
    public ECameraRoomType CameraSizeType;

    /// <summary>
    /// Both platform sizes are shown only when CameraSizeType is Custom.
    /// </summary>
    [ShowIf("@CameraSizeType == ECameraRoomType.Custom")]
    [TabGroup("镜头")]
    [LabelText("房间镜头大小_PC平台")]
    public float CameraSize_PC = 2.7f;
    [ShowIf("@CameraSizeType == ECameraRoomType.Custom")]
    [TabGroup("镜头")]
    [LabelText("房间镜头大小_移动端")]
    public float CameraSize_Phone = 2.7f;

    [TabGroup("战场")]
    public BattleRoomConfigData BattleConfig = new BattleRoomConfigData();

    [TabGroup("表现配置")]
    [LabelText("美术配置")]
    public List<MOD.RoomArtBranchData> ArtBranchConfig = new List<RoomArtBranchData>();

    public override async Task CreateEntity(GameObject obj, UnityAction<MOD_Entity_BaseRoom> callback)
    {
        var roomEntity = obj.AddComponent<MOD_Entity_ExploreRoom>();
        //设置父节点
        GameHelper.RestTransform(roomEntity.gameObject.transform, BattleHelper.WorldContent.MapRoot);
        //初始化房间
        await roomEntity.Install(this);
        callback?.Invoke(roomEntity);
    }

    public override void FreshEditorScene(MOD_Data_Room root)
    {
        var type = EEditorNodeType.NormalCamera | EEditorNodeType.ArtRoot | EEditorNodeType.DesignRoot | EEditorNodeType.LightRoot | EEditorNodeType.PathFindRoot | EEditorNodeType.Animator;
        // BattleConfig starts non-null, so BattleRoot is requested unless the field has been set
        // to null.
        if (BattleConfig != null)
        {
            type = type | EEditorNodeType.BattleRoot;
        }
        // While playing with a CreatorProjectManager present, only the design root is refreshed.
        // This mask lacks BattleRoot, so an existing BattleRoot child is deleted in this case too.
        if (Application.isPlaying == true && CreatorProjectManager.HasInstance)
        {
            type = EEditorNodeType.DesignRoot;
            GenerateEditorNode(root, type);
            return;
        }
        GenerateEditorNode(root, type);
    }
}
