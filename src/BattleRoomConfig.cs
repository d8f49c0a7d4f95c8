/*
 * Config for battle rooms. CreateEntity attaches a MOD_Entity_BattleRoom under the world's battle
 * root, and the editor refresh builds a battle camera and a battle node but no BattleRoot.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

[LabelText("战场房间")]
public class BattleRoomConfig : BaseRoomConfig
{
    [TabGroup("镜头")]
    [LabelText("开启镜头晃动")]
    public bool IsNoise = false;
    [TabGroup("镜头")]
    [LabelText("镜头大小")]
    public float CameraSize = 2.8f;
    [TabGroup("镜头")]
    [LabelText("镜头偏移")]
    public Vector2 CameraOffset = Vector3.zero;
    [TabGroup("基础")]
    [LabelText("战斗场景类型")]
    public EBattleSceneType SceneType;
    /// <summary>
    /// The entity is parented before Install is awaited, and the callback fires only after Install
    /// completes.
    /// </summary>
    public override async Task CreateEntity(GameObject obj, UnityAction<MOD_Entity_BaseRoom> callback)
    {
        var roomEntity = obj.AddComponent<MOD_Entity_BattleRoom>();
        //设置父节点
        GameHelper.RestTransform(roomEntity.gameObject.transform, BattleHelper.WorldContent.BattleRoot);
        //初始化房间
        await roomEntity.Install(this);
        callback?.Invoke(roomEntity);
    }
    public override void FreshEditorScene(MOD_Data_Room root)
    {
        // BattleRoot is left out, so GenerateEditorNode deletes any existing BattleRoot child.
        // DesignRoot is listed because the BattleNode step places its prefab under it.
        var type = EEditorNodeType.BattleCamera | EEditorNodeType.ArtRoot
                   | EEditorNodeType.DesignRoot | EEditorNodeType.BattleNode
                   | EEditorNodeType.LightRoot | EEditorNodeType.PathFindRoot | EEditorNodeType.Animator;
        GenerateEditorNode(root, type);
    }

}
