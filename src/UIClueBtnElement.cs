/*
 * Shows one clue as a list entry that can expand to show its description. Refesh finds the clue's
 * config by key and stops early if there is none. Otherwise it shows the clue's icon in one pooled
 * square element, picks the background by the achievement flag and sets the localized name. A
 * click toggles the description and then reports to UIClueInfoPanel, which also navigates to the
 * entry once it is opened. Drag and scroll events on the button go to the panel's shared scroll
 * view, which Refesh stores only after a config is found, so these events need a successful Refesh
 * first. Awake finds every child by a fixed path, so the prefab hierarchy must keep those names.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIClueBtnElement : MonoBehaviour
{
    private TrackClueConfig _configData;
    public bool _isSelected = false;
    public bool IsOpen = false;
    ScrollRect _scrollRect;

    public Animator Anim_Self;
    public LayoutElement Layout;
    public InputResponseData ResponseData;
    public FastPrefabPool Pool_ClueIcon;
    public UIImageSwitch ImageSwitch_BG;
    public Transform Trans_Frame;
    public Transform Trans_Info;
    public Text Text_Name;
    public Image Image_Tip;
    public ScrollRect ScrollView_Des;
    public Transform Trans_ArrowUp;
    public Transform Trans_ArrowDown;
    public Transform Trans_Des;
    public Text Text_Des;
    public Transform Trans_Empty;
    public Button Button_Click;

    private List<UIClueSquareElement> _clueElements = new List<UIClueSquareElement>();

    /// <summary>
    /// Existing listeners are cleared first so the button has exactly one click handler, even if
    /// Start runs on a reused object.
    /// </summary>
    void Start()
    {
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            OnClick();
        });
    }

    /// <summary>
    /// True only when the config, its description localization and that localization's InputText
    /// are all present and the text is non-empty.
    /// </summary>
    public bool IsHaveDes
    {
        get
        {
            if (_configData == null)
            {
                return false;
            }

            if (_configData.Localization_Des == null)
            {
                return false;
            }

            if (String.IsNullOrEmpty(_configData.Localization_Des.InputText))
            {
                return false;
            }

            return true;
        }
    }

  

    /// <summary>
    /// The open state is flipped before the panel is told of the click, so the panel sees the new
    /// IsOpen value.
    /// </summary>
    public void OnClick()
    {
        ActiveDes(!IsOpen);
        PrefabSingleton<UIClueInfoPanel>.Instance.OnClueClick(this);
    }

    public void ScrollUp()
    {
        _OnScrollMove(true);
    }

    public void ScrollDown()
    {
        _OnScrollMove(false);
    }

    /// <summary>
    /// Up maps to +1 and down maps to -1. UIHelper.OnScrollRectMove applies that direction to the
    /// description scroll view.
    /// </summary>
    private void _OnScrollMove(bool up)
    {
        float num = 0;
        num = up ? 1f : -1f;

        UIHelper.OnScrollRectMove(ScrollView_Des, num);
    }


    /// <summary>
    /// Resets selection, collapsed state and tip before the lookup. A clue key with no matching
    /// config returns early and leaves the previous icon and name on screen.
    /// </summary>
    public void Refesh(ClueRecord clueRecord, bool activeTip = false)
    {
        SetSelected(false);
        _ActiveDes(false);
        ActiveTip(activeTip);

        _isSelected = false;
        IsOpen = false;

        _configData = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.ChaptClueConfigs.Find((o) => o.ClueKey == clueRecord.ClueKey);

        if (_configData == null)
        {
            return;
        }

        _scrollRect = PrefabSingleton<UIClueInfoPanel>.Instance.ScrollView_Element;
        var sprite = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.GetClueIcon(clueRecord.ClueKey, false);
        // All previously allocated icons go back to the pool before one new icon is allocated, so
        // at most one icon element belongs to this entry.
        _clueElements.ForEach((o) => Pool_ClueIcon.Recycle(o.transform));
        _clueElements.Clear();

        var element = Pool_ClueIcon.Alloc<UIClueSquareElement>();
        _clueElements.Add(element);

        element.Fresh(sprite);

        // Background index 0 is used for a normal clue and index 1 for an achievement clue.
        int switchIndex = 0;

        if(_configData != null && _configData.IsAchievement)
        {
            switchIndex = 1;
        }

        ImageSwitch_BG.SetImage(switchIndex);

        _ActiveDes(false);

        // If the config has no name localization, Text_Name keeps whatever text it showed before.
        if(_configData.Localization_Name != null)
            GameHelper.SetLocalization(Text_Name, _configData.Localization_Name);
    }

    /// <summary>
    /// Closing disables the animator, hides the scroll view and sets the layout's minHeight to 0.
    /// Opening only enables the animator and plays "show" on layer 0 from normalized time 0.
    /// </summary>
    private void _ActiveDes(bool active)
    {
        if (!active)
        {
            Anim_Self.enabled = false;
            ScrollView_Des.gameObject.SetActive(false);
            Layout.minHeight = 0;
            return;
        }
        Anim_Self.enabled = true;
        Anim_Self.Play("show", 0, 0);
    }

    /// <summary>
    /// This method is async void, so callers cannot await it. IsOpen stores the requested state
    /// even when there is no description, so the next click toggles it back. Only with description
    /// text does it set the text and wait one frame before the navigation call.
    /// </summary>
    public async void ActiveDes(bool active)
    {
        IsOpen = active;

        _ActiveDes(active && IsHaveDes);
        if (active && IsHaveDes)
        {
            GameHelper.SetLocalization(Text_Des, _configData.Localization_Des);
            await UnityEngine.Awaiters.NextFrame();
        }

        if (active)
        {
            PrefabSingleton<UIClueInfoPanel>.Instance.ElementNavigation(transform);
        }
    }


    public void SetSelected(bool isSelected)
    {
        _isSelected = isSelected;
        Trans_Frame.gameObject.SetActive(isSelected);        
    }


    /// <summary>
    /// Hides the panel's element frame and then hands the drag start to the shared list scroll
    /// view.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {    
        PrefabSingleton<UIClueInfoPanel>.Instance.ActiveElementFrame(false);
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }
   
    /// <summary>
    /// While the description is open, scroll-wheel events are not passed to the list scroll view.
    /// </summary>
    public void OnButtonScroll(BaseEventData eventData)
    {
        if (IsOpen)
        {
            return;
        }

        _scrollRect.OnScroll(eventData as PointerEventData);
    }
    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    public void ActiveTip(bool active)
    {
        Image_Tip.gameObject.SetActive(active);
    }

    /// <summary>
    /// ResponseData is enabled each frame only while the up or down arrow is active in the
    /// hierarchy.
    /// </summary>
    private void Update()
    {
        ResponseData.enabled = Trans_ArrowUp.gameObject.activeInHierarchy || Trans_ArrowDown.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Each reference is found by a path relative to this transform. A renamed child makes Find
    /// return null and the GetComponent call then throws.
    /// </summary>
    public void Awake()
    {
        Pool_ClueIcon = transform.Find("Pool_ClueIcon").GetComponent<FastPrefabPool>();
        ImageSwitch_BG = transform.Find("ImageSwitch_BG").GetComponent<UIImageSwitch>();
        Trans_Frame = transform.Find("ImageSwitch_BG/Trans_Frame").GetComponent<Transform>();
        Trans_Info = transform.Find("Trans_Info").GetComponent<Transform>();
        Text_Name = transform.Find("Trans_Info/Name/Text_Name").GetComponent<Text>();
        Image_Tip = transform.Find("Trans_Info/Image_Tip").GetComponent<Image>();
        ScrollView_Des = transform.Find("ScrollView_Des").GetComponent<ScrollRect>();
        Trans_ArrowUp = transform.Find("ScrollView_Des/arrow/Trans_ArrowUp").GetComponent<Transform>();
        Trans_ArrowDown = transform.Find("ScrollView_Des/arrow/Trans_ArrowDown").GetComponent<Transform>();
        Trans_Des = transform.Find("ScrollView_Des/Viewport/Content/Trans_Des").GetComponent<Transform>();
        Text_Des = transform.Find("ScrollView_Des/Viewport/Content/Trans_Des/Text_Des").GetComponent<Text>();
        Trans_Empty = transform.Find("ScrollView_Des/Viewport/Content/Trans_Empty").GetComponent<Transform>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
    }
}
