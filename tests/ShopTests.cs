/*
 * Loads the shop panel from its prefab and checks CreatShopBuyData. It stacks items by Id, leaves
 * out items marked CannotSell, StoryProp or Mythical, and multiplies each price by the rate.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static MOD_Dynamic_Item Item(int id, int price, params EItemAttr[] attrs) =>
        new MOD_Dynamic_Item { Id = id, Config = new MOD.ItemData { Price = price, ItemAttrValue = new List<EItemAttr>(attrs) } };

    [Fact]
    public void Goods_for_sale_stack_by_item_leave_out_what_cannot_be_sold_and_take_the_shop_rate()
    {
        var shop = Object.Instantiate(Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIShopPanel>())).GetComponent<UIShopPanel>();
        var pack = new List<MOD_Dynamic_Item>
        {
            Item(1, 10), Item(1, 10), Item(2, 4, EItemAttr.CannotSell), Item(3, 8, EItemAttr.StoryProp), Item(4, 6, EItemAttr.Mythical), Item(5, 20),
        };

        var goods = shop.CreatShopBuyData(pack, 1.5f);

        // Item 1 appears twice at 10, so it becomes one stack of 2 at 10 × 1.5 = 15. Item 5 at 20
        // becomes 30. Items 2, 3 and 4 are dropped.
        Assert.Equal(new[] { (1, 2, 15f), (5, 1, 30f) }, goods.Select(g => (g.itemId, g.itemNum, (float)g.Price)));
    }
}
