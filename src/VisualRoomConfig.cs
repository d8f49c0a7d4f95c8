/*
 * Config for view rooms. CreateEntity attaches a MOD_Entity_VisualRoom under the map root and
 * invokes the callback after its install completes. The editor refresh builds the normal camera,
 * art, design, light, pathfinding and animator nodes.
 */
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

[LabelText("视角房间")]
public class VisualRoomConfig : BaseRoomConfig
{
    [TabGroup("基础")]
    [LabelText("角色对话标识")]
    public string PersonDialogKey;
    [TabGroup("镜头")]
    [LabelText("镜头大小")]
    public float CameraSize = 3.81f;
    [TabGroup("镜头")]
    [LabelText("镜头位置")]
    public Vector3 CameraPos = new Vector3(0, -1, -10);
    [TabGroup("镜头")]
    [LabelText("不设置镜头目标")]
    public bool IsNotSetCamTarget = false;

    public override async Task CreateEntity(GameObject obj, UnityAction<MOD_Entity_BaseRoom> callback)
    {
        var roomEntity = obj.AddComponent<MOD_Entity_VisualRoom>();
        //设置父节点
        GameHelper.RestTransform(roomEntity.gameObject.transform, BattleHelper.WorldContent.MapRoot);
        //初始化房间
        await roomEntity.Install(this);
        callback?.Invoke(roomEntity);
    }

    public override void FreshEditorScene(MOD_Data_Room root)
    {
        // BattleRoot is absent, so refreshing this config, or TransferMapConfig which inherits it,
        // deletes any BattleRoot child.
        var type = EEditorNodeType.NormalCamera | EEditorNodeType.ArtRoot
                         | EEditorNodeType.DesignRoot | EEditorNodeType.LightRoot
                         | EEditorNodeType.PathFindRoot | EEditorNodeType.Animator;
        GenerateEditorNode(root, type);
    }
}
