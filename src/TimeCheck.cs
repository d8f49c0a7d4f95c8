/*
 * Compares the current game time (BattleHelper.Record.GameTime) against a threshold, using one of
 * five operators. The threshold is Time alone, or, when IsLoadRecord is set, Time plus the value
 * of a record loaded by RecordHelper. That record is looked up under the element key or the world
 * key, depending on RecordType.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;

/// <summary>
/// 时间检测
/// </summary>
[Sirenix.OdinInspector.LabelText("时间检测")]
[HelpLink("https://docs.example/branch-checks#Eulht")]
public class TimeCheck : BaseBranchCheck
{
    /// <summary>
    /// 是否读取记录
    /// </summary>
    [LabelText("读取记录")]
    public bool IsLoadRecord;

    /// <summary>
    /// 记录类型
    /// </summary>
    [LabelText("记录类型")]
    [ShowIf("@IsLoadRecord")]
    public GamePlayEvent.Record.ERecordType RecordType = GamePlayEvent.Record.ERecordType.World;

    /// <summary>
    /// 单位KEY
    /// </summary>
    [LabelText("单位记录")]
    [ShowIf("@IsLoadRecord&&RecordType==ERecordType."+nameof(GamePlayEvent.Record.ERecordType.Element))]
    public string ElementKey;

    /// <summary>
    /// 全局Key
    /// </summary>
    [LabelText("全局记录")]
    [ShowIf("@IsLoadRecord&&RecordType==ERecordType." + nameof(GamePlayEvent.Record.ERecordType.World))]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo."+nameof(CreatorHelper.ModuleEditorInfo.ChaptRecords))]
    public string WorldKey;

    /// <summary>
    /// 变量值
    /// </summary>
    [LabelText("检测时间值")]
    public float Time;

    /// <summary>
    /// 检测类型
    /// </summary>
    [LabelText("检测类型")]
    public EType Type = EType.Equal;

    public enum EType
    {
        [LabelText("小于")]
        Less,
        [LabelText("小于等于")]
        LessEqual,
        [LabelText("等于")]
        Equal,
        [LabelText("大于")]
        Greater,
        [LabelText("大于等于")]
        GreaterEqual,
    }

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // Without a record, Time is the threshold itself.
        float value = Time;
        // Loading a record turns Time into an offset; e.g. Time 10 with a stored value of 50 gives
        // a threshold of 60, so Greater passes once GameTime exceeds 60.
        if (IsLoadRecord)
        {
            MapRecordValue record = null;
            // Only the Element type uses ElementKey; every other record type is looked up with
            // WorldKey.
            if (RecordType == GamePlayEvent.Record.ERecordType.Element)
            {
                record = RecordHelper.LoadRecord(ElementKey, RecordType, element);
            }
            else
            {
                record = RecordHelper.LoadRecord(WorldKey, RecordType, element);
            }
            // A missing record fails the check for every Type rather than falling back to Time
            // alone.
            if (record == null)
            {
                return false;
            }
            value = value + record.Value;
        }
        // GameTime is re-read in each case; a Type value without a case here returns false.
        switch (Type)
        {
            case EType.Less:
                if (BattleHelper.Record.GameTime < value)
                {
                    return true;
                }
                break;
            case EType.LessEqual:
                if (BattleHelper.Record.GameTime <= value)
                {
                    return true;
                }
                break;
            case EType.Equal:
                if (BattleHelper.Record.GameTime == value)
                {
                    return true;
                }
                break;
            case EType.Greater:
                if (BattleHelper.Record.GameTime > value)
                {
                    return true;
                }
                break;
            case EType.GreaterEqual:
                if (BattleHelper.Record.GameTime >= value)
                {
                    return true;
                }
                break;
        }
        return false;
    }
}
