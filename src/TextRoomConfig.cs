/*
 * Config for text rooms. CreateEntity attaches a MOD_Entity_TextRoom under the map root and awaits
 * its install, and the editor refresh requests the art, design and TME_Root nodes.
 */
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

[LabelText("文字模组房间")]
public class TextRoomConfig : BaseRoomConfig
{
    [TabGroup("基础")]
    public RuleModuleTrigger ResTrigger = new RuleModuleTrigger();

    public override async Task CreateEntity(GameObject obj, UnityAction<MOD_Entity_BaseRoom> callback)
    {
        var roomEntity = obj.AddComponent<MOD_Entity_TextRoom>();
        //设置父节点
        GameHelper.RestTransform(roomEntity.gameObject.transform, BattleHelper.WorldContent.MapRoot);
        //初始化房间
        await roomEntity.Install(this);
        callback?.Invoke(roomEntity);
    }

    public override void FreshEditorScene(MOD_Data_Room root)
    {
        // With no BattleRoot flag, any BattleRoot child is deleted on refresh.
        var type = EEditorNodeType.ArtRoot | EEditorNodeType.DesignRoot | EEditorNodeType.TME_Root;
        GenerateEditorNode(root, type);
    }
}
