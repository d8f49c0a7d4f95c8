/*
 * One selectable entry in a scrolling list of module endings. Fresh stores the data and the
 * owner's select and click callbacks, sets the selected or unselected look and the localized name,
 * and rebinds the button. OnSelect passes selection back to the owner. The drag handlers pass
 * pointer drag and scroll events on to the list's ScrollRect.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UIModuleEndingElement : MonoBehaviour
{
    #region ComponentAutoGenerate

    public Transform Trans_UnSelected;
    public Text Text_UnSelected;
    public Transform Trans_Selected;
    public Text Text_Selected;
    public Image Image_Frame;
    public Button Button_Click;

    #endregion

    public string NameKey;
    public ModuleEndingData Data;
    public UnityAction<UIModuleEndingElement> CurSelectEvent = null;
    public UnityAction<ModuleEndingData> CurClickEvent = null;

    private ScrollRect _scrollRect;

    public void Fresh(ModuleEndingData data, UnityAction<UIModuleEndingElement> SelectEvent,
        UnityAction<ModuleEndingData> ClickEvent, ScrollRect scrollRect, bool select = false)
    {
        // Null data returns before anything changes, so the element keeps whatever an earlier
        // Fresh set.
        if (data == null)
        {
            return;
        }

        CurSelectEvent = SelectEvent;
        CurClickEvent = ClickEvent;

        Data = data;
        NameKey = data.ModuleKey;
        ActiveSelect(select);
        _scrollRect = scrollRect;
        if (data.NameKeyData != null)
        {
            // The name texts are localized only when NameKeyData has non-empty InputText;
            // otherwise they keep their previous text.
            if (!string.IsNullOrEmpty(data.NameKeyData.InputText))
            {
                GameHelper.SetLocalization(Text_UnSelected, data.NameKeyData);
                GameHelper.SetLocalization(Text_Selected, data.NameKeyData);
            }
        }

        // Clearing first keeps repeated Fresh calls from stacking handlers. The lambda reads Data
        // at click time, so it passes the latest data.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            CurClickEvent?.Invoke(Data);
        });
    }

    public void OnSelect()
    {
        CurSelectEvent?.Invoke(this);
    }

    public void ActiveSelect(bool active)
    {
        // Exactly one of the selected and unselected branches is visible at a time.
        Trans_Selected.gameObject.SetActive(active);
        Trans_UnSelected.gameObject.SetActive(!active);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void Clear()
    {
        ActiveSelect(false);
    }

    public void Select()
    {
        Button_Click.Select();
    }

    /// <summary>
    /// The drag and scroll forwarders use the ScrollRect passed to Fresh, so Fresh must have run
    /// first. An event that is not a PointerEventData arrives as null.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    #region AutoGenerate

    public void Awake()
    {
        Trans_UnSelected = this.gameObject.transform.Find("Trans_UnSelected").GetComponent<Transform>();
        Text_UnSelected = this.gameObject.transform.Find("Trans_UnSelected/Text_UnSelected").GetComponent<Text>();
        Trans_Selected = this.gameObject.transform.Find("Trans_Selected").GetComponent<Transform>();
        Text_Selected = this.gameObject.transform.Find("Trans_Selected/BG/Text_Selected").GetComponent<Text>();
        Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
    }

    #endregion
}
