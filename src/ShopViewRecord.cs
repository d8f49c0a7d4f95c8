/*
 * Saved shop state: key, money, bought items, sprite path, discounted items and two
 * persuade-record lists. Every list starts null.
 */
using System.Collections.Generic;
using MOD;

public class ShopViewRecord : MOD_ES3Data
{
    public string ShopKey;
    public float ShopMoney;
    public List<BuyItemData> ItemData;
    public string RoleSprPath;

    public List<SetPriceItem> DiscountItems;

    public List<ShopPersuadeRecord> RersuadeRecords;
    public List<ShopPersuadeRecord> SellRecords;
}
