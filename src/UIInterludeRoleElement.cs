/*
 * Shows one role entry in a scrollable list and reports clicks and selection back to the singleton
 * panel. Fresh copies the role library record into the public fields and fills in the name,
 * profession, background variant, head icon, gold and time. It then resets the text colours and
 * rewires the click button. The panel drives highlighting through SwitchSelectState, ActiveFrame
 * and ActiveSelectBg. The drag and scroll handlers pass pointer events on to the panel's scroll
 * view, so dragging across an entry still scrolls the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 幕间
/// </summary>
public class UIInterludeRoleElement : MonoBehaviour
{
    /// <summary>
    /// Key, base data and library record are kept together so the parameterless Fresh can rebuild
    /// the entry from them.
    /// </summary>
    [HideInInspector]
    public string RoleKey;
    [HideInInspector]
    public HeroRoleData ElementData;
    [HideInInspector]
    public RoleLibraryData LibRoleData;
    /// <summary>
    /// Taken from the panel in Fresh; the drag and scroll forwarders below use it, so they expect
    /// Fresh to have run first.
    /// </summary>
    private ScrollRect _scrollRect;

    public Animator Anim_Content;
    public UIImageSwitch ImageSwitch_BlackBg;
    public Image Image_SelectImg;
    public Image Image_SelectArrow;
    public Image Image_HeadIcon;
    public Text Text_RoleName;
    public Text Text_ProfName;
    public Image Image_GoldIcon;
    public Text Text_GoldTxt;
    public Image Image_TimeIcon;
    public Text Text_TimeTxt;
    public Image Image_StateImg;
    public Image Image_FrameImg;
    public Button Button_Click;

    public Color32 TxtSelectColor = new Color32(0, 0, 0, 255);
    public Color32 TxtBgSelectColor = new Color32(164, 162, 159, 255);

    public Color32 TxtNoSelectColor = Color.white;
    public Color32 TxtBgNoSelectColor = new Color32(52, 50, 62, 255);
    /// <summary>
    /// Callers cannot await this async void method. Everything after the icon load, including gold,
    /// time, the colour reset and the click listener, is applied only once that load finishes.
    /// </summary>
    public async void Fresh(RoleLibraryData roleLibrary, int animOrder = 9)
    {
        _scrollRect = UIInterludePanel.Instance.ScrollView_RoleScroll;
        ElementData = roleLibrary.BaseData;
        RoleKey = roleLibrary.Key;
        LibRoleData = roleLibrary;
        Text_RoleName.text = ElementData.Name;
        GameHelper.SetLocalization(Text_ProfName, ElementData.ProfessionName);

        // Background variant 1 is used for PartnerLibraryData records and variant 0 for every
        // other library type.
        int bgIndex = 0;
        if (roleLibrary is PartnerLibraryData)
        {
            bgIndex = 1;
        }

        ImageSwitch_BlackBg.SetImage(bgIndex);

        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(ElementData.HeadIcon, (Sprite o) => { loadSpr = o; });
        if (loadSpr != null)
        {
            Image_HeadIcon.sprite = loadSpr;
            GameHelper.SetNativeSizeMax(Image_HeadIcon, new Vector2(64, 64));
        }

        // Gold above 99999 is shown capped: 123456 displays as "99999", while 500 displays as
        // "500".
        if (ElementData.Gold > 99999)
        {
            Text_GoldTxt.text = "99999";
        }
        else
        {
            Text_GoldTxt.text = ElementData.Gold.ToString();
        }
        Text_TimeTxt.text = ElementData.InterludeTimePoint.ToString();
        SwitchSelectState(false);

        // Clearing before adding keeps exactly one click listener even when Fresh runs repeatedly
        // on the same entry.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(OnClickElement);
    }

    /// <summary>
    /// Re-runs the full refresh from the stored record; it does nothing when no data or no key has
    /// been set yet.
    /// </summary>
    public void Fresh()
    {
        if (ElementData == null) return;
        if (string.IsNullOrEmpty(RoleKey)) return;
        Fresh(LibRoleData);
    }

    /// <summary>
    /// Only the four text colours change here, taken from the select or no-select colour fields,
    /// which can be tuned in the inspector.
    /// </summary>
    public void SwitchSelectState(bool isSelect)
    {
        if (!isSelect)
        {
            Text_RoleName.color = TxtNoSelectColor;
            Text_ProfName.color = TxtNoSelectColor;

            Text_GoldTxt.color = TxtNoSelectColor;
            Text_TimeTxt.color = TxtNoSelectColor;
        }
        else
        {
            Text_RoleName.color = TxtSelectColor;
            Text_ProfName.color = TxtSelectColor;

            Text_GoldTxt.color = TxtSelectColor;
            Text_TimeTxt.color = TxtSelectColor;
        }
    }

    public void OnClickElement()
    {
        UIInterludePanel.Instance.OnClickElement(this);
    }

    public void ActiveFrame(bool active)
    {
        Image_FrameImg.gameObject.SetActive(active);
    }
    public void ActiveSelectBg(bool active)
    {
        Image_SelectImg.gameObject.SetActive(active);
    }

    public void OnSelected()
    {
        UIInterludePanel.Instance.ActiveRoleElementFrame(this);
    }

    /// <summary>
    /// The cast yields null for event data that is not pointer data, and that null is what the
    /// scroll view receives.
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

    /// <summary>
    /// Every lookup replaces any reference assigned in the inspector; a renamed child path makes
    /// Find return null and the GetComponent call throw.
    /// </summary>
    public void Awake()
    {
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        ImageSwitch_BlackBg = transform.Find("Anim_Content/ImageSwitch_BlackBg").GetComponent<UIImageSwitch>();
        Image_SelectImg = transform.Find("Anim_Content/Image_SelectImg").GetComponent<Image>();
        Image_SelectArrow = transform.Find("Anim_Content/Image_SelectImg/Image_SelectArrow").GetComponent<Image>();
        Image_HeadIcon = transform.Find("Anim_Content/Image_HeadIcon").GetComponent<Image>();
        Text_RoleName = transform.Find("Anim_Content/Text_RoleName").GetComponent<Text>();
        Text_ProfName = transform.Find("Anim_Content/Text_ProfName").GetComponent<Text>();
        Image_GoldIcon = transform.Find("Anim_Content/Image_GoldIcon").GetComponent<Image>();
        Text_GoldTxt = transform.Find("Anim_Content/Image_GoldIcon/Text_GoldTxt").GetComponent<Text>();
        Image_TimeIcon = transform.Find("Anim_Content/Image_TimeIcon").GetComponent<Image>();
        Text_TimeTxt = transform.Find("Anim_Content/Image_TimeIcon/Text_TimeTxt").GetComponent<Text>();
        Image_StateImg = transform.Find("Anim_Content/Image_StateImg").GetComponent<Image>();
        Image_FrameImg = transform.Find("Anim_Content/Image_FrameImg").GetComponent<Image>();
        Button_Click = transform.Find("Anim_Content/Button_Click").GetComponent<Button>();
    }
}
