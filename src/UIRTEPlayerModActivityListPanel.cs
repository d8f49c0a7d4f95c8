/*
 * Shows the player mod activity entries as a list of pooled elements and passes a chosen entry to
 * UIRTEPlayerModActivityPanel. Open registers the panel with UIRoot, rebuilds the elements from
 * the ResManager factory data and shows the content. Close reverses these steps and returns every
 * element to the pool. The hover callbacks keep one element selected at a time. A click hides the
 * scroll view until the detail panel's Close shows it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[ResourceConfig("UI/Prefabs/UIRTEPlayerModActivityListPanel/UIRTEPlayerModActivityListPanel", false)]
[AsyncLoadEnable(false)]
public class UIRTEPlayerModActivityListPanel : PrefabSingleton<UIRTEPlayerModActivityListPanel>
{
    public bool IsOpen;
    public FastPrefabPool Pool_Pool;
    public Animator Anim_Content;
    public Transform Trans_ElementScrollView;
    public Transform Trans_Content;
    public Transform Trans_Arrows;
    public Button Button_TopArrow;
    public Button Button_BottomArrow;
    public Button Button_Close;
    public Button Button_Menu;
    public Image Image_BG_Common;

    protected override void Initialize()
    {
        // Listeners are removed first, so running Initialize again does not add a second close
        // handler.
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() =>
        {
            OnKeyDownEscape();
        });
        
    }
    public void OnKeyDownEscape()
    {
        // The panel closes first, which returns its elements and unregisters it from UIRoot, and
        // then the room is left.
        Close();
        PrefabSingleton<UIPersonRoomPanel>.Instance.LeaveRoom(true);
    }
    public void Open()
    {
        // While the panel is open, Open does nothing, so elements are not built twice and UIRoot
        // receives the panel only once.
        if (IsOpen) return;
        
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        IsOpen = true;
        
        InitElements();
        
        Anim_Content.gameObject.SetActive(true);
    }

    public void InitElements()
    {
        // Any elements from an earlier build go back to the pool before new ones are taken.
        Clear();
        Datas = new List<RTEPlayerModData>();
        Datas.AddRange(Singleton<ResManager>.Instance.RTEPlayerModDataFactory.RTEPlayerModDatas);

        // The entry with the highest Id comes first; Datas keeps the factory order.
        var sortList = Datas.OrderByDescending(o => o.Id).ToList();

        // Fewer entries than DisplayCount are padded with blank elements, which are allocated
        // before the data elements. For example, 1 entry with DisplayCount 4 gives 3 blanks, and 5
        // entries give none. Blanks get no click or hover callbacks.
        if (sortList.Count < DisplayCount)
        {
            var count = DisplayCount - sortList.Count;
            for (int i = 0; i < count; i++)
            {
                var element = Pool_Pool.Alloc<UIRTEPlayerModActivityListElement>();
                element.SetEmpty();
                _cacheElements.Add(element);
            }
        }
        for (int i = 0; i < sortList.Count; i++)
        {
            var data = sortList[i];
            
            var element = Pool_Pool.Alloc<UIRTEPlayerModActivityListElement>();
            element.Fresh(data, OnClickElement);
            element.SetPointerEventCallBack(OnPointEnterElement, OnPointExitElement, OnPointEnterElement, OnPointExitElement);
            _cacheElements.Add(element);
        }
    }
    public List<RTEPlayerModData> Datas = new List<RTEPlayerModData>();
    public List<UIRTEPlayerModActivityListElement> _cacheElements = new List<UIRTEPlayerModActivityListElement>();

    public int DisplayCount = 4;
    
    public void OnClickElement(UIRTEPlayerModActivityListElement element)
    {
        // The list stays hidden while the detail panel is shown; UIRTEPlayerModActivityPanel.Close
        // turns Trans_ElementScrollView back on.
        Trans_ElementScrollView.gameObject.SetActive(false);
        PrefabSingleton<UIRTEPlayerModActivityPanel>.Instance.Open(element.Data,this);
    }
    
    public void OnPointEnterElement(UIRTEPlayerModActivityListElement element)
    {
        // Every cached element is deselected first, so at most one stays selected as the pointer
        // moves between them.
        foreach (var ele in _cacheElements)
        {
            ele.SetSelected(false);
        }
        element.SetSelected(true);
        
    }
    public void OnPointExitElement(UIRTEPlayerModActivityListElement element)
    {
        element.SetSelected(false);
        
    }
    
    


    public void Close()
    {
        if (IsOpen == false) return;
        
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Clear();
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }
    public void Clear()
    {
        Datas.Clear();
        for (int i = 0; i < _cacheElements.Count; i++)
        {
            Pool_Pool.Recycle(_cacheElements[i].transform);
        }
        _cacheElements.Clear();
    }
    protected override void Awake()
    {
        // Child references are found by hierarchy path. If a node is renamed or moved, Find
        // returns null and the GetComponent call throws. All fields are set before base.Awake
        // runs.
        Pool_Pool =  gameObject.transform.Find("Pool_Pool").GetComponent<FastPrefabPool>();
        Anim_Content =  gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_ElementScrollView =  gameObject.transform.Find("Anim_Content/Trans_ElementScrollView").GetComponent<Transform>();
        Trans_Content =  gameObject.transform.Find("Anim_Content/Trans_ElementScrollView/Viewport/Trans_Content").GetComponent<Transform>();
        Trans_Arrows =  gameObject.transform.Find("Anim_Content/Trans_Arrows").GetComponent<Transform>();
        Button_TopArrow =  gameObject.transform.Find("Anim_Content/Trans_Arrows/Button_TopArrow").GetComponent<Button>();
        Button_BottomArrow =  gameObject.transform.Find("Anim_Content/Trans_Arrows/Button_BottomArrow").GetComponent<Button>();
        Button_Close =  gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu =  gameObject.transform.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        Image_BG_Common =  gameObject.transform.Find("Anim_Content/Image_BG_Common").GetComponent<Image>();
        base.Awake();
    }
}
