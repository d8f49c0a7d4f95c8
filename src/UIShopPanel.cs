using System;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using Random = UnityEngine.Random;
using System.Threading.Tasks;
using Game;
using System.Linq;
using static BattleConfig;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店面版
/// </summary>

[ResourceConfig("UI/Prefabs/UIShopPanel/UIShopPanel", false)]
[AsyncLoadEnable(false)]
public class UIShopPanel : PrefabSingleton<UIShopPanel>
{
    #region 数据变量
    [HideInInspector]
    public MOD_Pack_Shop NowShopData;  // 当前商店数据
    [HideInInspector]
    public ShopViewRecord ShopRecord;  // 当前商店视图数据
    [HideInInspector]
    public UIShopItemElement CurItem;
    #endregion

    #region 面板变量
    public EShopMode ShopMode;
    public BattleRole CurRole;
    public UINavArea NavArea;
    private bool _showSwitchAnim;
    private List<BuyItemData> _nowBuyData;

    private float _priceValue;
    private RoleData _npcData;
    private string _npcKey;
    private bool _isNpcShop; //是否是NPC特殊商店
    public bool _isNpcUseConfigShop; //Npc是否使用配置数据
    public bool IsOpen;
    [HideInInspector]
    public bool PanelHideBgMode;
    private bool _IsDice;
    #endregion

    #region 节点变量
    //NPC定位
    public GameObject FollowPoint;
    //播放文本
    public int MaxShowLineCount = 1;
    private List<string> GroupArr = new List<string>();

    private Tween SpeakTween;
    //当前操作状态
    private bool _isOptState = false;

    private bool isEndTalkClick;
    private bool isEndJump;
    private List<UIShopItemElement> _buyItemElements = new List<UIShopItemElement>();
    private List<UIShopTokenElement> _tokenEles = new List<UIShopTokenElement>();
    private UIImageSwitch _sellSwitch;
    private UIImageSwitch _shopSwitch;
    public Vector2 CameraOffest = Vector2.zero;
    #endregion

    public BaseSaveRecordData ShopUnitRecord
    {
        get { return GetShopUnitRecordData(); }
    }
    private MOD_Entity_BaseUnit _shopTarUnit
    {
        get
        {
            if (CurRole == null) return BattleHelper.MapHero;
            if (CurRole.IsHero) return BattleHelper.MapHero;
            return CurRole.Model.MapModel;
        }
    }

    #region 系统函数
    protected override void Initialize()
    {
        base.Initialize();
        Anim_Content.gameObject.SetActive(false);
        _buyItemElements = new List<UIShopItemElement>();
        Button_RoleTouch.onClick.RemoveAllListeners();
        Button_RoleTouch.onClick.AddListener(OnClickRole);
        Button_OpenItem.onClick.RemoveAllListeners();
        Button_OpenItem.onClick.AddListener(OnClickPackge);
        Button_CloseBtn.onClick.RemoveAllListeners();
        Button_CloseBtn.onClick.AddListener(OnClickClose);
        Button_CharacterLeft.onClick.RemoveAllListeners();
        Button_CharacterLeft.onClick.AddListener(OnClickLeftRoleBtn);
        Button_CharacterRight.onClick.RemoveAllListeners();
        Button_CharacterRight.onClick.AddListener(OnClickRightRoleBtn);
        Button_ShopBtn.onClick.RemoveAllListeners();
        Button_ShopBtn.onClick.AddListener(OnClickShopingBtn);
        Button_SellBtn.onClick.RemoveAllListeners();
        Button_SellBtn.onClick.AddListener(OnClickSellBtn);
        _sellSwitch = Button_SellBtn.GetComponent<UIImageSwitch>();
        _shopSwitch = Button_ShopBtn.GetComponent<UIImageSwitch>();
        Singleton<GameEventManager>.Instance.AddListener(EGameEvent_GamePlay.SwitchTeammateElement, UpdatePanelOnTeammateElementChange);
    }
    protected override void Uninitialize()
    {
        base.Uninitialize();
        _ClearBuyItemElements();
        Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_GamePlay.SwitchTeammateElement, UpdatePanelOnTeammateElementChange);
    }
    public void OnKeyDownEscape()
    {
        if (_isOptState) return;
        if (!IsOpen || PrefabSingleton<UIRelationSelectPanel>.Instance.IsOpen || PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen || PrefabSingleton<UIDicePanel>.Instance.IsOpen) return;
        if (PrefabSingleton<UISubMenuPanel>.HasInstance)
        {
            PrefabSingleton<UISubMenuPanel>.Instance.Close();
        }
        Close();
    }
    #endregion

    public async Task Open(string shopKey,EShopMode mode = EShopMode.Shoping, bool ShowAnim = false,RoleData npcData = null,bool isSetOffest = false, Vector3 offestConfig = default)
    {
        if(!PrefabSingleton<UITeammateInfoPanel>.Instance.IsOpen)
        {
            await PrefabSingleton<UITeammateInfoPanel>.Instance.Open(BattleHelper.SceneHeroInfo, UITeammateInfoPanel.EShowType.Token);
        }
        else
        {
            PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchShowType(UITeammateInfoPanel.EShowType.Token);
            PrefabSingleton<UITeammateInfoPanel>.Instance.SetCurSelectRole(BattleHelper.SceneHeroInfo);
        }
        if (IsOpen) return;
        _showSwitchAnim = ShowAnim;
        if (_showSwitchAnim)
        {
            await PrefabSingleton<UISwitchPanel>.Instance.Open();
        }
        NowShopData = GetShopData(shopKey);
        _npcData = npcData;
        //如果使用场景角色，是用配置的
        if (_npcData != null)
        {
            _isNpcUseConfigShop = true;
        }
        if (NowShopData == null)
        {
            Close();
            return;
        }
        Trans_RightBtns.gameObject.SetActive(true);
        Button_OpenItem.gameObject.SetActive(true);
        _RegisterMutualButton();
        ShopViewRecord record = CheckIsSaveData(shopKey);
        //已经处理过存档
        if (record != null)
        {
            ShopRecord = record;
        }
        //未处理过存档
        else
        {
            CreatShopRecord();
            ShopRecord.ItemData = _GetSaveItemData(NowShopData.ShopItemData);
            ShopRecord.ShopKey = NowShopData.ShopKey;
            ShopRecord.RoleSprPath = NowShopData.RoleImgPath;
            ShopRecord.ShopMoney = NowShopData.ShopMoney;
        }
        _nowBuyData = ShopRecord.ItemData;
        CurRole = PrefabSingleton<UITeammateInfoPanel>.Instance.CurRole;
        IsOpen = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Sprite shopRoleTexture = null;
        if (!NowShopData.IsUseSceneRole)
        {
            if(NowShopData.RoleImgReference!=null && !String.IsNullOrEmpty(NowShopData.RoleImgReference.Key))
            {
                Sprite temp = null;
                await ResourceLibraryHelper.GetResLoad(NowShopData.RoleImgReference, (o) => temp = o);
                shopRoleTexture = temp;
            }
            if (shopRoleTexture == null && !String.IsNullOrEmpty(NowShopData.RoleImgPath))
            {
                shopRoleTexture = GameHelper.LoadRes<Sprite>(NowShopData.RoleImgPath);
            }
        }
        Image_RoleImg.sprite = shopRoleTexture;
        Image_RoleImg.gameObject.SetActive(shopRoleTexture != null);
        PanelHideBgMode = shopRoleTexture != null;
        if(shopRoleTexture == null)
        {
            SetOpenCameraFollow(isSetOffest, offestConfig);
        }

        UpdataRoleTouchDisplay();
        _FirstShowPanel(mode);
        await UpdateCharacterInfo(CurRole.Data);
        if (_showSwitchAnim)
        {
            PrefabSingleton<UISwitchPanel>.Instance.Close(true);
        }
        //等待进入战斗界面后，再打开面板
        await new WaitForEndOfFrame();
        ActiveArea(false);
        Anim_Content.gameObject.SetActive(true);
        await RunShopOpenFunc();
        ActiveArea(true);
    }
    public async void Open(RoleData npcData,string npcKey,float shopMul,EShopMode mode = EShopMode.Shoping, bool isSetOffest = false, Vector3 offestConfig = default)
    {
        if (!PrefabSingleton<UITeammateInfoPanel>.Instance.IsOpen)
        {
            await PrefabSingleton<UITeammateInfoPanel>.Instance.Open(BattleHelper.SceneHeroInfo, UITeammateInfoPanel.EShowType.Token);
        }
        else
        {
            PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchShowType(UITeammateInfoPanel.EShowType.Token);
            PrefabSingleton<UITeammateInfoPanel>.Instance.SetCurSelectRole(BattleHelper.SceneHeroInfo);
        }
        if (IsOpen) return;
        if (npcData == null || npcData.Role == null) return;
        SetOpenCameraFollow(isSetOffest, offestConfig);
        _npcData = npcData;
        CurRole = PrefabSingleton<UITeammateInfoPanel>.Instance.CurRole;
        var items = npcData.BagItems;
        _npcKey = npcKey;
        List<BuyItemData> shopData = CreatShopBuyData(items,shopMul);
        //检查当前NPC是否有存储数据
        ShopViewRecord record = CheckIsSaveData(npcKey);
        //已经处理过存档
        if (record != null)
        {
            ShopRecord = record;
        }
        //未处理过存档
        else
        {
            CreatShopRecord();
            ShopRecord.ItemData = shopData;
            ShopRecord.ShopKey = npcKey;
        }
        ShopRecord.ShopMoney = _npcData.Gold;
        _nowBuyData = ShopRecord.ItemData;
        IsOpen = true;
        _isNpcShop = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Image_RoleImg.gameObject.SetActive(false);
        Trans_RightBtns.gameObject.SetActive(false);
        _RegisterMutualButton();
        PanelHideBgMode = true;
        UpdataRoleTouchDisplay();
        await UpdateCharacterInfo(CurRole.Data);
        _FirstShowPanel(mode);
        ActiveArea(true);
        Anim_Content.gameObject.SetActive(true);
    }
    public async Task Close()
    {
        if (!IsOpen) return;
        await RunShopCloseFunc();
        if (PrefabSingleton<UIShopPanel>.HasInstance && !_isNpcShop && _showSwitchAnim)
        {
            await PrefabSingleton<UISwitchPanel>.Instance.Open();
        }
        IsOpen = false;
        CurItem = null;
        _isNpcShop = false;
        _npcData = null;
        _npcKey = string.Empty;
        NowShopData = null;
        _isOptState = false;
        _isNpcUseConfigShop = false;
        ShopMode = EShopMode.None;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        BackCameraToHero();

        Anim_Content.gameObject.SetActive(false);
        Image_SpeakBg.gameObject.SetActive(false);
        _ClearBuyItemElements();
        _ClearToken();
        if (PrefabSingleton<UIItemManagementPanel>.HasInstance && PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        }
        if (PrefabSingleton<UIDetailedTipPanel>.HasInstance && PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
        PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchShowType(UITeammateInfoPanel.EShowType.BasicInfo);
        PrefabSingleton<UITeammateInfoPanel>.Instance.ClearCurSelectRole();
        if(PrefabSingleton<UIMapViewPanel>.HasInstance && PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIMapViewPanel>.Instance.UpdataAllElementDisplay();
            PrefabSingleton<UIMapViewPanel>.Instance.UpdataMovePowerDisplay();
            PrefabSingleton<UIMapViewPanel>.Instance.UpdataChooleElementPower();
        }
        if (_showSwitchAnim)
        {
            PrefabSingleton<UISwitchPanel>.Instance.Close(true);
        }
    }
    private void _ClearBuyItemElements()
    {
        if (_buyItemElements != null)
        {
            _buyItemElements.ForEach(o =>
            {
                Pool_ShopItem.Recycle(o.transform);
            });
            _buyItemElements.Clear();
        }
    }
    private void _ClearToken()
    {
        if (_tokenEles == null) return;
        if (_tokenEles.Count <= 0) return;
        for (int i = 0; i < _tokenEles.Count; i++)
        {
            Pool_TokenItem.Recycle(_tokenEles[i].transform);
        }
        _tokenEles.Clear();
    }

    private void _FirstShowPanel(EShopMode mode)
    {
        switch (mode)
        {
            case EShopMode.Shoping:
                OnClickShopingBtn();
                break;
            case EShopMode.Sell:
                OnClickSellBtn();
                break;
        }
    }
    private void CreatShopRecord()
    {
        ShopRecord = new ShopViewRecord();
        ShopRecord.DiscountItems = new List<SetPriceItem>();
        if (BattleHelper.Record.ShopViewRecords != null)
        {
            BattleHelper.Record.ShopViewRecords.Add(ShopRecord);
        }
    }
    #region 获取存档
    public MOD_Pack_Shop GetShopData(string shopKey)
    {
        List<MOD_Pack_Shop> shops = Singleton<GameWorld>.Instance.GameInstance.World.GetModuleData().Shop;
        if (shops != null && shops.Count > 0)
        {
            for (int i = 0; i < shops.Count; i++)
            {
                if (shops[i].ShopKey == shopKey)  return shops[i];
            }
        }
        GameHelper.MyDebug("没有找到商店数据", 5);
        return null;
    }
    public List<BuyItemData> CreatShopBuyData(List<MOD_Dynamic_Item> packItems, float shopMul)
    {
        List<BuyItemData> items = new List<BuyItemData>();
        for (int  i = 0;i < packItems.Count;  i++)
        {
            MOD_Dynamic_Item item = packItems[i];
            if(item.HaveAttr(EItemAttr.StoryProp) || item.HaveAttr(EItemAttr.CannotSell) || item.HaveAttr(EItemAttr.Mythical)) continue;
            bool isCanContinue = true;
            int itemId = item.Id;
            for (int j = 0; j < items.Count; j++)
            {
                BuyItemData temp = items[j];
                if (temp.itemId == itemId)
                {
                    temp.itemNum++;
                    isCanContinue = false;
                    break;
                }
            }
            if (isCanContinue)
            {
                BuyItemData _itemData = new BuyItemData();
                _itemData.itemId = item.Id;
                _itemData.itemNum = 1;
                _itemData.Price = item.Config.Price * shopMul;
                items.Add(_itemData);
            }
        }
        return items;
    }
    public List<BuyItemData> CreatShopSellBuyData(List<MOD_Dynamic_Item> packItems)
    {
        List<BuyItemData> items = new List<BuyItemData>();
        for (int i = 0; i < packItems.Count; i++)
        {
            MOD_Dynamic_Item item = packItems[i];
            if (item.HaveAttr(EItemAttr.StoryProp) || item.HaveAttr(EItemAttr.CannotSell) || item.HaveAttr(EItemAttr.Mythical)) continue;
            bool isCanContinue = true;
            int itemId = item.Id;
            for (int j = 0; j < items.Count; j++)
            {
                BuyItemData temp = items[j];
                if (temp.itemId == itemId)
                {
                    temp.itemNum++;
                    isCanContinue = false;
                    break;
                }
            }
            if (isCanContinue)
            {
                BuyItemData _itemData = new BuyItemData();
                _itemData.itemId = item.Id;
                _itemData.itemNum = 1;
                //检查角色持有的道具是否有玩家谈过的
                ShopPersuadeRecord sPriceRecord = GetSellRecord(item.Id);
                if (sPriceRecord == null)
                {
                    //检查当前商店数据是否有这个道具
                    int curPriceValue = GetItemShopRealTimePrice(item.Id);
                    if (curPriceValue <= 0)
                    {
                        _itemData.Price = item.Config.Price * 0.3f;
                    }
                    else
                    {
                        _itemData.Price = Mathf.Min(item.Config.Price * 0.3f, curPriceValue * 0.3f);
                    }
                    _itemData.Price = Mathf.CeilToInt(_itemData.Price);
                }
                else
                {
                    _itemData.Price = sPriceRecord.PersuadeValue;
                }
                items.Add(_itemData);
            }
        }
        return items;
    }
    private ShopViewRecord CheckIsSaveData(string shopKey)
    {
        List<ShopViewRecord> records = BattleHelper.Record.ShopViewRecords;
        if (records == null || records.Count == 0) return null;
        for (int i = 0; i < records.Count; i++)
        {
            if (records[i].ShopKey == shopKey) return records[i];
        }
        return null;
    }
    #endregion

    #region 创建物体
    public async void UpdateBuyItemElements(List<BuyItemData> tarBuyDatas, int itemId = 0)
    {
        //销毁当前的Element
        UIHelper.ClearCurObj();
        NavArea.SetCurElement(null);
        int cacheItemId = 0;
        if (CurItem != null)
        {
            cacheItemId = CurItem.ItemConfig.GetUniqueId();
        }
        CurItem = null;
        _ClearBuyItemElements();
        if (tarBuyDatas != null)
        {
            for (int i = 0; i < tarBuyDatas.Count; i++)
            {
                UIShopItemElement element = Pool_ShopItem.Alloc<UIShopItemElement>();
                element.FreshData(tarBuyDatas[i], (o) => ItemClick(o),ShopMode);
                _buyItemElements.Add(element);
                if (cacheItemId != 0 && tarBuyDatas[i].itemId == cacheItemId)
                {
                    CurItem = element;
                }
            }
        }
        await new WaitForEndOfFrame();
        UIShopItemElement selectElement = null;
        if (itemId != 0)
        {
            selectElement = _buyItemElements.Find(o => o.ItemData != null && o.ItemData.itemId == itemId);
            //没找到目标返回时
            if (selectElement == null)
            {
                var element = UIHelper.GetCenteredItem(ScrollView_ItemView);
                if (element != null)
                {
                    selectElement = _buyItemElements.Find(o => o.gameObject == element);
                }
            }
        }
        if (selectElement != null)
        {
            NavArea.SetCurElement(selectElement.Button_IconClick);
        }
        if (CurItem != null)
        {
            CurItem.SwitchSelectState(true);
        }
    }
    #endregion

    #region 发送判定
    private BaseSaveRecordData GetShopUnitRecordData()
    {
        BaseSaveRecordData shopRoleRecord = null;
        //npc商店
        if (_isNpcShop)
        {
            string key = _npcKey + "_ShopKey";
            if (BattleHelper.Record.AllUnitSaveRecordMap.ContainsKey(key))
            {
                return BattleHelper.Record.AllUnitSaveRecordMap[key];
            }
            shopRoleRecord = new BaseSaveRecordData();
            BattleHelper.Record.AllUnitSaveRecordMap.Add(key, shopRoleRecord);
        }
        //正常商店
        else
        {
            string key = NowShopData.ShopKey + "_ShopKey";
            if (BattleHelper.Record.AllUnitSaveRecordMap.ContainsKey(key))
            {
                return BattleHelper.Record.AllUnitSaveRecordMap[key];
            }
            shopRoleRecord = new BaseSaveRecordData();
            BattleHelper.Record.AllUnitSaveRecordMap.Add(key, shopRoleRecord);
        }
        return shopRoleRecord;
    }
    #endregion


    #region 节点函数
    public void OnKeyDownSpace()
    {
        if (!PrefabSingleton<UIShopPanel>.HasInstance || !PrefabSingleton<UIShopPanel>.Instance.IsOpen) return;
        isEndTalkClick = true;
        isEndJump = true;
        PrefabSingleton<UISubMenuPanel>.Instance.Close();
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }
    public void OnClickShopingBtn()
    {
        if (ShopMode == EShopMode.Shoping) return;
        PrefabSingleton<UISubMenuPanel>.Instance.Close();
        _sellSwitch.SetImage(0);
        _shopSwitch.SetImage(1);
        ShopMode = EShopMode.Shoping;
        Text_ShopTxt.color = Color.black;
        Text_SellTxt.color = Color.white;
        _UpdatePanelShow();
    }
    public void OnClickSellBtn()
    {
        if (ShopMode == EShopMode.Sell) return;
        PrefabSingleton<UISubMenuPanel>.Instance.Close();
        ShopMode = EShopMode.Sell;
        _sellSwitch.SetImage(1);
        _shopSwitch.SetImage(0);
        Text_ShopTxt.color = Color.white;
        Text_SellTxt.color = Color.black;
        _UpdatePanelShow();
    }
    public void OnShopResponse()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        Button_ShopBtn?.onClick.Invoke();
        Button_ShopBtn.Select();
        OnShopingBtnSelected();
    }
    public void OnSellResponse()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        Button_SellBtn?.onClick.Invoke();
        Button_SellBtn.Select();
        OnSellBtnSelected();
    }
    public async void OnClickLeftRoleBtn()
    {
        await _SwitchDirCharacter(true);
    }
    public async void OnClickRightRoleBtn()
    {
        await _SwitchDirCharacter(false);
    }
    private async void ItemClick(UIShopItemElement shopItem)
    {
        if (shopItem.IsEmpty || shopItem.IsNone) return;
        if (PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
        {
            Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        }
        //点击颜色切变
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (CurItem != null) CurItem.SwitchSelectState(false);
        CurItem = shopItem;
        CurItem.SwitchSelectState(true);
        _priceValue = GetItemPrice();
        UpdataItemCountDisplay();
        await RunGetShopingOpt(shopItem.ItemConfig.GetUniqueId(), ItemOptionData.EItemTriType.Touch);
    }
    public async void OnClickRole()
    {
        if (_IsDice) return;
        if (_isOptState) return;
        await RunRoleTouchFunc();
    }
    public async void OnClickClose()
    {
        if (_IsDice) return;
        if (!IsOpen) return;
        if (_isOptState)
        {
            Singleton<GamePlayStateManager>.Instance.SetPlotSpeedUp(true);
            return;
        }
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        PrefabSingleton<UISubMenuPanel>.Instance.Close();
        await Close();
    }
    public async void OnClickPackge()
    {
        if (_IsDice) return;
        if (CurRole == null) return;
        //剧情模式无法打开
        if (Singleton<GameWorld>.HasInstance && Singleton<GameWorld>.Instance.GameInstance != null
            && Singleton<GameWorld>.Instance.GameInstance.PlotState == GameWorldInstance.EPlotState.Play) return;
        await PrefabSingleton<UIItemManagementPanel>.Instance.Open(CurRole, EItemManagementPanelMode.StorageMode);
    }
    //切换冒险商店
    public async Task UpdatePanelOnTeammateElementChange(int eventId = 0, params object[] parms)
    {
        if (!IsOpen) return;
        if (parms != null && parms.Length > 0 )
        {
            BattleRole tempRole = parms[0] as BattleRole;
            if (tempRole != null)
            {
                CurRole = tempRole;
            }
        }
        UpdataItemCountDisplay();
    }
    #endregion
    #region 商店功能
    public async Task PriceFunc()
    {
        //先判断是否有记录了
        SetPriceItem tempPriceData = GetPriceItemRecord(CurItem.ItemData.itemId);
        if (tempPriceData != null)
        {
            _priceValue = tempPriceData.Price;
        }
        else
        {
            _priceValue = CurItem.ItemData.Price;
        }
        await ShopingItem();
    }
    public async Task SellFunc()
    {
        bool isEnough = CheckGoldIsMeet((int)GetItemPrice());
        if (isEnough)
        {
            SellItem();
        }
        else
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("商店收购金钱不足提示");
        }
    }
    public async Task OnClickBargain()
    {
        switch (ShopMode)
        {
            case EShopMode.Shoping:
                await ShopPriceCompare();
                break;
            case EShopMode.Sell:
                await SellPriceCompare();
                break;
        }
    }
    public async Task ShopPriceCompare()
    {
        if(_isNpcShop)
        {
            await NpcShopPriceCompare();
        }
        else
        {
            await ConfigShopPriceCompare();
        }
    }
    public async Task SellPriceCompare()
    {
        if(_isNpcShop)
        {
            await NpcShopPriceCompare();
        }
        else
        {
            await ConfigShopPriceCompare();
        }
    }
    #region 正常商店
    public async Task ConfigShopPriceCompare()
    {
        if (NowShopData == null || (NowShopData.ShopRoleId == 0 && _npcData == null))
        {
            return;
        }
        ActiveArea(false);
        List<CharacterData> charas = Singleton<ResManager>.Instance.CharaFactory.Charators;
        CharacterData charaData = null;
        for (int i = 0; i < charas.Count; i++)
        {
            if (charas[i].CharacterId == NowShopData.ShopRoleId)
            {
                charaData = charas[i];
                break;
            }
        }

        if (charaData == null && _npcData == null)
        {
            ActiveArea(true);
            Debug.LogError("没有找到商店对应人物配置： " + NowShopData.ShopRoleId);
            return;
        }
        RoleData atkData = null;
        if (CurRole != null)
        {
            atkData = CurRole.Data;
        }
        else if(PrefabSingleton<UITeammateInfoPanel>.Instance.CurRole!=null)
        {
            atkData = PrefabSingleton<UITeammateInfoPanel>.Instance.CurRole.Data;
        }
        else
        {
            atkData = BattleHelper.SceneHeroData;
        }
        EHeroAttribute atkAttr = EHeroAttribute.POW;
        CheckDiceData defData = new CheckDiceData();
        defData.TypeName = BattleHelper.GetLocalizationKeyData(atkAttr).GetValue();
        defData.RoleAttr = atkAttr;
        if(_npcData!=null)
        {
            defData.CheckValue = BattleHelper.GetDiceCheckValue(_npcData.Role, GamePlayEvent.EExploreSkill.None, EHeroAttribute.POW, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, true);
        }
        else
        {
            defData.CheckValue = charaData.WillPower;
        }
        BaseSelectData _selectData = null;
        BattleRole _selectRole = null;
        _IsDice = true;
        try
        {
            if (_npcData != null && _npcData.Role != null && _npcData.Role.Model != null && _npcData.Role.Model.MapModel!=null)
            {

                await ResManager.Instance.PeripheralFactory.Data.ShopCheckSelect.Run((o, r) => { _selectData = o; _selectRole = r; }
                , _npcData.Role.Model.MapModel, true, false, new LocalizationGlobalKeyData()
                {
                    InputText = "议价"
                });
            }
            bool isUseConfigResult = false;
            EDiceResult diceResult = EDiceResult.None;
            if (_selectData != null && _selectRole != null)
            {
                await _selectData.GetResultByCompare((o) => { diceResult = o; }, _selectRole, defData, EDiceResult.None);
                isUseConfigResult = true;
            }
            else
            {
                CheckDiceData atkCheckData = BattleHelper.GetDiceData(atkData.Role, EExploreSkill.Persuade, EHeroAttribute.None, ERoleExtraAttribute.None, true);
                await PrefabSingleton<UIDicePanel>.Instance.RollCompare(EDiceShowType.SkillCompare, atkCheckData, defData, true);
            }
            if (isUseConfigResult)
            {
                switch (diceResult)
                {
                    case EDiceResult.Success:
                        if (ShopMode == EShopMode.Shoping)
                        {
                            await PriceSucFunc();
                        }
                        else
                        {
                            await SellSucFunc();
                        }
                        break;
                    case EDiceResult.Fail:
                        if (ShopMode == EShopMode.Shoping)
                        {
                            await PriceFailFunc();
                        }
                        else
                        {
                            await SellFailFunc();
                        }
                        break;
                }
            }
            else
            {
                if (PrefabSingleton<UIDicePanel>.Instance.IsCombatVec)
                {
                    if (ShopMode == EShopMode.Shoping)
                    {
                        await PriceSucFunc();
                    }
                    else
                    {
                        await SellSucFunc();
                    }
                }
                else
                {
                    if (ShopMode == EShopMode.Shoping)
                    {
                        await PriceFailFunc();
                    }
                    else
                    {
                        await SellFailFunc();
                    }
                }
            }
            _IsDice = false;
            ActiveArea(true);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            ActiveArea(true);
            _IsDice = false;
        }
    }
    public void ActiveArea(bool active)
    {
        NavArea.enabled = active;
    }
    #endregion
    #region Npc交易
    public async Task NpcShopPriceCompare()
    {
        if (_npcData == null)
        {
            UnityEngine.Debug.LogError("错误的NPC商店数据,无法议价");
            return;
        }
        ActiveArea(false);
        RoleData atkData;
        if (PrefabSingleton<UITeammateInfoPanel>.Instance.CurRole != null)
        {
            atkData = PrefabSingleton<UITeammateInfoPanel>.Instance.CurRole.Data;
        }
        else
        {
            atkData = BattleHelper.SceneHeroData;
        }
        CheckDiceData defData = new CheckDiceData(_npcData, EHeroAttribute.POW, true);
        BaseSelectData _selectData = null;
        BattleRole _selectRole = null;
        await ResManager.Instance.PeripheralFactory.Data.ShopCheckSelect.Run((o,r) => { _selectData = o; _selectRole = r; }
            , _npcData.Role.Model.MapModel, true, true, new LocalizationGlobalKeyData()
            {
                InputText = "议价"
            });

        EDiceResult diceResult = EDiceResult.None;

        if (_selectData != null && _selectRole != null)
        {
            await _selectData.GetResultByCompare((o) => { diceResult = o; }, _selectRole, defData, EDiceResult.None);
        }
        else
        {
            ActiveArea(true);
            return;
        }
        switch (diceResult)
        {
            case EDiceResult.Success:
                if (ShopMode == EShopMode.Shoping)
                {
                    await PriceSucFunc();
                }
                else
                {
                    await SellSucFunc();
                }
                break;
            case EDiceResult.Fail:
                if (ShopMode == EShopMode.Shoping)
                {
                    await PriceFailFunc();
                }
                else
                {
                    await SellFailFunc();
                }
                break;
        }
        ActiveArea(true);
    }
    #endregion
    //分支操作
    public async Task PriceSucFunc()
    {
        if (NowShopData != null && NowShopData.OverridePriceConfig && NowShopData.PriceSucOpt != null 
            && NowShopData.PriceSucOpt.Checks!=null && MapEventHelper.IsReach(NowShopData.PriceSucOpt.Checks, _shopTarUnit))
        {
            await BattleHelper.TriggerOpts(NowShopData.PriceSucOpt.options, _shopTarUnit);
        }
        else
        {
            int curItemId = CurItem.ItemData.itemId;
            int _getCurPriceValue = GetItemShopRealTimePrice(curItemId);
            _priceValue = GameHelper.GetRoundInt(_getCurPriceValue * BattleConfig.Instance.ShopItemRatio);
            SavePersuadeRecord();
            SavePriceItemRecord();
            UpdateShopPanel();
        }
    }
    public async Task PriceFailFunc()
    {
        if (NowShopData != null && NowShopData.OverridePriceConfig && NowShopData.PriceFailOpt != null
            && NowShopData.PriceFailOpt.Checks != null && MapEventHelper.IsReach(NowShopData.PriceFailOpt.Checks,_shopTarUnit))
        {
            await BattleHelper.TriggerOpts(NowShopData.PriceFailOpt.options, _shopTarUnit);
        }
        else
        {
            int curItemId = CurItem.ItemData.itemId;
            _priceValue = GetItemShopRealTimePrice(curItemId);
            SavePersuadeRecord();
            SavePriceItemRecord();
            string priceHintStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("商店议价失败提示");
            await PrefabSingleton<UINarratorPanel>.Instance.Open(priceHintStr, null);
            UpdateShopPanel();
        }
    }
    public async Task SellSucFunc()
    {
        int curItemId = CurItem.ItemData.itemId;
        float _getNowPrice = GetItemOriginPrice(curItemId);
        float tarSavePrice = 0;
        if (_CheckShopItem(curItemId))
        {
            float _getTarPrice = GetItemShopConfigPrice(curItemId);
            //当前当前有Npc使用了这个道具,使用即时数据
            if (_isNpcShop)
            {
                _getTarPrice = GetItemShopRealTimePrice(curItemId);
            }
            tarSavePrice = Mathf.Min(_getNowPrice, _getTarPrice);
        }
        else
        {
            tarSavePrice = _getNowPrice;
        }
        SaveSellRecord(tarSavePrice);
        _UpdatePanelShow();
    }
    public async Task SellFailFunc()
    {
        if (CurItem != null && CurItem.ItemData != null)
        {
            float tarSavePrice = CurItem.ItemData.Price;
            SaveSellRecord(tarSavePrice);
        }
        string sellFailStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("商店议价失败提示");
        await PrefabSingleton<UINarratorPanel>.Instance.Open(sellFailStr, null);
    }
    #region 切换展示选项
    private void _UpdatePanelShow()
    {
        CurItem = null;
        if (ShopMode == EShopMode.Shoping)
        {
            if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIItemManagementPanel>.Instance.Close();
            }
            UpdateBuyItemElements(_nowBuyData);
        }
        else if (ShopMode == EShopMode.Sell)
        {
            List<MOD_Dynamic_Item> packItems = CurRole.Data.BagItems;
            List<BuyItemData> items = CreatShopSellBuyData(packItems);
            UpdateBuyItemElements(items);
        }
        UpdataItemCountDisplay();
    }
    public void UpdateShopPanel(int itemId = 0)
    {
        switch (ShopMode)
        {
            case EShopMode.Shoping:
                UpdateBuyItemElements(_nowBuyData,itemId);
                break;
            case EShopMode.Sell:
                List<MOD_Dynamic_Item> packItems = CurRole.Data.BagItems;
                List<BuyItemData> items = CreatShopSellBuyData(packItems);
                UpdateBuyItemElements(items, itemId);
                break;
        }
        UpdataItemCountDisplay();
    }
    #endregion
    public void UpdataItemCountDisplay()
    {
        if (CurItem == null) return;
        int itemCount = 0;
        List<MOD_Dynamic_Item> items = CurRole.AllItem;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Id == CurItem.ItemConfig.GetUniqueId()) itemCount++;
        }
    }
    public void UpdataRoleTouchDisplay()
    {
        if(_isNpcShop || NowShopData == null || NowShopData.TouchRoleOpt == null)
        {
            Button_RoleTouch.gameObject.SetActive(false);
            return;
        }
        if (NowShopData.TouchRoleCheck != null && !MapEventHelper.IsReach(NowShopData.TouchRoleCheck, _shopTarUnit))
        {
            Button_RoleTouch.gameObject.SetActive(false);
            return;
        }
        Button_RoleTouch.gameObject.SetActive(NowShopData.TouchRoleOpt.Count > 0 ? true : false);
    }
    public void UpdateDirRoleState()
    {
        List<string> list = BattleHelper.SceneHeroData.TeamMate;
        Trans_CharacterSwitch.gameObject.SetActive(list.Count > 0);
        if (list.Count > 0)
        {
            Button_CharacterLeft.gameObject.SetActive(true);
            Button_CharacterRight.gameObject.SetActive(true);
        }
        else
        {
            Button_CharacterLeft.gameObject.SetActive(false);
            Button_CharacterRight.gameObject.SetActive(false);
        }
    }
    public async Task UpdateCharacterInfo(RoleData showData)
    {
        Sprite headIcon = null;
        await ResourceLibraryHelper.GetResLoad(showData.HeadIcon, (o) => headIcon = o);
        if (headIcon != null)
            Image_HeadIcon.sprite = headIcon;
        GameHelper.SetLocalization(Text_RoleName, showData.NameKeyData);
        GameHelper.SetLocalization(Text_ProName, showData.ProfessionName);
        UpdateDirRoleState();
        await UpdateTokenInfo(showData);
    }
    public async Task UpdateTokenInfo(RoleData showData)
    {
        _ClearToken();
        for (int i = 1; i <= 4; i++)
        {
            ETokenType tokenType = (ETokenType)i;
            UIShopTokenElement showTokenData = Pool_TokenItem.Alloc<UIShopTokenElement>();
            showTokenData.Fresh(tokenType, showData);
            _tokenEles.Add(showTokenData);
        }
    }
    public async Task UpdateCurRoleInfo()
    {
        await UpdateCharacterInfo(CurRole.Data);
    }
    public void SavePersuadeRecord()
    {
        List<ShopPersuadeRecord> records = ShopRecord.RersuadeRecords;
        if (records == null)
        {
            records = new List<ShopPersuadeRecord>();
            ShopRecord.RersuadeRecords = records;
        }
        int itemId = CurItem.ItemData.itemId;
        for (int i = 0; i < records.Count; i++)
        {
            ShopPersuadeRecord shopRecord = records[i];
            if (shopRecord.itemId == itemId)
            {
                shopRecord.PersuadeValue = _priceValue;
                return;
            }
        }
        ShopPersuadeRecord newRecord = new ShopPersuadeRecord();
        newRecord.itemId = itemId;
        newRecord.PersuadeValue = _priceValue;
        records.Add(newRecord);
    }
    public void SaveSellRecord(float sellValue)
    {
        List<ShopPersuadeRecord> records = ShopRecord.SellRecords;
        if (records == null)
        {
            records = new List<ShopPersuadeRecord>();
            ShopRecord.SellRecords = records;
        }
        int itemId = CurItem.ItemData.itemId;
        ShopPersuadeRecord newRecord = new ShopPersuadeRecord();
        newRecord.itemId = itemId;
        newRecord.PersuadeValue = sellValue;
        records.Add(newRecord);
    }
    public void SavePriceItemRecord()
    {
        List<SetPriceItem> records = ShopRecord.DiscountItems;
        if (records == null)
        {
            records = new List<SetPriceItem>();
            ShopRecord.DiscountItems = records;
        }
        int itemId = CurItem.ItemData.itemId;
        for (int i = 0; i < records.Count; i++)
        {
            SetPriceItem shopRecord = records[i];
            if (shopRecord.itemId == itemId)
            {
                shopRecord.Price = _priceValue;
                return;
            }
        }
        SetPriceItem newRecord = new SetPriceItem();
        newRecord.itemId = itemId;
        newRecord.Price = _priceValue;
        records.Add(newRecord);
    }

    public ShopPersuadeRecord GetPersuadeRecord(int itemId)
    {
        List<ShopPersuadeRecord> records = ShopRecord.RersuadeRecords;
        if (records == null) return null;
        for (int i = 0; i < records.Count; i++)
        {
            ShopPersuadeRecord shopRecord = records[i];
            if (shopRecord.itemId == itemId)
            {
                return shopRecord;
            }
        }
        return null;
    }
    public ShopPersuadeRecord GetSellRecord(int itemId)
    {
        List<ShopPersuadeRecord> records = ShopRecord.SellRecords;
        if (records == null) return null;
        for (int i = 0; i < records.Count; i++)
        {
            ShopPersuadeRecord shopRecord = records[i];
            if (shopRecord.itemId == itemId)
            {
                return shopRecord;
            }
        }
        return null;
    }

    public SetPriceItem GetPriceItemRecord(int itemId)
    {
        List<SetPriceItem> records = ShopRecord.DiscountItems;
        if (records == null) return null;
        for (int i = 0; i < records.Count; i++)
        {
            SetPriceItem shopRecord = records[i];
            if (shopRecord.itemId == itemId)
            {
                return shopRecord;
            }
        }
        return null;
    }
    public float GetItemOriginPrice(int itemId)
    {
        ItemData item = Singleton<ResManager>.Instance.ItemFactory.Find(itemId);
        if (item != null)
        {
            return item.Price;
        }
        return 0;
    }
    public float GetItemShopConfigPrice(int itemId)
    {
        if (NowShopData == null) return 0;
        List<ItemShopData> shopDatas = NowShopData.ShopItemData;
        for (int i = 0; i < shopDatas.Count; i++)
        {
            ItemShopData shopItem = shopDatas[i];
            if (shopItem.ItemId == itemId)
            {
                return shopItem.Price;
            }
        }
        return 0;
    }
    public int GetItemShopRealTimePrice(int itemId)
    {
        if (ShopRecord == null)
        {
            return 0;
        }
        List<BuyItemData> shopDatas = ShopRecord.ItemData;
        for (int i = 0; i < shopDatas.Count; i++)
        {
            if (shopDatas[i].itemId == itemId)
            {
                return (int)shopDatas[i].Price;
            }
        }
        return 0;
    }
    public float GetItemPrice()
    {
        if (CurItem == null || CurItem.ItemData == null)
        {
            return 0;
        }
        BuyItemData itemData = CurItem.ItemData;
        List<SetPriceItem> disItems = PrefabSingleton<UIShopPanel>.Instance.ShopRecord.DiscountItems;
        if (disItems == null || disItems.Count <= 0)
        {
            return itemData.Price;
        }
        for (int i = 0; i < disItems.Count; i++)
        {
            SetPriceItem item = disItems[i];
            if (item.itemId == itemData.itemId)
            {
                return item.Price;
            }
        }
        return itemData.Price;
    }
    private bool _CheckShopItem(int itemId)
    {
        //Npc商店只有在线物品
        if (_isNpcShop)
        {
            if (ShopRecord == null || ShopRecord.ItemData == null) return false;
            List<BuyItemData> datas = ShopRecord.ItemData;
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].itemId == itemId) return true;
            }
        }
        else
        {
            if (NowShopData == null || NowShopData.ShopItemData == null) return false;
            List<ItemShopData> datas = NowShopData.ShopItemData;
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].ItemId == itemId) return true;
            }
        }
        return false;
    }
    #endregion
    public float RoleSpeakFunc(string speakContent)
    {
        Image_SpeakBg.gameObject.SetActive(true);
        if (SpeakTween != null)
        {
            SpeakTween.Kill();
            SpeakTween = null;
        }
        Text_SpeakText.text = string.Empty;
        float speakValue = speakContent.Length * PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed;
        SpeakTween = Text_SpeakText.DOText(speakContent, speakValue);
        return speakValue;
    }
    public async Task RoleSpeakFunc(SpeakerTextData speakData)
    {
        Trans_BlackSpace.gameObject.SetActive(true);
        GroupArr.Clear();
        string content = speakData.Localization_Desc.GetValue();
        _CaclGroupStr(content);
        for (int i = 0; i < GroupArr.Count; i++)
        {
            //回去,每一组重置
            float timer = 0;
            string tarStr = GroupArr[i];
            if (!string.IsNullOrEmpty(speakData.OverrideSpeaker)) await PrefabSingleton<AudioManager>.Instance.PlayVoice(speakData.OverrideSpeaker, tarStr);
           
            float tarSpeakValue = RoleSpeakFunc(tarStr);
            var curVoiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
            Button_TalkEndBtn.gameObject.SetActive(true);
            Button_TalkEndBtn.onClick.RemoveAllListeners();
            isEndTalkClick = false;
            Button_TalkEndBtn.onClick.AddListener(()=>{ isEndTalkClick = true; });
            while (timer < tarSpeakValue)
            {
                if (isEndTalkClick)
                {
                    if (SpeakTween != null)
                    {
                        SpeakTween.Kill();
                        SpeakTween = null;
                    }
                    Text_SpeakText.text = tarStr;
                    break;
                }
                else
                {
                    if (!IsOpen || !Anim_Content.gameObject.activeSelf)
                    {
                        if (SpeakTween != null)
                        {
                            SpeakTween.Kill();
                            SpeakTween = null;
                        }
                        Text_SpeakText.text = tarStr;
                        break;
                    }
                }
                timer += Time.deltaTime;
                await new WaitForEndOfFrame();
            }
            
            isEndTalkClick = false;

            isEndJump = false;
            Button_TalkEndBtn.onClick.RemoveAllListeners();
            Button_TalkEndBtn.onClick.AddListener(()=>{ isEndJump = true; });
            while (isEndJump == false)
            {
                if (!IsOpen || !Anim_Content.gameObject.activeSelf) break;
                await new WaitForEndOfFrame();
            }

            Button_TalkEndBtn.gameObject.SetActive(false);
            PrefabSingleton<AudioManager>.Instance.StopVoice(curVoiceId);
        }
        Image_SpeakBg.gameObject.SetActive(false);
        Trans_BlackSpace.gameObject.SetActive(false);
    }
    /// <summary>
    /// 触发说话结束按键
    /// </summary>
    public void TriggerTalkEndBtn()
    {
        Button_TalkEndBtn.onClick?.Invoke();
    }
    private void _CaclGroupStr(string contentStr)
    {
        string[] strAll = contentStr.Split('\n');
        GroupArr.Clear();
        string strTemp = "";
        for (int i = 0; i < strAll.Length; i++)
        {
            strTemp = "";
            int timer = i;
            for (int j = 0; j < MaxShowLineCount; j++)
            {
                i = timer + j;
                if (i >= strAll.Length) break;
                strTemp += strAll[i];
                if (j < MaxShowLineCount - 1 && i < strAll.Length - 1)
                {
                    strTemp += "\n";
                }
            }
            GroupArr.Add(strTemp);
        }
    }
    public async Task RunRoleTouchFunc()
    {
        if (NowShopData == null || _isOptState) return;
        Debug.Log("点击商店人物");
        var opts = NowShopData.TouchRoleOpt;
        if (opts == null || opts.Count <= 0) return;
        _isOptState = true;
        ActiveArea(false);
        await BattleHelper.TriggerOpts(opts, _shopTarUnit);
        _isOptState = false;
        UpdataRoleTouchDisplay();
        ActiveArea(true);
    }
    public async Task RunShopOpenFunc()
    {
        if (NowShopData == null || _isOptState) return;
        var opts = NowShopData.OpenOpt;
        if (opts == null || opts.Count <= 0) return;
        _isOptState = true;
        await BattleHelper.TriggerOpts(opts, _shopTarUnit);
        _isOptState = false;
        UpdataRoleTouchDisplay();
    }
    public async Task RunShopCloseFunc()
    {
        if (NowShopData == null || _isOptState) return;
        var opts = NowShopData.CloseOpt;
        if (opts == null || opts.Count <= 0) return;
        ActiveArea(false);
        _isOptState = true;
        await BattleHelper.TriggerOpts(opts, _shopTarUnit);
        ActiveArea(true);
        _isOptState = false;
        UpdataRoleTouchDisplay();
    }
    public async Task RunGetShopingOpt(int itemId, ItemOptionData.EItemTriType triType)
    {
        if (NowShopData == null || _isOptState) return;
        _isOptState = true;
        List<ItemOptionData> itemConfigs = NowShopData.ItemOptDatas;
        for (int i = 0; i < itemConfigs.Count; i++)
        {
            ItemOptionData tmpConfigData = itemConfigs[i];
            //检查道具Id符合
            if (tmpConfigData.TarItemId == itemId && triType == tmpConfigData.TriType && BattleHelper.TriggerChecks(tmpConfigData.Checks,_shopTarUnit))
            {
                await BattleHelper.TriggerOpts(tmpConfigData.options, _shopTarUnit);
            }
            //任意都符合
            if (tmpConfigData.AnyItme && triType == tmpConfigData.TriType && BattleHelper.TriggerChecks(tmpConfigData.Checks,_shopTarUnit))
            {
                await BattleHelper.TriggerOpts(tmpConfigData.options, _shopTarUnit);
            }
        }
        _isOptState = false;
    }
    public async Task AddShopData(List<ItemShopData> addDatas)
    {
        if (addDatas == null || addDatas.Count <= 0) return;
        for (int i = 0; i < addDatas.Count; i++)
        {
            ItemShopData tmpItemShopData = addDatas[i];
            BuyItemData buyData = new BuyItemData();
            buyData.itemId = tmpItemShopData.ItemId;
            buyData.itemNum = tmpItemShopData.Count;
            buyData.Price = tmpItemShopData.Price;
            ShopRecord.ItemData.Add(buyData);
        }
        _nowBuyData = ShopRecord.ItemData;
        UpdateBuyItemElements(_nowBuyData);
    }
    public async Task ShowShopSelect(List<OptionData> optionDatas)
    {
        OperationViewData operationData = new OperationViewData();
        operationData.Options = new List<OperationViewData.OptionViewData>();
        //全局筛选
        GameHelper.GetOption(optionDatas.ToArray(), null, null, _shopTarUnit, operationData.Options);
        await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(_shopTarUnit, operationData, null, true, false);
    }
    public async Task ShopDiscountFunc(float discount)
    {
        List<BuyItemData> items = ShopRecord.ItemData;
        for (int i = 0; i < items.Count; i++)
        {
            BuyItemData item = items[i];
            float _getItemAfterPrice = item.Price * discount;
            _getItemAfterPrice = GameHelper.GetRoundInt(_getItemAfterPrice);
            item.Price = _getItemAfterPrice;
        }
        _nowBuyData = ShopRecord.ItemData;
        UpdateBuyItemElements(_nowBuyData);
    }
    public async Task PriceShopFunc(bool isSetPrice, int tarPrice)
    {
        if(isSetPrice)
        {
            _priceValue = tarPrice;
        }
        await ShopingItem();
    }

    private List<BuyItemData> _GetSaveItemData(List<ItemShopData> shopItemDatas)
    {
        List<BuyItemData> buyItemDatas = new List<BuyItemData>();
        for (int i = 0; i < shopItemDatas.Count; i++)
        {
            ItemShopData shopItemData = shopItemDatas[i];
            BuyItemData buyItemData = new BuyItemData();
            buyItemData.itemId = shopItemData.ItemId;
            buyItemData.Price = shopItemData.Price;
            buyItemData.itemNum = shopItemData.Count;
            buyItemDatas.Add(buyItemData);
        }
        return buyItemDatas;
    }

    public async Task ShopingItem()
    {
        float curGold = 0;
        RoleData shopRoleData;
        if (CurRole != null)
        {
            curGold = CurRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold);
            shopRoleData = CurRole.Data;
        }
        else
        {
            curGold = BattleHelper.SceneHeroData.Gold;
            shopRoleData = BattleHelper.SceneHeroData;
        }
        int itemId = CurItem.ItemData.itemId;
        int shoppingCount = 1;
        float maxMoney = _priceValue * shoppingCount;
        if (maxMoney > curGold)
        {
            //弹出提示
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("金钱不足，无法购买!", true);
            return;
        }
        for (int i = 0; i < shoppingCount; i++)
        {
            //扣除金额
            await shopRoleData.ChangeAttr(true,new ChangeAttrData( ERoleExtraAttribute.Gold, (-maxMoney).ToString(),false),string.Empty,false,false,null);
            //增加道具
            shopRoleData.AddItem(CurItem.ItemData.itemId,string.Empty,false, true);
            //检查当前商店是否有这个道具，如果有这个道具则反向操作
            if (_isNpcShop)
            {
                await _npcData.RemoveItem(CurItem.ItemData.itemId);
                _npcData.ChangeAttr(true,new ChangeAttrData(ERoleExtraAttribute.Gold, maxMoney.ToString(), false),string.Empty,false,false,null);
            }
            else if(NowShopData == null)
            {
                if(_npcData!=null)
                {
                    _npcData.ChangeAttr(true,new ChangeAttrData(ERoleExtraAttribute.Gold, maxMoney.ToString(), false),string.Empty,false,false,null);
                }
            }    
            else
            {
                ShopRecord.ShopMoney += maxMoney;
            }
            CurItem.ItemData.itemNum--;  // 物品基础数值减一
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.BuyItem);
        CurItem.SwitchToNoneState();
        CurItem.UpdateItemDiscountInfo();
        if (CurItem.IsNone)
        {
            CurItem = null;
        }
        UpdateShopPanel(itemId);
        await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("购买成功", true);
        await UpdateCurRoleInfo();
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.TeamChange, shopRoleData.Role);
        await RunGetShopingOpt(itemId, ItemOptionData.EItemTriType.Shoping);
    }
    public async void SellItem()
    {
        RoleData shopRoleData;
        if (CurRole != null)
        {
            shopRoleData = CurRole.Data;
        }
        else
        {
            shopRoleData = BattleHelper.SceneHeroData;
        }
        int curMoney = 0;
        if (_isNpcShop)
        {
            curMoney = (int)_npcData.Gold;
        }
        else if (NowShopData == null)
        {
            if (_npcData != null)
            {
                curMoney = (int)_npcData.Gold; ;
            }
        }
        else
        {
            curMoney = (int)ShopRecord.ShopMoney;
        }
        int itemId = CurItem.ItemData.itemId;
        int sellCount = 1;
        float priceValue = 0;
        //有数据就更新数据
        ShopPersuadeRecord sPriceRecord = GetSellRecord(itemId);
        if (sPriceRecord != null)
        {
            priceValue = sPriceRecord.PersuadeValue;
        }
        else
        {
            priceValue = CurItem.ItemData.Price;
        }
        float maxMoney = priceValue * sellCount;
        if (maxMoney > curMoney)
        {
            //弹出提示
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("出售失败商店金钱不足提示", true);
            return;
        }
        for (int i = 0; i < sellCount; i++)
        {
            //增加金额
            await shopRoleData.ChangeAttr(true,new ChangeAttrData( ERoleExtraAttribute.Gold, maxMoney.ToString(),false),string.Empty,false,false,null);
            //减少道具
            await shopRoleData.RemoveItem(itemId);
            if (_isNpcShop)
            {
                await _npcData.ChangeAttr(true,new ChangeAttrData( ERoleExtraAttribute.Gold, (maxMoney * -1).ToString(), false), string.Empty,false,false, null);
            }
            else if(NowShopData == null)
            {
                if(_npcData!=null)
                {
                    await _npcData.ChangeAttr(true,new ChangeAttrData( ERoleExtraAttribute.Gold, (maxMoney * -1).ToString(), false), string.Empty,false,false,null);
                }
            }
            else
            {
                ShopRecord.ShopMoney -= maxMoney;
            }
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.BuyItem);
        UpdateShopPanel(itemId);
        await UpdateCurRoleInfo();
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.TeamChange, shopRoleData.Role);
        await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("出售成功", true);
        await RunGetShopingOpt(itemId, ItemOptionData.EItemTriType.Sell);
    }
    public int GetItemPackgeCount(int itemId)
    {

        if (CurRole == null) return 0;
        int itemCount = 0;
        List<MOD_Dynamic_Item> items = CurRole.AllItem;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null && items[i].Id == itemId) itemCount++;
        }
        return itemCount;
    }
    public void SetOpenCameraFollow(bool isSetOffest = false, Vector3 offestConfig = default)
    {
        if (FollowPoint == null)
        {
            FollowPoint = new GameObject();
            FollowPoint.name = "FollowPoint";
        }
        Transform tempHero = BattleHelper.MapHero.transform;
        FollowPoint.transform.SetParent(tempHero);
        if(isSetOffest)
        {
            FollowPoint.transform.position = tempHero.transform.position + offestConfig;
        }
        else
        {
            FollowPoint.transform.position = tempHero.transform.position + new Vector3(CameraOffest.x, CameraOffest.y, 0);
        }
        BattleHelper.MapVirtualCam.Follow = FollowPoint.transform;
    }
    public void BackCameraToHero()
    {
        if (BattleHelper.WorldContent == null)
        {
            return;
        }
        if (BattleHelper.MapHero == null || BattleHelper.MapVirtualCam == null)
        {
            return;
        }
        var tempHero = BattleHelper.MapHero.transform;
        BattleHelper.MapVirtualCam.Follow = tempHero;
    }
    private void _RegisterMutualButton()
    {
        InputListenerManager.UnSelectRegisterAdjustPlatform(Button_CloseBtn.gameObject);
        InputListenerManager.UnSelectRegisterAdjustPlatform(Button_OpenItem.gameObject);
        InputListenerManager.UnSelectRegisterAdjustPlatform(Button_RoleTouch.gameObject);
        InputListenerManager.RegisterSelectEventAdjustPlatform(Button_OpenItem.gameObject, new InputCallback()
        {
            PointEnterCallBack = () =>
            {
                Trans_Select_Open.gameObject.SetActive(true);
            },
            PointExitCallBack = () =>
            {
                Trans_Select_Open.gameObject.SetActive(false);
            }
        });
        InputListenerManager.RegisterSelectEventAdjustPlatform(Button_RoleTouch.gameObject, new InputCallback()
        {
            PointEnterCallBack = () =>
            {
                Trans_Select_Role.gameObject.SetActive(true);
            },
            PointExitCallBack = () =>
            {
                Trans_Select_Role.gameObject.SetActive(false);
            }
        });
    }
    #region 面板表现功能
    public void ActiveELement(UIShopItemElement shopItemElement,bool closeBtn = false)
    {
        if(closeBtn)
        {
            ActiveSellFrame(false);
            ActiveShopingFrame(false);
        }
        for (int i = 0; i < _buyItemElements.Count; i++)
        {
            UIShopItemElement item = _buyItemElements[i];
            item.ActiveFrame(item == shopItemElement);
        }
    }

    #region 切换当前角色
    private async Task _SwitchDirCharacter(bool isLeft)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        List<string> list = BattleHelper.SceneHeroData.TeamMate;
        if (list.Count <= 0) return;
        if (CurRole != null && CurRole.IsHero)
        {
            if (isLeft)
            {
                string tempStr = list[list.Count - 1];
                CurRole = BattleHelper.GetTarNpcRole(tempStr);
            }
            else
            {
                string tempStr = list[0];
                CurRole = BattleHelper.GetTarNpcRole(tempStr);
            }
        }
        else
        {
            RoleData nowRoleData = CurRole.Data;
            if (list.Count == 1)
            {
                CurRole = BattleHelper.SceneHeroInfo;
            }
            else
            {
                int atIndex = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    bool isEq = BattleHelper.GetTarNpcModel(list[i]).NpcData == nowRoleData; 
                    if (isEq)
                    {
                        atIndex = i;
                        break;
                    }
                }
                if (isLeft)
                {
                    if (atIndex == 0)
                    {
                        CurRole = BattleHelper.SceneHeroInfo;
                    }
                    else
                    {
                        atIndex--;
                        if (atIndex < 0)
                        {
                            CurRole = BattleHelper.SceneHeroInfo;
                        }
                        else
                        {
                            CurRole = BattleHelper.GetTarNpcRole(list[atIndex]);
                        }
                    }
                }
                else
                {
                    if (atIndex == 0)
                    {
                        CurRole = BattleHelper.GetTarNpcRole(list[atIndex + 1]);
                    }
                    else
                    {
                        atIndex++;
                        if (atIndex >= list.Count)
                        {
                            CurRole = BattleHelper.SceneHeroInfo;
                        }
                        else
                        {
                            CurRole = BattleHelper.GetTarNpcRole(list[atIndex]);
                        }
                    }
                }
            }
        }
        await UpdateCharacterInfo(CurRole.Data);
        UpdateShopPanel();
    }
    #endregion

    public bool CheckGoldIsMeet(int itemPriceValue)
    {
        bool isEnough = false;
        if (ShopMode == EShopMode.Shoping)
        {
            if (CurRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold) >= itemPriceValue)
            {
                isEnough = true;
            }
        }
        else
        {
            if ((int)ShopRecord.ShopMoney >= itemPriceValue)
            {
                isEnough = true;
            }
        }
        return isEnough;
    }
    public bool CheckPersuade(int itemId)
    {
        bool isAv = false;
        if (ShopMode == EShopMode.Shoping)
        {
            if (GetPersuadeRecord(itemId) == null) isAv = true;
        }
        else
        {
            if (GetSellRecord(itemId) == null) isAv = true;
        }
        return isAv;
    }
    public void OnSellBtnSelected()
    {
        ActiveELement(null);
        ActiveSellFrame(true);
        ActiveShopingFrame(false);
    }
    public void OnShopingBtnSelected()
    {
        ActiveELement(null);
        ActiveSellFrame(false);
        ActiveShopingFrame(true);
    }
    public void ActiveSellFrame(bool active)
    {
        Image_SellFrame.gameObject.SetActive(active);
    }
    public void ActiveShopingFrame(bool active)
    {
        Image_ShopingFrame.gameObject.SetActive(active);
    }
    #endregion

    #region UI节点
    public FastPrefabPool Pool_ShopItem;
    public FastPrefabPool Pool_TokenItem;
    public Animator Anim_Content;
    public Image Image_RoleImg;
    public Transform Trans_RightBtns;
    public Button Button_OpenItem; //打开背包按钮
    public Transform Trans_Select_Open;
    public Text Text_Name_Open;
    public Button Button_RoleTouch; //角色交互按钮
    public Transform Trans_Select_Role;
    public Text Text_Name_Role;
    public Image Image_BgMask;
    public Transform Trans_Character;
    public Transform Trans_CharacterSwitch;
    public Image Image_CharacterBg;
    public Image Image_HeadMask;
    public Image Image_HeadIcon; //当前展示角色头像
    public Button Button_CharacterLeft; //切换角色左
    public Button Button_CharacterRight; //切换角色右
    public Text Text_RoleName;
    public Text Text_ProName;
    public Transform Trans_TokenGroup; //代币图标组
    public Button Button_SellBtn; //出售按钮
    public Image Image_SellFrame;
    public Text Text_SellTxt;
    public Button Button_ShopBtn; //商店按钮
    public Image Image_ShopingFrame;
    public Text Text_ShopTxt;
    public ScrollRect ScrollView_ItemView;
    public Transform Trans_ItemContent;  //内容栏节点
    public Button Button_CloseBtn;    // 关闭界面键
    public Transform Trans_TriggerTrs;
    public Image Image_SpeakBg;
    public Text Text_SpeakText;
    public Button Button_TalkEndBtn;
    public Transform Trans_BlackSpace;
    public Button Button_ContinueBtn;
    public Transform Trans_TipPoint;

    protected override void Awake()
    {
        Pool_ShopItem = transform.Find("Pool_ShopItem").GetComponent<FastPrefabPool>();
        Pool_TokenItem = transform.Find("Pool_TokenItem").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Image_RoleImg = transform.Find("Anim_Content/Image_RoleImg").GetComponent<Image>();
        Trans_RightBtns = transform.Find("Anim_Content/Trans_RightBtns").GetComponent<Transform>();
        Button_OpenItem = transform.Find("Anim_Content/Trans_RightBtns/Button_OpenItem").GetComponent<Button>();
        Trans_Select_Open = transform.Find("Anim_Content/Trans_RightBtns/Button_OpenItem/Trans_Select_Open").GetComponent<Transform>();
        Text_Name_Open = transform.Find("Anim_Content/Trans_RightBtns/Button_OpenItem/Trans_Select_Open/Name/Text_Name_Open").GetComponent<Text>();
        Button_RoleTouch = transform.Find("Anim_Content/Trans_RightBtns/Button_RoleTouch").GetComponent<Button>();
        Trans_Select_Role = transform.Find("Anim_Content/Trans_RightBtns/Button_RoleTouch/Trans_Select_Role").GetComponent<Transform>();
        Text_Name_Role = transform.Find("Anim_Content/Trans_RightBtns/Button_RoleTouch/Trans_Select_Role/Name/Text_Name_Role").GetComponent<Text>();
        Image_BgMask = transform.Find("Anim_Content/Image_BgMask").GetComponent<Image>();
        Trans_Character = transform.Find("Anim_Content/Trans_Character").GetComponent<Transform>();
        Trans_CharacterSwitch = transform.Find("Anim_Content/Trans_Character/Trans_CharacterSwitch").GetComponent<Transform>();
        Image_CharacterBg = transform.Find("Anim_Content/Trans_Character/Image_CharacterBg").GetComponent<Image>();
        Image_HeadMask = transform.Find("Anim_Content/Trans_Character/Image_HeadMask").GetComponent<Image>();
        Image_HeadIcon = transform.Find("Anim_Content/Trans_Character/Image_HeadMask/Image_HeadIcon").GetComponent<Image>();
        Button_CharacterLeft = transform.Find("Anim_Content/Trans_Character/Button_CharacterLeft").GetComponent<Button>();
        Button_CharacterRight = transform.Find("Anim_Content/Trans_Character/Button_CharacterRight").GetComponent<Button>();
        Text_RoleName = transform.Find("Anim_Content/Trans_Character/Text_RoleName").GetComponent<Text>();
        Text_ProName = transform.Find("Anim_Content/Trans_Character/Text_ProName").GetComponent<Text>();
        Trans_TokenGroup = transform.Find("Anim_Content/Trans_Character/Trans_TokenGroup").GetComponent<Transform>();
        Button_SellBtn = transform.Find("Anim_Content/Button_SellBtn").GetComponent<Button>();
        Image_SellFrame = transform.Find("Anim_Content/Button_SellBtn/Image_SellFrame").GetComponent<Image>();
        Text_SellTxt = transform.Find("Anim_Content/Button_SellBtn/Text_SellTxt").GetComponent<Text>();
        Button_ShopBtn = transform.Find("Anim_Content/Button_ShopBtn").GetComponent<Button>();
        Image_ShopingFrame = transform.Find("Anim_Content/Button_ShopBtn/Image_ShopingFrame").GetComponent<Image>();
        Text_ShopTxt = transform.Find("Anim_Content/Button_ShopBtn/Text_ShopTxt").GetComponent<Text>();
        ScrollView_ItemView = transform.Find("Anim_Content/ScrollView_ItemView").GetComponent<ScrollRect>();
        Trans_ItemContent = transform.Find("Anim_Content/ScrollView_ItemView/Viewport/Trans_ItemContent").GetComponent<Transform>();
        Button_CloseBtn = transform.Find("Anim_Content/Button_CloseBtn").GetComponent<Button>();
        Trans_TriggerTrs = transform.Find("Anim_Content/Trans_TriggerTrs").GetComponent<Transform>();
        Image_SpeakBg = transform.Find("Anim_Content/Trans_TriggerTrs/Image_SpeakBg").GetComponent<Image>();
        Text_SpeakText = transform.Find("Anim_Content/Trans_TriggerTrs/Image_SpeakBg/Text_SpeakText").GetComponent<Text>();
        Button_TalkEndBtn = transform.Find("Anim_Content/Trans_TriggerTrs/Button_TalkEndBtn").GetComponent<Button>();
        Trans_BlackSpace = transform.Find("Anim_Content/Trans_TriggerTrs/Trans_BlackSpace").GetComponent<Transform>();
        Button_ContinueBtn = transform.Find("Anim_Content/Button_ContinueBtn").GetComponent<Button>();
        Trans_TipPoint = transform.Find("Anim_Content/Trans_TipPoint").GetComponent<Transform>();
        base.Awake();
    }
    #endregion

}
