using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色状态改变面板
/// </summary>
[ResourceConfig("UI/Prefabs/UIRoleChangeInfoTipPanel/UIRoleChangeInfoTipPanel")]
[AsyncLoadEnable(false)]
public class UIRoleChangeInfoTipPanel : PrefabSingleton<UIRoleChangeInfoTipPanel>
{
    /// <summary>
    /// 面板是否已经打开
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// 蒙版动画时长
    /// </summary>
    public float ShowFxTime;

    public float HideFxTime;
    /// <summary>
    /// 面板是否转载完毕可以点击
    /// </summary>
    [HideInInspector] private bool _canTouch;

    private List<UIRoleChangeElement> _elements;
    private Queue<ChangeInfoData> _waitQueue;

    /// <summary>
    /// 自定义的canvas组件
    /// </summary>
    private Canvas _panelCanvas;
    /// <summary>
    /// 弹窗默认的ordere
    /// </summary>
    private int _defaultOrder;

    /// <summary>
    /// 屏幕中央展示面板是否隐藏
    /// </summary>
    private bool _hideCenterView;

    public VerticalLayoutGroup VerticalLayout;

    /// <summary>
    /// 掉血蒙版
    /// </summary>
    [LabelText("掉血蒙版1")]
    public Sprite BloodMaskOne;
    [LabelText("掉血蒙版2")]public Sprite BloodMaskTwo;
    [LabelText("掉血蒙版3")]public Sprite BloodMaskThree;
    [LabelText("掉血蒙版4")]public Sprite BloodMaskFour;
    /// <summary>
    /// 掉San蒙版
    /// </summary>
    [LabelText("掉San蒙版1")] public Sprite SanMaskOne;
    [LabelText("掉San蒙版2")]public Sprite SanMaskTwo;
    [LabelText("掉San蒙版3")]public Sprite SanMaskThree;
    [LabelText("掉San蒙版4")]public Sprite SanMaskFour;
    public FastPrefabPool Pool_ChangeItem;
    public Transform Trans_MaskPanel;
    public Image Image_MaskImg;
    public Animator Anim_Content;
    public Button Button_CloseBtn;
    public Transform Trans_TipPos;
    public ScrollRect ScrollView_AutoScroll;
    public Transform Trans_Arrowup;
    public Transform Trans_Arrowdown;
    public Transform Trans_AutoContent;
    public Transform Trans_CenterContent;
    public Button Button_Confirm;

    public bool CanShow
    {
        get { return !IsOpen && !PrefabSingleton<UIScreenTipPanel>.Instance.IsRun; }
    }

    protected override void Initialize()
    {
        Anim_Content.gameObject.SetActive(false);
        Trans_MaskPanel.gameObject.SetActive(false);
        _elements                 = new List<UIRoleChangeElement>();
        // Existing listeners are removed first so that running Initialize again does not bind
        // OnClickClose twice.
        Button_CloseBtn.onClick.RemoveAllListeners();
        Button_CloseBtn.onClick.AddListener(OnClickClose);
        Button_Confirm.onClick.RemoveAllListeners();
        Button_Confirm.onClick.AddListener(OnClickClose);
        _waitQueue = new Queue<ChangeInfoData>();
        _panelCanvas = GetComponent<Canvas>();
        // The sortingOrder is captured once here so that Close can undo the raise to 2004 made in
        // Open.
        _defaultOrder = _panelCanvas.sortingOrder;
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(ActionGameEventChange);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_RuleModeTrigger>(RuleActionGameEventChange);
    }

    protected override void Uninitialize()
    {
        // The listener pair added in Initialize is removed here, so the singleton does not keep
        // receiving events after teardown.
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(ActionGameEventChange);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_RuleModeTrigger>(RuleActionGameEventChange);
    }
    /// <summary>
    /// Unlike the buttons, the key and escape paths call Close directly and are not gated by
    /// _canTouch.
    /// </summary>
    public void OnKeyDownEscape()
    {
        Close();
    }
    /// <summary>
    /// 响应角色状态改变的消息，改变的类型以及传入的参数在GameData的ExEnum里定义
    /// 根据不同的类型进行判断并组织数据数据，最终调用Open打开界面展示
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="param"></param>
    public async Task ActionGameEventChange(int eventId, params System.Object[] param)
    {
        if (BattleHelper.World == null || !BattleHelper.World.IsInitOver||PrefabSingleton<UIDicePanel>.Instance.IsOpen
            || PrefabSingleton<UIDeathPanel>.Instance.IsOpen|| PrefabSingleton<UIScreenTipPanel>.Instance.IsRun||PrefabSingleton<UILoadingPanel>.Instance.IsOpen
            ||PrefabSingleton<UISwitchPanel>.Instance.IsOpen
            )
        {
            return;
        }

        if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen &&
            PrefabSingleton<UIInterludePanel>.Instance.PanelMode != UIInterludePanel.EPanelMode.TextModule)
            return;
        // During battle, only event id 100 gets past this point; every other role event is
        // dropped.
        if (BattleHelper.IsInBattle)
        {
            if (eventId != 100)
                return;
        }

        Game.BattleRole role = null;
        if (param.Length != 0)
        {
            role = param[0] as Game.BattleRole;
        }
        // Every case below needs the role passed in param[0]. An event without a role, or with a
        // role of another type, is ignored.
        if (role == null)
            return;
        switch ((EGameEvent_Role) eventId)
        {
            case EGameEvent_Role.AttrChange:
            {
                // Layout for AttrChange: param[3] is the ChangeInfoData and param[4] is the show
                // flag. The cast unboxes, so a non-bool value at param[4] throws.
                if (param.Length >= 5)
                {
                    ChangeInfoData data = param[3] as ChangeInfoData;
                    bool           show = (bool) param[4];
                    if (show && data != null && data.Datas != null && data.Datas.Count > 0)
                    {
                        if (!BattleHelper.IsInBattle)
                        {
                            PrefabSingleton<UITeammateInfoPanel>.Instance.SetShowChangeInfoState(true);
                            PrefabSingleton<UITeammateInfoPanel>.Instance.AddAttrChangeInfo(role, data);
                        }

                        if (role != null && role.Model != null && role.Model.Hud != null)
                        {
                            role.Model.Hud.AddAttrChangeElement(data);
                        }
                    }
                }
            }
                break;
            case EGameEvent_Role.BuffChange:
            {
                // Layout for BuffChange: param[1] is add, param[2] is the buff id, param[4] is
                // layers and param[5] is the show flag. param[3] is not read.
                if (param.Length >= 6)
                {
                    bool add = (bool)param[1];
                    int id = (int)param[2];
                    int layers = (int)param[4];
                    bool show = (bool)param[5];
                    MOD.BuffTableData buffData = Singleton<ResManager>.Instance.BuffFactory.GetConfig(id);
                    if (buffData == null)
                        return;
                    if (!buffData.IsShowUI)
                        return;
                    if (!show)
                        return;
                    PrefabSingleton<UITeammateInfoPanel>.Instance.SetShowChangeInfoState(true);
                    PrefabSingleton<UITeammateInfoPanel>.Instance.AddBuffChangeInfo(role, id, add, layers);
                }
            }
                break;
            case EGameEvent_Role.SpecChange:
            {
                // Trait changes open this panel only for BattleHelper.SceneHeroInfo. Other roles
                // get no tip.
                if (param.Length > 1 && role == BattleHelper.SceneHeroInfo)
                {
                    MOD_Dynamic_Trait spec = param[1] as MOD_Dynamic_Trait;

                    ChangeInfoData specData = new ChangeInfoData();
                    specData.CreatSpecData(spec.Id);
                    await Open(specData);
                }
            }
                break;
        }
    }

    public async Task RuleActionGameEventChange(int eventId, params object[] param)
    {
        if (BattleHelper.World == null || !BattleHelper.World.IsInitOver || PrefabSingleton<UIDicePanel>.Instance.IsOpen
            || PrefabSingleton<UIDeathPanel>.Instance.IsOpen || PrefabSingleton<UIScreenTipPanel>.Instance.IsRun
            || PrefabSingleton<UILoadingPanel>.Instance.IsOpen || PrefabSingleton<UISwitchPanel>.Instance.IsOpen)
        {
            return;
        }

        switch ((EGameEvent_RuleModeTrigger)eventId)
        {
#if OTHER_VERSION // BtnListClick is not in this version's EGameEvent_RuleModeTrigger (None, ActionPowerChange); the case does nothing
            // This case matches but currently does nothing after the guards pass.
            case EGameEvent_RuleModeTrigger.BtnListClick:
                break;
#endif
        }
    }
    
    /// <summary>
    /// 打开角色状态改变面板
    /// </summary>
    /// <param name="showData">显示的相关数据</param>
    /// <param name="isSetCanvasOrder">是否修改Canvas排序</param>
    /// <param name="addToWaitQueueOnNotShow">如果界面没有打开，是否加入等待队列</param>
    public async Task Open(ChangeInfoData showData, bool isSetCanvasOrder = false, bool addToWaitQueueOnNotShow = true)
    {
        // 不在面板和滚动条展示任何阴影信息
        if (PrefabSingleton<UILoadingPanel>.HasInstance&&PrefabSingleton<UILoadingPanel>.Instance.IsOpen||
            PrefabSingleton<UISwitchPanel>.HasInstance && PrefabSingleton<UISwitchPanel>.Instance.IsOpen && !PrefabSingleton<UISwitchPanel>.Instance.IsClosing 
            || PrefabSingleton<UIModuleClearPanel>.HasInstance && PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen)
            return;
        // An empty list never opens the panel and is never queued. The wait queue therefore holds
        // only non-empty data.
        if (showData.Datas.Count == 0)
        {
            return;
        }

        // While this panel or the screen tip panel is busy, the data is queued unless
        // addToWaitQueueOnNotShow is false. Update then drains the queue one item per frame, but
        // only while CanShow holds.
        if (!CanShow)
        {
            if (addToWaitQueueOnNotShow)
            {
                _waitQueue.Enqueue(showData);
            }

            return;
        }

        if (PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
        {
            // When the map view is open the raised canvas order is forced, whatever the caller
            // passed.
            isSetCanvasOrder = true;
        }
        IsOpen = true;

        _ShowMaskFx(showData);

        // Open waits here while the mask sequence plays; the sequence's OnComplete deactivates
        // Trans_MaskPanel. When there are no mask tips the panel is never activated, so the loop
        // does not wait at all.
        while (Trans_MaskPanel.gameObject.activeSelf)
        {
            await new WaitForEndOfFrame();
        }
        
        // _hideCenterView is set by _SwitchMaskImg for mask mode 2, so after a health-loss flash
        // the list is skipped outside AVG mode. Close resets the flag and IsOpen, which lets the
        // wait queue continue.
        if (_hideCenterView && !AvgPresenterHelper.IsAvgMode)
        {
            Close();
            return;
        }
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        if (isSetCanvasOrder)
        {
            _panelCanvas.sortingOrder = 2004; 
        }

        Anim_Content.gameObject.SetActive(true);
        Anim_Content.Play("ShowPanel", 0, 0f);

        if (string.IsNullOrEmpty(showData.TitleStr))
        {
            showData.SetDefaultTitleStr(showData.TitleType);
        }

        await _SetInfoContent(showData.Datas);
        _canTouch = true;
        // Open does not return until Close sets IsOpen to false, so a caller that awaits Open
        // stays suspended for the whole time the panel is on screen.
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 手柄的（EGamepadKeyCode.Button0 & EGamepadKeyCode.Button1） 和PC端的（鼠标左右键和Esc）
    /// </summary>
    public void OnAnyKeyDownClose()
    {
        Close();
    }

    public async Task OpenOnceDefaultItemChange(int itemId)
    {
        //显示移动端玩家获得道具弹窗提示
        ChangeInfoData itemData = new ChangeInfoData();
        itemData.SetDefaultTitleStr(EChangeType.Item);
        itemData.CreatItemData(itemId);
        await Open(itemData);
    }

    /// <summary>
    /// Heroes get the panel in AVG change-tip mode and HUD tips otherwise. Roles that are not
    /// heroes are ignored here.
    /// </summary>
    public async Task OpenItemChangeTip(Game.BattleRole role, List<int> items)
    {
        //如果是npc获得道具 或者变身道具 直接进行屏幕日志显示 人物头顶移动端进行专门的数字变化显示 而玩家则是弹窗显示
        if (role == null || !role.IsHero)
            return;

        //移动端 直接展示获得道具
        if (AvgPresenterHelper.IsShowAvgChangeTip)
        {
            //显示移动端玩家获得道具弹窗提示
            ChangeInfoData itemData = new ChangeInfoData();
            itemData.SetDefaultTitleStr(EChangeType.Item);

            for (int i = 0; i < items.Count; i++)
            {
                // All items go into one ChangeInfoData so they share a single panel instead of
                // opening one panel per item.
                itemData.CreatItemData(items[i]);
            }

            await Open(itemData);
        }
        else
        {
            // The HUD path is skipped while loading, switch or map panels are open, or while a
            // screen tip is running. Those tips are dropped, not queued.
            if(PrefabSingleton<UILoadingPanel>.HasInstance && PrefabSingleton<UILoadingPanel>.Instance.IsOpen)
                return;
            if (PrefabSingleton<UISwitchPanel>.HasInstance && PrefabSingleton<UISwitchPanel>.Instance.IsOpen)
                return;
            if (PrefabSingleton<UIScreenTipPanel>.HasInstance && PrefabSingleton<UIScreenTipPanel>.Instance.IsRun)
            {
                return;
            }
            // 玩家可见之前已经动态插入，应该这里加上判断
            if (PrefabSingleton<UIMapEventPanel>.HasInstance && PrefabSingleton<UIMapEventPanel>.Instance.IsOpen)
            {
                return;
            }
            // 玩家可见之前已经动态插入，应该这里加上判断
            if (PrefabSingleton<UIMapViewPanel>.HasInstance && PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
            {
                return;
            }
            
            if (role.Model != null && role.Model.Hud != null)
            {
                await role.Model.Hud.AddGetItemTipElements(items);
            }
        }
    }

    /// <summary>
    /// 组织数据并实例化显示相关的Element
    /// 如果三个及以下，则是中间弹出，如果超过三个则会使用ScrollView显示，因此数据的排布需要注意
    /// </summary>
    /// <param name="datas">显示的相关数据</param>
    private async Task _SetInfoContent(List<BaseChangeData> datas)
    {
        if (datas != null && datas.Count > 0)
        {
            // Up to three entries go in the centre container and four or more go in the scroll
            // view, so the order of datas decides what is visible without scrolling.
            if (datas.Count <= 3)
            {
                Pool_ChangeItem.Content = Trans_CenterContent;
            }
            else
            {
                Pool_ChangeItem.Content = ScrollView_AutoScroll.content;
            }

            // Elements from the previous display go back to the pool before new ones are
            // allocated, whichever container was used last.
            _ClearRoleChangeElement();
            for (int i = 0; i < datas.Count; i++)
            {
                BaseChangeData data  = datas[i];
                UIRoleChangeElement element = Pool_ChangeItem.Alloc<UIRoleChangeElement>();
                element.Refesh(data, ScrollView_AutoScroll);
                _elements.Add(element);
                // Entries appear one every 0.1 seconds, so five entries take about 0.5 seconds.
                // _canTouch stays false until all of them are placed, which blocks an early close
                // by button.
                await new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// 播放蒙版动画
    /// </summary>
    /// <param name="showData"></param>
    private void _ShowMaskFx(ChangeInfoData showData)
    {
        List<int> showMaskTips = showData.GetShowMaskTipsData();
        //无动画直接返回
        if (showMaskTips.Count <= 0)
        {
            return;
        }
        Trans_MaskPanel.gameObject.SetActive(true);
        // Alpha starts at 0 so the first DOFade(1) fades in from transparent and the previous
        // flash's sprite is never shown at full strength.
        Image_MaskImg.color = new Color(1, 1, 1, 0);
        Sequence seq = DOTween.Sequence();
        for (int i = 0; i < showMaskTips.Count; i++)
        {
            // Only the first sprite is set up front. Every later sprite is switched by the
            // callback appended after the previous fade pair.
            if (i == 0)
            {
                int mMaskMode = showMaskTips[i];
                _SwitchMaskImg(mMaskMode);
            }
            seq.Append(Image_MaskImg.DOFade(1, ShowFxTime));
            seq.Append(Image_MaskImg.DOFade(0, HideFxTime));
            if (i != showMaskTips.Count - 1)
            {
                int nextMaskMode = showMaskTips[i + 1];
                // nextMaskMode is copied into a local in each pass so every callback keeps its own
                // value and does not read the loop variable after the loop ends. The sprite
                // changes only after the previous fade-out, so for tips [1, 2] the flash goes San
                // in, San out, blood in, blood out.
                seq.AppendCallback(() =>
                {
                    _SwitchMaskImg(nextMaskMode);
                });
            }
        }
        seq.OnComplete(() =>
        {
            Trans_MaskPanel.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// 切换蒙版要显示的图片
    /// </summary>
    private void _SwitchMaskImg(int maskMode)
    {
        switch (maskMode)
        {
            case 1:
                Image_MaskImg.sprite = SanMaskTwo;
                break;
            case 2:
                // Mode 2 is the health-loss mask. Only this mode sets _hideCenterView.
                Image_MaskImg.sprite = BloodMaskTwo;
                _hideCenterView = true;
                break;
            default:
                // An unknown mode hides the mask panel at once. Open's wait loop then ends, even
                // though the tween still runs.
                Debug.LogError("错误的查看蒙版模式");
                Trans_MaskPanel.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Button 响应打开动画播放完成
    /// </summary>
    public void OnClickClose()
    {
        if (!_canTouch)
        {
            return;
        }
        // Clearing the flag first means a second click during the 0.5 second close animation does
        // not start another Close.
        _canTouch = false;
        Close();
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    public async void Close()
    {
        _hideCenterView = false;
        Anim_Content.Play("HidePanel", 0, 0f);
        // Close must not reset IsOpen or clear the elements until the HidePanel animation has had
        // 0.5 seconds to play. Update only releases the next queued tip after this point.
        await new WaitForSeconds(0.5f);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
        // Restores the order captured in Initialize because Open may have raised it to 2004 to
        // draw above the map view.
        _panelCanvas.sortingOrder = _defaultOrder;
        IsOpen                    = false;
        _ClearRoleChangeElement();
    }

    /// <summary>
    /// 因为更新的逻辑不能影响UI的逻辑，因此，这个属性还是单独放在Update里进行判断
    /// </summary>
    private void Update()
    {
        if (CanShow)
        {
            ShowWaitQueue();
        }
    }

    /// <summary>
    /// 如果有等待面板，则从等待队列里抛出第一个数据，打开面板进行数据展示
    /// </summary>
    public void ShowWaitQueue()
    {
        if (_waitQueue != null && _waitQueue.Count > 0)
        {
            ChangeInfoData data = _waitQueue.Dequeue();
            // The returned task is not awaited. Open sets IsOpen before its first await, so
            // CanShow turns false immediately and the next Update dequeues nothing until this
            // panel closes.
            Open(data);
        }
    }

    /// <summary>
    /// 清空数组里的Element
    /// </summary>
    private void _ClearRoleChangeElement()
    {
        if (_elements != null)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].IsRefesh = false;
                Pool_ChangeItem.Recycle(_elements[i].transform);
            }

            _elements.Clear();
        }
    }

    #region UI Code Automatic generation
    protected override void Awake()
    {
Pool_ChangeItem = gameObject.transform.Find("Pool_ChangeItem").GetComponent<FastPrefabPool>();
Trans_MaskPanel = gameObject.transform.Find("Trans_MaskPanel").GetComponent<Transform>();
Image_MaskImg = gameObject.transform.Find("Trans_MaskPanel/Image_MaskImg").GetComponent<Image>();
Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
Button_CloseBtn = gameObject.transform.Find("Anim_Content/Button_CloseBtn").GetComponent<Button>();
Trans_TipPos = gameObject.transform.Find("Anim_Content/Bg/Trans_TipPos").GetComponent<Transform>();
ScrollView_AutoScroll = gameObject.transform.Find("Anim_Content/ScrollView_AutoScroll").GetComponent<ScrollRect>();
Trans_Arrowup = gameObject.transform.Find("Anim_Content/ScrollView_AutoScroll/Trans_Arrowup").GetComponent<Transform>();
Trans_Arrowdown = gameObject.transform.Find("Anim_Content/ScrollView_AutoScroll/Trans_Arrowdown").GetComponent<Transform>();
Trans_AutoContent = gameObject.transform.Find("Anim_Content/ScrollView_AutoScroll/Viewport/Trans_AutoContent").GetComponent<Transform>();
Trans_CenterContent = gameObject.transform.Find("Anim_Content/Trans_CenterContent").GetComponent<Transform>();
Button_Confirm = gameObject.transform.Find("Anim_Content/Button_Confirm").GetComponent<Button>();
        // The UI references are resolved by path before base.Awake runs, which is assumed here to
        // lead to Initialize using them.
        base.Awake();
    }
    #endregion
}
