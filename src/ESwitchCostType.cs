/// <summary>
/// Cost kind for a switch: none, or Magic, valued 1.
/// </summary>
public enum ESwitchCostType
{
    None,
    Magic
}
