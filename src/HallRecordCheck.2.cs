/*
 * Branch check holding element and world keys, a record type, a state, a float value and a key.
 */
using GamePlayEvent.Record;

[System.Serializable]
public class HallRecordCheck : IBranchCheck
{
    public string ElementKey;
    public string WorldKey;
    public ERecordType Type;
    public EState State;
    public float Value;
    public string _key;

    /// <summary>
    /// Key only forwards to _key.
    /// </summary>
    public string Key
    {
        get
        {
            return _key;
        }
        set
        {
            _key = value;
        }
    }

    public enum EState
    {
        NA, GreaterThan, LessThan, Equals, NotEquals
    }
}
