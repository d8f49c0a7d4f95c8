/*
 * Career choice button in the create-character panel's career list. Fresh either fills it with a
 * career's localized name or, given null, shows an empty slot with its button hidden. Hover,
 * selection and clicks are reported to the create-character panel singleton. Drag and scroll
 * events on the button are forwarded to that panel's career scroll view so the list still scrolls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIProfessionButtonElement : MonoBehaviour
{
    public MOD.CareerData Data;

    private ScrollRect _scrollRect;

    public Image Image_Bg;
    public Image Image_Null;
    public Text Text_UnSelect;
    public Transform Trans_Select;
    public Text Text_Select;
    public LimitedButton LimitedButton_Click;
    public Image Image_Frame;

    private void Start()
    {
        // The listener is bound once in Start, not on each Fresh. The handler reads Data when
        // clicked, so later Fresh calls need no rebinding.
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnClick();
        });
    }

    //填充方法
    public void Fresh(MOD.CareerData career = null)
    {
        ActiveFrame(false);
        BeSelect(false);
        // Set on every Fresh, so the drag and scroll forwarding below works only after Fresh has
        // run.
        _scrollRect = PrefabSingleton<UICreateCharacterPanel>.Instance.ScrollView_Career;
        Data = career;
        // For a null career the texts and background are disabled, Image_Null is shown, and the
        // button object is deactivated so the slot can't be clicked.
        Text_Select.enabled = career != null;
        Text_UnSelect.enabled = career != null;
        Image_Bg.enabled = career != null;
        Image_Null.enabled = career == null;
        LimitedButton_Click.gameObject.SetActive(career != null);
        if (career == null) return;
        // The career name is cast to LocalizationKeyData, and the same key fills both the selected
        // and unselected labels.
        GameHelper.SetLocalization(Text_Select, (LocalizationKeyData)career.Name);
        GameHelper.SetLocalization(Text_UnSelect, (LocalizationKeyData)career.Name);
    }

    public void OnPointEnter()
    {
        PrefabSingleton<UICreateCharacterPanel>.Instance.ActiveProElementSelect(this);
    }

    public void BeSelect(bool active)
    {
        Trans_Select.gameObject.SetActive(active);
    }

    public void OnClick()
    {
        // Guards against a click with no career. The element highlights itself before calling the
        // panel's SelectCareer.
        if (Data == null) return;
        BeSelect(true);
        PrefabSingleton<UICreateCharacterPanel>.Instance.SelectCareer(this);
    }

    //阵容
    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Selecting behaves like hovering: the panel is asked to activate this element.
    /// </summary>
    public void OnSelect()
    {
        OnPointEnter();
    }

    /// <summary>
    /// Only the frame is hidden; the Trans_Select highlight set by BeSelect stays as it is.
    /// </summary>
    public void DeSelect()
    {
        ActiveFrame(false);
    }

    //开始拖拽
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        // Forwards to the career scroll view. The cast yields null for event data that is not a
        // PointerEventData.
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }
    //结束拖拽
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }
    //滑动
    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }
    //光标
    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }
    

    public void Awake()
    {
        Image_Bg = transform.Find("Image_Bg").GetComponent<Image>();
        Image_Null = transform.Find("Image_Null").GetComponent<Image>();
        Text_UnSelect = transform.Find("Text_UnSelect").GetComponent<Text>();
        Trans_Select = transform.Find("Trans_Select").GetComponent<Transform>();
        Text_Select = transform.Find("Trans_Select/Text_Select").GetComponent<Text>();
        LimitedButton_Click = transform.Find("LimitedButton_Click").GetComponent<global::LimitedButton>();
        Image_Frame = transform.Find("Image_Frame").GetComponent<Image>();
    }
}
