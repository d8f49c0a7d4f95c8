/*
 * Loads a hall record through RecordHelper and tests whether it exists, or whether its value
 * equals Value. Type chooses the key used for the lookup, and State chooses the test.
 */
using MOD;
using Sirenix.OdinInspector;

public class HallRecordCheck : BaseBranchCheck
{
    
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords"), LabelText("索引"), ShowIf("@Type==ERecordType.World")]
    public string WorldKey;
    [LabelText("标识"), ShowIf("@Type==ERecordType.Element")]
    public string ElementKey;
    public EState State;
    /// <summary>
    /// This field is shown only for the two value comparisons, which are the only states that read
    /// it.
    /// </summary>
    [ShowIf("@State== EState.ResultNoSame||State== EState.ResultSame")]
    public float Value;
    public GamePlayEvent.Record.ERecordType Type = GamePlayEvent.Record.ERecordType.World;
    public enum EState
    {
        Exit,
        NoExit,
        ResultSame,
        ResultNoSame,
    }
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MapRecordValue record=null;
        record = RecordHelper.LoadHallRecord(ElementKey, Type, element);
        // Element records are looked up by ElementKey, and World or any other type by WorldKey.
        if (Type == GamePlayEvent.Record.ERecordType.Element)
        {
            record= RecordHelper.LoadHallRecord(ElementKey, Type, element);
        }
        else
        {
            record = RecordHelper.LoadHallRecord(WorldKey, Type, element);
        }
        switch (State)
        {
            case EState.Exit:
                if (record != null)
                {
                    return true;
                }
                break;
            case EState.NoExit:
                if (record == null)
                {
                    return true;
                }
                break;
            case EState.ResultSame:
                if (record != null)
                {
                    // This is an exact float comparison, so a stored 1.5 matches a Value of 1.5,
                    // but a value that differs in its last bit does not.
                    if (record.Value == Value)
                    {
                        return true;
                    }
                }
                break;
            // A missing record counts as different, so ResultNoSame is true when no record exists,
            // while ResultSame is false then.
            case EState.ResultNoSame:
                if (record != null)
                {
                    if (record.Value != Value)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }
}
