/*
 * Shows one buff as an icon in a HUD list, with either its layer count or an infinite marker,
 * depending on the buff's overlay type. Drag events are forwarded to the containing ScrollRect, so
 * dragging on an icon still scrolls the list. On hover, the element either calls the handlers
 * given to SetEventTrigger and highlights its frame or, when no enter handler is set, opens a
 * detailed tooltip. Awake looks up its child widgets by name before any of this runs.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HUDBuffElement : MonoBehaviour
{
    /// <summary>
    /// Added to the element's world position to place the tooltip; only x and y are used, so z
    /// stays the element's own.
    /// </summary>
    [SerializeField] private Vector2 _tipOffset;

    public BuffData Buff;
    /// <summary>
    /// Receives the forwarded drag events; while null, the three drag handlers do nothing.
    /// </summary>
    public ScrollRect Scroll;
    public Button SelectButton;

    // 滚动条滚动
    private UnityAction<HUDBuffElement> _onPointerEnterNew;
    /// <summary>
    /// A non-null enter handler replaces the tooltip on hover; the exit handler likewise decides
    /// whether OnPointerExit closes the tooltip or calls back.
    /// </summary>
    private UnityAction<HUDBuffElement> _onPointerExitNew;
    // 按钮切换
    private UnityAction<HUDBuffElement> _onSelectedNew;
    /// <summary>
    /// Called by OnSelected and DeSelected after the frame is toggled; may be null.
    /// </summary>
    private UnityAction<HUDBuffElement> _deSelectedNew;

    public Image Image_BuffIcon;
    public Text Text_Round;
    public Image Image_Infinite;
    public Image Image_Frame;
    
    /// <summary>
    /// 初始化显示Buff
    /// </summary>
    public void Reset()
    {
        // Clears only the data references; handlers and the shown icon and text stay as they were.
        Buff = null;
        Scroll = null;
    }

    /// <summary>
    /// 更新显示Buff
    /// </summary>
    /// <param name="buff">Buff</param>
    /// <param name="scroll">所在的滚动列表</param>
    public async void UpdateBuffShow(BuffData buff, ScrollRect scroll)
    {
        // A null buff leaves the previous Buff, Scroll and icon untouched.
        if (buff == null)
        {
            return;
        }
        Buff = buff;
        Scroll = scroll;
        ActiveFrame(false);

        Sprite loadSpr = null;
        // The icon arrives through the callback; if it is never invoked, loadSpr stays null and
        // the icon is cleared. As an async void method, callers do not wait, so the layer text
        // updates only after loading.
        await buff.GetIcon(o => loadSpr = o);
        Image_BuffIcon.sprite = loadSpr; 

        UpdateBuffLayerShow();
    }

    /// <summary>
    /// 更新显示Buff
    /// </summary>
    /// <param name="buff">Buff</param>
    public async void UpdateBuffShow(BuffData buff)
    {
        if (buff == null)
        {
            return;
        }
        // Unlike the two-argument overload, this keeps the current Scroll and does not reset the
        // frame.
        Buff = buff;

        Sprite loadSpr = null;

        await buff.GetIcon(o => loadSpr = o);
        Image_BuffIcon.sprite = loadSpr;
        UpdateBuffLayerShow();
    }

    /// <summary>
    /// 更新Buff层级显示
    /// </summary>
    public void UpdateBuffLayerShow()
    {
        if (Buff == null || Buff.Config == null)
        {
            return;
        }
        // The image switch is optional; when present it shows image 0 for layered buffs and image
        // 1 otherwise.
        var imageSwitch = GetComponent<UIImageSwitch>();
        // Example: an OverlyLayer buff with CurLayer 3 shows "3" in the round text; any other
        // overlay type hides the text and shows the infinite marker.
        if (Buff.Config.OverlayType == EBuffOverlyingType.OverlyLayer || 
            Buff.Config.OverlayType == EBuffOverlyingType.Multiple)
        {
            int layer = Buff.CurLayer;
            if (imageSwitch != null)
            {
                imageSwitch.SetImage(0);
            }
            Text_Round.gameObject.SetActive(true);
            Image_Infinite.gameObject.SetActive(false);
            // 将剩余回合替换成层级
            Text_Round.text = layer.ToString();
        }
        else
        {
            if (imageSwitch != null)
            {
                imageSwitch.SetImage(1);
            }
            Text_Round.gameObject.SetActive(false);
            Image_Infinite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 按钮激活左右导航
    /// </summary>
    /// <param name="active"></param>
    public void ActiveButtonNavigation(bool active)
    {
        BattleHelper.EnableNavigation<Button>(SelectButton, active);
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="data"></param>
    public void OnBeginDrag(BaseEventData data)
    {
        if (Scroll != null)
        {
            Scroll.OnBeginDrag(data as PointerEventData);
            // Closes an open tooltip as soon as a drag starts, so it does not stay behind while
            // the list scrolls.
            if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            }
        }
    }

    /// <summary>
    /// 拖拽
    /// </summary>
    /// <param name="data"></param>
    public void OnDrag(BaseEventData data)
    {
        if (Scroll != null)
        {
            Scroll.OnDrag(data as PointerEventData);
        }
    }

    /// <summary>
    /// 结束拖拽
    /// </summary>
    /// <param name="data"></param>
    public void OnEndDrag(BaseEventData data)
    {
        if (Scroll != null)
        {
            Scroll.OnEndDrag(data as PointerEventData);
        }
    }

    /// <summary>
    /// OnPointerEnter事件
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerEnter(BaseEventData data)
    {
        if (_onPointerEnterNew != null)
        {
            // The frame is highlighted on hover only when custom handlers are in use.
            ActiveFrame(true);
            _onPointerEnterNew?.Invoke(this);
        }
        else
        {
            if (Buff != null)
            {
                // The tooltip is centred at the element's position shifted by _tipOffset.
                Vector3 tipPos = transform.position + new Vector3(_tipOffset.x, _tipOffset.y, 0);
                PrefabSingleton<UIDetailedTipPanel>.Instance.Open(Buff.Description, tipPos, Buff.NameKeyData, ETipAlignmentType.Center);
            }
        }
    }

    /// <summary>
    /// OnPointerExit事件
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerExit(BaseEventData data)
    {
        if (_onPointerExitNew != null)
        {
            ActiveFrame(false);
            _onPointerExitNew?.Invoke(this);
        }
        else
        {
            // Without a custom exit handler, the tooltip opened on enter is closed here.
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
    }

    /// <summary>
    /// 设置新事件
    /// </summary>
    public void SetEventTrigger(UnityAction<HUDBuffElement> onPointerEnterNew, UnityAction<HUDBuffElement>  onPointerExitNew,
    UnityAction<HUDBuffElement>  onSelectedNew, UnityAction<HUDBuffElement> deSelectedNew)
    {
        _onPointerEnterNew = onPointerEnterNew;
        _onPointerExitNew = onPointerExitNew;
        _onSelectedNew = onSelectedNew;
        _deSelectedNew = deSelectedNew;
    }

    /// <summary>
    /// 选中
    /// </summary>
    public void OnSelected()
    {
        ActiveFrame(true);
        _onSelectedNew?.Invoke(this);
    }

    /// <summary>
    /// 取消选中
    /// </summary>
    public void DeSelected()
    {
        ActiveFrame(false);
        _deSelectedNew?.Invoke(this);
    }

    /// <summary>
    /// 激活边框
    /// </summary>
    public void ActiveFrame(bool isActive)
    {
        // While the item management panel is open, the frame stays hidden whatever isActive says.
        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            Image_Frame.gameObject.SetActive(false);
            return;
        }
        Image_Frame.gameObject.SetActive(isActive);
    }

    public void Awake()
    {
        // Each child is found by its exact name, and these lookups overwrite any values assigned
        // in the inspector; a missing child makes Find return null and GetComponent throw.
        Image_BuffIcon = gameObject.transform.Find("Image_BuffIcon").GetComponent<Image>();
		Text_Round = gameObject.transform.Find("Text_Round").GetComponent<Text>();
		Image_Infinite = gameObject.transform.Find("Image_Infinite").GetComponent<Image>();
		Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
    }
}
