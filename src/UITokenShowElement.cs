/*
 * Shows one token count (gold, bullet or parts) for a battle role and passes pointer events to
 * callbacks the owner supplies. SetElement fills the slot and registers a long press with
 * InputListenerManager. A long press switches the element into long-press mode, where drags go to
 * the long-press callbacks and the ScrollRect is not told. In normal mode, drags and scrolls go to
 * the drag callbacks and are also forwarded to the optional ScrollRect, so the surrounding list
 * can still scroll. Reset clears the role, every callback and the scroll reference, and
 * unregisters the input listener.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityWeld.Binding;

[Binding]
public class UITokenShowElement : MonoBehaviour
{
    public Game.BattleRole Role;
    public ERoleExtraAttribute TokenType;
    public ScrollRect Scroll;
    /// <summary>
    /// Set only by OnLongPress while a role is assigned. It is cleared by OnPointerUp when no drag
    /// is running, or by OnEndDrag, and it decides where the drag events are sent.
    /// </summary>
    public bool IsLongPressState = false;
    /// <summary>
    /// True from OnBeginDrag to OnEndDrag. While it is true, OnPointerUp leaves the end of a long
    /// press to OnEndDrag, so _onFinishDrag fires once, not twice.
    /// </summary>
    public bool IsDragging = false;

    private UnityAction<UITokenShowElement> _onLeftClick;
    private UnityAction<UITokenShowElement> _onRightClick;
    private UnityAction<UITokenShowElement> _onPointerEnter;
    private UnityAction<UITokenShowElement> _onPointerExit;
    private UnityAction<UITokenShowElement> _onTriggerLongPress;
    private UnityAction<Vector3> _onLongPressDrag;
    private UnityAction _onFinishDrag;
    private UnityAction<UITokenShowElement> _onDrop;
    private UnityAction<UITokenShowElement, Vector3> _onBeginDrag;
    private UnityAction<UITokenShowElement, Vector3> _onDrag;
    private UnityAction<UITokenShowElement, Vector3> _onEndDrag;
    private UnityAction _onScroll;

    [Binding]
    public Image Image_TokenBg;
    [Binding]
    public Image Image_TokenFrame;
    [Binding]
    public UIImageSwitch ImageSwitch_TokenIcon;
    [Binding]
    public Text Text_TokenNum;

    /// <summary>
    /// Sends null to every setter, so afterwards no callback fires and no ScrollRect receives
    /// forwarded events. Unregistering stops the icon from raising long presses for the role that
    /// was just cleared.
    /// </summary>
    public void Reset()
    {
        Role = null;
        TokenType = ERoleExtraAttribute.None;
        Text_TokenNum.text = "0";

        IsLongPressState = false;

        SetScrollRect(null);
        SetClickEventCallback(null, null);
        SetPointerEventCallBack(null, null);
        SetLongPressEventCallBack(null, null, null, null);
        SetNormalDragEventCallBack(null, null, null);
        SetScrollEventCallBack(null);

        InputListenerManager.UnInputRegister(ImageSwitch_TokenIcon.gameObject);
    }

    public void SetClickEventCallback(UnityAction<UITokenShowElement> leftClickCallback, UnityAction<UITokenShowElement> rightClickCallback)
    {
        _onLeftClick = leftClickCallback;
        _onRightClick = rightClickCallback;
    }

    public void SetPointerEventCallBack(UnityAction<UITokenShowElement> enterCallback, UnityAction<UITokenShowElement> exitCallback)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
    }

    public void SetLongPressEventCallBack(UnityAction<UITokenShowElement> longPressCallback, UnityAction<Vector3> draggingCallback, UnityAction finishDragCallback, UnityAction<UITokenShowElement> dropCallBack)
    {
        _onTriggerLongPress = longPressCallback;
        _onLongPressDrag = draggingCallback;
        _onFinishDrag = finishDragCallback;
        _onDrop = dropCallBack;
    }

    public void SetNormalDragEventCallBack(UnityAction<UITokenShowElement, Vector3> beginDragCallBack, UnityAction<UITokenShowElement, Vector3> dragCallBack, UnityAction<UITokenShowElement, Vector3> endDragCallBack)
    {
        _onBeginDrag = beginDragCallBack;
        _onDrag = dragCallBack;
        _onEndDrag = endDragCallBack;
    }

    public void SetScrollEventCallBack(UnityAction scrollCallBack)
    {
        _onScroll = scrollCallBack;
    }

    public void SetScrollRect(ScrollRect scroll)
    {
        Scroll = scroll;
    }

    /// <summary>
    /// The icon is chosen before the null check, so a null role still shows that type's icon before
    /// Reset runs. Any type other than Gold (0), Bullet (1) or Parts (2) leaves the current icon in
    /// place. For example, Bullet with a role whose value is 5 shows image 1 and the text "5".
    /// </summary>
    public void SetElement(Game.BattleRole role, ERoleExtraAttribute type)
    {
        switch (type)
        {
            case ERoleExtraAttribute.Gold:
                ImageSwitch_TokenIcon.SetImage(0);
                break;
            case ERoleExtraAttribute.Bullet:
                ImageSwitch_TokenIcon.SetImage(1);
                break;
            case ERoleExtraAttribute.Parts:
                ImageSwitch_TokenIcon.SetImage(2);
                break;
        }

        if (role == null)
        {
            Reset();
            return;
        }

        Role = role;
        TokenType = type;
        Text_TokenNum.text = role.Data.GetRoleExtraAttrValue(type).ToString();

        InputCallback callBack = new InputCallback() { LongPressCallBack = () => { OnLongPress(); } };
        // The long press reaches OnLongPress through InputListenerManager at UITigger priority,
        // not through the EventSystem handlers in this class.
        InputListenerManager.RegisterInputEvent(ImageSwitch_TokenIcon.gameObject, callBack, InputListenerManager.PriorityType.UITigger);
    }

    public void OnPointerEnter(BaseEventData eventData)
    {
        _onPointerEnter?.Invoke(this);
    }

    public void OnPointerDown(BaseEventData eventData)
    {
    }

    public void OnPointerExit(BaseEventData eventData)
    {
        _onPointerExit?.Invoke(this);
    }

    /// <summary>
    /// Ends a long press that was never dragged. If a drag is in progress, OnEndDrag does this
    /// instead.
    /// </summary>
    public void OnPointerUp(BaseEventData eventData)
    {
        if (!IsDragging)
        {
            if (IsLongPressState)
            {
                IsLongPressState = false;
                _onFinishDrag?.Invoke();
            }
        }
    }

    public void OnPointerClick(BaseEventData eventData)
    {
        // The event is assumed to be a PointerEventData. A middle-button click matches neither
        // branch and is ignored.
        PointerEventData pointerEventData = eventData as PointerEventData;
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            _onLeftClick?.Invoke(this);
        }
        else if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            _onRightClick?.Invoke(this);
        }
    }

    public void OnBeginDrag(BaseEventData eventData)
    {
        IsDragging = true;
        // Positions passed to the callbacks are the world position of the current raycast hit, not
        // screen coordinates.
        Vector3 cameraPos = (eventData as PointerEventData).pointerCurrentRaycast.worldPosition;
        // In long-press mode, the start of a drag is reported as a long-press drag position, and
        // the ScrollRect gets nothing, so the list does not scroll while the token is being
        // carried.
        if (IsLongPressState)
        {
            _onLongPressDrag?.Invoke(cameraPos);
        }
        else
        {
            _onBeginDrag?.Invoke(this, cameraPos);

            if (Scroll != null)
            {
                Scroll.OnBeginDrag(eventData as PointerEventData);
            }
        }
    }

    public void OnEndDrag(BaseEventData eventData)
    {
        IsDragging = false;
        Vector3 cameraPos = (eventData as PointerEventData).pointerCurrentRaycast.worldPosition;
        // Ending a long-press drag clears the mode and fires the finish callback. It skips
        // _onEndDrag and the ScrollRect.
        if (IsLongPressState)
        {
            IsLongPressState = false;
            _onFinishDrag?.Invoke();
        }
        else
        {
            _onEndDrag?.Invoke(this, cameraPos);

            if (Scroll != null)
            {
                Scroll.OnEndDrag(eventData as PointerEventData);
            }
        }
    }

    public void OnDrag(BaseEventData eventData)
    {
        Vector3 cameraPos = (eventData as PointerEventData).pointerCurrentRaycast.worldPosition;
        if (IsLongPressState)
        {
            _onLongPressDrag?.Invoke((eventData as PointerEventData).pointerCurrentRaycast.worldPosition);
        }
        else
        {
            _onDrag?.Invoke(this, cameraPos);

            if (Scroll != null)
            {
                Scroll.OnDrag(eventData as PointerEventData);
            }
        }
    }

    /// <summary>
    /// Nothing happens during a long press or when no ScrollRect is set. _onScroll fires only after
    /// the ScrollRect has been forwarded the event.
    /// </summary>
    public void OnScroll(BaseEventData eventData)
    {
        if (!IsLongPressState)
        {
            if (Scroll != null)
            {
                Scroll.OnScroll(eventData as PointerEventData);
                _onScroll?.Invoke();
            }
        }
    }

    /// <summary>
    /// Fires in either mode and passes the element the pointer was released over, not the one being
    /// dragged.
    /// </summary>
    public void OnDrop(BaseEventData eventData)
    {
        _onDrop?.Invoke(this);
    }

    /// <summary>
    /// An empty slot (Role null) ignores long presses, so it never enters long-press mode.
    /// </summary>
    public void OnLongPress()
    {
        if (Role != null)
        {
            IsLongPressState = true;
            _onTriggerLongPress?.Invoke(this);
        }
    }

    /// <summary>
    /// Looks up child objects by exact name. If one is renamed or missing, Find returns null and
    /// the GetComponent call throws.
    /// </summary>
    public void Awake()
    {
        Image_TokenBg = gameObject.transform.Find("Image_TokenBg").GetComponent<Image>();
        Image_TokenFrame = gameObject.transform.Find("Image_TokenFrame").GetComponent<Image>();
        ImageSwitch_TokenIcon = gameObject.transform.Find("ImageSwitch_TokenIcon").GetComponent<UIImageSwitch>();
        Text_TokenNum = gameObject.transform.Find("Text_TokenNum").GetComponent<Text>();

    }
}
