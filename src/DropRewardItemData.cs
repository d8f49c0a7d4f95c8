/// <summary>
/// Holds one FixedDrop string for a drop reward item, with no behavior.
/// </summary>
public class DropRewardItemData
{
    public string FixedDrop;
}
