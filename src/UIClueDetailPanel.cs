/*
 * Shows one clue's name, stage and description in a modal panel drawn at the canvas sorting order
 * the caller gives. Awake finds each child reference by a fixed path. Initialize sends both the
 * close button and the background button to the same escape handler. Open and Close register and
 * unregister the panel with UIRoot and switch the animated content root on and off. IsOpen guards
 * both calls, so a repeated open or close does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the three localization keys that Open turns into text; Open calls GetValue on each, so
/// none of them can be null.
/// </summary>
public class UIClueDetailPanelData
{
    public LocalizationKeyData ClueName;
    public LocalizationKeyData ClueDes;
    public LocalizationKeyData ClueStage;
}

[ResourceConfig("UI/Prefabs/UIClueDetailPanel/UIClueDetailPanel")]
[AsyncLoadEnable(false)]
public class UIClueDetailPanel : PrefabSingleton<UIClueDetailPanel>
{
    public bool IsOpen = false;
    
    // ref
    public Canvas SelfCanvas;
    
    public Animator Anim_Content;
    public Image Image_BG_Common;
    public Button Button_BG_Common;
    public Transform Trans_ClueBgContent;
    public Transform Trans_ClueBg_02;
    public Transform Trans_Content;
    public Text Text_Name;
    public Text Text_Name_Stage;
    public Image Image_Line;
    public ScrollRect ScrollView_Des;
    public Transform Trans_Des;
    public Text Text_Des;
    public Button Button_Close;

    /// <summary>
    /// Listeners are cleared before adding so that running Initialize again does not stack
    /// duplicate close handlers; a click on the background closes the panel just as the close
    /// button does.
    /// </summary>
    protected override void Initialize()
    {
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() => { OnKeyDownEscape(); });

        Button_BG_Common.onClick.RemoveAllListeners();
        Button_BG_Common.onClick.AddListener(() => { OnKeyDownEscape(); });
    }

    protected override void Uninitialize()
    {
        
    }

    public void OnKeyDownEscape()
    {
        Close();
    }

    /// <summary>
    /// A second Open while already open returns early, so new view data is ignored until Close
    /// runs; order defaults to 20 and becomes the canvas sorting order.
    /// </summary>
    public void Open(UIClueDetailPanelData viewData, int order = 20)
    {
        if (IsOpen)
        {
            return;
        }
        
        SelfCanvas.sortingOrder = order;
        
        UIRoot.Instance.AddOpenPanel(gameObject);

        Text_Name.text = viewData.ClueName.GetValue();
        Text_Name_Stage.text = viewData.ClueStage.GetValue();
        Text_Des.text = viewData.ClueDes.GetValue();
        
        IsOpen = true;
        
        Anim_Content.gameObject.SetActive(true);
    }

    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }
         
        Clear();
        
        // Closing also closes the shared detailed tip panel, so any tip shown over this panel goes
        // away with it.
        UIDetailedTipPanel.Instance.Close();
        
        UIRoot.Instance.RemoveClosePanel(gameObject);
        
        Anim_Content.gameObject.SetActive(false);
        
        IsOpen = false;
    }

    public void Clear()
    {
    }
    
    public void ScrollUp()
    {
        _OnScrollMove(true);
    }
    
    public void ScrollDown()
    {
        _OnScrollMove(false);
    }

    private void _OnScrollMove(bool up)
    {
        // Each call moves the description scroll view by a fixed step of 3 in the chosen direction
        // through UIHelper.
        float moveDis = up ? 3f : -3f;
        UIHelper.OnScrollRectMove(ScrollView_Des, moveDis);
    }

    protected override void Awake()
    {
        // Each lookup uses a fixed path under this object; if a prefab child is renamed or moved,
        // Find returns null and GetComponent throws. All references are filled before base.Awake
        // runs.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG_Common = gameObject.transform.Find("Anim_Content/Image_BG_Common").GetComponent<Image>();
        Button_BG_Common = gameObject.transform.Find("Anim_Content/Image_BG_Common/Button_BG_Common").GetComponent<Button>();
        Trans_ClueBgContent = gameObject.transform.Find("Anim_Content/Trans_ClueBgContent").GetComponent<Transform>();
        Trans_ClueBg_02 = gameObject.transform.Find("Anim_Content/Trans_ClueBgContent/Trans_ClueBg_02").GetComponent<Transform>();
        Trans_Content = gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        Text_Name = gameObject.transform.Find("Anim_Content/Trans_Content/Text_Name").GetComponent<Text>();
        Text_Name_Stage = gameObject.transform.Find("Anim_Content/Trans_Content/Text_Name_Stage").GetComponent<Text>();
        Image_Line = gameObject.transform.Find("Anim_Content/Trans_Content/Image_Line").GetComponent<Image>();
        ScrollView_Des = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_Des").GetComponent<ScrollRect>();
        Trans_Des = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_Des/Trans_Des").GetComponent<Transform>();
        Text_Des = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_Des/Viewport/Content/Text_Des").GetComponent<Text>();
        Button_Close = gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        base.Awake();
    }
}
