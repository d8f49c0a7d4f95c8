/// <summary>
/// One reward offered by the reward panel: an item and how many of it.
/// </summary>
public class RewardData
{
    public MOD_Dynamic_Item Item;
    public int Count;
}
