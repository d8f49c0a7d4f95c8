/// <summary>
/// Kinds of object an operation targets: door, NPC or node, with None as 0.
/// </summary>
public enum EOperationType
{
    None,
    Door,
    Npc,
    Node
}
