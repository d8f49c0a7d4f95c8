/*
 * A slot widget that shows an inventory item, a token or attribute count, or a hero attribute
 * value. It hands pointer, drag, scroll and selection events to callbacks that its owner
 * registers. Every refresh except FreshAttributeData begins with Reset, which restores the default
 * look, bumps a version counter and drops all callbacks, the ScrollRect and the input
 * registration. Callers must therefore register callbacks after refreshing. Async icon loads check
 * the version before assigning a sprite, so the newest refresh wins. Drag events split on
 * IsLongPressState: long-press drags go to the long-press callbacks, and ordinary drags go to the
 * normal drag callbacks and are also passed on to the ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// The class implements no event-system interfaces. Its BaseEventData handlers run only when
/// outside code calls them, except OnLongPress, which FreshData(MOD_Dynamic_Item) registers with
/// InputListenerManager.
/// </summary>
public class UIItemElement : MonoBehaviour
{
    /// <summary>
    /// FreshView and FreshProcessSchemeView set this, and Clear nulls it; Reset leaves it alone. A
    /// non-null value is what allows long press, the state icons and the per-frame charge text.
    /// </summary>
    public MOD_Dynamic_Item ItemData;
    /// <summary>
    /// Only FreshData(TokenData) sets this, and only Clear nulls it.
    /// </summary>
    public TokenData GoldData;
    /// <summary>
    /// Within this class it is only written, set to zero by Clear.
    /// </summary>
    public int BulletCount;
    public Vector3 Offset;
    public ScrollRect Scroll;
    /// <summary>
    /// SetLocked sets this. FreshView, FreshProcessSchemeView and Clear set it back to false; Reset
    /// does not touch it.
    /// </summary>
    public bool Locked;
    public bool Masked;
    /// <summary>
    /// Set by the token refreshes and zeroed only by Clear, so it keeps its value through Reset.
    /// </summary>
    public int TokenId;
    /// <summary>
    /// When true, SetElementSelected swaps the colours of the count badge. Reset clears it, so it
    /// is true only after a token refresh.
    /// </summary>
    public bool IsTokenShow;
    /// <summary>
    /// OnLongPress sets this to true. OnEndDrag, OnPointerUp and Reset clear it. While it is true,
    /// drags go to the long-press callbacks, scrolling is not passed to the ScrollRect, and select
    /// and deselect are not reported.
    /// </summary>
    public bool IsLongPressState;
    /// <summary>
    /// True from OnBeginDrag until OnEndDrag. It blocks select and deselect, and it tells
    /// OnPointerUp to leave the end of a long press to OnEndDrag.
    /// </summary>
    public bool IsDragging;
    /// <summary>
    /// Reset clears this, so it must be set through SetItemEquiqShow after the refresh that
    /// precedes it.
    /// </summary>
    public bool IsEquiped;
    /// <summary>
    /// SetEmptyState maps Weapon, Book and Cloth to ImageSwitch_EmptyIcon indices 0, 1 and 2. None
    /// hides the placeholder icon.
    /// </summary>
    public enum EItemEmptyIconType
    {
        None = 0,
        Weapon,
        Book,
        Cloth,
    }

    //左右按住分离
    private UnityAction<UIItemElement> _onLeftClick;
    private UnityAction<UIItemElement> _onRightClick;
    
    //Menu模式下悬浮
    private UnityAction<UIItemElement> _onPointerEnter;
    private UnityAction<UIItemElement> _onPointerExit;
    private UnityAction<UIItemElement> _onPointerDown;
    private UnityAction<UIItemElement> _onPointerUp;
    
    //长按模式，都是针对长按拖拽
    private UnityAction<UIItemElement> _onTriggerLongPress;
    /// <summary>
    /// Receives only the world position. Both OnBeginDrag and OnDrag call it in long-press mode, so
    /// it gets no separate begin notice.
    /// </summary>
    private UnityAction<Vector3> _onLongPressDrag;
    /// <summary>
    /// Fired once per long press: by OnEndDrag when the press became a drag, or by OnPointerUp when
    /// it did not.
    /// </summary>
    private UnityAction _onFinishDrag;
    private UnityAction<UIItemElement> _onDrop;
    
    //普通拖拽
    private UnityAction<UIItemElement, Vector3> _onBeginDrag;
    private UnityAction<UIItemElement, Vector3> _onDrag;
    private UnityAction<UIItemElement, Vector3> _onEndDrag;
    /// <summary>
    /// OnScroll always invokes this, in long-press mode too; only the ScrollRect forwarding is held
    /// back.
    /// </summary>
    public  UnityAction _onScroll;

    //选中选项
    public  UnityAction<UIItemElement> _onSelect; //鼠标悬浮也会触发，鼠标悬浮也会触发，因为复制在选中的相关基类
    public  UnityAction<UIItemElement> _onDeselect; //鼠标悬浮也会触发
    
    // 过程中状态处理
    private bool _isValidInProcess;
    /// <summary>
    /// Reset increments this. An async refresh stores the value right after its own Reset and
    /// compares it after the await. Example: FreshView(A) stores 5 and waits; FreshView(B) raises
    /// it to 6; when A resumes, 5 != 6, so A returns without touching the icon.
    /// </summary>
    private int _freshVersion;

    public Button Button_Click;
    public Image Image_NormalBG;
    public Image Image_EmptyBG;
    public Image Image_SelectBG;
    public UIImageSwitch ImageSwitch_EmptyIcon;
    public Image Image_Icon;
    public Image Image_Lock;
    public Image Image_ThrownState;
    public Image Image_Mask;
    public Image Image_Disable;
    public Image Image_UsingCountBg;
    public Text Text_Charge;
    public Image Image_TxtBg;
    public Text Text_Num;
    public Transform Trans_ItemState;
    public Image Image_ItemState_1;
    public Image Image_ItemState_2;
    public Image Image_ItemState_3;
    public Image Image_ItemState_Icon_Equip;
    public Image Image_ItemState_Icon_Throw;
    public Image Image_ItemState_Icon_Lock;
    public Image Image_SelectFrame;
    public Text Text_AttrValue;
    public Transform Trans_PNRedWhite;
    public Text Text_PNRedWhite;
    public Transform Trans_PNBrwonWhite;
    public Text Text_PNBrwonWhite;
    public Transform Trans_PNWhiteBlack;
    public Text Text_PNWhiteBlack;
    public Transform Trans_PNRedBlack;
    public Text Text_PNRedBlack;

    /// <summary>
    /// Reads the number back from the label's text, even when the label is hidden. "12" gives 12;
    /// an empty or non-numeric text such as "x3" gives 0.
    /// </summary>
    public int ShowNum
    {
        get
        {
            int count;
            if (int.TryParse(Text_Num.text, out count))
            {
                return count;
            }

            return 0;
        }
    }


    /// <summary>
    /// Used for the count text in the normal scheme, and for the badge background when a token slot
    /// is selected.
    /// </summary>
    public Color32 WhiteColor = new Color32(234, 232, 227, 255);

    /// <summary>
    /// The right-click callback is optional; a null one means right clicks do nothing.
    /// </summary>
    public void SetClickEventCallback(UnityAction<UIItemElement> leftClickCallback, UnityAction<UIItemElement> rightClickCallback = null)
    {
        _onLeftClick = leftClickCallback;
        _onRightClick = rightClickCallback;
    }

    public void SetPointerEventCallBack(UnityAction<UIItemElement> enterCallback, UnityAction<UIItemElement> exitCallback)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
    }


    public void SetLongPressEventCallBack(UnityAction<UIItemElement> longPressCallback, UnityAction<Vector3> draggingCallback, UnityAction finishDragCallback, UnityAction<UIItemElement> dropCallBack)
    {
        _onTriggerLongPress = longPressCallback;
        _onLongPressDrag = draggingCallback;
        _onFinishDrag = finishDragCallback;
        _onDrop = dropCallBack;
    }

    public void SetNormalDragEventCallBack(UnityAction<UIItemElement, Vector3> beginDragCallBack, UnityAction<UIItemElement, Vector3> dragCallBack, UnityAction<UIItemElement, Vector3> endDragCallBack)
    {
        _onBeginDrag = beginDragCallBack;
        _onDrag = dragCallBack;
        _onEndDrag = endDragCallBack;
    }

    public void SetScrollEventCallBack(UnityAction scrollCallBack)
    {
        _onScroll = scrollCallBack;
    }

    public void SetSelectEventCallBack(UnityAction<UIItemElement> selectCallBack, UnityAction<UIItemElement> deselectCallBack)
    {
        _onSelect = selectCallBack;
        _onDeselect = deselectCallBack;
    }


    //===============================================================

    public void OnPointerClick(BaseEventData eventData)
    {
        var pointerEvent = eventData as PointerEventData;
        if (pointerEvent.button == PointerEventData.InputButton.Left)
        {
            this._onLeftClick?.Invoke(this);
        }
        else if (pointerEvent.button == PointerEventData.InputButton.Right)
        {
            this._onRightClick?.Invoke(this);
        }
    }

    /// <summary>
    /// A submit from keyboard or gamepad counts as a left click, so one callback serves both mouse
    /// and navigation input.
    /// </summary>
    public void OnSubmit(BaseEventData eventData)
    {
        this._onLeftClick?.Invoke(this);
    }

    public void OnPointerEnter(BaseEventData eventData)
    {
        this._onPointerEnter?.Invoke(this);
    }

    public void OnPointerDown(BaseEventData eventData)
    {
    }

    public void OnPointerExit(BaseEventData eventData)
    {
        this._onPointerExit?.Invoke(this);
    }

    /// <summary>
    /// IsDragging is set before the branch, so both modes block select and deselect. In normal mode
    /// the event is also passed to the ScrollRect, so a drag that starts on the slot still scrolls
    /// the list.
    /// </summary>
    public void OnBeginDrag(BaseEventData eventData)
    {
        IsDragging = true;
        Vector3 worldPos = (eventData as PointerEventData).pointerCurrentRaycast.worldPosition;
        if (IsLongPressState)
        {
            _onLongPressDrag?.Invoke(worldPos);
        }
        else
        {
            this._onBeginDrag?.Invoke(this, worldPos);
            //传递  
            if (Scroll != null)
            {
                Scroll.OnBeginDrag(eventData as PointerEventData);
            }
        }
    }

    /// <summary>
    /// Ending the drag closes long-press mode and fires the finish callback. In normal mode the
    /// ScrollRect gets the end event, which pairs with the begin event it received.
    /// </summary>
    public void OnEndDrag(BaseEventData eventData)
    {
        IsDragging = false;
        Vector3 worldPos = (eventData as PointerEventData).pointerCurrentRaycast.worldPosition;
        if (IsLongPressState)
        {
            IsLongPressState = false;
            _onFinishDrag?.Invoke();
        }
        else
        {
            this._onEndDrag?.Invoke(this, worldPos);
            //传递  
            if (Scroll != null)
            {
                Scroll.OnEndDrag(eventData as PointerEventData);
            }
        }
    }

    public void OnDrag(BaseEventData eventData)
    {
        Vector3 worldPos = (eventData as PointerEventData).pointerCurrentRaycast.worldPosition;
        if (IsLongPressState)
        {
            _onLongPressDrag?.Invoke((eventData as PointerEventData).pointerCurrentRaycast.worldPosition);
        }
        else
        {
            _onDrag?.Invoke(this, worldPos);
            //传递  
            if (Scroll != null)
            {
                Scroll.OnDrag(eventData as PointerEventData);
            }
        }
    }

    /// <summary>
    /// In long-press mode the list is kept from scrolling under the carried item, while the owner's
    /// scroll callback still runs.
    /// </summary>
    public void OnScroll(BaseEventData eventData)
    {
        this._onScroll?.Invoke();
        //传递  
        if (IsLongPressState == false)
        {
            if (Scroll != null)
            {
                Scroll.OnScroll(eventData as PointerEventData);
            }
        }
    }

    /// <summary>
    /// Covers a long press released without moving. If a drag started, IsDragging is true and
    /// OnEndDrag finishes the long press, so _onFinishDrag fires only once.
    /// </summary>
    public void OnPointerUp(BaseEventData eventData)
    {
        if (IsDragging == false && IsLongPressState)
        {
            IsLongPressState = false;
            _onFinishDrag?.Invoke();
        }
    }

    /// <summary>
    /// Passes the slot receiving the drop, not the one that was dragged; the owner must track the
    /// source itself.
    /// </summary>
    public void OnDrop(BaseEventData eventData)
    {
        _onDrop?.Invoke(this);
    }

    /// <summary>
    /// Has no effect on a slot without ItemData, so an empty slot can never enter long-press mode.
    /// </summary>
    public void OnLongPress()
    {
        if (ItemData != null)
        {
            IsLongPressState = true;
            _onTriggerLongPress?.Invoke(this);
        }
    }

    /// <summary>
    /// Suppressed during a drag or long press, so moving an item across slots does not fire
    /// selection changes.
    /// </summary>
    public void OnSelect(BaseEventData data)
    {
        //仅仅用于跟随手柄动的，触屏可以注销
        if (IsDragging == false && IsLongPressState == false)
        {
            _onSelect?.Invoke(this);
        }
    }

    public void OnDeselect(BaseEventData data)
    {
        //仅仅用于跟随手柄动的，触屏可以注销
        if (IsDragging == false && IsLongPressState == false)
        {
            _onDeselect?.Invoke(this);
        }
    }

    /// <summary>
    /// Async void: the icon is assigned only after the load completes, and only if no Reset has
    /// run since, so an older load cannot overwrite a later one. Reset runs first and drops
    /// every callback, the ScrollRect and the input registration, so callers must re-register after
    /// each refresh.
    /// </summary>
    public async void FreshView(MOD_Dynamic_Item data = null, bool isShowItemState = true)
    {
        Reset();
        int version = _freshVersion;
        if (data == null)
        {
            Clear();
        }
        else
        {
            Locked = false;
            Masked = false;
            ItemData = data;

            Image_TxtBg.gameObject.SetActive(false);
            Text_Num.gameObject.SetActive(false);
            bool hasData = ItemData != null;
            Text_Charge.gameObject.SetActive(hasData && ItemData.IsShowCharge);
            Image_UsingCountBg.gameObject.SetActive(hasData && ItemData.IsShowCharge);

            Image_Icon.gameObject.SetActive(hasData);
            // The thrown marker stays hidden while UIBattleOverPanel is open, even for thrown
            // items.
            Image_ThrownState.gameObject.SetActive(data.IsThrown && !PrefabSingleton<UIBattleOverPanel>.Instance.IsOpen);
            // Reset has just cleared IsEquiped, so this pass never shows the equip icon;
            // SetItemEquiqShow adds it later.
            UpdateItemStateShow(isShowItemState);
            if (hasData)
            {
                Sprite loadSpr = null;
                // With no config or icon reference, loadSpr stays null and the icon is assigned a
                // null sprite.
                if (data.Config != null && data.Config.IconPathReference != null)
                {
                    await ResourceLibraryHelper.GetResLoad(data.Config.IconPathReference, (o) =>
                    {
                        loadSpr = o;
                    });
                }
                if (version != _freshVersion)
                {
                    return;
                }
                Image_Icon.sprite = loadSpr;
            }
        }
    }

    /// <summary>
    /// Shows an item icon with an "owned/needed" label. Example: countOnHero 3 and countNeed 5 give
    /// "3/5"; since 3 &lt; 5, the red-black label is shown. The label, colour and click listener
    /// are applied only after the await, and only if no newer refresh has run.
    /// </summary>
    public async void FreshProcessSchemeView(MOD_Dynamic_Item data, int countNeed, int countOnHero, UnityAction action)
    {
        Reset();
        int version = _freshVersion;
        if (data == null)
        {
            Clear();
        }
        else
        {
            Locked = false;
            Masked = false;
            ItemData = data;
            
            Image_TxtBg.gameObject.SetActive(false);
            Text_Num.gameObject.SetActive(false);
            Text_Charge.gameObject.SetActive(false);
            Image_UsingCountBg.gameObject.SetActive(false);
            Image_Icon.gameObject.SetActive(true);
            Sprite loadSpr = null;
            await ResourceLibraryHelper.GetResLoad(data.Config.IconPathReference, (o) =>
            {
                loadSpr = o;
            });
            if (version != _freshVersion)
            {
                return;
            }
            Image_Icon.sprite = loadSpr;
            // Both labels get the same text, and FreshProcessNumberColorBG then shows only one of
            // them.
            Text_PNWhiteBlack.text = countOnHero.ToString() + "/" + countNeed.ToString();
            Text_PNRedBlack.text = countOnHero.ToString() + "/" + countNeed.ToString();

            _isValidInProcess = countOnHero >= countNeed;
            
            FreshProcessNumberColorBG();

            // Listeners are replaced here, not by Reset, so a click action stays until the next
            // process refresh.
            Button_Click.onClick.RemoveAllListeners();
            if (action != null) 
            {
                Button_Click.onClick.AddListener(action);
            }
        }
    }

    /// <summary>
    /// The token version of the process view. The icon comes from the RoleAttrs entry whose Id
    /// matches attrId. When isShowCountOnHero is false, only the owned count is shown, e.g. "3",
    /// but validity still compares 3 with countNeed.
    /// </summary>
    public async void FreshProcessSchemeTokenData(int attrId, int countNeed, int countOnHero, UnityAction action,
        bool isShowCountOnHero = true)
    {
        Reset();
        int version = _freshVersion;
        if (attrId <= 0)
        {
            Clear();
        }
        else
        {
            IsTokenShow = true;
            TokenId = attrId;
        
            Image_TxtBg.gameObject.SetActive(false);
            Text_Num.gameObject.SetActive(false);
            Text_Charge.gameObject.SetActive(false);
            Image_UsingCountBg.gameObject.SetActive(false);
                
            // List.Find returns the first match, or null when no entry matches. With null, the
            // icon step is skipped, but labels and listeners are still set.
            var data = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                .Find(o => o.Id == attrId);
            if (data != null)
            {
                Image_Icon.gameObject.SetActive(true);
                Sprite loadSpr = null;
                await ResourceLibraryHelper.GetResLoad(data.IconPathReference, (o) =>
                {
                    loadSpr = o;
                });
                if (version != _freshVersion)
                {
                    return;
                }
                Image_Icon.sprite = loadSpr;
            }

            if (isShowCountOnHero)
            {
                Text_PNWhiteBlack.text = countOnHero.ToString() + "/" + countNeed.ToString();
                Text_PNRedBlack.text = countOnHero.ToString() + "/" + countNeed.ToString();
            }
            else
            {
                Text_PNWhiteBlack.text = countOnHero.ToString();
                Text_PNRedBlack.text = countOnHero.ToString();
            }

            _isValidInProcess = countOnHero >= countNeed;
            FreshProcessNumberColorBG();

            Button_Click.onClick.RemoveAllListeners();
            if (action != null)
            {
                Button_Click.onClick.AddListener(action);
            }
        }
    }

    /// <summary>
    /// Exactly one of the two labels is active: white-black when the requirement is met, red-black
    /// when it is not.
    /// </summary>
    private void FreshProcessNumberColorBG()
    {
        Trans_PNWhiteBlack.gameObject.SetActive(_isValidInProcess);
        Trans_PNRedBlack.gameObject.SetActive(!_isValidInProcess);
    }

    /// <summary>
    /// FreshView is async void and runs synchronously up to its first await, so its Reset, which
    /// unregisters input, finishes before this registration. The long-press hook therefore
    /// survives.
    /// </summary>
    public void FreshData(MOD_Dynamic_Item data)
    {
        FreshView(data);
        InputListenerManager.RegisterInputEvent(Button_Click.gameObject, new InputCallback
        {
            LongPressCallBack = () => { OnLongPress(); },
        }, InputListenerManager.PriorityType.UITigger);
    }

    /// <summary>
    /// Fully synchronous, so no version check is needed. The badge shows only when Num &gt; 0; with
    /// Num 0 it is hidden, though the text is still set to "0". FreshTokenRes runs before Res is
    /// read.
    /// </summary>
    public void FreshData(TokenData data)
    {
        Reset();
        if (data == null)
        {
            Clear();
        }
        else
        {
            GoldData = data;
            Image_TxtBg.gameObject.SetActive(data.Num > 0);
            Text_Num.gameObject.SetActive(data.Num > 0);
            Text_Charge.gameObject.SetActive(false);
            Image_UsingCountBg.gameObject.SetActive(false);
            Text_Num.text = data.Num.ToString();
            Image_Icon.gameObject.SetActive(true);
            data.FreshTokenRes();
            Image_Icon.sprite = data.Res;
        }
    }

    /// <summary>
    /// The count string is shown as given and the badge is always visible. The colours are set to
    /// the unselected scheme, white text on black.
    /// </summary>
    public async void FreshTokenData(int attrId, string count)
    {
        Reset();
        int version = _freshVersion;
        if (attrId <= 0)
        {
            Clear();
        }
        else
        {
            IsTokenShow = true;
    
            TokenId = attrId;

            Image_TxtBg.gameObject.SetActive(true);
            Text_Num.gameObject.SetActive(true);
            Text_Charge.gameObject.SetActive(false);
            Image_UsingCountBg.gameObject.SetActive(false);
            Text_Num.text = count;
            Text_Num.color = WhiteColor;
            Image_TxtBg.color =Color.black;
            var data = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                .Find(o => o.Id == attrId);
            if (data != null)
            {
                Image_Icon.gameObject.SetActive(true);
                Sprite loadSpr = null;
                await ResourceLibraryHelper.GetResLoad(data.IconPathReference, (o) =>
                {
                    loadSpr = o;
                });
                if (version != _freshVersion)
                {
                    return;
                }
                Image_Icon.sprite = loadSpr;
            }
        }
    }
    
    /// <summary>
    /// Must be called after the refresh, because Reset clears IsEquiped. It recomputes all state
    /// icons against the current ItemData.
    /// </summary>
    public void SetItemEquiqShow()
    {
        IsEquiped = true;
        UpdateItemStateShow();
    }

    /// <summary>
    /// Unlike the other refreshes, it does not call Reset, so earlier callbacks and flags remain.
    /// Only a None attribute goes through Clear, which does reset.
    /// </summary>
    public async void FreshAttributeData(EHeroAttribute attr, int value)
    {
        if (attr == EHeroAttribute.None)
        {
            Clear();
        }
        else
        {
            Image_EmptyBG.gameObject.SetActive(false);
            ImageSwitch_EmptyIcon.gameObject.SetActive(false);
            Image_NormalBG.gameObject.SetActive(true);
            Image_Icon.gameObject.SetActive(true);
            var data = BattleHelper.GetAttrIcon(attr);
            Sprite loadSpr = null;
            await ResourceLibraryHelper.GetResLoad(data.IconPathReference, (o) =>
            {
                loadSpr = o;
            });
            Image_Icon.sprite = loadSpr;
            Image_TxtBg.gameObject.SetActive(false);
            Text_Num.gameObject.SetActive(false);
            Text_Charge.gameObject.SetActive(false);
            Image_UsingCountBg.gameObject.SetActive(false);
            Text_AttrValue.gameObject.SetActive(true);
            Text_AttrValue.text = value.ToString();
        }
    }

    /// <summary>
    /// The colours flip only for a selected token slot (white badge, black text). Every other case
    /// uses black badge and white text. The frame shows only when the slot is selected and
    /// showFrame is true.
    /// </summary>
    public void SetElementSelected(bool select, bool showFrame = true)
    {
        Image_SelectBG.gameObject.SetActive(select);
        if (IsTokenShow & select)
        {
            Image_TxtBg.color = WhiteColor;
            Text_Num.color = Color.black;
        }
        else
        {
            Image_TxtBg.color = Color.black;
            Text_Num.color = WhiteColor;
        }

        EnableFrame(select && showFrame);
    }

    /// <summary>
    /// Toggles the selection frame directly, without the sorting adjustment that EnableFrame makes.
    /// </summary>
    public void ActiveSelectBg(bool active)
    {
        Image_SelectFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// The frame has its own Canvas. Setting its sorting layer to the root canvas's and its order
    /// one higher draws it above the rest of the UI. Example: a root order of 10 gives the frame
    /// 11.
    /// </summary>
    public void EnableFrame(bool enable)
    {
        Image_SelectFrame.gameObject.SetActive(enable);
        if (enable)
        {
            var frameCanvas = Image_SelectFrame.GetComponent<Canvas>();
            var rootCanvas = Image_SelectFrame.canvas.rootCanvas;
            frameCanvas.sortingLayerName = rootCanvas.sortingLayerName;
            frameCanvas.sortingOrder = rootCanvas.sortingOrder + 1;
        }
    }

    /// <summary>
    /// Locking empties the slot's visuals first. Navigation is turned off for both lock and unlock,
    /// and unlocking does not restore the earlier visuals.
    /// </summary>
    public void SetLocked(bool locked)
    {
        if (locked)
        {
            SetEmptyState();
        }

        Locked = locked;
        Image_Lock.gameObject.SetActive(locked);
        EnableButtonNavigation(false);
    }

    public void SetMasked(bool mask)
    {
        Image_Mask.gameObject.SetActive(mask);
        Masked = mask;
    }

    public void SetScrollRect(ScrollRect scroll)
    {
        Scroll = scroll;
    }
    
    /// <summary>
    /// All state visuals are hidden first, then up to three conditions are counted. The equip and
    /// throw icons exclude each other, and the lock icon can be added to either. The background for
    /// that count is shown. Example: unequipped, throwable and locked on an NPC gives 2, so
    /// Image_ItemState_2 is shown.
    /// </summary>
    public void UpdateItemStateShow(bool isShowItemState = true)
    {
        Trans_ItemState.gameObject.SetActive(false);
        Image_ItemState_Icon_Equip.gameObject.SetActive(false);
        Image_ItemState_Icon_Throw.gameObject.SetActive(false);
        Image_ItemState_Icon_Lock.gameObject.SetActive(false);
        Image_ItemState_1.gameObject.SetActive(false);
        Image_ItemState_2.gameObject.SetActive(false);
        Image_ItemState_3.gameObject.SetActive(false);

        if (ItemData == null) { return; }
        if (isShowItemState == false) { return; }

        int shownStateCount = 0;

        // Equip
        Image_ItemState_Icon_Equip.gameObject.SetActive(IsEquiped);
        if (IsEquiped) shownStateCount++;

        if (!IsEquiped)
        {
            bool canThrow = ItemData.CheckCanThrowInBattle();
            bool canWeaponThrow = ItemData.CheckCanWeaponThrowInBattle();
            Image_ItemState_Icon_Throw.gameObject.SetActive(canThrow || canWeaponThrow);
            if(canThrow || canWeaponThrow)shownStateCount++;
        }

        Image_ItemState_Icon_Lock.gameObject.SetActive(ItemData.IsLockedOnNpc || ItemData.IsCannotBeStolen);
        if (ItemData.IsLockedOnNpc || ItemData.IsCannotBeStolen) shownStateCount++;

        Image_ItemState_1.gameObject.SetActive(shownStateCount == 1);
        Image_ItemState_2.gameObject.SetActive(shownStateCount == 2);
        Image_ItemState_3.gameObject.SetActive(shownStateCount == 3);

        // Nothing is shown when no condition holds.
        Trans_ItemState.gameObject.SetActive(shownStateCount > 0 && isShowItemState);
    }
    
    /// <summary>
    /// Shows the empty background and the optional placeholder icon, and hides every content layer.
    /// Navigation is turned off so gamepad focus skips the slot. Data fields and callbacks are left
    /// unchanged.
    /// </summary>
    public void SetEmptyState(EItemEmptyIconType iconType = EItemEmptyIconType.None)
    {
        Image_EmptyBG.gameObject.SetActive(true);
        ImageSwitch_EmptyIcon.gameObject.SetActive(iconType != EItemEmptyIconType.None);
        switch (iconType)
        {
            case EItemEmptyIconType.Weapon:
                ImageSwitch_EmptyIcon.SetImage(0);
                break;
            case EItemEmptyIconType.Book:
                ImageSwitch_EmptyIcon.SetImage(1);
                break;
            case EItemEmptyIconType.Cloth:
                ImageSwitch_EmptyIcon.SetImage(2);
                break;
        }

        Image_NormalBG.gameObject.SetActive(false);
        Image_SelectBG.gameObject.SetActive(false);
        Image_SelectFrame.gameObject.SetActive(false);
        Image_Icon.gameObject.SetActive(false);
        Image_UsingCountBg.gameObject.SetActive(false);
        Text_Charge.gameObject.SetActive(false);
        Image_TxtBg.gameObject.SetActive(false);
        Text_Num.gameObject.SetActive(false);
        Trans_PNBrwonWhite.gameObject.SetActive(false);
        Trans_PNRedBlack.gameObject.SetActive(false);
        Trans_PNRedWhite.gameObject.SetActive(false);
        Trans_PNWhiteBlack.gameObject.SetActive(false);

        Text_AttrValue.gameObject.SetActive(false);
        Image_Lock.gameObject.SetActive(false);
        Image_ThrownState.gameObject.SetActive(false);
        Trans_ItemState.gameObject.SetActive(false);

        EnableButtonNavigation(false);
    }

    public void EnableButtonNavigation(bool enable)
    {
        BattleHelper.EnableNavigation(Button_Click, enable);
    }

    public void SetElementVisible(bool visible)
    {
        Button_Click.gameObject.SetActive(visible);
    }

    /// <summary>
    /// The version is bumped first, so any pending icon load becomes stale. ItemData, GoldData,
    /// TokenId, Locked, Masked, the icon, the count badge and Button_Click.onClick are not changed
    /// here. Navigation is turned back on, which undoes SetEmptyState and SetLocked.
    /// </summary>
    public void Reset()
    {
        _freshVersion++;
        SetElementVisible(true);

        Image_NormalBG.gameObject.SetActive(true);
        Image_EmptyBG.gameObject.SetActive(false);
        ImageSwitch_EmptyIcon.gameObject.SetActive(false);
        Image_SelectBG.gameObject.SetActive(false);
        Image_SelectFrame.gameObject.SetActive(false);
        Image_Mask.gameObject.SetActive(false);
        Image_Disable.gameObject.SetActive(false);

        Text_AttrValue.gameObject.SetActive(false);
        Trans_ItemState.gameObject.SetActive(false);
        Image_ThrownState.gameObject.SetActive(false);
        Image_Lock.gameObject.SetActive(false);
        IsTokenShow = false;
        IsEquiped = false;
        
        SetClickEventCallback(null, null);
        SetPointerEventCallBack(null, null);
        SetLongPressEventCallBack(null, null, null, null);
        SetNormalDragEventCallBack(null, null, null);
        SetScrollEventCallBack(null);
        SetSelectEventCallBack(null, null);
        SetScrollRect(null);
        // This also sets the unselected colour scheme and hides the frame.
        SetElementSelected(false);
        EnableButtonNavigation(true);
        IsLongPressState = false;
        InputListenerManager.UnInputRegister(Button_Click.gameObject);
    }

    /// <summary>
    /// Resets, then drops all data and hides the icon and badges. Because Reset turned the normal
    /// background on, a cleared slot shows the plain background, not the SetEmptyState look.
    /// </summary>
    public void Clear()
    {
        Reset();

        ItemData = null;
        GoldData = null;
        BulletCount = 0;
        TokenId = 0;

        Image_TxtBg.gameObject.SetActive(false);
        Text_Num.gameObject.SetActive(false);
        Image_UsingCountBg.gameObject.SetActive(false);
        Text_Charge.gameObject.SetActive(false);
        Image_Icon.gameObject.SetActive(false);

        Locked = false;
        Masked = false;
    }

    public void SelectButton()
    {
        Button_Click.Select();
    }

    /// <summary>
    /// Refreshes the charge text every frame, so charge changes appear without a full refresh. It
    /// does nothing for empty slots or items with IsShowCharge off.
    /// </summary>
    private void LateUpdate()
    {
        if (ItemData != null && ItemData.IsShowCharge)
        {
            Text_Charge.text = ItemData.ChargeCount.ToString();
        }
    }
    public void AddSelectEven()
    {
        
    }

    /// <summary>
    /// Looks up every child by a fixed path under Button_Click, replacing any values set in the
    /// Inspector. If a child is renamed in the prefab, Find returns null and the GetComponent call
    /// throws.
    /// </summary>
    public void Awake()
    {
        Button_Click = transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
        Image_NormalBG = transform.Find("Button_Click/Image_NormalBG").GetComponent<UnityEngine.UI.Image>();
        Image_EmptyBG = transform.Find("Button_Click/Image_EmptyBG").GetComponent<UnityEngine.UI.Image>();
        Image_SelectBG = transform.Find("Button_Click/Image_SelectBG").GetComponent<UnityEngine.UI.Image>();
        ImageSwitch_EmptyIcon = transform.Find("Button_Click/ImageSwitch_EmptyIcon").GetComponent<UIImageSwitch>();
        Image_Icon = transform.Find("Button_Click/Image_Icon").GetComponent<UnityEngine.UI.Image>();
        Image_Lock = transform.Find("Button_Click/Image_Lock").GetComponent<UnityEngine.UI.Image>();
        Image_ThrownState = transform.Find("Button_Click/Image_ThrownState").GetComponent<UnityEngine.UI.Image>();
        Image_Mask = transform.Find("Button_Click/Image_Mask").GetComponent<UnityEngine.UI.Image>();
        Image_Disable = transform.Find("Button_Click/Image_Disable").GetComponent<UnityEngine.UI.Image>();
        Image_UsingCountBg = transform.Find("Button_Click/Image_UsingCountBg").GetComponent<UnityEngine.UI.Image>();
        Text_Charge = transform.Find("Button_Click/Text_Charge").GetComponent<UnityEngine.UI.Text>();
        Image_TxtBg = transform.Find("Button_Click/Image_TxtBg").GetComponent<UnityEngine.UI.Image>();
        Text_Num = transform.Find("Button_Click/Image_TxtBg/Text_Num").GetComponent<UnityEngine.UI.Text>();
        Trans_ItemState = transform.Find("Button_Click/Trans_ItemState").GetComponent<UnityEngine.Transform>();
        Image_ItemState_1 = transform.Find("Button_Click/Trans_ItemState/Image_ItemState_1").GetComponent<UnityEngine.UI.Image>();
        Image_ItemState_2 = transform.Find("Button_Click/Trans_ItemState/Image_ItemState_2").GetComponent<UnityEngine.UI.Image>();
        Image_ItemState_3 = transform.Find("Button_Click/Trans_ItemState/Image_ItemState_3").GetComponent<UnityEngine.UI.Image>();
        Image_ItemState_Icon_Equip = transform.Find("Button_Click/Trans_ItemState/StateIconRoot/Image_ItemState_Icon_Equip").GetComponent<UnityEngine.UI.Image>();
        Image_ItemState_Icon_Throw = transform.Find("Button_Click/Trans_ItemState/StateIconRoot/Image_ItemState_Icon_Throw").GetComponent<UnityEngine.UI.Image>();
        Image_ItemState_Icon_Lock = transform.Find("Button_Click/Trans_ItemState/StateIconRoot/Image_ItemState_Icon_Lock").GetComponent<UnityEngine.UI.Image>();
        Image_SelectFrame = transform.Find("Button_Click/Image_SelectFrame").GetComponent<UnityEngine.UI.Image>();
        Text_AttrValue = transform.Find("Button_Click/Text_AttrValue").GetComponent<UnityEngine.UI.Text>();
        Trans_PNRedWhite = transform.Find("Button_Click/Trans_PNRedWhite").GetComponent<UnityEngine.Transform>();
        Text_PNRedWhite = transform.Find("Button_Click/Trans_PNRedWhite/Image/Text_PNRedWhite").GetComponent<UnityEngine.UI.Text>();
        Trans_PNBrwonWhite = transform.Find("Button_Click/Trans_PNBrwonWhite").GetComponent<UnityEngine.Transform>();
        Text_PNBrwonWhite = transform.Find("Button_Click/Trans_PNBrwonWhite/Image/Text_PNBrwonWhite").GetComponent<UnityEngine.UI.Text>();
        Trans_PNWhiteBlack = transform.Find("Button_Click/Trans_PNWhiteBlack").GetComponent<UnityEngine.Transform>();
        Text_PNWhiteBlack = transform.Find("Button_Click/Trans_PNWhiteBlack/Image/Text_PNWhiteBlack").GetComponent<UnityEngine.UI.Text>();
        Trans_PNRedBlack = transform.Find("Button_Click/Trans_PNRedBlack").GetComponent<UnityEngine.Transform>();
        Text_PNRedBlack = transform.Find("Button_Click/Trans_PNRedBlack/Image/Text_PNRedBlack").GetComponent<UnityEngine.UI.Text>();
    }

}
