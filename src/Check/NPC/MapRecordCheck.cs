/*
 * Branch condition testing whether an event record with RecordKey exists, looking either in the
 * open map's own records (Element) or in the scene hero's world event records (World), and
 * matching Type against the result.
 */
namespace Check.NPC;

[HelpLink("https://docs.example/branch-check#wJkUa")]
[Sirenix.OdinInspector.LabelText("地图记录检测")]
public class MapRecordCheck : BaseBranchCheck
{
    [Sirenix.OdinInspector.LabelText("记录类型")]
    public GamePlayEvent.Record.ERecordType RecordType = GamePlayEvent.Record.ERecordType.World;
    [Sirenix.OdinInspector.LabelText("记录标识")]
    public string RecordKey;
    [Sirenix.OdinInspector.LabelText("检测类型")]
    public EType Type;
    
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        switch (RecordType)
        {
            case GamePlayEvent.Record.ERecordType.Element:
                // With the map panel closed the Element case returns false for both Exit and
                // NoExit, so an absent record is not reported there.
                if (!PrefabSingleton<UIMapViewPanel>.Instance.IsOpen) ///在大地图中
                    return false;

                // Find compares keys with ==, so any record whose Key equals RecordKey counts; a
                // found record satisfies only Exit and a missing one only NoExit.
                if (PrefabSingleton<UIMapViewPanel>.Instance.MapRecord.Records.Find((o) =>
                {
                    return o.Key == RecordKey;
                }) == null) //无记录的情况
                {
                    if (Type == EType.NoExit)
                        return true;
                }
                else //存在记录的情况
                {
                    if (Type == EType.Exit)
                        return true;
                }
                break;
            case GamePlayEvent.Record.ERecordType.World:
                if (BattleHelper.SceneHeroData.Info.EventRecords.Find((o) =>
                {
                    return o.Key == RecordKey;
                }) == null) //无记录的情况
                {
                    if (Type == EType.NoExit)
                        return true;
                }
                else //存在记录的情况
                {
                    if (Type == EType.Exit)
                        return true;
                }
                break;
        }
        
        return false;
    }
    
    public enum EType
    {
        [Sirenix.OdinInspector.LabelText("存在")]
        Exit,
        [Sirenix.OdinInspector.LabelText("不存在")]
        NoExit
    }
}
