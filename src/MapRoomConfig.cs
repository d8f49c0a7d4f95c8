/*
 * Config for map rooms. CreateEntity attaches a MOD_Entity_MapRoom under the map root and awaits
 * its install, and the editor refresh builds only the design root.
 */
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

[LabelText("地图房间")]
public class MapRoomConfig : BaseRoomConfig
{
    [HideInInspector]
    [TabGroup("显示配置")]
    [LabelText("节点相对位置")]
    public Vector3 BgRootLocalPos = Vector3.zero;
    [HideInInspector]
    [TabGroup("显示配置")]
    [LabelText("节点相对缩放")]
    public Vector3 BgRootLocalScale = Vector3.one;

    [TabGroup("基础")]
    [LabelText("地图背景图")]
    public MapBgTrigger MapBgTrigger = new MapBgTrigger();

    public override async Task CreateEntity(GameObject obj, UnityAction<MOD_Entity_BaseRoom> callback)
    {
        var roomEntity = obj.AddComponent<MOD_Entity_MapRoom>();
        //设置父节点
        GameHelper.RestTransform(roomEntity.gameObject.transform, BattleHelper.WorldContent.MapRoot);
        //初始化房间
        await roomEntity.Install(this);
        callback?.Invoke(roomEntity);
    }

    public override void FreshEditorScene(MOD_Data_Room root)
    {
        // With no BattleRoot flag, a refresh also deletes any BattleRoot child.
        var type = EEditorNodeType.DesignRoot;
        GenerateEditorNode(root, type);
    }

    /// <summary>
    /// Returns false while the application is playing and true in edit mode.
    /// </summary>
    public bool CheckIsShowMapkeys()
    {
        if (Application.isPlaying)
        {
            return false;
        }
        return true;
    }

}
