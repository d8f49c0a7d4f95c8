/// <summary>
/// Kinds of detail tooltip: common, common item or fixed item.
/// </summary>
public enum EDetailTipType
{
    None,

    Common,
    CommonItem,
    FixedItem,
}
