/*
 * Shows a pooled grid of items and currency tokens that the hero can take from a storage
 * container, an NPC's bag (stealing or searching a body), a medicine choice, or a generic pick-one
 * list. Each Open variant resets the mode flags, registers the put and get-all keys, fills
 * _cacheElemets from Pool_Items, shows Anim_Content, then awaits frame by frame until Close sets
 * IsOpen to false. Taking an item moves it to the hero, fires GetStorageItem buffs, and in steal
 * mode fires BeStealed on the NPC; CheckStorageClearState fires the ClearStorage trait once per
 * node. Put mode opens UIItemManagementPanel, and PutItem then stores the chosen item and rebuilds
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[ResourceConfig("UI/Prefabs/UIItemStoragePanel/UIItemStoragePanel")]
[AsyncLoadEnable(false)]
public class UIItemStoragePanel : PrefabSingleton<UIItemStoragePanel>
{
    /// <summary>
    /// Every element currently taken from Pool_Items, including blank filler slots; Clear and
    /// ShowNextItemDisplay are the only methods here that hand elements back to the pool.
    /// </summary>
    private List<UIItemElement> _cacheElemets = new List<UIItemElement>();

    /// <summary>
    /// Source node of the current view, set by every Open variant; take-out, put and the
    /// clear-storage record all read it.
    /// </summary>
    public MOD_Entity_BaseUnit Node;

    /// <summary>
    /// Set only by the storage Open; take-out and PutItem use it to update the stored record under
    /// _nowElementKey.
    /// </summary>
    public ItemStorageData Data;

    /// <summary>
    /// ShowNextItemDisplay does nothing while the element list holds this many entries or fewer.
    /// </summary>
    [LabelText("最大显示道具种类")]
    public int MaxShowCount = 6;//储藏箱最大显示物品次数（超过此数的部分，要领取其中物品才会自动显示下一个）

    /// <summary>
    /// 表示当前储藏箱手动选择的道具
    /// </summary>
    public MOD_Dynamic_Item SelectItemData;  
    
    /// <summary>
    /// Reset to null after each single take-out.
    /// </summary>
    public UIItemElement CurrentItem;

    /// <summary>
    /// Every Open variant polls this once per frame, so setting it false in Close is what lets
    /// their awaited tasks finish.
    /// </summary>
    public bool IsOpen;

    [LabelText("显示位置偏移")]
    public Vector3 Offest;


    /// <summary>
    /// Storage key of the container on screen; the Get button and the get-all key pass it to
    /// OnGetAllItem, and Close resets it to an empty string.
    /// </summary>
    private string _nowElementKey;

    [LabelText("储藏箱")]
    public bool IsStorage;

    /// <summary>
    /// When set, each take-out also fires BeStealed buffs on the NPC and the
    /// UseSkillSuccessInExplore trait.
    /// </summary>
    public bool IsStealItem;
    /// <summary>
    /// Only when set, during a battle, does CheckSearchBodyInBattleState fire its trait.
    /// </summary>
    public bool IsSearchBodyInBattle;

    /// <summary>
    /// Gates the ClearStorage trait in CheckStorageClearState; only the storage Open sets it true.
    /// </summary>
    private bool _enableConceptTraitTrigger;

    /// <summary>
    /// Scroll height with one visible action button; each extra button adds BUTTON_SPACE, so two
    /// buttons give 178 + 22 = 200.
    /// </summary>
    private const float DEFAULT_SCROLL_HEIGHT = 178f;
    private const float BUTTON_SPACE = 22f;
    /// <summary>
    /// Record saved on the node the first time its storage is emptied; once present it stops the
    /// ClearStorage trait from firing again.
    /// </summary>
    private const string CLEAR_STORAGE_RECORD_KEY = "CLEAR_STORAGE";
    
    //------Tips-res-------------
    private bool _canPutItem = false;
    //--------------------------------

    public Animator Anim_Content;

    public FastPrefabPool Pool_Items;

    public Transform Trans_Item;

    public RectTransform Rect_Item;

    public ScrollRect ScrollView_StorageScroll;

    public Text Text_Title;

    public Transform Trans_Get;

    public Button Button_Get;

    public Image Image_GetButtonFrame;

    public Transform Trans_Put;

    public Button Button_Put;

    public Image Image_PutButtonFrame;

    public Transform Trans_Tip;

    /// <summary>
    /// Names of the visible action buttons, kept free of duplicates by the _Active*Button helpers;
    /// storage Open and the list Open replace it with a new list.
    /// </summary>
    public List<string> Tips = new List<string>();

    /// <summary>
    /// Binds each child by a fixed hierarchy path; if a child is renamed or moved in the prefab,
    /// Find returns null and the GetComponent call throws.
    /// </summary>
    protected override void Awake()
    {
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Pool_Items = gameObject.transform.Find("Anim_Content/Pool_Items").GetComponent<FastPrefabPool>();
        Trans_Item = gameObject.transform.Find("Anim_Content/Trans_Item").GetComponent<Transform>();
        Rect_Item = gameObject.transform.Find("Anim_Content/Rect_Item").GetComponent<RectTransform>();
        ScrollView_StorageScroll = gameObject.transform.Find("Anim_Content/Rect_Item/BG/ScrollView_StorageScroll").GetComponent<ScrollRect>();
        Text_Title = gameObject.transform.Find("Anim_Content/Rect_Item/BG/ScrollView_StorageScroll/Text_Title").GetComponent<Text>();
        Trans_Get = gameObject.transform.Find("Anim_Content/Rect_Item/BG/Buttons/Trans_Get").GetComponent<Transform>();
        Button_Get = gameObject.transform.Find("Anim_Content/Rect_Item/BG/Buttons/Trans_Get/Button_Get").GetComponent<Button>();
        Image_GetButtonFrame = gameObject.transform.Find("Anim_Content/Rect_Item/BG/Buttons/Trans_Get/Button_Get/Image_GetButtonFrame").GetComponent<Image>();
        Trans_Put = gameObject.transform.Find("Anim_Content/Rect_Item/BG/Buttons/Trans_Put").GetComponent<Transform>();
        Button_Put = gameObject.transform.Find("Anim_Content/Rect_Item/BG/Buttons/Trans_Put/Button_Put").GetComponent<Button>();
        Image_PutButtonFrame = gameObject.transform.Find("Anim_Content/Rect_Item/BG/Buttons/Trans_Put/Button_Put/Image_PutButtonFrame").GetComponent<Image>();
        Trans_Tip = gameObject.transform.Find("Anim_Content/Rect_Item/BG/Trans_Tip").GetComponent<Transform>();
        base.Awake();
    }

    /// <summary>
    /// RemoveAllListeners before each AddListener keeps a repeated Initialize from stacking
    /// handlers; the Get handler reads _nowElementKey at click time, not when it is registered.
    /// </summary>
    protected override void Initialize()
    {
        Button_Get.onClick.RemoveAllListeners();
        Button_Get.onClick.AddListener((() =>
        {
            OnGetAllItem(_nowElementKey);
        }));
        Button_Put.onClick.RemoveAllListeners();
        Button_Put.onClick.AddListener((() =>
        {
            OnButtonPutClick();
        }));
        GameHelper.SetLocalization(Text_Title, "储藏箱获得物品");
        // Starts hidden with all buttons off and no key handlers.
        Close();
    }

    protected override void Uninitialize()
    {
        // Returns any pooled elements still held.
        Clear();
    }

    public void OnKeyDownEscape()
    {
        Close();
    }

    /// <summary>
    /// Reacts only while open, the put button is visible and the management panel is not already
    /// open; it has no awaits, so the returned task completes at once.
    /// </summary>
    public async Task OnKeyDownPut(KeyCode keyCode)
    {
        if (!IsOpen)
        {
            return;
        }
        if (Button_Put.gameObject.activeSelf && !PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            OnButtonPutClick();
        }
    }

    /// <summary>
    /// The Get button is hidden before collecting, so a second key press fails the activeSelf check
    /// and cannot start OnGetAllItem again.
    /// </summary>
    public async Task OnKeyDownGetAll(KeyCode keyCode)
    {
        if (!IsOpen || !Button_Get.gameObject.activeSelf)
        {
            return;
        }
        _ActiveGetButton(false);
        OnGetAllItem(_nowElementKey);
    }

    /// <summary>
    /// True only while the panel is open and put mode has been entered through OnButtonPutClick.
    /// </summary>
    public bool IsCanPutItem
    {
        get
        {
            if (!IsOpen)
                return false;
            if (!_canPutItem)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Lights only the frame of the element equal to the argument; passing null turns all frames
    /// off.
    /// </summary>
    public void ActiveElementFrame(UIItemElement element)
    {
        for (int i = 0; i < _cacheElemets.Count; i++)
        {
            _cacheElemets[i].EnableFrame(_cacheElemets[i] == element);
        }
    }
    
    /// <summary>
    /// Builds the storage view: stored items first, then currency tokens whose ids are not in the
    /// taken-out list, then blank filler slots.
    /// </summary>
    private void _FreshStorage(MOD_Entity_BaseUnit triggerNode, ItemStorageData data, string baseKey)
    {
        List<int> takeOutListdata = Data.GetTakeOutItems(triggerNode.Node.CurrentRecordData, baseKey);
        List<MOD_Dynamic_Item> itemdata = data.GetAllStorageItem(triggerNode.Node.CurrentRecordData, baseKey);
        for (int i = 0; i < itemdata.Count; ++i)
        {
            UIItemElement element = Pool_Items.Alloc<UIItemElement>();
            _cacheElemets.Add(element);
            element.FreshData(itemdata[i]);
            // Both listeners capture baseKey, so the click takes out of the same container that
            // was listed.
            element.SetClickEventCallback(o=>OnSelectTakeOutItem(o, baseKey));
            element.SetPointerEventCallBack(_PointEnterItem, _PointExitItem);
            // Select and deselect mirror pointer enter and exit, so keyboard navigation shows the
            // same frame and tip as the mouse.
            element.SetSelectEventCallBack(o =>
            {
                ActiveElementFrame(o);
                _PointEnterItem(o);
            }, o =>
            {
                o.EnableFrame(false);
                _PointExitItem(o);
            });
        }
        var gold = data.GetAllGold(triggerNode.CurrentRecordData, baseKey);
        for (int i = 0; i < gold.Count; ++i)
        {
            // Skips tokens already taken out, so collected currency is not offered again.
            if (!takeOutListdata.Contains(gold[i].GetTokenId()))
            {
                UIItemElement element = Pool_Items.Alloc<UIItemElement>();
                _cacheElemets.Add(element);
                element.FreshData(gold[i]);
                element.SetClickEventCallback(o=>OnSelectTakeOutItem(o, baseKey));
                element.SetPointerEventCallBack(_PointEnterItem, _PointExitItem);
                element.SetSelectEventCallBack(o =>
                    {
                        ActiveElementFrame(o);
                        _PointEnterItem(o);
                    },
                    o =>
                    {
                        o.EnableFrame(false);
                        _PointExitItem(o);
                    });
            }
        }
        HideMaxItemObj();
    }

    //===============Active=============

    /// <summary>
    /// 打开储藏物界面
    /// </summary>
    /// <param name="triggerNode">需要显示的触发的节点</param>
    /// <param name="data">角色当前节点下储藏的物品</param>
    public async Task Open(MOD_Entity_BaseUnit triggerNode, ItemStorageData data, string baseKey)
    {
        _CloseButtonSelect();
        IsOpen = true;
        IsStealItem = false;
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.PutItemCode, OnKeyDownPut);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.GetItemCode, OnKeyDownGetAll);
        IsSearchBodyInBattle = false;
        Data = data;
        _enableConceptTraitTrigger = true;
        // Replaced before the button helpers run, so they start from an empty list.
        Tips = new List<string>();
        
        Clear();
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        _ActiveGetButton(true);
        _ActivePutButton(true);
        IsStorage = true;
        GameHelper.SetLocalization(Text_Title, "储藏箱获得物品");
        Node = triggerNode;
        _CloseButtonSelect();
        
        _nowElementKey = baseKey;
        _FreshStorage(triggerNode, data, baseKey);
        
        Anim_Content.gameObject.SetActive(true);
        // The returned task stays pending across frames until Close.
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
        // Runs only after the panel has closed.
        await BattleHelper.TriggerOpts(Data.GetCallback, Node);
    }

    /// <summary>
    /// Keeps Tips in step with the button's visibility, then resizes the scroll view.
    /// </summary>
    private void _ActiveGetButton(bool active)
    {
        if (!active && Tips.Contains("GetButton"))
        {
            Tips.Remove("GetButton");
        }
        else if (active && !Tips.Contains("GetButton"))
        {
            Tips.Add("GetButton");
        }
        Trans_Get.gameObject.SetActive(active);
        _UpdateScrollHeightOnButtonChanged();
    }
    private void _ActivePutButton(bool active)
    {
        if (!active && Tips.Contains("PutButton"))
        {
            Tips.Remove("PutButton");
        }
        else if (active && !Tips.Contains("PutButton"))
        {
            Tips.Add("PutButton");
        }
        Trans_Put.gameObject.SetActive(active);
        _UpdateScrollHeightOnButtonChanged();
    }
    /// <summary>
    /// Only updates Tips and the scroll height; no cancel object is shown or hidden here.
    /// </summary>
    private void _ActiveCancleButton(bool active)
    {
        if (!active && Tips.Contains("CancleButton"))
        {
            Tips.Remove("CancleButton");
        }
        else if (active && !Tips.Contains("CancleButton"))
        {
            Tips.Add("CancleButton");
        }
        _UpdateScrollHeightOnButtonChanged();
    }
    /// <summary>
    /// Counts the visible Get and Put buttons; one gives 178, two give 200, and with none the
    /// height is left unchanged. Because activeInHierarchy is used, buttons under an inactive
    /// Anim_Content count as hidden.
    /// </summary>
    private void _UpdateScrollHeightOnButtonChanged()
    {
        int activeButtonNum = 0;
        if (Button_Get.gameObject.activeInHierarchy)
            activeButtonNum++; 
        if (Button_Put.gameObject.activeInHierarchy)
            activeButtonNum++;
        if (activeButtonNum > 0)
        {
            RectTransform rtf = ScrollView_StorageScroll.GetComponent<RectTransform>();
            if (rtf != null)
            {
                rtf.sizeDelta = new Vector2(rtf.sizeDelta.x, DEFAULT_SCROLL_HEIGHT + BUTTON_SPACE * (activeButtonNum-1));
            }
        }
    }

    /// <summary>
    /// NPC bag list: a click takes the item through the one-argument OnSelectTakeOutItem, which
    /// also closes the panel.
    /// </summary>
    private void _FreshItemElement(List<MOD_Dynamic_Item> data)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            UIItemElement element = Pool_Items.Alloc<UIItemElement>();
            _cacheElemets.Add(element);
            var itemData = data[i];
            element.FreshData(itemData);
            element.SetClickEventCallback(o => OnSelectTakeOutItem(o));
            element.SetPointerEventCallBack(_PointEnterItem, _PointExitItem);
            element.SetSelectEventCallBack(ActiveElementFrame, element =>
            {
                element.EnableFrame(false);
            });
        }
        HideMaxItemObj();
    }
    
    /// <summary>
    /// Medicine list: a click passes the item data to OnSelectMedicineItem; only this list gives
    /// each element the scroll view.
    /// </summary>
    private void _FreshMedicineItemElement(List<MOD_Dynamic_Item> data)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            UIItemElement element = Pool_Items.Alloc<UIItemElement>();
            _cacheElemets.Add(element);
           var itemData = data[i];
            element.FreshData(itemData);
            element.SetClickEventCallback(o => OnSelectMedicineItem(o.ItemData));
            element.SetPointerEventCallBack(_PointEnterItem, _PointExitItem);
            element.SetSelectEventCallBack(ActiveElementFrame, element =>
            {
                element.EnableFrame(false);
            });
            element.SetScrollRect(ScrollView_StorageScroll);
        }
        HideMaxItemObj();
    }

    /// <summary>
    /// List mode for an NPC bag or medicine. With null or empty data it returns before showing
    /// anything; a single medicine item is used at once without showing the list.
    /// </summary>
    public async Task Open(MOD_Entity_BaseUnit triggerNode, List<MOD_Dynamic_Item> data, bool isMedicine = false, bool isStealItem = false, bool searchBodyInBattle = false)
    {
        _CloseButtonSelect();
        if (data == null || data.Count == 0)
        {
            return;
        }
        Tips = new List<string>();
        // Runs before the single-medicine shortcut, whose OnSelectMedicineItem starts with Close
        // and so removes the panel again.
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Node = triggerNode;
        if (isMedicine && data.Count == 1)
        {
            OnSelectMedicineItem(data[0]);
            return;
        }
        else
        {
            // The tip is shown only for the bag list.
            Trans_Tip.gameObject.SetActive(!isMedicine);
            IsOpen = true; _enableConceptTraitTrigger = false;
            MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.PutItemCode, OnKeyDownPut);
            MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.GetItemCode, OnKeyDownGetAll);
            IsStealItem = isStealItem;
            IsSearchBodyInBattle = searchBodyInBattle;
            string titleStr = isMedicine ? "选择医疗物品" : "储藏箱获得物品";
            GameHelper.SetLocalization(Text_Title, titleStr);
            this.Clear();
            // Put is offered only for the bag list; Get is not touched here, so it stays as the
            // last Close left it, hidden.
            _ActivePutButton(!isMedicine);
            if (!isMedicine)
            {
                _FreshItemElement(data);
            }
            else
            {
                _FreshMedicineItemElement(data);
            }
            Anim_Content.gameObject.SetActive(true);
            while (IsOpen)
            {
                await new WaitForEndOfFrame();
            }
        }
        
        // Reached only after the list closes; the single-medicine shortcut returns earlier and
        // skips it.
        PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
    }

    /// <summary>
    /// 打开道具获得界面公用操作
    /// </summary>
    public async Task ItemOpen(MOD_Entity_BaseUnit triggerNode, List<MOD_Dynamic_Item> data, string titStrKey = null)
    {
        _CloseButtonSelect();
        if (data == null || data.Count == 0)
        {
            return;
        }
        IsOpen = true;
        IsStealItem = false;
        IsSearchBodyInBattle = false;
        _enableConceptTraitTrigger = false;
                    
        Node = triggerNode;
        SelectItemData = null;
        Clear();
        // A null or empty key falls back to the default title.
        if (string.IsNullOrEmpty(titStrKey))
        {
            GameHelper.SetLocalization(Text_Title, "储藏箱获得物品");
        }
        else
        {
            GameHelper.SetLocalization(Text_Title, titStrKey);
        }
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        for (int i = 0; i < data.Count; ++i)
        {
            UIItemElement element = Pool_Items.Alloc<UIItemElement>();
            _cacheElemets.Add(element);
            var itemData = data[i];
            element.FreshData(itemData);
            element.SetClickEventCallback(o => OnSelectSkillItem(o));
            element.SetSelectEventCallBack(ActiveElementFrame, element =>
            {
                element.EnableFrame(false);
            });
        }
        Anim_Content.gameObject.SetActive(true);
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 填补剩余储藏道具缺口
    /// </summary>
    public void HideMaxItemObj()
    {
        if (_cacheElemets.Count < 9)
        {
            var desNum = 12 - _cacheElemets.Count;
            for (int i = 0; i < desNum; i++)
            {
                UIItemElement uIItem = Pool_Items.Alloc<UIItemElement>();
                uIItem.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
                _cacheElemets.Add(uIItem);
            }
        }
    }

    /// <summary>
    /// 取出道具后，从当前道具列表中移除取出的道具节点
    /// </summary>
    public void ShowNextItemDisplay(UIItemElement hideItem)
    {
        if (_cacheElemets.Count <= MaxShowCount)
        {
            return;
        }
        //移除非显示时的道具
        for (int i = 0; i < _cacheElemets.Count; i++)
        {
            if (_cacheElemets[i] == hideItem)
            {
                _cacheElemets.RemoveAt(i);
                Pool_Items.Recycle(hideItem.transform);
                break;
            }
        }

        //显示下一个
        for (int i = 0; i < _cacheElemets.Count; i++)
        {
            if (!_cacheElemets[i].gameObject.activeSelf)
            {
                _cacheElemets[i].gameObject.SetActive(true);
                break;
            }
        }
        HideMaxItemObj();
    }

    /// <summary>
    /// Each element loses its data and is made active again before recycling, so a reused element
    /// comes back visible and empty.
    /// </summary>
    public void Clear()
    {
        if (_cacheElemets == null || _cacheElemets.Count <= 0)
        {
            return;
        }
        _cacheElemets.ForEach(o =>
        {
            o.ItemData = null;
            o.GoldData = null;
            o.gameObject.SetActive(true);
            Pool_Items.Recycle(o.transform);
        });
        _cacheElemets.Clear();
    }

    /// <summary>
    /// Storage take-out of one slot; blank slots are ignored. The entry is removed from the stored
    /// record, given to the hero and buffs fire; the slot is then emptied and the clear check runs,
    /// while the panel stays open.
    /// </summary>
    public async void OnSelectTakeOutItem(UIItemElement item, string baseKey)
    {
        if (item.ItemData == null && item.GoldData == null)
        {
            return;
        }
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        //点选
        Debug.Log("进入选项！");
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventSwitchElement);
        if (item.ItemData != null)
        {
            Data.TakeOutItem(Node, item.ItemData, baseKey);
            item.ItemData.IsLockedOnNpc = false;
            await BattleHelper.SceneHeroData.AddItem(item.ItemData);
            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.GetStorageItem, Node, true, item.ItemData);
        }
        else if (item.GoldData != null)
        {
            Data.TakeOutToken(Node, item.GoldData.GetTokenId(), baseKey);
            await BattleHelper.SceneHeroData.ChangeAttr(true, new ChangeAttrData(item.GoldData.GetTokenType(), item.GoldData.Num.ToString()));
            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.GetStorageItem, Node, false, item.GoldData.GetTokenType());
        }
        // In steal mode the transfer data holds just this one item or token amount.
        if (IsStealItem)
        {
            if (Node != null && Node.Npc != null && Node.Npc.BattleRole != null)
            {
                BuffTranferItemData transferData = new BuffTranferItemData();
                if (item.ItemData != null)
                {
                    transferData.Items.Add(item.ItemData);
                }
                if (item.GoldData != null)
                {
                    var tokenData = new BuffTranferItemData.TokenTransferData();
                    tokenData.TokenType = item.GoldData.GetTokenType();
                    tokenData.Count = item.GoldData.Num;
                    transferData.Tokens.Add(tokenData);
                }
                await Node.Npc.BattleRole.TriggerBuffs(EBuffTriggerType.BeStealed, transferData);
            }
            await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo, EConceptTraitTrigger.UseSkillSuccessInExplore, 1);
        }
        await CheckSearchBodyInBattleState();

        // The slot is emptied before ShowNextItemDisplay and the clear check, so it no longer
        // counts as holding anything.
        item.Clear();
        item.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
        ShowNextItemDisplay(item);
        await CheckStorageClearState();
        
        CurrentItem = null;
                
        // Refreshes the bag view so the new item appears there.
        await PrefabSingleton<UIItemManagementPanel>.Instance.UpdateBagItemElements(false);
    }

    /// <summary>
    /// NPC bag take-out: the item is removed from the NPC's role when there is one and added to the
    /// hero. The panel always closes afterwards, even after a click on a blank slot.
    /// </summary>
    public async void OnSelectTakeOutItem(UIItemElement item)
    {
        _CloseButtonSelect();
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        Debug.Log("进入选项！");
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventSwitchElement);
        if (item.ItemData != null)
        {
            if (Node != null && Node.Npc != null && Node.Npc.BattleRole != null)
            {
                await item.ItemData.RemoveItem(Node.Npc.BattleRole);
            }
            item.ItemData.IsLockedOnNpc = false;
            await BattleHelper.SceneHeroData.AddItem(item.ItemData);
            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.GetStorageItem, Node, true, item.ItemData);
            if (IsStealItem)
            {
                if (Node != null && Node.Npc != null && Node.Npc.BattleRole != null)
                {
                    BuffTranferItemData transferData = new BuffTranferItemData();
                    transferData.Items.Add(item.ItemData);
                    await Node.Npc.BattleRole.TriggerBuffs(EBuffTriggerType.BeStealed, transferData);
                }
                await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo, EConceptTraitTrigger.UseSkillSuccessInExplore, 1);
            }
            await CheckSearchBodyInBattleState();
        }

        item.Clear();
        ShowNextItemDisplay(item);
        CurrentItem = null;
        
        await CheckStorageClearState();
        Close();
    }


    /// <summary>
    /// Hides both highlight frames on the action buttons.
    /// </summary>
    private void _CloseButtonSelect()
    {
        Image_GetButtonFrame.gameObject.SetActive(false);
        Image_PutButtonFrame.gameObject.SetActive(false);
    }

    /// <summary>
    /// 选择医疗品道具
    /// </summary>
    public async void OnSelectMedicineItem(MOD_Dynamic_Item item)
    {
        Close();
        Game.BattleRole checkRole = null;
        if (Node != null && Node.Npc != null && Node.Npc.BattleRole != null)
        {
            checkRole = Node.Npc.BattleRole;
        }
        if (checkRole != null && item != null && item.Config != null && item.Config.ConfigData != null)
        {
            Game.BattleRole targetRole = null;
            if (BattleHelper.SceneHeroData.TeamMate.Count > 0)
            {
                await BattleHelper.ChooseCheckRole("选择目标角色", true);
                targetRole = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole;
            }
            else
            {
                targetRole = BattleHelper.SceneHeroInfo;
            }
            if (targetRole == null)
            {
                return;
            }
            for (int i = 0; i < item.Config.ConfigData.Count; i++)
            {
                await item.Config.ConfigData[i].Use(item, checkRole, new List<Game.BattleRole> { targetRole });
                break;
            }
        }
    }

    /// <summary>
    /// 刷新选中道具要显示的效果
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public async void OnSelectSkillItem(UIItemElement item)
    {
        if (item.ItemData == null)
        {
            return;
        }
        SelectItemData = item.ItemData;
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
        // Closing ends the wait in ItemOpen.
        Close();
    }

    /// <summary>
    /// Walks all elements from last to first, hidden ones included, giving every item, token and
    /// bullet count to the hero. An element with bullets is handled only as bullets.
    /// </summary>
    public async void OnGetAllItem(string baseKey)
    {
        BuffTranferItemData transferData = new BuffTranferItemData();
        for (int i = _cacheElemets.Count - 1; i >= 0; --i)
        {
            var element = _cacheElemets[i];
            if (element.ItemData != null || element.GoldData != null || element.BulletCount > 0)
            {
                if (element.BulletCount > 0)
                {
                    await BattleHelper.SceneHeroData.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.Bullet, element.BulletCount.ToString()));
                    element.Clear();
                    await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.GetStorageItem, Node, false, ERoleExtraAttribute.Bullet);
                    // Tokens are merged by type, so gold piles of 10 and 5 become one Gold entry
                    // of 15 in the transfer data.
                    var tokenData = transferData.Tokens.Find((BuffTranferItemData.TokenTransferData o)=>o.TokenType == ERoleExtraAttribute.Bullet);
                    if (tokenData == null)
                    {
                        tokenData = new BuffTranferItemData.TokenTransferData();
                        tokenData.TokenType = ERoleExtraAttribute.Bullet;
                        transferData.Tokens.Add(tokenData);
                    }
                    tokenData.Count += element.BulletCount;
                }
                else
                {
                    if (element.ItemData != null)
                    {
                        Data.TakeOutItem(Node, element.ItemData, baseKey);
                        element.ItemData.IsLockedOnNpc = false;
                        await BattleHelper.SceneHeroData.AddItem(element.ItemData);
                        await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.GetStorageItem, Node, true, element.ItemData);
                        transferData.Items.Add(element.ItemData);
                    }

                    if (element.GoldData != null)
                    {
                        Data.TakeOutToken(Node, element.GoldData.GetTokenId(), baseKey);
                        await BattleHelper.SceneHeroData.ChangeAttr(true, new ChangeAttrData(element.GoldData.GetTokenType(), element.GoldData.Num.ToString()));
                        await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.GetStorageItem, Node, false, element.GoldData.GetTokenType());
                        var tokenData = transferData.Tokens.Find((BuffTranferItemData.TokenTransferData o)=>o.TokenType == element.GoldData.GetTokenType());
                        if (tokenData == null)
                        {
                            tokenData = new BuffTranferItemData.TokenTransferData();
                            tokenData.TokenType = element.GoldData.GetTokenType();
                            transferData.Tokens.Add(tokenData);
                        }
                        tokenData.Count += element.GoldData.Num;
                    }

                    element.Clear();
                }
            }
        }
        // In steal mode BeStealed and the trait fire once for the whole batch.
        if (IsStealItem)
        {
            if (Node != null && Node.Npc != null && Node.Npc.BattleRole != null)
            {
                await Node.Npc.BattleRole.TriggerBuffs(EBuffTriggerType.BeStealed, transferData);
            }
            await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo, EConceptTraitTrigger.UseSkillSuccessInExplore, 1);
        }
        await CheckSearchBodyInBattleState();

        // The clear check runs after every element has been emptied, then the panel closes and the
        // bag view is refreshed.
        await CheckStorageClearState();
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventSwitchElement);
        Close();
        await PrefabSingleton<UIItemManagementPanel>.Instance.UpdateBagItemElements(false);
        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        }
    }
    
    /// <summary>
    /// The storage counts as empty when no element holds an item, a token or bullets. The trait
    /// fires only in storage mode and only when the node has no CLEAR_STORAGE record yet, and that
    /// record is saved before it fires.
    /// </summary>
    public async Task CheckStorageClearState()
    {
        bool result = true;
        for (int i = _cacheElemets.Count - 1; i >= 0; --i)
        {
            if (_cacheElemets[i].ItemData != null || _cacheElemets[i].GoldData != null || _cacheElemets[i].BulletCount > 0)
            {
                result = false;
                break;
            }
        }
        if (result && _enableConceptTraitTrigger && Node != null && Node.CurrentRecordData != null && Node.CurrentRecordData.Records != null
            && Node.CurrentRecordData.Records.Find(o => o.Key == CLEAR_STORAGE_RECORD_KEY) == null)
        {
            RecordHelper.SaveRecord(CLEAR_STORAGE_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, Node);
            await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo, EConceptTraitTrigger.ClearStorage);
        }
    }

    /// <summary>
    /// Outside a battle, or when not searching a body, nothing happens; otherwise, when CreateInfo
    /// is set, the trait fires and a battle record is added.
    /// </summary>
    public async Task CheckSearchBodyInBattleState()
    {
        if (!BattleHelper.IsInBattle)
            return;
        if (IsSearchBodyInBattle)
        {
            if (BattleHelper.FightContent.CreateInfo != null)
            {
                await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo, EConceptTraitTrigger.SearchBodyInBattle, 0, 0, BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                BattleHelper.FightContent.AddBattleRecord(Game.BattleFightContent.SEARCH_BODY_TRAIT_TRIGGER_RECORD_KEY, 1);
            }
        }
        
    }

    /// <summary>
    /// Clears the list first because both branches build it again from the data source, when there is one.
    /// </summary>
    public async Task PutItem(MOD_Dynamic_Item data)
    {
        if (data == null)
        {
            return;
        }
        Clear();
        if (IsStorage)
        {
            if (Data != null)
            {
                // The node keeps a list of added item ids joined with the pipe character; adding
                // 12 and then 40 gives "12|40".
                Dictionary<string, string> dic = Node.CurrentRecordData.DynamicDataMap;
                if (dic.ContainsKey("AddItem"))
                {
                    dic["AddItem"] = dic["AddItem"] + "|" + data.Id.ToString();
                }
                else
                {
                    dic.Add("AddItem", data.Id.ToString());
                }
                // Stores the item under the current container key and lists the container again.
                Data.PutItemToStorage(_nowElementKey, Node.Node.CurrentRecordData.StorageData, data);
                _FreshStorage(Node,Data, _nowElementKey);
            }
        }
        else
        {
            // Without a Node or Npc nothing is added or listed; the panel still closes below.
            if (Node != null && Node.Npc != null)
            {
                Node.Npc.BattleRole.Data.AddItem(data.Id);
                // Only items that can be stolen are listed again.
                var listItem = Node.Npc.BattleRole.Data.BagItems.FindAll((MOD_Dynamic_Item o)=>!o.IsCannotBeStolen);
                _FreshItemElement(listItem);
            }
            // Waits a short moment before closing in NPC mode.
            await new WaitForSeconds(0.2f);
            Close();
            if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
            }
        }
    }



    /// <summary>
    /// Swaps Put for the cancel state and opens the hero's bag in storage mode; put mode is enabled
    /// only after that awaited Open returns.
    /// </summary>
    public async void OnButtonPutClick()
    {
        _ActivePutButton(false);
        _ActiveCancleButton(true);
        await PrefabSingleton<UIItemManagementPanel>.Instance.Open(BattleHelper.SceneHeroInfo, EItemManagementPanelMode.StorageMode);
        _canPutItem = true;
    }

    /// <summary>
    /// Does nothing when closed; pass true when the management panel is being closed by the caller,
    /// so it is not closed twice.
    /// </summary>
    public void OnCancelClick(bool activePanel=false)
    {
        if (!IsOpen)
        {
            return;
        }
        if (!activePanel)
        {
            PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        }
        _ActiveCancleButton(false);
        _ActivePutButton(true);
        _canPutItem = false;
    }

    /// <summary>
    /// Opens the detail tip below the scroll view, aligned left-bottom and 15 units lower; while
    /// the management panel is open the tip is centred on that panel's detail area instead, without
    /// scale sync.
    /// </summary>
    private void _PointEnterItem(UIItemElement element)
    {
        if (element == null)
        {
            return;
        }
        Vector3 pos = ScrollView_StorageScroll.transform.position;
        Vector3 tipOffset = new Vector3(0,-15,0);
        ETipAlignmentType leftRight = ETipAlignmentType.LeftBottom;
        bool syncScale = true;
        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            pos = PrefabSingleton<UIItemManagementPanel>.Instance.Trans_ItemDetail.position;
            leftRight = ETipAlignmentType.Center;
            tipOffset = Vector3.zero;
            syncScale = false;
        }
        if (element.ItemData != null)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.ItemData, pos, tipOffset, leftRight, syncScale);
        }
        else if (element.GoldData != null)
        {
            ERoleExtraAttribute pointType = ERoleExtraAttribute.Gold;
            // Maps token types to the attribute shown in the tip; Origin shows as Parts, and any
            // type not listed keeps the Gold default.
            switch (element.GoldData.TokenType)
            {
                case ETokenType.Gold:
                    pointType = ERoleExtraAttribute.Gold;
                    break;
                case ETokenType.Bullet:
                    pointType = ERoleExtraAttribute.Bullet;
                    break;
                case ETokenType.Origin:
                    pointType = ERoleExtraAttribute.Parts;
                    break;
                case ETokenType.Luck:
                    pointType = ERoleExtraAttribute.Luck;
                    break;
                case ETokenType.MoonLightStone:
                    pointType = ERoleExtraAttribute.MoonLightStone;
                    break;
            }
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(pointType, pos, tipOffset, leftRight, syncScale);
        }
        else if (element.BulletCount > 0)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(ERoleExtraAttribute.Bullet, pos, tipOffset, leftRight, syncScale);
        }
        else
        {
            Debug.Log("无显示道具数据");
        }
    }

    private void _PointExitItem(UIItemElement element)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }

    /// <summary>
    /// Button highlight helpers for keyboard or pad selection; they only switch the frame images.
    /// </summary>
    public void GetButtonSelect()
    {
        ActiveGetButtonFrame(true);
        ActivePutButtonFrame(false);
    }

    public void PutButtonSelect()
    {
        ActiveGetButtonFrame(false);
        ActivePutButtonFrame(true);
    }

    public void CancelButtonSelect()
    {
        ActiveGetButtonFrame(false);
        ActivePutButtonFrame(false);
    }

    public void ActiveGetButtonFrame(bool active)
    {
        Image_GetButtonFrame.gameObject.SetActive(active);
    }
    public void ActivePutButtonFrame(bool active)
    {
        Image_PutButtonFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Setting IsOpen false releases any awaiting Open. Key handlers are removed, elements are
    /// recycled and the tip closes.
    /// </summary>
    public void Close()
    {
        _CloseButtonSelect();
        IsOpen = false;
        _canPutItem = false;
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.PutItemCode, OnKeyDownPut);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.GetItemCode, OnKeyDownGetAll);
        _enableConceptTraitTrigger = false;
        Trans_Tip.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        _nowElementKey = "";
        Clear();
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        
        // These run after Anim_Content is hidden, so the height update counts no visible buttons
        // and keeps the current height.
        _ActiveCancleButton(false);
        _ActiveGetButton(false);
        _ActivePutButton(false);
        IsStorage = false;
    }
}
