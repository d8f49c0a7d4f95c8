/*
 * Builds and runs the post-battle loot screen, which also serves outside battle for looting nearby
 * enemy corpses. Open uses the fight result to choose between a victory banner followed by the
 * reward grid and going straight to FreshResult, while OpenInScene goes directly to
 * UpdateRewardPanel with the given roles. UpdateRewardPanel takes tokens and items from their
 * owners and fills a basic grid of pooled UIItemElement entries. Loot it does not display stays in
 * AllEnemyItems for a one-time skill check in _OnClickStartSearchButton. Collecting, by button or
 * the U key, grants everything in _canGetItems to the scene hero, then either settles the battle
 * through FreshResult, BackMap and ExitBattle or closes the panel. Reset clears the element lists,
 * flags and pool allocations, which otherwise persist on the singleton between openings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//战局记录，战斗胜利/撤退，搜寻周围敌人战利品
[ResourceConfig("UI/Prefabs/UIBattleOverPanel/UIBattleOverPanel", false)]
[AsyncLoadEnable(false)]
public class UIBattleOverPanel : PrefabSingleton<UIBattleOverPanel>
{
    /// <summary>
    /// Guard flag for Open, OpenInScene and Close. Open sets it before any awaited step, so a
    /// second Open during the banner delay returns early. Open clears it again on every path that
    /// does not end on the reward grid.
    /// </summary>
    public bool IsOpen = false;

    /// <summary>
    /// Loot records taken from enemies but not yet placed in a grid. UpdateRewardPanel moves story
    /// items and up to three random records out of it, and whatever is left is what the search
    /// check can still reveal.
    /// </summary>
    public List<Game.BattleEnemyItemRecord> AllEnemyItems = new List<Game.BattleEnemyItemRecord>();

    /// <summary>
    /// Elements whose contents are granted to the scene hero on collect: tokens, enemy loot, extra
    /// reward items and disassembled items. Thrown-item elements and empty placeholders are not in
    /// this list.
    /// </summary>
    List<UIItemElement> _canGetItems = new List<UIItemElement>();
    /// <summary>
    /// Elements for items that allies threw during battle. Collecting only clears their IsThrown
    /// flag and does not add them through AddItem.
    /// </summary>
    List<UIItemElement> _throwItems = new List<UIItemElement>();
    /// <summary>
    /// Every element in the basic grid in display order, including empty placeholders.
    /// _ClearRewardElements recycles everything in it.
    /// </summary>
    List<UIItemElement> _itemElements = new List<UIItemElement>();
    /// <summary>
    /// Total amount per token type across all sources, so several corpses holding gold produce one
    /// gold element; for example, corpses with 5 and 3 gold give a single entry showing 8.
    /// </summary>
    Dictionary<ERoleExtraAttribute, int> _tokenShowList = new Dictionary<ERoleExtraAttribute, int>();
    /// <summary>
    /// Every element in the extra grid that a successful search fills, including its placeholders.
    /// </summary>
    List<UIItemElement> _extraItemElements = new List<UIItemElement>();
    /// <summary>
    /// Selectables whose navigation is switched off during a search and restored afterwards. Reset
    /// reseeds it with the two buttons, and each interactive element adds its Button_Click when it
    /// is created.
    /// </summary>
    List<Selectable> _activeSelectableElements = new List<Selectable>();

    /// <summary>
    /// Offset handed to the detail tip together with the hovered element's position.
    /// </summary>
    Vector3 _itemDetailOffset = new Vector3(-5, 0, 0);

    //是否在搜索额外物品
    bool _isSearchingExtraItems = false;
    //是否在领取全部物品
    bool _isGettingAllItems = false;
    //搜寻额外物品的目标
    MOD_Entity_Role _searchTarget = null;

    /// <summary>
    /// Shared pool for both grids; elements go back to it in _ClearRewardElements and in the
    /// great-fail branch of the search.
    /// </summary>
    public FastPrefabPool Pool_ItemElement;
    /// <summary>
    /// Banner root that shows the result text for one second before the reward grid is built.
    /// </summary>
    public Animator Anim_Result;
    public Image Image_BG;
    public Transform Trans_ResultInfo;
    public Text Text_Result;

    /// <summary>
    /// Root of the reward grid; it is activated only at the end of UpdateRewardPanel, once all
    /// elements exist.
    /// </summary>
    public Animator Anim_Reward;
    public Transform Trans_ChooseItems;
    public Transform Trans_BasicRewards;
    public Transform Trans_RewardScroll;
    public Transform Trans_RewardRoot;

    /// <summary>
    /// Section for loot that the search check can reveal; it is hidden when no undisplayed loot
    /// remains.
    /// </summary>
    public Transform Trans_ExtraRewards;
    /// <summary>
    /// Image index 0 is used while the search tip shows, and 1 once extra items have been revealed.
    /// </summary>
    public UIImageSwitch ImageSwitch_ExtraBG;
    public Transform Trans_SearchTip;
    public Button Button_Search;
    public Text Text_SearchButton;
    public Transform Trans_ExtraRewardScroll;
    public Transform Trans_ExtraRewardRoot;

    public Transform Trans_BottomButton;
    public Button Button_GetItems;
    public Text Text_GetItemsButton;

    protected override void Awake()
    {
        // Binds every reference by its path in the prefab hierarchy. Transform.Find returns null
        // for a renamed or moved node and the GetComponent call after it then throws, so these
        // paths have to match the prefab exactly.
        Pool_ItemElement = this.gameObject.transform.Find("Pool_ItemElement").GetComponent<FastPrefabPool>();
        Anim_Result = this.gameObject.transform.Find("Anim_Result").GetComponent<Animator>();
        Image_BG = this.gameObject.transform.Find("Anim_Result/Image_BG").GetComponent<Image>();
        Trans_ResultInfo = this.gameObject.transform.Find("Anim_Result/Trans_ResultInfo").GetComponent<Transform>();
        Text_Result = this.gameObject.transform.Find("Anim_Result/Trans_ResultInfo/Text_Result").GetComponent<Text>();
        Anim_Reward = this.gameObject.transform.Find("Anim_Reward").GetComponent<Animator>();
        Trans_ChooseItems = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems").GetComponent<Transform>();
        Trans_BasicRewards = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_BasicRewards").GetComponent<Transform>();
        Trans_RewardScroll = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_BasicRewards/Trans_RewardScroll").GetComponent<Transform>();
        Trans_RewardRoot = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_BasicRewards/Trans_RewardScroll/Viewport/Trans_RewardRoot").GetComponent<Transform>();
        Trans_ExtraRewards = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_ExtraRewards").GetComponent<Transform>();
        ImageSwitch_ExtraBG = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_ExtraRewards/ImageSwitch_ExtraBG").GetComponent<UIImageSwitch>();
        Trans_SearchTip = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_ExtraRewards/Trans_SearchTip").GetComponent<Transform>();
        Button_Search = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_ExtraRewards/Trans_SearchTip/Button_Search").GetComponent<Button>();
        Text_SearchButton = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_ExtraRewards/Trans_SearchTip/Button_Search/Text_SearchButton").GetComponent<Text>();
        Trans_ExtraRewardScroll = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_ExtraRewards/Trans_ExtraRewardScroll").GetComponent<Transform>();
        Trans_ExtraRewardRoot = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Root/Trans_ExtraRewards/Trans_ExtraRewardScroll/Viewport/Trans_ExtraRewardRoot").GetComponent<Transform>();
        Trans_BottomButton = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Trans_BottomButton").GetComponent<Transform>();
        Button_GetItems = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Trans_BottomButton/Button_GetItems").GetComponent<Button>();
        Text_GetItemsButton = this.gameObject.transform.Find("Anim_Reward/Trans_ChooseItems/Trans_BottomButton/Button_GetItems/Text_GetItemsButton").GetComponent<Text>();

        base.Awake();
    }

    protected override void Initialize()
    {
        // Existing listeners are removed before adding, so running Initialize again does not
        // attach a second handler to either button.
        Button_Search.onClick.RemoveAllListeners();
        Button_Search.onClick.AddListener(() => { OnClickStartSearchButton(); });
        Button_GetItems.onClick.RemoveAllListeners();
        Button_GetItems.onClick.AddListener(() => { OnClickGetRewardsButton(); });

        // The collections are recreated here, replacing the instances made by the field
        // initializers.
        _canGetItems = new List<UIItemElement>();
        _itemElements = new List<UIItemElement>();
        _tokenShowList = new Dictionary<ERoleExtraAttribute, int>();
        _extraItemElements = new List<UIItemElement>();
        AllEnemyItems = new List<Game.BattleEnemyItemRecord>();
        _activeSelectableElements = new List<Selectable>();

        // Pressing U runs the same collect path as the button, but without the click sound.
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(KeyCode.U, OnKeyDownGetAllRewards);
    }

    protected override void Uninitialize()
    {
        // Returns pooled elements, and unregisters the U key only when a keyboard manager instance
        // still exists.
        _ClearRewardElements();
        if (MonoSingleton<KeyboardEventManager>.HasInstance)
        {
            MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(KeyCode.U, OnKeyDownGetAllRewards);
        }
    }

    /// <summary>
    /// Entry point after a fight. With no fight content, on a non-winning result, or on a win
    /// reached by escaping, it goes to FreshResult and clears IsOpen. On a real win it shows the
    /// banner, runs enemy clue options and builds the reward grid, and IsOpen stays true.
    /// </summary>
    public async Task Open()
    {
        if (IsOpen)
            return;

        IsOpen = true;
        // Clears leftovers from a previous opening before anything new is shown.
        Reset();

        //战斗结算界面开启的时候将属性检定界面关闭
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();

        // Without fight content there is nothing to reward, so FreshResult alone decides what
        // happens.
        if (BattleHelper.FightContent == null)
        {
            await FreshResult();
            IsOpen = false;
        }
        else
        {
            // A win counts as an escape when the fight allowed escaping and an ally actively
            // escaped. In that case only the escape banner shows and no reward grid is built.
            if (BattleHelper.FightContent.CurrentResult == Game.EFightResult.HeroWin)
            {
                //如果玩家没逃跑
                if (BattleHelper.FightContent.CreateInfo.CanEscape && BattleHelper.FightContent.HaveActiveEscapeAlly)
                {
                    //逃跑界面
                    GameHelper.SetLocalization(Text_Result, "成 功 逃 脱");
                    // The banner is shown for one second and hidden again before moving on.
                    Anim_Result.gameObject.SetActive(true);
                    await new WaitForSeconds(1f);
                    Anim_Result.gameObject.SetActive(false);
                    await FreshResult();
                    IsOpen = false;
                }
                else
                {
                    //不是逃跑的胜利
                    Anim_Reward.gameObject.SetActive(false);
                    GameHelper.SetLocalization(Text_Result, "战 斗 胜 利");
                    Anim_Result.gameObject.SetActive(true);
                    await new WaitForSeconds(1f);
                    Anim_Result.gameObject.SetActive(false);

                    // Clue options run before the grid is built, while the reward root is still
                    // inactive.
                    await ShowHeroWinClue();
                    // Passing true makes UpdateRewardPanel read loot from the fight content
                    // instead of scene roles.
                    await UpdateRewardPanel(true);
                }
            }
            else
            {
                await FreshResult();
                IsOpen = false;
            }
        }
    }

    /// <summary>
    /// Opens the loot screen outside battle for the given corpse roles, and role becomes the search
    /// target passed to the skill check. Unlike Open, it shows no banner and runs no clues, and
    /// UpdateRewardPanel closes the panel again when there is nothing to take.
    /// </summary>
    public async Task OpenInScene(List<Game.BattleRole> roles, MOD_Entity_Role role)
    {
        if (IsOpen)
            return;

        Reset();
        IsOpen = true;
        _searchTarget = role;

        await UpdateRewardPanel(false, roles);
    }

    public void Close()
    {
        if (!IsOpen)
            return;

        // IsOpen is cleared first, so pointer callbacks that arrive during teardown close the tip
        // instead of opening it.
        IsOpen = false;
        _searchTarget = null;
        Anim_Result.gameObject.SetActive(false);
        Anim_Reward.gameObject.SetActive(false);
        // Pairs with AddOpenPanel in UpdateRewardPanel.
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        Reset();
    }

    /// <summary>
    /// Clears per-opening state without touching IsOpen or button listeners.
    /// </summary>
    public void Reset()
    {
        _canGetItems.Clear();
        _throwItems.Clear();
        _tokenShowList.Clear();

        // Only this call recycles pooled elements; the lists cleared before it just drop
        // references to elements that are also held in _itemElements or _extraItemElements.
        _ClearRewardElements();

        AllEnemyItems.Clear();
        _activeSelectableElements.Clear();
        // The two buttons go back into the selectable list first, so a search toggles their
        // navigation along with the item elements.
        _activeSelectableElements.Add(Button_GetItems);
        _activeSelectableElements.Add(Button_Search);
        _isSearchingExtraItems = false;
        _isGettingAllItems = false;
    }

    /// <summary>
    /// Calls Clear on each element and returns it to the pool, for both grids. Placeholders are
    /// recycled the same way as filled elements.
    /// </summary>
    void _ClearRewardElements()
    {
        if (_itemElements != null)
        {
            _itemElements.ForEach(o =>
            {
                o.Clear();
                Pool_ItemElement.Recycle(o.transform);
            });
            _itemElements.Clear();
        }
        if (_extraItemElements != null)
        {
            _extraItemElements.ForEach(o =>
            {
                o.Clear();
                Pool_ItemElement.Recycle(o.transform);
            });
            _extraItemElements.Clear();
        }
    }

    /// <summary>
    /// U key handler; it shares the collect path and its re-entry guard with the button.
    /// </summary>
    public async Task OnKeyDownGetAllRewards(KeyCode key)
    {
        _OnClickGetRewardsButton();
    }

    /// <summary>
    /// Gathers loot, takes it from its owners and builds the basic grid. In battle the sources are
    /// the fight content's enemy token, bag and equip lists, ally thrown items, disassembled weapon
    /// parts and ally success records. Outside battle they are read from sceneRoles. With no source
    /// at all it settles the battle or closes the panel. Otherwise it adds tokens, story items, up
    /// to three random loot records, extra reward items, disassembled items and thrown items in
    /// that order, pads the grid and sets up the search section for any loot that is left.
    /// </summary>
    public async Task UpdateRewardPanel(bool isInBattle, List<Game.BattleRole> sceneRoles = null)
    {
        // Each flag records whether one source has something; the grid is built only if at least
        // one flag is set.
        bool canGetExtraTokens = false;
        bool canGetExtraItems = false;
        bool canGetEquip = false;
        bool canThrownEquip = false;
        bool canGetExtraData = false;

        List<Game.BattleEnemyItemRecord> enemyTokens = new List<Game.BattleEnemyItemRecord>();
        List<Game.BattleEnemyItemRecord> enemyItems = new List<Game.BattleEnemyItemRecord>();
        //敌人可拾取装备
        List<Game.BattleEnemyItemRecord> enemyEquipItems = new List<Game.BattleEnemyItemRecord>();
        List<int> extraItemIds = new List<int>();

        if (isInBattle)
        {
            // In battle without fight content, FreshResult handles the outcome and nothing is
            // built.
            if (BattleHelper.FightContent == null)
            {
                await FreshResult();
                return;
            }
            else
            {
                enemyTokens.AddRange(BattleHelper.FightContent.EnemyTokenList);
                enemyItems.AddRange(BattleHelper.FightContent.EnemyBagItemList);
                enemyEquipItems.AddRange(BattleHelper.FightContent.EnemyEquipItemList);

                // One ally that threw an item in this battle is enough to make thrown equipment
                // available.
                for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                {
                    //如果队友扔过东西，则可以拾取
                    if (BattleHelper.FightContent.AllAllies[i].HaveThrownItemInBattle())
                    {
                        canThrownEquip = true;
                        break;
                    }
                }
                //玩家抛过的武器分解门外有部件和弹药
                if (!canThrownEquip)
                    canThrownEquip = BattleHelper.FightContent.ThrownBrokenWeaponDisassembleItems.Count > 0 || BattleHelper.FightContent.ThrownBrokenWeaponDisassembleParts.Count > 0;
            }
        }
        else
        {
            // Outside battle a null role list closes the panel. Otherwise each role's bag items,
            // weapons, equips and four token attributes become loot records.
            if (sceneRoles != null)
            {
                //战斗外根据周围怪物的尸体信息获取
                for (int i = 0; i < sceneRoles.Count; i++)
                {
                    Game.BattleRole role = sceneRoles[i];
                    // Roles without Data contribute nothing.
                    if (role.Data != null)
                    {
                        if (role.Data.BagItems != null)
                        {
                            for (int j = 0; j < role.Data.BagItems.Count; j++)
                            {
                                MOD_Dynamic_Item item = role.Data.BagItems[j];
                                enemyItems.Add(new Game.BattleEnemyItemRecord()
                                {
                                    Role = role,
                                    Item = item,
                                });
                            }
                        }

                        if (role.Data.Weapons != null)
                        {
                            for (int j = 0; j < role.Data.Weapons.Count; j++)
                            {
                                MOD_Dynamic_Item weapon = role.Data.Weapons[j];
                                if (weapon != null)
                                {
                                    // Weapons are unequipped from the corpse before they are
                                    // offered, and null weapon slots are skipped.
                                    await weapon.UnEquipWeapon(role, false);
                                    enemyEquipItems.Add(new Game.BattleEnemyItemRecord()
                                    {
                                        Role = role,
                                        Item = weapon,
                                    });
                                }
                            }
                        }

                        if (role.Data.Equips != null)
                        {
                            for (int j = 0; j < role.Data.Equips.Count; j++)
                            {
                                MOD_Dynamic_Item item = role.Data.Equips[j];
                                if (item != null)
                                {
                                    // Equips follow the same pattern as weapons: unequip first,
                                    // and skip null slots.
                                    await item.UnEquipItem(role, false);
                                    enemyEquipItems.Add(new Game.BattleEnemyItemRecord()
                                    {
                                        Role = role,
                                        Item = item,
                                    });
                                }
                            }
                        }

                        //钱币
                        int gold = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold);
                        // Only positive amounts become token records. Gold, bullets, parts and
                        // moonlight stones are the token types read from corpses.
                        if (gold > 0)
                        {
                            enemyTokens.Add(new Game.BattleEnemyItemRecord()
                            {
                                Role = role,
                                TokenType = ERoleExtraAttribute.Gold,
                                TokenValue = gold,
                            });
                        }
                        int ammo = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
                        if (ammo > 0)
                        {
                            enemyTokens.Add(new Game.BattleEnemyItemRecord()
                            {
                                Role = role,
                                TokenType = ERoleExtraAttribute.Bullet,
                                TokenValue = ammo,
                            });
                        }
                        int parts = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
                        if (parts > 0)
                        {
                            enemyTokens.Add(new Game.BattleEnemyItemRecord()
                            {
                                Role = role,
                                TokenType = ERoleExtraAttribute.Parts,
                                TokenValue = parts,
                            });
                        }
                        int moonLightStone = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.MoonLightStone);
                        if (moonLightStone > 0)
                        {
                            enemyTokens.Add(new Game.BattleEnemyItemRecord()
                            {
                                Role = role,
                                TokenType = ERoleExtraAttribute.MoonLightStone,
                                TokenValue = moonLightStone,
                            });
                        }
                    }
                }

                // Bag and equip records are each sorted by ascending item id. This fixes the order
                // in AllEnemyItems from which story items and random picks are later taken.
                enemyItems.Sort((Game.BattleEnemyItemRecord x, Game.BattleEnemyItemRecord y) => { return x.Item.Id.CompareTo(y.Item.Id); });
                enemyEquipItems.Sort((Game.BattleEnemyItemRecord x, Game.BattleEnemyItemRecord y) => { return x.Item.Id.CompareTo(y.Item.Id); });
            }
            else
            {
                Close();
                return;
            }
        }

        //如果玩家有捡起来的物品/人员
        if (isInBattle && BattleHelper.IsInBattle)
        {
            // Allies, including those who escaped, may carry records of extra items granted on
            // battle success, and their ids are collected into extraItemIds.
            List<Game.BattleRole> heros = BattleHelper.FightContent.AllAllies;
            if (BattleHelper.FightContent.EscapeAllies != null)
                heros.AddRange(BattleHelper.FightContent.EscapeAllies);
            for (int i = 0; i < heros.Count; i++)
            {
                Game.BattleRole role = heros[i];
                if (role.Data != null && role.Data.AdditionalBattleSuccessGetItemData != null && role.Data.AdditionalBattleSuccessGetItemData.Records != null)
                {
                    var records = role.Data.AdditionalBattleSuccessGetItemData.Records;
                    for (int j = 0; j < records.Count; j++)
                    {
                        var record = records[j];
                        if (record.Items != null)
                        {
                            // By default a record applies once. With RepeatByRoleType and a
                            // non-empty limit list, it applies once for each enemy whose RoleType
                            // is in that list, so zero matching enemies means the record grants
                            // nothing.
                            int repeatTimes = 1;
                            if (record.RepeatByRoleType && record.RoleTypeLimits != null && record.RoleTypeLimits.Count > 0)
                            {
                                repeatTimes = BattleHelper.FightContent.AllEnemies.Where(o => o.Data != null && record.RoleTypeLimits.Contains(o.Data.RoleType)).Count();
                            }

                            if (repeatTimes > 0)
                            {
                                for (int k = 0; k < repeatTimes; k++)
                                {
                                    // A random record draws RandomGetCount ids independently, so
                                    // the same id can appear more than once; a non-random record
                                    // adds every id in Items. For example, two matching enemies
                                    // and RandomGetCount 2 give four random draws.
                                    if (record.IsRandomGet)
                                    {
                                        if (record.RandomGetCount > 0)
                                        {
                                            for (int l = 0; l < record.RandomGetCount; l++)
                                            {
                                                int randIndex = BattleHelper.RandomRange(0, record.Items.Count);
                                                int id = record.Items[randIndex];
                                                extraItemIds.Add(id);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        extraItemIds.AddRange(record.Items);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        canGetExtraTokens = enemyTokens.Count > 0;
        canGetExtraItems = enemyItems.Count > 0;
        canGetEquip = enemyEquipItems.Count > 0;
        canGetExtraData = extraItemIds.Count > 0;

        // Nothing to show. In battle the result is settled through FreshResult, outside battle the
        // panel closes, and in neither case is the panel registered with the UI root.
        if (!canGetExtraTokens && !canGetExtraItems && !canGetEquip && !canThrownEquip && !canGetExtraData)
        {
            if (isInBattle)
            {
                if (BattleHelper.FightContent == null)
                    await FreshResult();
                else
                    await FreshResult();
            }
            else
                Close();

            return;
        }
        //强制刷新充血
        Button_GetItems.interactable = true;
        // Clears any previous elements and waits for the end of the frame before allocating new
        // ones.
        _ClearRewardElements();
        await new WaitForEndOfFrame();

        // Registers with the UI root; Close removes it again.
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

        // Each token amount is subtracted from its source role with a negative ChangeAttr as it is
        // summed. For example, 5 gold on a corpse becomes a change of -5 on that corpse and adds 5
        // to the gold total.
        if (canGetExtraTokens || canThrownEquip)
        {
            for (int i = 0; i < enemyTokens.Count; i++)
            {
                Game.BattleEnemyItemRecord data = enemyTokens[i];
                if (_tokenShowList.ContainsKey(data.TokenType))
                    _tokenShowList[data.TokenType] += data.TokenValue;
                else
                    _tokenShowList[data.TokenType] = data.TokenValue;

                await data.Role.Data.ChangeAttr(true, new MOD.ChangeAttrData(data.TokenType, (-data.TokenValue).ToString()), "");
            }

            // Disassembled parts from thrown broken weapons are added to the Parts total; no role
            // loses anything for them.
            if (BattleHelper.IsInBattle)
            {
                if (BattleHelper.FightContent.ThrownBrokenWeaponDisassembleParts.Count > 0)
                {
                    foreach (var thrownWeaponDisassemblePartsPair in BattleHelper.FightContent.ThrownBrokenWeaponDisassembleParts)
                    {
                        if (_tokenShowList.ContainsKey(ERoleExtraAttribute.Parts))
                            _tokenShowList[ERoleExtraAttribute.Parts] += thrownWeaponDisassemblePartsPair.Value;
                        else
                            _tokenShowList[ERoleExtraAttribute.Parts] = thrownWeaponDisassemblePartsPair.Value;
                    }
                }
            }

            // Creates one element per token type, placed ahead of all item elements.
            await _UpdateTokenElements();
        }

        if (canGetExtraItems)
        {
            // Bag records are added before equip records.
            AllEnemyItems.AddRange(enemyItems);
        }
        if (canGetEquip)
        {
            AllEnemyItems.AddRange(enemyEquipItems);
        }

        // Story items are always shown. Each one is removed from its owner, placed in the grid and
        // taken out of AllEnemyItems, so neither a random pick nor the search can draw it again.
        List<Game.BattleEnemyItemRecord> storyItems = AllEnemyItems.FindAll(o => o.Item != null && o.Item.HaveAttr(EItemAttr.StoryProp));
        if (storyItems != null)
        {
            for (int i = 0; i < storyItems.Count; i++)
            {
                Game.BattleEnemyItemRecord data = storyItems[i];
                // A record missing its role is skipped and stays in AllEnemyItems.
                if (data.Role == null || data.Item == null)
                    continue;

                await data.Item.RemoveItem(data.Role);
                UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_RewardRoot);
                element.FreshData(data.Item);
                element.SetPointerEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                element.SetSelectEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                _canGetItems.Add(element);
                AllEnemyItems.Remove(data);
                _activeSelectableElements.Add(element.Button_Click);
                _itemElements.Add(element);
            }
        }

        // Up to three random loot records are revealed for free. A record without a role or item
        // uses up an iteration but stays in the list, so fewer than three may appear.
        for (int i = 0; i < 3; i++)
        {
            if (AllEnemyItems.Count > 0)
            {
                int randIndex = BattleHelper.RandomRange(0, AllEnemyItems.Count);
                Game.BattleEnemyItemRecord data = AllEnemyItems[randIndex];
                if (data.Role == null || data.Item == null)
                    continue;

                // As on every path that displays enemy loot, the item is removed from its owner
                // before the element is shown.
                await data.Item.RemoveItem(data.Role);
                UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_RewardRoot);
                element.FreshData(data.Item);
                element.SetPointerEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                element.SetSelectEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                _canGetItems.Add(element);
                AllEnemyItems.RemoveAt(randIndex);
                _activeSelectableElements.Add(element.Button_Click);
                _itemElements.Add(element);
            }
        }

        if (canGetExtraData)
        {
            // Extra reward ids are sorted in ascending order, and each becomes a new item instance
            // that is installed and reloaded against the fight's hero before it is displayed.
            extraItemIds.Sort((int x, int y) => { return x.CompareTo(y); });
            for (int i = 0; i < extraItemIds.Count; i++)
            {
                int id = extraItemIds[i];
                MOD_Dynamic_Item itemData = new MOD_Dynamic_Item() { Id = id };
                itemData.Install();
                itemData.Reload(BattleHelper.FightContent.Hero);
                UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_RewardRoot);
                element.FreshData(itemData);
                element.SetPointerEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                element.SetSelectEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                _canGetItems.Add(element);
                _activeSelectableElements.Add(element.Button_Click);
                _itemElements.Add(element);
            }
        }

        if (BattleHelper.IsInBattle)
        {
            // Disassembled item ids from thrown broken weapons are resolved through the item
            // factory, and ids with no data are skipped.
            if (BattleHelper.FightContent.ThrownBrokenWeaponDisassembleItems.Count > 0)
            {
                foreach (var thrownWeaponDisassemblePartsPair in BattleHelper.FightContent.ThrownBrokenWeaponDisassembleItems)
                {
                    for (int j = 0; j < thrownWeaponDisassemblePartsPair.Value.Count; j++)
                    {
                        var itemData = Singleton<ResManager>.Instance.ItemFactory.GetData(thrownWeaponDisassemblePartsPair.Value[j]);
                        if (itemData != null)
                        {
                            UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_RewardRoot);
                            element.FreshData(itemData);
                            element.SetPointerEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                            element.SetSelectEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                            _canGetItems.Add(element);
                            _activeSelectableElements.Add(element.Button_Click);
                            _itemElements.Add(element);
                        }
                    }
                }
            }

            // Items that each ally threw are displayed but kept in _throwItems instead of
            // _canGetItems, so collecting only clears their IsThrown flag.
            for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
            {
                List<MOD_Dynamic_Item> itemDataList = BattleHelper.FightContent.AllAllies[i].GetAllThrownItemsInBattle();
                for (int j = 0; j < itemDataList.Count; j++)
                {
                    UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_RewardRoot);
                    element.FreshData(itemDataList[j]);
                    element.SetPointerEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                    element.SetSelectEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
                    _throwItems.Add(element);
                    _activeSelectableElements.Add(element.Button_Click);
                    _itemElements.Add(element);
                }
            }
        }

        // Pads the grid with empty placeholders to at least 12 cells, and above that to a multiple
        // of 4. For example, 5 elements get 7 placeholders, 14 get 2 (making 16), and 12 or 16 get
        // none. Placeholders have no callbacks and are not collectable.
        int count = 0;
        if (_itemElements.Count < 12)
        {
            count = 12 - _itemElements.Count;
        }
        else if (_itemElements.Count % 4 > 0)
        {
            count = 4 - (_itemElements.Count % 4);
        }

        for (int i = 0; i < count; i++)
        {
            UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_RewardRoot);
            element.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
            _itemElements.Add(element);
        }

        // Leftover loot turns on the search section with its tip visible and its scroll hidden
        // until a check succeeds.
        if (AllEnemyItems.Count > 0)
        {
            ImageSwitch_ExtraBG.SetImage(0);
            Trans_ExtraRewards.gameObject.SetActive(true);
            Trans_SearchTip.gameObject.SetActive(true);
            Trans_ExtraRewardScroll.gameObject.SetActive(false);
            _EnableSearchButton(true);
            // With teammates the button shows a fixed localized text. Otherwise the text includes
            // the Scout skill name and the check value computed for the scene hero.
            if (BattleHelper.SceneHeroData.TeamMate.Count > 0)
            {
                GameHelper.SetLocalization(Text_SearchButton, "搜寻战利品按钮-无队友");
            }
            else
            {
                int minScout = BattleHelper.GetDiceCheckValue(BattleHelper.SceneHeroInfo, GamePlayEvent.EExploreSkill.Scout, EHeroAttribute.None, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None);
                GameHelper.SetLocalization(Text_SearchButton, "搜寻战利品按钮", BattleHelper.GetLocalizationKeyData(GamePlayEvent.EExploreSkill.Scout), minScout.ToString());
            }
        }
        else
            Trans_ExtraRewards.gameObject.SetActive(false);

        // Shown last so the grid appears only once it is complete.
        Anim_Reward.gameObject.SetActive(true);
    }

    async Task _UpdateTokenElements()
    {
        // One element per token type shows the summed amount. The collect step reads the token
        // type and amount back from the element.
        foreach (var pair in _tokenShowList)
        {
            UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_RewardRoot);
            element.FreshTokenData((int)pair.Key, pair.Value.ToString());
            element.SetPointerEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
            element.SetSelectEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
            _canGetItems.Add(element);
            _activeSelectableElements.Add(element.Button_Click);
            _itemElements.Add(element);
        }
    }

    /// <summary>
    /// 根据当前结果进行刷新
    /// </summary>
    public async Task FreshResult()
    {
        // Settles the fight; outside battle it returns at once.
        if (!BattleHelper.IsInBattle)
            return;

        // The result is read before any prompt, and the same value is passed to the FightOver
        // event at the end.
        var result = BattleHelper.FightContent.CurrentResult;

        // On a loss, a fight configured to open the death panel goes there directly. Otherwise the
        // player chooses between the death screen and the defeat story, and only a Yes answer
        // leads to the death panel.
        bool openDeathPanel = BattleHelper.FightContent.CreateInfo != null && BattleHelper.FightContent.CreateInfo.OpenDeathPanelOnHeroDeath;
        bool deathRightNow = false;
        if (result == Game.EFightResult.EnemeyWin)
        {
            //如果选择了直接进入死亡界面
            if (openDeathPanel)
                deathRightNow = true;
            else
            {
                //是否进入死亡界面
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("战斗失败提示", "进入死亡界面", "进入战败剧情");
                deathRightNow = PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes;
            }
        }

        if (BattleHelper.FightContent != null)
        {
            // A None result skips BackMap, but the FightOver event below still fires.
            switch (BattleHelper.FightContent.CurrentResult)
            {
                case Game.EFightResult.None:
                    break;
                case Game.EFightResult.HeroWin:
                    await BackMap(BattleHelper.FightContent.CurrentResult, deathRightNow);
                    break;
                case Game.EFightResult.EnemeyWin:
                    await BackMap(BattleHelper.FightContent.CurrentResult, deathRightNow);
                    break;
            }
        }

        await BattleHelper.TriggerAllTeammatesEvent(EGameEvent_GamePlay.FightOver, false, false, result);
    }

    /// <summary>
    /// 返回地图
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    public async Task BackMap(Game.EFightResult result, bool openDeathPanel)
    {
        // Marks the switch panel open and closes this panel. A loss that requested the death panel
        // hides the battle root, restores the hero's map model to its last recorded location,
        // re-enters the map, closes item management and opens the death panel. Every other case
        // exits the battle.
        PrefabSingleton<UISwitchPanel>.Instance.SetOpen();
        Close();
        if (result == Game.EFightResult.EnemeyWin && openDeathPanel)
        {
            await PrefabSingleton<UISwitchPanel>.Instance.Open();
            //关闭战斗
            if (BattleHelper.WorldContent != null)
                BattleHelper.WorldContent.BattleRoot.gameObject.SetActive(false);
            //死亡界面需要将hero放入死亡房间
            if (BattleHelper.SceneHeroInfo != null && BattleHelper.SceneHeroInfo.Model != null && BattleHelper.SceneHeroInfo.Model.MapModel != null)
            {
                await BattleHelper.SceneHeroInfo.Model.MapModel.UseLastLocationRecord();
                await BattleHelper.SceneHeroInfo.Model.MapModel.SetActive(true);
            }

            if (BattleHelper.MapContent != null)
                BattleHelper.MapContent.EnterMap();
            if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
                PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
            PrefabSingleton<UIDeathPanel>.Instance.Open(true);
        }
        else
        {
            await ExitBattle();
        }
    }

    /// <summary>
    /// 退出战斗回到场景
    /// </summary>
    /// <returns></returns>
    public async Task ExitBattle(bool closeSwitchPanel = true)
    {
        // Exits the battle, then waits half a second before closing the switch panel. When
        // closeSwitchPanel is false, the switch panel is left open.
        await Singleton<GameWorld>.Instance.ExitBattle(false);
        //切换界面会闪烁
        if (closeSwitchPanel)
        {
            await new WaitForSeconds(0.5f);
            PrefabSingleton<UISwitchPanel>.Instance.Close(true);
        }
    }

    /// <summary>
    /// Shows the switch panel with LeaveRoom unless it is already open, and closes item management.
    /// It then hides the room named for death and reactivates the hero's room and the battle root
    /// that BackMap hid. The restart is counted in the record only for a full-state restart, before
    /// the world restarts the battle and the switch panel enters the room.
    /// </summary>
    public async Task RestartBattle(bool fullState = false)
    {
        if (!PrefabSingleton<UISwitchPanel>.Instance.IsOpen)
            await PrefabSingleton<UISwitchPanel>.Instance.LeaveRoom();
        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
            PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        BattleHelper.MapContent.GetRoom("死亡房间").SetActive(false);
        BattleHelper.MapHero.Room.SetActive(true);
        BattleHelper.WorldContent.BattleRoot.gameObject.SetActive(true);
        if (fullState && BattleHelper.Record != null)
            BattleHelper.Record.RestartBattleCount++;
        await Singleton<GameWorld>.Instance.RestartBattle(fullState);
        PrefabSingleton<UISwitchPanel>.Instance.EnterRoom();
    }

    /// <summary>
    /// Moves one loot record into the extra grid: the item is removed from its owner and becomes a
    /// collectable element. A record missing its role or item is ignored, but the callers still
    /// remove it from AllEnemyItems.
    /// </summary>
    async Task _AddCanGetItem(Game.BattleEnemyItemRecord data)
    {
        if (data != null && data.Role != null && data.Item != null)
        {
            await data.Item.RemoveItem(data.Role);
            UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_ExtraRewardRoot);
            element.FreshData(data.Item);
            element.SetPointerEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
            element.SetSelectEventCallBack(new UnityAction<UIItemElement>(o => { _OnItemElementPointerEnter(o); }), new UnityAction<UIItemElement>(o => { _OnItemElementPointerExit(o); }));
            _canGetItems.Add(element);
            _activeSelectableElements.Add(element.Button_Click);
            _extraItemElements.Add(element);
        }
    }

    /// <summary>
    /// 展示主角胜利的线索
    /// </summary>
    /// <returns></returns>
    async Task ShowHeroWinClue()
    {
        // Collects the clue option configured on each enemy and runs them one after another
        // against the scene hero's map model; nothing runs unless the result is a hero win.
        List<GamePlayEvent.Record.SetClueStateOption> enemyClues = new List<GamePlayEvent.Record.SetClueStateOption>();
        if (BattleHelper.FightContent.CurrentResult == Game.EFightResult.HeroWin)
        {
            //胜利后解锁需要解锁的剧情线索
            for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
            {
                Game.BattleNpcRole npc = BattleHelper.FightContent.AllEnemies[i];
                if (npc.Data != null && npc.Data.ConfigData != null && npc.Data.ConfigData.BattleClueOption != null)
                {
                    enemyClues.Add(npc.Data.ConfigData.BattleClueOption);
                }
            }

            if (enemyClues.Count > 0)
            {
                for (int i = 0; i < enemyClues.Count; i++)
                {
                    await enemyClues[i].Run(BattleHelper.SceneHeroInfo.Model.MapModel);
                }
            }
        }
    }

    /// <summary>
    /// Enabling restores full alpha, raycasts and interaction. Disabling resets the button image,
    /// halves the image and text alpha and blocks raycasts, so hovering no longer reacts. The
    /// current RGB values are kept in both cases.
    /// </summary>
    void _EnableSearchButton(bool enable)
    {
        Image image = Button_Search.GetComponent<Image>();
        Color imageColor = image.color;
        Color textColor = Text_SearchButton.color;
        if (enable)
        {
            image.color = new Color(imageColor.r, imageColor.g, imageColor.b, 1);
            Text_SearchButton.color = new Color(textColor.r, textColor.g, textColor.b, 1);
            image.raycastTarget = true;
            Button_Search.interactable = true;
        }
        else
        {
            image.GetComponent<UIImageSwitch>().SetImage(0);
            Text_SearchButton.color = Color.white;
            image.color = new Color(imageColor.r, imageColor.g, imageColor.b, 0.5f);
            Text_SearchButton.color = new Color(textColor.r, textColor.g, textColor.b, 0.5f);
            image.raycastTarget = false;
            Button_Search.interactable = false;
        }
    }

    /// <summary>
    /// 搜寻战利品按钮
    /// </summary>
    public void OnClickStartSearchButton()
    {
        // Plays the click sound and starts the search without awaiting it; the search catches and
        // logs its own exceptions.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _OnClickStartSearchButton();
    }

    /// <summary>
    /// Runs the search check for the remaining loot, and _isSearchingExtraItems blocks overlapping
    /// runs. While the check is open, both buttons are disabled and navigation is switched off on
    /// every tracked selectable. Cancelling restores both and leaves search available for another
    /// try. A finished check applies its result, pads the extra grid on success, restores
    /// navigation and disables the search button until the next UpdateRewardPanel.
    /// </summary>
    async Task _OnClickStartSearchButton()
    {
        if (_isSearchingExtraItems)
            return;
        try
        {
            _isSearchingExtraItems = true;
            //强制取消
            var getItemButtonResponse = Button_GetItems.GetComponent<InputResponseData>();
            // Cleared here and set again on both the cancel path and the finished path.
            if (getItemButtonResponse != null)
            {
                getItemButtonResponse.IsSelected = false;
            }
            
            // The hover look is reset before the buttons are disabled, because OnButtonPointerExit
            // ignores non-interactable buttons.
            OnButtonPointerExit(Button_Search);
            _EnableAllButtons(false);
            //禁用元素的网格，防止搜索时上下左右乱选
            if (_activeSelectableElements.Count > 0)
            {
                for (int i = 0; i < _activeSelectableElements.Count; i++)
                {
                    var t = _activeSelectableElements[i];
                    UnityEngine.UI.Navigation navigation = new UnityEngine.UI.Navigation();
                    navigation.mode = Navigation.Mode.None;
                    t.navigation = navigation;
                }
            }

            BaseSelectData selectData = null;
            Game.BattleRole selectRole = null;
            // The check panel reports the chosen check and role through the callback, and
            // _searchTarget is passed in as the search target.
            await Singleton<ResManager>.Instance.PeripheralFactory.Data.BattleOverCheckSelect.Run((o, r) =>
            {
                selectData = o;
                selectRole = r;
            }, _searchTarget, true, false, new LocalizationGlobalKeyData() { InputText = "搜寻物品" });
            //取消检定
            if (selectData == null || selectRole == null)
            {
                // On cancel, horizontal and vertical navigation and both buttons are restored, and
                // the method returns without disabling search.
                for (int i = 0; i < _activeSelectableElements.Count; i++)
                {
                    UnityEngine.UI.Navigation navigation = new UnityEngine.UI.Navigation();
                    navigation.mode = Navigation.Mode.Horizontal | Navigation.Mode.Vertical;
                    _activeSelectableElements[i].navigation = navigation;
                }
                _EnableAllButtons(true);
                if (getItemButtonResponse != null)
                    getItemButtonResponse.IsSelected = true;
                _isSearchingExtraItems = false;
                return;
            }

            // The roll result arrives through a callback. If none is reported it stays None, which
            // matches no case below.
            EDiceResult result = EDiceResult.None;
            await selectData.GetResult(o => { result = o; }, selectRole);

            switch (result)
            {
                // A great success reveals every remaining record and empties AllEnemyItems, while
                // success and difficult success reveal one random record. Both switch the section
                // from the tip to the extra scroll.
                case EDiceResult.GreatSuccess:
                    if (AllEnemyItems.Count > 0)
                    {
                        for (int i = 0; i < AllEnemyItems.Count; i++)
                        {
                            await _AddCanGetItem(AllEnemyItems[i]);
                        }
                        AllEnemyItems.Clear();

                        Trans_SearchTip.gameObject.SetActive(false);
                        Trans_ExtraRewardScroll.gameObject.SetActive(true);
                        ImageSwitch_ExtraBG.SetImage(1);
                    }
                    break;
                case EDiceResult.Success:
                case EDiceResult.DiffSuc:
                    if (AllEnemyItems.Count > 0)
                    {
                        //随机在添加一个
                        int randIndex = BattleHelper.RandomRange(0, AllEnemyItems.Count);
                        await _AddCanGetItem(AllEnemyItems[randIndex]);
                        AllEnemyItems.RemoveAt(randIndex);

                        Trans_SearchTip.gameObject.SetActive(false);
                        Trans_ExtraRewardScroll.gameObject.SetActive(true);
                        ImageSwitch_ExtraBG.SetImage(1);
                    }
                    break;
                // A great failure costs one collectable. A random non-story item or token element
                // is picked, taken out of _canGetItems and recycled, an empty placeholder is
                // appended to the basic grid in its place, and a popup names what was lost.
                case EDiceResult.GreatFail:
                    //将基础物品根据大失败展示状态变化，可以拿起的没了，以背板图的形式存在(并展示在原有的UIItemElement上)
                    List<UIItemElement> canThrowElements = _canGetItems.Where(o => (o.ItemData != null && o.ItemData.Config != null && !o.ItemData.Config.ItemAttrValue.Contains(EItemAttr.StoryProp)) || o.IsTokenShow).ToList();
                    if (canThrowElements != null && canThrowElements.Count > 0)
                    {
                        int elementIndex = 0;
                        string showName = "";
                        int randIndex = BattleHelper.RandomRange(0, canThrowElements.Count);
                        UIItemElement findingElement = canThrowElements[randIndex];
                        // Looks up the picked element's index in _itemElements so that it can be
                        // recycled and removed.
                        for (int i = 0; i < _itemElements.Count; i++)
                        {
                            if (_itemElements[i] == findingElement)
                                elementIndex = i;
                        }
                        if (findingElement.ItemData != null)
                        {
                            showName = findingElement.ItemData.Name;
                        }
                        else if (findingElement.IsTokenShow)
                        {
                            showName = BattleHelper.GetLocalization((ERoleExtraAttribute)findingElement.TokenId).GetValue();
                        }
                        _canGetItems.Remove(findingElement);

                        var exchangeItemElement = _itemElements[elementIndex];
                        exchangeItemElement.Clear();
                        Pool_ItemElement.Recycle(exchangeItemElement.transform);
                        if (_activeSelectableElements.Contains(exchangeItemElement.Button_Click))
                            _activeSelectableElements.Remove(exchangeItemElement.Button_Click);
                        _itemElements.RemoveAt(elementIndex);

                        UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(null);
                        element.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
                        _itemElements.Add(element);

                        string msg = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("搜寻额外战利品大失败提示"), showName);
                        await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(msg);
                    }
                    break;
            }

            // Only results ranked at or above Success pad the extra grid, using the same rule as
            // the basic grid: at least 12 cells, then a multiple of 4. For example, one revealed
            // item gets 11 placeholders.
            if (BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success))
            {
                int count = 0;
                if (_extraItemElements.Count < 12)
                {
                    count = 12 - _extraItemElements.Count;
                }
                else if (_extraItemElements.Count % 4 > 0)
                {
                    count = 4 - (_extraItemElements.Count % 4);
                }

                for (int i = 0; i < count; i++)
                {
                    UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_ExtraRewardRoot);
                    element.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
                    _extraItemElements.Add(element);
                }
            }

            // Navigation is restored on every tracked selectable, including elements the search
            // added.
            if (_activeSelectableElements.Count > 0)
            {
                for (int i = 0; i < _activeSelectableElements.Count; i++)
                {
                    var t = _activeSelectableElements[i];
                    UnityEngine.UI.Navigation navigation = new UnityEngine.UI.Navigation();
                    navigation.mode = Navigation.Mode.Horizontal | Navigation.Mode.Vertical;
                    t.navigation = navigation;
                }
            }
            _EnableAllButtons(true);
            // Search is disabled after a finished check, so the search button allows at most one
            // finished search per grid build.
            _EnableSearchButton(false);
            //强制选中，因为被取消时会游戏手柄会强制退回到上一个界面（手柄操作环境下在搜寻按钮不执行其点击动作）
            if(getItemButtonResponse!=null)
            {
                getItemButtonResponse.IsSelected = true;
            }
            _isSearchingExtraItems = false;
        }
        catch (Exception e)
        {
            // Logs the exception and clears the flag so that another search can start.
            Debug.LogError($"OnClickStartSearchButton exception:{e.ToString()}\n{e.StackTrace}");
            _isSearchingExtraItems = false;
        }
    }

    /// <summary>
    /// 领取物品按钮
    /// </summary>
    public void OnClickGetRewardsButton()
    {
        // Plays the click sound and starts collecting without awaiting it.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _OnClickGetRewardsButton();
    }

    /// <summary>
    /// Grants everything collectable to the scene hero and then finishes, while _isGettingAllItems
    /// keeps a click and the U key from running it twice at once. Tokens with a positive amount go
    /// through ChangeAttr and items through AddItem, while thrown items only lose their IsThrown
    /// flag. In battle FreshResult settles the fight; outside battle the panel closes after 0.2
    /// seconds.
    /// </summary>
    async Task _OnClickGetRewardsButton()
    {
        if (_isGettingAllItems)
            return;
        try
        {
            _isGettingAllItems = true;

            if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
                PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

            // As in the search, the hover look is reset while the button is still interactable.
            OnButtonPointerExit(Button_GetItems);
            _EnableAllButtons(false);
            if (_throwItems.Count > 0)
            {
                for (int i = 0; i < _throwItems.Count; i++)
                {
                    UIItemElement element = _throwItems[i];
                    if (element.ItemData != null)
                        element.ItemData.IsThrown = false;
                }
            }

            if (_canGetItems.Count > 0)
            {
                for (int i = 0; i < _canGetItems.Count; i++)
                {
                    UIItemElement element = _canGetItems[i];
                    // Tokens and items are told apart by IsTokenShow, and an element with neither
                    // token nor item data adds nothing.
                    if (element.IsTokenShow)
                    {
                        if (element.ShowNum > 0)
                            await BattleHelper.SceneHeroData.ChangeAttr(true, new MOD.ChangeAttrData((ERoleExtraAttribute)element.TokenId, element.ShowNum.ToString()), "");
                    }
                    else if (element.ItemData != null)
                        await BattleHelper.SceneHeroData.AddItem(element.ItemData, "", false);
                }
            }

            if (BattleHelper.IsInBattle)
                await FreshResult();
            else
            {
                await new WaitForSeconds(0.2f);
                Close();
            }
            _isGettingAllItems = false;
        }
        catch (Exception e)
        {
            Debug.LogError($"OnClickGetRewardsButton exception:{e.ToString()}\n{e.StackTrace}");
            _isGettingAllItems = false;
        }
    }

    void _EnableAllButtons(bool enable)
    {
        // Changes only interactable; the search button's dimmed look is handled separately by
        // _EnableSearchButton.
        Button_GetItems.interactable = enable;
        Button_Search.interactable = enable;
    }

    /// <summary>
    /// Highlights the element's frame and opens the detail tip for its item or token type. With a
    /// null element or a closed panel, it only closes the tip.
    /// </summary>
    void _OnItemElementPointerEnter(UIItemElement element)
    {
        if (element == null || !IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            return;
        }

        element.EnableFrame(true);
        if (element.ItemData != null)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.ItemData, element.transform.position, _itemDetailOffset, ETipAlignmentType.LeftCenter, true);
        }
        else if (element.IsTokenShow)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open((ERoleExtraAttribute)element.TokenId, element.transform.position, _itemDetailOffset, ETipAlignmentType.LeftCenter, true);
        }
    }

    void _OnItemElementPointerExit(UIItemElement element)
    {
        // Clears the highlight and closes the tip. Unlike the enter handler, there is no null or
        // open check here.
        element.EnableFrame(false);
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }

    /// <summary>
    /// Hover look for the two buttons: image index 1 with black text. Null or non-interactable
    /// buttons are skipped, so a disabled button does not change.
    /// </summary>
    public void OnButtonPointerEnter(Button button)
    {
        if (button == null)
            return;

        if (!button.interactable)
            return;

        UIImageSwitch uiImageSwitch = button.GetComponent<UIImageSwitch>();
        if (uiImageSwitch != null)
        {
            uiImageSwitch.SetImage(1);
        }

        Text buttonText = button.GetComponentInChildren<Text>();
        if (buttonText != null)
        {
            buttonText.color = Color.black;
        }
    }

    /// <summary>
    /// Reverses the hover look with image index 0 and white text, under the same checks as
    /// OnButtonPointerEnter.
    /// </summary>
    public void OnButtonPointerExit(Button button)
    {
        if (button == null)
            return;

        if (!button.interactable)
            return;

        UIImageSwitch uiImageSwitch = button.GetComponent<UIImageSwitch>();
        if (uiImageSwitch != null)
        {
            uiImageSwitch.SetImage(0);
        }

        Text buttonText = button.GetComponentInChildren<Text>();
        if (buttonText != null)
        {
            buttonText.color = Color.white;
        }
    }

    /// <summary>
    /// Keyboard or gamepad selection reuses the hover look.
    /// </summary>
    public void OnButtonSelect(Button button)
    {
        if (button == null)
            return;
        if (!button.interactable)
            return;
        OnButtonPointerEnter(button);
    }

    /// <summary>
    /// Deselection reuses the exit look from OnButtonPointerExit.
    /// </summary>
    public void OnButtonDeselect(Button button)
    {
        if (button == null)
            return;
        if (!button.interactable)
            return;
        OnButtonPointerExit(button);
    }
}
