/*
 * Runs one slot in a battle item list. Awake binds the child widgets by path, Start wires the
 * click button, and the Set*State methods switch overlay images on and off. A click passes the
 * slot's Data to OnClickItem, or passes null when the slot was already selected, and clears that
 * selection. Pointer enter and exit go to the callbacks given to SetPointerEventCallBack. Drag
 * events go on to Scroll, so dragging over a slot still moves the list. Reset returns the slot to
 * an empty, unselected state with no callbacks.
 */
using System;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UIBattleItemElement : MonoBehaviour
{
    public MOD_Dynamic_Item    Data;
    public bool                Select;
    /// <summary>
    /// Gets the item on a click that selects, and null on a click that deselects.
    /// </summary>
    public UnityAction<MOD_Dynamic_Item> OnClickItem;
    public  ScrollRect         Scroll;

    private UnityAction<UIBattleItemElement> _onPointerEnter;
    private UnityAction<UIBattleItemElement> _onPointerExit;
    public  Button     Button_Click;
    public  Image      Image_NormalItemBG;
    public  Image      Image_EquipItemBG;
    public  Image      Image_Usage;
    public  Image      Image_Icon;
    public  Image      Image_Select;
    public  Image      Image_Empty;
    public  Image      Image_Mask;
    public  Image      Image_Disable;
    public  Image      Image_ChargeCountBG;
    public  Text       Text_Count;

    public void Start()
    {
        // RemoveAllListeners drops any runtime listeners added before, so this handler is the only
        // one added here.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            // The handler only ever clears Select. It becomes true only through
            // SetSelectState(true), so a later click on that slot deselects it and sends null.
            if (Select)
            {
                SetSelectState(false);
                OnClickItem?.Invoke(null);
            }
            else
            {
                OnClickItem?.Invoke(Data);
            }

        });
        Select = false;
    }

    public void SetUsageState(bool usage)
    {
        Image_Usage.gameObject.SetActive(usage);
    }

    public void SetSelectState(bool select)
    {
        Image_Select.gameObject.SetActive(select);
        Select = select;
    }

    public void SetDisableState(bool disable)
    {
        Image_Disable.gameObject.SetActive(disable);
        // Image_ChargeCountBG is shared with SetEmptyState, so whichever runs last decides whether
        // it shows. Reset calls SetDisableState(false) and then SetEmptyState(true), which leaves
        // it hidden.
        Image_ChargeCountBG.gameObject.SetActive(!disable);
    }

    public void SetEmptyState(bool empty)
    {
        Image_Empty.gameObject.SetActive(empty);
        Image_ChargeCountBG.gameObject.SetActive(!empty);
    }

    public void SetMaskState(bool isMask)
    {
        Image_Mask.gameObject.SetActive(isMask);
    }

    public void OnSelectEnter()
    {
         _onPointerEnter?.Invoke(this);
    }

    public void OnSelectExit()
    {
        _onPointerExit?.Invoke(this);
    }

    public void SetPointerEventCallBack(UnityAction<UIBattleItemElement> enterCallback,
            UnityAction<UIBattleItemElement> exitCallback)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
    }

    public void OnBeginDrag(BaseEventData eventData)
    {
        // With a null Scroll the drag does nothing. The `as` cast gives null for event data that
        // is not PointerEventData.
        if (Scroll != null)
        {
            Scroll.OnBeginDrag(eventData as PointerEventData);
        }
    }

    public void OnEndDrag(BaseEventData eventData)
    {
        if (Scroll != null)
        {
            Scroll.OnEndDrag(eventData as PointerEventData);
        }
    }

    public void OnDrag(BaseEventData eventData)
    {
        if (Scroll != null)
        {
            Scroll.OnDrag(eventData as PointerEventData);
        }
    }

    public void Reset()
    {
        SetUsageState(false);
        SetSelectState(false);
        SetDisableState(false);
        SetMaskState(false);
        SetEmptyState(true);
        // With Data and the pointer callbacks cleared, hovering a reset slot calls nothing, and a
        // click sends null through OnClickItem.
        Data = null;
        Select = false;
        Image_EquipItemBG.gameObject.SetActive(false);
        Image_NormalItemBG.gameObject.SetActive(true);
        Image_Icon.gameObject.SetActive(false);
        SetPointerEventCallBack(null, null);
    }


    public void Awake()
    {
        // Awake runs before Start, so Button_Click is bound before Start adds its listener. Every
        // path must exist: Transform.Find returns null for a missing child, and GetComponent on
        // that null then throws.
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
        Image_NormalItemBG = this.gameObject.transform.Find("Button_Click/Image_NormalItemBG").GetComponent<UnityEngine.UI.Image>();
        Image_EquipItemBG = this.gameObject.transform.Find("Button_Click/Image_EquipItemBG").GetComponent<UnityEngine.UI.Image>();
        Image_Usage = this.gameObject.transform.Find("Button_Click/Image_Usage").GetComponent<UnityEngine.UI.Image>();
        Image_Icon = this.gameObject.transform.Find("Button_Click/Image_Icon").GetComponent<UnityEngine.UI.Image>();
        Image_Select = this.gameObject.transform.Find("Button_Click/Image_Select").GetComponent<UnityEngine.UI.Image>();
        Image_Empty = this.gameObject.transform.Find("Image_Empty").GetComponent<UnityEngine.UI.Image>();
        Image_Mask = this.gameObject.transform.Find("Image_Mask").GetComponent<UnityEngine.UI.Image>();
        Image_Disable = this.gameObject.transform.Find("Image_Disable").GetComponent<UnityEngine.UI.Image>();
        Image_ChargeCountBG = this.gameObject.transform.Find("Image_ChargeCountBG").GetComponent<UnityEngine.UI.Image>();
        Text_Count = this.gameObject.transform.Find("Image_ChargeCountBG/Text_Count").GetComponent<UnityEngine.UI.Text>();
    }
}
