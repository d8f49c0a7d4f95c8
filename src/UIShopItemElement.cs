/*
 * Displays one shop entry, with its icon, name, stock, price and discount, for either buying or
 * selling. FreshData resets the element, looks up the item config, loads the icon asynchronously
 * and fills in the texts. It also wires the icon button to open a sub-menu whose actions call back
 * into UIShopPanel. The shown price comes from the panel's discount record or the buy data, and is
 * compared with the shop's original price to build a percent-off label. Drag and scroll events are
 * passed to the panel's scroll view, so the list still scrolls when a press starts on an item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using MOD;
using UnityEngine.Events;
/// <summary>
/// 展示元素
/// </summary>
public class UIShopItemElement : MonoBehaviour
{
    /// <summary>
    /// 购买元素数据
    /// </summary>
    [HideInInspector]
    public BuyItemData ItemData;
    /// <summary>
    /// 道具配置
    /// </summary>
    [HideInInspector]
    public ItemData ItemConfig;
    /// <summary>
    /// 道具价格
    /// </summary>
    [HideInInspector]
    public float ItemMoney = 0;
    /// <summary>
    /// 售罄状态
    /// </summary>
    [HideInInspector]
    public bool IsNone = false;
    /// <summary>
    /// 空状态
    /// </summary>
    [HideInInspector]
    public bool IsEmpty = false;
    /// <summary>
    /// 是否在下方显示信息文字
    /// </summary>
    public bool IsCenterText = false;
    /// <summary>
    /// 背包窗口的标签对象
    /// </summary>
    public EShopMode EleShopMode;
    /// <summary>
    /// 滚动框
    /// </summary>
    private ScrollRect _scrollRect = null;
    /// <summary>
    /// 控制背景变化用
    /// </summary>
    private CanvasGroup _bgGroup;
    //标记选中状态的字体颜色
    private Color32 SelectColor = new Color32(192, 157, 12, 255);
    // 刷新序号，用于丢弃过期的异步刷新
    private int _freshVersion = 0;
    #region Node
    // 背景切换
    public UIImageSwitch ImageSwitch_ShopItemSelectBg;
    // 标题显示
    public Text Text_ItemName;
    // 包地堆数目
    public Text Text_ItemPackeInfo;
    // 显示的价格
    public Text Text_Price;
    // 显示底部价格
    public Text Text_SellCenterNum;
    // 购买折扣信息
    public Text Text_SellInfo;
    // 货币图标
    public Image Image_GoldIcon;
    // 选中图标
    public Image Image_SelectImg;
    // 图标显示
    public Image Image_Icon;
    // 销售清空文字
    public Text Text_ClearTxt;
    // 购买砍价显示节点
    public Transform Trans_ChooseBtnTrs;
    // 购买按键
    public Button Button_Shoping;
    // 按键文字
    public Text Text_ShopAndSell;
    // 砍价按键
    public Button Button_TalkShop;
    // 按键文字
    public Text Text_TalkBtn;
    #endregion
    #region 构造相关
    // 初始化
    private void _InitElement()
    {
        //默认关闭
        SwitchSelectState(false);
        // Clearing these first means an early return in FreshData leaves the element empty instead
        // of holding the previous item.
        ItemData = null;
        ItemConfig = null;
        ItemMoney = 0;
        IsNone = false;
        IsEmpty = false;
        // 绑定背景，背景使切换ui可见性完全让父节点显示来处理
        _bgGroup = ImageSwitch_ShopItemSelectBg.GetComponent<CanvasGroup>();
    }
    /// <summary>
    /// Bound in Awake. FreshData replaces its click listener on every call.
    /// </summary>
    public Button Button_IconClick;
    #endregion
    /// <summary>
    /// 刷新信息
    /// </summary>
    public async void FreshData(BuyItemData buyData, UnityAction<UIShopItemElement> callback, EShopMode shopMode)
    {
        // Each call takes a new version number. After the await, a mismatch means a later
        // FreshData has started, so this call stops writing. For example, call A takes 1 and call
        // B takes 2; if A's icon arrives late, 1 differs from 2 and A returns.
        int freshVersion = ++_freshVersion;
        _InitElement();

        // An unknown item id logs an error and stops with the element reset and its button not
        // rewired.
        var itemConfig = Singleton<ResManager>.Instance.ItemFactory.Find(buyData.itemId);
        if (itemConfig == null)
        {
            Debug.LogError("未读取到道具配置。id: " + buyData.itemId.ToString());
            return;
        }

        // Cached here so the drag and scroll handlers below can forward events. They do nothing
        // until this runs.
        _scrollRect = PrefabSingleton<UIShopPanel>.Instance.ScrollView_ItemView;

        ActiveFrame(false);
        ItemConfig = itemConfig;
        EleShopMode = shopMode;
        #region 图标和基础信息准备
        Sprite loadSpr = null;
        // The load callback stores the sprite, which is read only after the await completes.
        await ResourceLibraryHelper.GetResLoad(ItemConfig.IconPathReference, (o) =>
        {
          loadSpr = o;
        });

        if (freshVersion != _freshVersion)
        {
            return;
        }

        Sprite spr = loadSpr;
        Image_Icon.sprite = spr;
        ItemData = buyData;
        Text_ItemName.text = itemConfig.ItemName.GetValue();
        //默认设置透明度
        _bgGroup.alpha = 1;
        // The panel's count for this item id, shown as the held amount in buy mode.
        var pgCount = PrefabSingleton<UIShopPanel>.Instance.GetItemPackgeCount(ItemData.itemId);
        UpdateElementNum(ItemData.itemNum, pgCount);
        // This also sets the price text, through UpdataPriceDisplay.
        UpdateItemDiscountInfo();

        // Zero or negative stock switches to the sold-out state. Otherwise the button and text are
        // restored in case an earlier item was sold out.
        if (ItemData.itemNum <= 0)
        {
            SwitchToNoneState(pgCount);
        }
        else
        {
            IsNone = false;
            Button_IconClick.interactable = true;
            Text_ClearTxt.gameObject.SetActive(false);

            SwitchSelectState(false);
        }

        IsEmpty = false;
        // Old listeners are removed so repeated FreshData calls don't stack handlers on the same
        // button.
        Button_IconClick.onClick.RemoveAllListeners();
        //这边采用直接结算购买
        Button_IconClick.onClick.AddListener(() =>
        {
            // The caller's callback runs before the sub-menu is built.
            callback?.Invoke(this);

            List<SubMenuSelectionViewData> buttonlist = new List<SubMenuSelectionViewData>();
            // This switch reads the EleShopMode field at click time. The one below uses the
            // shopMode argument captured at fill time.
            switch (EleShopMode)
            {
                case EShopMode.Shoping:
                    var shopBtnData = new SubMenuSelectionViewData()
                    {
                        ButtonLocKey = "购买",
                        Callback = () => { OnClickShop(); }
                    };
                    // The buy entry is flagged non-interactable when the gold check fails. The
                    // price is truncated for the check, so 12.9 is tested as 12.
                    shopBtnData.isCloseInteractable = !PrefabSingleton<UIShopPanel>.Instance.CheckGoldIsMeet((int)GetItemPrice());
                    buttonlist.Add(shopBtnData);
                    break;
                case EShopMode.Sell:
                    var sellBtnData = new SubMenuSelectionViewData()
                    {
                        ButtonLocKey = "出售",
                        Callback = () => { OnClickSell(); }
                    };
                    buttonlist.Add(sellBtnData);
                    break;
            }

            // Both modes add the same bargain entry, flagged when CheckPersuade fails for this
            // item.
            switch (shopMode)
            {
                case EShopMode.Shoping:
                    {
                        var buyBtnData = new SubMenuSelectionViewData()
                        {
                            ButtonLocKey = "议价",
                            Callback = () => { OnClickTalk();  }
                        };

                        buttonlist.Add(buyBtnData);
                        buyBtnData.isCloseInteractable = !PrefabSingleton<UIShopPanel>.Instance.CheckPersuade(ItemData.itemId);
                    }
                    break;
                //出售状态下读取收购按键
                case EShopMode.Sell:
                    {
                        var buyBtnData = new SubMenuSelectionViewData()
                        {
                            ButtonLocKey = "议价",
                            Callback = () => { OnClickTalk(); }
                        };

                        buttonlist.Add(buyBtnData);
                        buyBtnData.isCloseInteractable = !PrefabSingleton<UIShopPanel>.Instance.CheckPersuade(ItemData.itemId);
                    }
                    break;
            }
            
            // The menu opens at the Trans_ChooseBtnTrs position. Its close callback clears the
            // selection highlight.
            PrefabSingleton<UISubMenuPanel>.Instance.Open(buttonlist, new Vector3(Trans_ChooseBtnTrs.position.x, Trans_ChooseBtnTrs.position.y,
            Trans_ChooseBtnTrs.position.z), ETipAlignmentType.RightBottom, true, () => {
                SwitchSelectState(false);
            });
        });
        #endregion
    }
    /// <summary>
    /// 文字色块颜色切换
    /// </summary>
    public void SwitchToNoneState(int tarPackgeItemCount = 0)
    {
        #region 对售罄的特殊处理图标和基础信息准备
        // Stock is checked again here, so a call with positive stock only hides the sold-out text
        // and refreshes the counts.
        if (ItemData.itemNum <= 0)
        {
            Text_ClearTxt.gameObject.SetActive(true);
            Text_ClearTxt.text = $"{Singleton<LocalizationHandler>.Instance.GetGlobalValue("售罄")}";
            IsNone = true;
            SwitchSelectState(false);
            Button_IconClick.interactable = false;
            // The dimmed alpha stays until the next FreshData sets it back to 1.
            _bgGroup.alpha = 0.5f;
        }
        else
        {
            Text_ClearTxt.gameObject.SetActive(false);
        }
        UpdateElementNum(ItemData.itemNum, tarPackgeItemCount);
        #endregion
    }
    /// <summary>
    /// 切换选中状态
    /// </summary>
    /// <param name="isShow"></param>
    public void SwitchSelectState(bool isShow)
    {
        // Image index 1 is the selected background and 0 the normal one.
        ImageSwitch_ShopItemSelectBg.SetImage(isShow ? 1 : 0);
        if (isShow)
        {
            SetSelectTextColor(Color.black);
            Text_SellInfo.color = SelectColor;
            Text_Price.color = SelectColor;
        }
        else
        {
            SetSelectTextColor(Color.white);
            Text_Price.color = Color.white;
            Text_SellInfo.color = Color.green;
        }
    }
    /// <summary>
    /// 设置选中文字信息色号
    /// </summary>
    /// <param name="color"></param>
    private void SetSelectTextColor(Color32 color)
    {
        Text_ItemName.color = color;
        Text_ItemPackeInfo.color = color;
    }
    /// <summary>
    /// 设置价格显示
    /// </summary>
    public void UpdataPriceDisplay()
    {
        // Buy mode uses the discounted or base price. Sell mode replaces it with the buy data's
        // own price.
        ItemMoney = GetItemPrice();

        //出售时反向变换
        if(EleShopMode == EShopMode.Sell)
        {
            if(ItemData != null)
            {
                ItemMoney = ItemData.Price;
            }
        }

        UpdatePriceDisplay(ItemMoney);
    }
    /// <summary>
    /// 获取当前格子数值
    /// </summary>
    /// <returns></returns>
    public float GetItemPrice()
    {
        // The first discount record with a matching item id wins. Without a record, the buy data
        // price is used. ItemData must already be set.
        var list = PrefabSingleton<UIShopPanel>.Instance.ShopRecord.DiscountItems;
        if (list == null || list.Count <= 0)
        {
            return ItemData.Price;
        }

        for (int i = 0; i < list.Count; i++)
        {
            SetPriceItem tarItem = list[i];
            if (tarItem.itemId == ItemData.itemId)
            {
                return tarItem.Price;
            }
        }

        return ItemData.Price;
    }
    /// <summary>
    /// 当前商店物品原始售价
    /// </summary>
    /// <returns></returns>
    public float GetItemShopPrice()
    {
        // The original price comes from the current shop's entry for this item's unique id,
        // falling back to the config price.
        MOD_Pack_Shop tarShop = PrefabSingleton<UIShopPanel>.Instance.NowShopData;
        if (tarShop == null)
        {
            return ItemConfig.Price;
        }

        for (int i = 0; i < tarShop.ShopItemData.Count; i++)
        {
            ItemShopData shopData = tarShop.ShopItemData[i];
            if (shopData.ItemId == ItemConfig.GetUniqueId())
            {
                return shopData.Price;
            }
        }

        return ItemConfig.Price;
    }
    /// <summary>
    /// 更新元素显示信息
    /// </summary>
    /// <param name="itemNum"></param>
    public void UpdateElementNum(int itemNum, int itemPackgeNum)
    {
        // Sell mode shows only the held amount, taken from itemNum. Buy mode formats the stock
        // into the localized text and appends the held count.
        if (EleShopMode == EShopMode.Sell)
        {
            Text_ItemPackeInfo.text = $"[{Singleton<LocalizationHandler>.Instance.GetGlobalValue("已持有")}:{itemNum.ToString()}]";
        }
        else
        {
            var stockTxt = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("库存"), itemNum);
            Text_ItemPackeInfo.text = $"[{stockTxt}][{Singleton<LocalizationHandler>.Instance.GetGlobalValue("已持有")}:{itemPackgeNum.ToString()}]";
        }
    }
    /// <summary>
    /// 更新折扣信息
    /// </summary>
    public void UpdateItemDiscountInfo()
    {
        // Both prices are truncated to int before comparing. For example, an original of 200 and a
        // current price of 150 gives floor(50 / 200 * 100) = 25, shown as 25% OFF.
        int nowPrice = (int)GetItemPrice();
        int originalPrice = (int)GetItemShopPrice();

        //添加折扣信息
        if (nowPrice < originalPrice && EleShopMode != EShopMode.Sell)
        {
            #region 设置折扣信息
            Text_SellInfo.gameObject.SetActive(true);
            // Small discounts round down to zero. An original of 1000 and a current price of 999
            // gives floor(0.1) = 0, which the next check raises to 1.
            int percent = Mathf.FloorToInt((float)(originalPrice - nowPrice) / (float)originalPrice * 100);
            if (percent <= 0)
            {
                percent = 1;
            }
            Text_SellInfo.text = $"[{percent.ToString()}% OFF]";
            // IsCenterText must be set before UpdataPriceDisplay runs at the end, because it picks
            // which price text is used.
            IsCenterText = false;

            #endregion
        }
        else
        {
            #region 设置中端折扣信息
            Text_SellInfo.gameObject.SetActive(false);
            IsCenterText = true;
            #endregion
        }

        UpdataPriceDisplay();
    }
    /// <summary>
    /// 选中回调
    /// </summary>
    public void OnSelected()
    {
        PrefabSingleton<UIShopPanel>.Instance.ActiveELement(this);
    }
    /// <summary>
    /// 更新价格显示
    /// </summary>
    /// <param name="tarPriceValue"></param>
    public void UpdatePriceDisplay(float tarPriceValue)
    {
        // The centered text is used when there is no discount label. Otherwise the side price text
        // shows next to the discount.
        if (IsCenterText == true)
        {
            Text_SellCenterNum.gameObject.SetActive(true);
            Text_Price.gameObject.SetActive(false);
            Text_SellCenterNum.text = tarPriceValue.ToString();
        }
        else
        {
            Text_SellCenterNum.gameObject.SetActive(false);
            Text_Price.gameObject.SetActive(true);
            Text_Price.text = tarPriceValue.ToString();
        }

    }
    /// <summary>
    /// Buy, sell and bargain all pass to UIShopPanel and use whatever state the panel holds.
    /// </summary>
    public void OnClickShop()
    {
        PrefabSingleton<UIShopPanel>.Instance.PriceFunc();
    }

    public async void OnClickSell()
    {
        await PrefabSingleton<UIShopPanel>.Instance.SellFunc();
    }

    public async void OnClickTalk()
    {
        await PrefabSingleton<UIShopPanel>.Instance.OnClickBargain();
    }
    /// <summary>
    /// 特效框激活
    /// </summary>
    /// <param name="active"></param>
    public void ActiveFrame(bool active)
    {
        // The frame is hidden at the start of every FreshData.
        Image_SelectImg.gameObject.SetActive(active);
    }
    #region 复制交互相关
    /// <summary>
    /// 点击按钮开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        // Before a successful FreshData there is no scroll view, so the event is dropped.
        if (_scrollRect == null)
        {
            return;
        }

        // The cast gives null for events that are not pointer events.
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }
    /// <summary>
    /// 按钮结束拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        if (_scrollRect == null)
        {
            return;
        }

        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }
    /// <summary>
    /// 按钮滚动
    /// </summary>
    /// <param name="eventData"></param>
    public void OnButtonScroll(BaseEventData eventData)
    {
        if (_scrollRect == null)
        {
            return;
        }

        _scrollRect.OnScroll(eventData as PointerEventData);
    }
    /// <summary>
    /// 按钮拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnButtonDrag(BaseEventData eventData)
    {
        if (_scrollRect == null)
        {
            return;
        }

        _scrollRect.OnDrag(eventData as PointerEventData);
    }
    #endregion

    #region ToolTip相关
    /// <summary>
    /// 打开道具提示
    /// </summary>
    public void OpenItemDes()
    {
        // No tooltip is shown for sold-out items or before a config is loaded.
        if (ItemConfig != null && IsNone == false)
        {
            var itemDynamic = new MOD_Dynamic_Item();
            itemDynamic.Install(ItemConfig);

            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(itemDynamic, PrefabSingleton<UIShopPanel>.Instance.Trans_TipPoint.position, Vector3.zero, ETipAlignmentType.Center);
        }
    }
    /// <summary>
    /// 关闭道具提示
    /// </summary>
    public void CloseItemDes()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }
    #endregion

    #region NodePath
    public void Awake()
    {
        // Every node is found by a fixed child path, so renaming or moving a child in the prefab
        // breaks the lookup.
        ImageSwitch_ShopItemSelectBg = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg").GetComponent<UIImageSwitch>();
        Text_ItemName = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Text_ItemName").GetComponent<Text>();
        Text_ItemPackeInfo = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Text_ItemPackeInfo").GetComponent<Text>();
        Text_Price = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Text_Price").GetComponent<Text>();
        Text_SellCenterNum = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Text_SellCenterNum").GetComponent<Text>();
        Text_SellInfo = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Text_SellInfo").GetComponent<Text>();
        Image_GoldIcon = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Image_GoldIcon").GetComponent<Image>();
        Image_SelectImg = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Image_SelectImg").GetComponent<Image>();
        Image_Icon = gameObject.transform.Find("ImageSwitch_ShopItemSelectBg/Image_Icon").GetComponent<Image>();
        Text_ClearTxt = gameObject.transform.Find("Text_ClearTxt").GetComponent<Text>();
        Trans_ChooseBtnTrs = gameObject.transform.Find("Trans_ChooseBtnTrs").GetComponent<Transform>();
        Button_Shoping = gameObject.transform.Find("Trans_ChooseBtnTrs/Button_Shoping").GetComponent<Button>();
        Text_ShopAndSell = gameObject.transform.Find("Trans_ChooseBtnTrs/Button_Shoping/Text_ShopAndSell").GetComponent<Text>();
        Button_TalkShop = gameObject.transform.Find("Trans_ChooseBtnTrs/Button_TalkShop").GetComponent<Button>();
        Text_TalkBtn = gameObject.transform.Find("Trans_ChooseBtnTrs/Button_TalkShop/Text_TalkBtn").GetComponent<Text>();
        Button_IconClick = gameObject.transform.Find("Button_IconClick").GetComponent<Button>();
    }
    #endregion
}
