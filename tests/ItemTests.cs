/*
 * Tests that play the story module's market through scripted player commands and then read the
 * hero's, the companion's and the open panels' state to check looting, giving, equipping, crafting
 * and the shop. Each test starts a session with Play on a command string built from the constants
 * below, can feed it more commands with Then, and then asserts. Some tests skip the commands and
 * call the item, recipe and shop methods directly, running a wait command before reading the
 * result. xUnit makes a new instance for every test and disposes it, so Stop runs after each one.
 */
using System.Linq;
using Xunit;
using static HubTests;

// Items and the shop in the story module's market, played from the hub through the player's commands; the rules they rest on.
public class ItemTests : System.IDisposable
{
    // A role 林 created at the hub starts the story and walks into the market (the hero at its entry, x -4).
    const string ToMarket = StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + "key MoveLeft 90\nkey Enter Unit\n";
    // The chest (x -2) and the body (x 0) emptied, a tip confirmed for each thing got.
    const string Loot = "key MoveRight 60\nkey Enter Unit\nclick UIItemStoragePanel Button_Get\n" + Confirm + Confirm + Confirm + Confirm
        + "key MoveRight 60\nkey Enter Unit\nclick UIItemStoragePanel Button_Get\n" + Confirm + Confirm;
    /// <summary>
    /// A const may be used above its declaration in C#, so Loot can already use Confirm.
    /// </summary>
    const string Confirm = "click UIRoleChangeInfoTipPanel Button_Confirm\n";
    /// <summary>
    /// Path prefixes inside the bag and submenu panels; the number appended to the '#' picks which
    /// cloned element is clicked.
    /// </summary>
    const string Bag = "Anim_Root/Trans_ItemInfo/Trans_ItemElementRoot/Element(Clone)#", Menu = "Trans_ElementRoot/Element(Clone)#";
    /// <summary>
    /// Prefix of a shop row; the tests append a row number and the row's Button_IconClick.
    /// </summary>
    const string Goods = "Pool_ShopItem/Content/Element(Clone)#";

    public void Dispose() => Stop();

    /// <summary>
    /// The scene's hero role; the data asserts read from it.
    /// </summary>
    static Game.BattleRole Hero => BattleHelper.SceneHeroInfo;
    /// <summary>
    /// The first team member that is not the hero; List.Find gives null when there is none, so the
    /// assertions that use it would then throw.
    /// </summary>
    static Game.BattleRole Companion => BattleHelper.GetHeroTeamRoleList().Find(o => !o.IsHero);

    [Fact]
    public void The_market_is_looted_and_its_items_given_equipped_used_and_crafted_from_the_bag()
    {
        Play(Enter + ToMarket + Loot + "key MoveRight 120\nkey Enter Unit\nclick UIMapPanel Button_OpenMenu\nclick UIModuleMenuPanel Pool_ButtonElementRow1/Content/Element(Clone)#2/LimitedButton_PanelBtn\n"
            + $"click UIItemManagementPanel {Bag}3\nclick UISubMenuPanel {Menu}2\nclick UIItemManagementPanel {Bag}4\nclick UISubMenuPanel {Menu}1\n"
            + $"click UIItemManagementPanel {Bag}4\nclick UISubMenuPanel {Menu}1\nclick UIItemManagementPanel Anim_Root/Button_Close\n"
            + "click UIMapPanel Button_OpenMenu\nclick UIModuleMenuPanel Pool_ButtonElementRow1/Content/Element(Clone)#3/LimitedButton_PanelBtn\n"
            + "click UIItemProcessPanel3 Button_Process\n" + Confirm);
        // Single throws unless the companion's bag holds exactly one item, so this also checks
        // that nothing else reached him.
        Assert.Equal(1902, Companion.Data.BagItems.Single().Id);
        Assert.Equal(1901, Hero.Data.Weapons[0].Id);
        Assert.Equal((60, 12), (Hero.Data.GetAttributeValue(EHeroAttribute.CON), Hero.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp)));
        Assert.Equal(55, Hero.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan));
        // The ids are sorted so that the check does not depend on the bag's order.
        Assert.Equal(new[] { 1903, 1905 }, Hero.Data.BagItems.Select(o => o.Id).OrderBy(o => o));
    }

    [Fact]
    public void The_armour_given_to_the_companion_is_equipped_from_his_bag_and_its_change_is_shown()
    {
        Play(Enter + ToMarket + Loot + "key MoveRight 120\nkey Enter Unit\nclick UIMapPanel Button_OpenMenu\nclick UIModuleMenuPanel Pool_ButtonElementRow1/Content/Element(Clone)#2/LimitedButton_PanelBtn\n"
            + $"click UIItemManagementPanel {Bag}3\nclick UISubMenuPanel {Menu}2\nclick UIItemManagementPanel Anim_Root/Trans_CharacterInfo/Trans_SwitchRole/Button_RT\n"
            + $"click UIItemManagementPanel {Bag}1\nclick UISubMenuPanel {Menu}1\n");
        // Button_RT switches the panel to the other role before his bag's first item is used, so
        // the armour lands on the companion and not on the hero.
        Assert.Equal(1, Companion.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor));
        // Single also checks that the teammate panel shows exactly one change row.
        var change = PrefabSingleton<UITeammateInfoPanel>.Instance.GetComponentsInChildren<UIRoleInfoChangeElement>().Single();
        Assert.Equal(("护甲", "1"), (change.Text_ChangeName.text, change.Text_AfterValue.text));
    }

    [Fact]
    public void The_merchant_takes_a_fifth_off_after_a_talk_sells_two_goods_and_buys_one_back_but_not_the_keepsake()
    {
        Play(Enter + ToMarket + Loot + "key MoveRight 60\nkey Enter Unit\n");
        int gold = Hero.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold);
        Then("click UIShopPanel Button_RoleTouch\n" + $"click UIShopPanel {Goods}3/Button_IconClick\nclick UISubMenuPanel {Menu}1\nclick UIMsgHintPanel Button_Mask\n"
            + $"click UIShopPanel {Goods}2/Button_IconClick\nclick UISubMenuPanel {Menu}1\nclick UIMsgHintPanel Button_Mask\n"
            + $"click UIShopPanel Button_SellBtn\nclick UIShopPanel {Goods}1/Button_IconClick\nclick UISubMenuPanel {Menu}1\nclick UIMsgHintPanel Button_Mask\n");
        var shop = PrefabSingleton<UIShopPanel>.Instance;
        Assert.Equal(new[] { 24f, 8f, 3f }, shop.ShopRecord.ItemData.Select(o => o.Price));
        // Two goods are bought for 3 and 8 and one is sold back for 1, so the gold ends 10 lower.
        Assert.Equal(gold - 3 - 8 + 1, Hero.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold));
        // 1903 and 1904 each appear twice: once from the loot and once from the purchases.
        Assert.Equal(new[] { 1901, 1902, 1903, 1903, 1904, 1904, 1905 }, Hero.Data.BagItems.Select(o => o.Id).OrderBy(o => o));
        // CreatShopSellBuyData builds the shop's sell list from the bag, and item 1905 must not be
        // on it.
        Assert.DoesNotContain(shop.CreatShopSellBuyData(Hero.Data.BagItems), o => o.itemId == 1905);
    }

    [Fact]
    public void The_shortcut_keys_toggle_the_menu_the_role_and_the_saves_and_take_and_put_at_a_storage()
    {
        Play(Enter + StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + "key Tab\n");
        Assert.True(PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen);
        Then("key Tab\nkey I\n");
        Assert.False(PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen);
        Then("key I\nkey L\n");
        Assert.False(PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UISavePanel>.Instance.IsOpen);
        // L closes the save panel. Q at the chest takes its contents (four tips confirmed), and E
        // is pressed at the body's storage.
        Then("key L\nkey MoveLeft 90\nkey Enter Unit\nkey MoveRight 60\nkey Enter Unit\nkey Q\n" + Confirm + Confirm + Confirm + Confirm + "key MoveRight 60\nkey Enter Unit\nkey E\n");
        Assert.False(PrefabSingleton<UISavePanel>.Instance.IsOpen);
        // Only these four ids remain in the bag after Q and E.
        Assert.Equal(new[] { 1901, 1903, 1904, 1904 }, Hero.Data.BagItems.Select(o => o.Id).OrderBy(o => o));
        Assert.Equal(EItemManagementPanelMode.StorageMode, PrefabSingleton<UIItemManagementPanel>.Instance.PanelMode);
        // The bag and the storage closed, so no wait of theirs outlasts the session.
        Then("click UIItemManagementPanel Anim_Root/Button_Close\nkey Escape\n");
    }

    static MOD_Dynamic_Item Item(int id) => Singleton<ResManager>.Instance.ItemFactory.GetData(id);

    [Fact]
    public void A_weapon_takes_the_hand_it_is_put_in_its_values_come_with_it_and_go_with_it_and_the_one_it_replaces()
    {
        Play(Enter);
        MOD_Dynamic_Item first = Item(1901), second = Item(1901), coat = Item(1902);
        // The results of AddItem, and of the equip calls below, are discarded; each group of calls
        // is followed by a wait command before anything is asserted.
        foreach (var item in new[] { first, second, coat }) _ = Hero.Data.AddItem(item, null, false);
        _ = first.EquipWeapon(Hero, 1);
        _ = coat.EquipItem(Hero);
        Then("wait 1\n");
        Assert.Equal(new[] { null, first }, Hero.Data.Weapons);
        // The weapon and the coat together raise CON from 50 to 60 and max HP from 10 to 12, and
        // give 1 armour.
        Assert.Equal((60, 12, 1), (Hero.Data.GetAttributeValue(EHeroAttribute.CON), Hero.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp), Hero.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor)));
        _ = second.EquipWeapon(Hero, 1);
        Then("wait 1\n");
        Assert.Equal(new[] { null, second }, Hero.Data.Weapons);
        // CON stays at 60 after the second weapon takes the same hand, so the replaced weapon's
        // bonus is not added again.
        Assert.Equal(60, Hero.Data.GetAttributeValue(EHeroAttribute.CON));
        _ = second.UnEquipWeapon(Hero);
        _ = coat.UnEquipItem(Hero);
        Then("wait 1\n");
        // LINQ's OrderBy is stable and sorts false before true, so the coat goes last while the
        // two weapons keep their bag order.
        Assert.Equal(new[] { first, second, coat }, Hero.Data.BagItems.OrderBy(o => o == coat));
        Assert.Equal((50, 10, 0), (Hero.Data.GetAttributeValue(EHeroAttribute.CON), Hero.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp), Hero.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor)));
    }

    [Fact]
    public void A_recipe_can_be_made_as_often_as_its_inputs_allow_and_making_it_takes_them()
    {
        Play(Enter);
        var recipe = Singleton<ResManager>.Instance.ItemProcessResFactory.Find(1903);
        var panel = PrefabSingleton<UIItemProcessPanel3>.Instance;
        _ = Hero.Data.AddItem(Item(1904), null, false);
        Then("wait 1\n");
        panel.CheckDataValidity(recipe);
        // With one 1904 the recipe cannot be made even once.
        Assert.Equal((false, 0), (recipe.IsItemCanProcess, recipe.CountCanBeProcess));
        for (int i = 0; i < 4; i++) _ = Hero.Data.AddItem(Item(1904), null, false);
        Then("wait 1\n");
        panel.CheckDataValidity(recipe);
        Assert.Equal((true, 2), (recipe.IsItemCanProcess, recipe.CountCanBeProcess));
        // Makes the recipe once using its first scheme.
        _ = Hero.Data.ProcessItem(recipe.Id, recipe.ItemProcessSchemes[0]);
        Then("wait 1\n");
        Assert.Equal(3, Hero.GetItemNumber(1904));
    }

    [Fact]
    public void A_recipe_unlocked_then_locked_for_the_hero_is_hidden_in_his_list_alone_and_the_craft_panel_leaves_the_table_its_own()
    {
        Play(Enter + StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start);
        var table = Singleton<ResManager>.Instance.ItemProcessResFactory.ProcessDatas;
        var recipe = table.Find(o => o.Id == 1903);
        // The unlock and lock options are run directly, with a null argument.
        _ = new GamePlayEvent.Record.ItemProcessUnlockOption { TarProcessId = 1903 }.Run(null);
        _ = new GamePlayEvent.Record.ItemProcessLockOption { TarProcessId = 1903 }.Run(null);
        Then("click UIMapPanel Button_OpenMenu\nclick UIModuleMenuPanel Pool_ButtonElementRow1/Content/Element(Clone)#3/LimitedButton_PanelBtn\n");
        // Single also checks that the hero's list holds exactly one recipe.
        Assert.False(BattleHelper.SceneHeroData.ProcessDatas.Single().IsShow);
        Assert.Same(recipe, table.Find(o => o.Id == 1903));
        Assert.True(recipe.IsShow);
    }

    [Fact]
    public void A_bargain_won_cuts_the_price_to_the_shop_rate_a_bargain_lost_keeps_it_and_neither_can_be_tried_again()
    {
        Play(Enter + ToMarket + $"key MoveRight 180\nkey Enter Unit\nclick UIShopPanel {Goods}3/Button_IconClick\n");
        var shop = PrefabSingleton<UIShopPanel>.Instance;
        _ = shop.PriceSucFunc();
        // The wait lets the bargain finish before the first row is selected for a lost bargain.
        Then($"wait 1\nclick UIShopPanel {Goods}1/Button_IconClick\n");
        _ = shop.PriceFailFunc();
        Then("wait 1\n");
        // A price record, where there is one, overrides the listed price: 30 and 10 keep their
        // prices and the won row drops to 1.
        Assert.Equal(new[] { 30f, 10f, 1f }, shop.ShopRecord.ItemData.Select(o => shop.GetPriceItemRecord(o.itemId)?.Price ?? o.Price));
        Assert.False(shop.CheckPersuade(1904) || shop.CheckPersuade(1902));
        Assert.True(shop.CheckPersuade(1903));
    }
}
