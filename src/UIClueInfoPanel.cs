/*
 * Lists clue elements drawn from one shared prefab pool and tracks which clue button is current.
 * Open registers the panel with UIRoot, shows the content and calls Fresh, which recycles the
 * previous square elements and allocates a new set from binary patterns. Close recycles the clue
 * buttons, unregisters the panel and empties the tip list. Clue buttons report clicks through
 * OnClueClick, which collapses the other descriptions and updates the current selection that
 * IsCanSelect reads. The menu button opens or closes the module menu only when UIRoot allows
 * key-opened panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ResourceConfig("UI/Prefabs/UIClueInfoPanel/UIClueInfoPanel")]
[AsyncLoadEnable(false)]
public class UIClueInfoPanel : PrefabSingleton<UIClueInfoPanel>
{
    /// <summary>
    /// clueBtns and _cache both hold pooled instances from Pool_ClueInfo; each list is returned to
    /// that pool by its own method, ClearClueElements for clueBtns and Fresh for _cache.
    /// </summary>
    public List<UIClueBtnElement> clueBtns = new List<UIClueBtnElement>();
    public List<UIClueSquareElement> _cache = new List<UIClueSquareElement>();
    private List<string> _clueTips = new List<string>();

    public bool IsOpen = false;
    
    // ref
    public FastPrefabPool Pool_ClueInfo;
    
    public Animator Anim_Content;
    public Transform Trans_ClueBgContent;
    public Transform Trans_ClueBg_01;
    public Transform Trans_ClueBg_02;
    public Transform Trans_Clip;
    public Transform Trans_DynamicContent;
    public ScrollRect ScrollView_Element;
    public Button Button_Close;
    public Button Button_Menu;

    private UIClueBtnElement _curClueElement;

    private ScrollViewNevigation _navigation;

    protected override void Initialize()
    {
        _navigation = ScrollView_Element.GetComponent<ScrollViewNevigation>();
        
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() => { OnKeyDownEscape(); });

        Button_Menu.onClick.RemoveAllListeners();
        Button_Menu.onClick.AddListener(OpenMenuPanel);
    }
    
    protected override void Uninitialize()
    {
        
    }

    public void OnKeyDownEscape()
    {
        Close();
    }

    /// <summary>
    /// Returns true only for hero role data whose Info has at least one clue record; any other role
    /// type, a null Info, or a null or empty record list gives false.
    /// </summary>
    public bool CheckCanShowCluePanel(RoleData Data)
    {
        if (Data is HeroRoleData heroData && heroData.Info!= null)
        {
            var IDCards = heroData.Info.ClueRecords;
            if (IDCards != null && IDCards.Count > 0)
            {
                return true;
            }
        }
        return false;
    }
    
    public void Open()
    {
        if (IsOpen)
        {
            return;
        }

        UIRoot.Instance.AddOpenPanel(gameObject);

        IsOpen = true;

        Anim_Content.gameObject.SetActive(true);

        Fresh();

        // The menu button is visible only if UIRoot allows key-opened panels at the moment Open
        // runs; it is not updated afterwards.
        Button_Menu.gameObject.SetActive(UIRoot.Instance.CanKeyOpenPanel);
    }

    public void Fresh()
    {
        for (int i = 0; i < _cache.Count; i++)
        {
            UIClueSquareElement element = _cache[i];
            Pool_ClueInfo.Recycle(element.transform);
        }
        _cache.Clear();

        // Numbers 0 to 254 are turned into 8-digit binary strings. A string is skipped when its
        // last four digits are all zero or when it has fewer than two zeros. For example, 5 gives
        // 00000101, which has six zeros, and is kept; 16 gives 00010000 and 254 gives 11111110
        // (one zero), and both are skipped.
        for (int number = 0; number < 255; number ++)
        {
            string binaryString = Convert.ToString(number, 2).PadLeft(8, '0');
            if(binaryString.Substring(4, 4) == "0000")
                continue;
            
            int zeroIndex = 0;
            foreach (var item in binaryString)
            {
                if(item == '0')
                    zeroIndex++;
            }

            if(zeroIndex < 2)
                continue;
            
            // Each kept pattern gets its own pooled element; these stay allocated after Close and
            // are recycled only by the next Fresh.
            UIClueSquareElement element = Pool_ClueInfo.Alloc<UIClueSquareElement>(null);
            element.FreshView(binaryString);
            _cache.Add(element);
        }
    }

    public void SetCurrentElment(UIClueBtnElement element)
    {
        _curClueElement = element;
    }

    public void SelectClueElement(UIClueBtnElement element)
    {
        SetCurrentElment(element);
        
        // Other buttons are deselected only when a non-null element is passed; passing null clears
        // the current element but leaves each button's selection state unchanged.
        for (int i = 0; i < clueBtns.Count; i++)
        {
            if (clueBtns[i] != element && element!=null)
            {
                clueBtns[i].SetSelected(false);
            }
        }
    }

    public void OnClueClick(UIClueBtnElement element)
    {
        // Descriptions of all other buttons are hidden first; a clicked element that is not open
        // then clears the current selection instead of becoming current.
        for (int i = 0; i < clueBtns.Count; i++)
        {
            if (clueBtns[i] != element)
            {
                clueBtns[i].ActiveDes(false);
            }
        }

        if (!element.IsOpen)
        {
            SelectClueElement(null);
            return;
        }

        SelectClueElement(element);
    }

    
    public bool IsCanSelect
    {
        get
        {
            // Selection is possible only while the panel is open and the current element exists
            // and is itself open.
            if (!IsOpen || _curClueElement == null || !_curClueElement.IsOpen)
            {
                return false;
            }

            return true;
        }
    }

    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }
        
        ClearClueElements();

        Anim_Content.gameObject.SetActive(false);

        UIRoot.Instance.RemoveClosePanel(gameObject);

        IsOpen = false;
        
        
        // Tips added with AddClueTip are dropped on each Close; AddClueTip keeps at most one copy
        // of each key.
        _clueTips.Clear();
        
    }

    public void ClearClueElements()
    {
        for (int i = 0; i < clueBtns.Count; i++)
        {
            UIClueBtnElement btn = clueBtns[i];
            Pool_ClueInfo.Recycle(btn.transform);
        }

        clueBtns.Clear();
    }

    public void ActiveElementFrame(bool active)
    {
        for (int i = 0; i < clueBtns.Count; i++)
        {
            clueBtns[i].Trans_Frame.gameObject.SetActive(active);
        }
    }

    public void ElementNavigation(Transform transform)
    {
        _navigation.Navigate(transform.GetComponent<RectTransform>(), false);
    }
    
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        ActiveElementFrame(false);
    }

    public void AddClueTip(string clueKey)
    {
        if (!_clueTips.Contains(clueKey))
        {
            _clueTips.Add(clueKey);
        }
    }

    public void OpenMenuPanel()
    {
        if (!UIRoot.Instance.CanKeyOpenPanel)
        {
            return;
        }

        if (UIModuleMenuPanel.Instance.IsOpen)
        {
            UIModuleMenuPanel.Instance.Close();
        }
        else
        {
            UIModuleMenuPanel.Instance.Open(BattleHelper.SceneHeroInfo, UIModuleMenuPanel.EInfoPanelType.Clue);
        }
    }
    
    protected override void Awake()
    {
        Pool_ClueInfo = gameObject.transform.Find("Pool_ClueInfo").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_ClueBgContent = gameObject.transform.Find("Anim_Content/Content/Trans_ClueBgContent").GetComponent<Transform>();
        Trans_ClueBg_01 = gameObject.transform.Find("Anim_Content/Content/Trans_ClueBgContent/Trans_ClueBg_01").GetComponent<Transform>();
        Trans_ClueBg_02 = gameObject.transform.Find("Anim_Content/Content/Trans_ClueBgContent/Trans_ClueBg_02").GetComponent<Transform>();
        Trans_Clip = gameObject.transform.Find("Anim_Content/Content/Trans_ClueBgContent/Trans_Clip").GetComponent<Transform>();
        Trans_DynamicContent = gameObject.transform.Find("Anim_Content/Content/Trans_DynamicContent").GetComponent<Transform>();
        ScrollView_Element = gameObject.transform.Find("Anim_Content/Content/Trans_DynamicContent/ScrollView_Element").GetComponent<ScrollRect>();
        Button_Close = gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu = gameObject.transform.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        base.Awake();
    }
}
