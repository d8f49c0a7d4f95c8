/*
 * Drives one entry in a selectable activity list. The entry shows either a data view, with
 * matching selected and unselected variants, or a not-started placeholder when there is no data.
 * Fresh fills both variants with the same name and date range and routes button clicks to OnClick;
 * SetSelected only swaps which variant is visible. The pointer and selection hooks just forward to
 * callbacks stored by SetPointerEventCallBack, so the owning list decides what each event means.
 * Awake resolves every child by a fixed path and must run before any other call.
 */
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRTEPlayerModActivityListElement : MonoBehaviour
{
    public RTEPlayerModData Data;
    public UnityAction<UIRTEPlayerModActivityListElement> OnClick;

    private UnityAction<UIRTEPlayerModActivityListElement> _onPointerEnter;
    private UnityAction<UIRTEPlayerModActivityListElement> _onPointerExit;
    private UnityAction<UIRTEPlayerModActivityListElement> _onSelect;
    private UnityAction<UIRTEPlayerModActivityListElement> _deSelect;

    /// <summary>
    /// Replaces all four callbacks at once. A null argument silences that event, since each
    /// forwarder invokes through ?.
    /// </summary>
    public void SetPointerEventCallBack(UnityAction<UIRTEPlayerModActivityListElement> enterCallback,
        UnityAction<UIRTEPlayerModActivityListElement> exitCallback, 
        UnityAction<UIRTEPlayerModActivityListElement> selectCallback,
        UnityAction<UIRTEPlayerModActivityListElement> deSelectCallback)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
        _onSelect = selectCallback;
        _deSelect = deSelectCallback;
    }
    
    
    public Image Image_Frame;
    public Transform Trans_Root;
    
    public Transform Trans_NotStarted;
    public Text Text_Name_NotStarted;
    public Text Text_Date_NotStarted;
    public Image Image_SelectBg_NotStarted;
    
    public Transform Trans_Data;
    
    public Transform Trans_Select;
    public Text Text_Name_Select;
    public Text Text_Date_Select;
    public Image Image_SelectBg_Select;
    
    public Transform Trans_UnSelect;
    public Text Text_Name_UnSelect;
    public Text Text_Date_UnSelect;
    public Image Image_SelectBg_UnSelect;
    
    public Button Button_Select;
    
    /// <summary>
    /// Re-enables the data view and the button first, because an earlier SetEmpty may have hidden
    /// or disabled them on this reused element.
    /// </summary>
    public void Fresh(RTEPlayerModData data, UnityAction<UIRTEPlayerModActivityListElement> onlick)
    {
        Trans_Data.gameObject.SetActive(true);
        Trans_NotStarted.gameObject.SetActive(false);
        Button_Select.enabled = true;
        
        Data = data;
        OnClick = onlick;
        // Dropping old listeners keeps a reused element from firing one callback per past Fresh.
        // The lambda reads OnClick at click time, so once SetEmpty or Clear sets it to null,
        // clicks do nothing.
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() => OnClick?.Invoke(this));
        if (Data != null)
        {
            // Both variants get the same text, so switching selection never shows stale values.
            // The range is StartDate, a hyphen, then EndDate.
            Text_Date_Select.text = data.StartDate + "-" + data.EndDate;
            Text_Date_UnSelect.text = data.StartDate + "-" +data.EndDate;
            Text_Name_Select.text = data.Name.GetValue();
            Text_Name_UnSelect.text = data.Name.GetValue();
        }
        else
        {
            // A null data turns the entry into the placeholder and undoes the setup done above.
            SetEmpty();
        }
    }

    /// <summary>
    /// Toggles the frame and both variants together. It does not check Data, so on a placeholder
    /// entry it still shows the frame while the variants stay hidden under Trans_Data.
    /// </summary>
    public void SetSelected(bool selected)
    {
        ActiveFrame(selected);
       Trans_Select.gameObject.SetActive(selected);
       Trans_UnSelect.gameObject.SetActive(!selected); 
    }

    /// <summary>
    /// Also disables the button, so the placeholder takes no clicks.
    /// </summary>
    public void SetEmpty()
    {
        Button_Select.enabled = false;
        Data = null;
        OnClick = null;
        ActiveFrame(false);
        Trans_Data.gameObject.SetActive(false);
        Trans_NotStarted.gameObject.SetActive(true);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void OnPointerEnter()
    {
        _onPointerEnter?.Invoke(this);
    }
    
    public void OnPointerExit()
    {
        _onPointerExit?.Invoke(this);
    }
    
    public void OnSelect()
    {
        _onSelect?.Invoke(this);
    }

    public void DeSelect()
    {
        _deSelect?.Invoke(this);
    }


    /// <summary>
    /// Leaves the visuals and the button listener as they are; only the click target is dropped, so
    /// clicks do nothing until the next Fresh.
    /// </summary>
    public void Clear()
    {
        Data = null;
        OnClick = null;
    }
    
    /// <summary>
    /// Each Find path must match the prefab hierarchy. A missing child makes Find return null, and
    /// the GetComponent call then throws.
    /// </summary>
    public void Awake()
    {
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Trans_Root = gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
        Trans_NotStarted = gameObject.transform.Find("Trans_Root/Trans_NotStarted").GetComponent<Transform>();
        Text_Name_NotStarted = gameObject.transform.Find("Trans_Root/Trans_NotStarted/Text_Name_NotStarted").GetComponent<Text>();
        Text_Date_NotStarted = gameObject.transform.Find("Trans_Root/Trans_NotStarted/Text_Date_NotStarted").GetComponent<Text>();
        Image_SelectBg_NotStarted = gameObject.transform.Find("Trans_Root/Trans_NotStarted/Image_SelectBg_NotStarted").GetComponent<Image>();
        Trans_Data = gameObject.transform.Find("Trans_Root/Trans_Data").GetComponent<Transform>();
        Trans_Select = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_Select").GetComponent<Transform>();
        Text_Name_Select = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_Select/Text_Name_Select").GetComponent<Text>();
        Text_Date_Select = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_Select/Text_Date_Select").GetComponent<Text>();
        Image_SelectBg_Select = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_Select/Image_SelectBg_Select").GetComponent<Image>();
        Trans_UnSelect = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_UnSelect").GetComponent<Transform>();
        Text_Name_UnSelect = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_UnSelect/Text_Name_UnSelect").GetComponent<Text>();
        Text_Date_UnSelect = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_UnSelect/Text_Date_UnSelect").GetComponent<Text>();
        Image_SelectBg_UnSelect = gameObject.transform.Find("Trans_Root/Trans_Data/Trans_UnSelect/Image_SelectBg_UnSelect").GetComponent<Image>();
        Button_Select = gameObject.transform.Find("Trans_Root/Button_Select").GetComponent<Button>();
    }
}
