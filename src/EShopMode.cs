public enum EShopMode
{
    /// <summary>
    /// None 0, so an unset mode is neither shopping nor selling.
    /// </summary>
    None,
    Shoping,// 购物模式
    Sell //售卖模式
}
