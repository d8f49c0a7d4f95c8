/// <summary>
/// Page selection modes; Npc is fixed at 4 and All at 100, so 3 is skipped.
/// </summary>
public enum EAvgPageSelectMode
{
    None,

    Door,

    Node,

    Npc = 4,

    All = 100,
}
