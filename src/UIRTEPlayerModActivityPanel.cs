/*
 * Shows one RTEPlayerModData in detail: its name and description, reward elements grouped by type,
 * and one thank-you element per judge id, all taken from two prefab pools. Open stores the data
 * and the list panel that opened it, registers with UIRoot and builds the view. Close hides the
 * content, shows the list panel's scroll view again, unregisters and returns every pooled element.
 * FreshView adds elements without clearing first, so each new build depends on the Clear that ran
 * during the previous Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[ResourceConfig("UI/Prefabs/UIRTEPlayerModActivityPanel/UIRTEPlayerModActivityPanel", false)]
[AsyncLoadEnable(false)]
public class UIRTEPlayerModActivityPanel : PrefabSingleton<UIRTEPlayerModActivityPanel>
{
    protected override void Initialize()
    {
        Button_Close.onClick.RemoveAllListeners();
        // Listeners are removed first, so repeated Initialize calls do not add the close handler
        // twice.
        Button_Close.onClick.AddListener(() =>
        {
            OnKeyDownEscape();
        });
        
    }
    public void OnKeyDownEscape()
    {
        // Only this panel closes; unlike escape on the list panel, this does not leave the room.
        Close();
    }
    
    
    public bool IsOpen;
    
    /// <summary>
    /// Open sets this and Clear sets it to null, so it holds a value only while the panel is open.
    /// </summary>
    public RTEPlayerModData Data;
    /// <summary>
    /// This is the list panel whose scroll view was hidden by the click. Close shows that scroll
    /// view again and then drops the reference.
    /// </summary>
    public UIRTEPlayerModActivityListPanel MotherPanel;

    public FastPrefabPool Pool_Pool;
    public FastPrefabPool Pool_ThankPool;
    public Animator Anim_Content;
    public Image Image_BG_Common;
    public Transform Trans_ScrollView;
    public Transform Trans_Content;
    public Transform Trans_ImageBG;
    public Transform Trans_Title;
    public Text Text_Title;
    public Text Text_Text_BG;
    public Text Text_Des;
    public Transform Trans_RewardContent;
    public Transform Trans_ThankTitle;
    public Text Text_ThankTitle;
    public Text Text_ThanksDes;
    public Transform Trans_ThanksDesGroup;
    public Transform Trans_Arrows;
    public Button Button_TopArrow;
    public Button Button_BottomArrow;
    public Button Button_Close;
    public Button Button_Menu;
    
    public void Open(RTEPlayerModData data,UIRTEPlayerModActivityListPanel motherPanel)
    {
        // While the panel is open, a second Open is ignored, so a different entry cannot replace
        // the one shown until Close has run.
        if (IsOpen) return;
        
        IsOpen = true;
        
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        
        
        Data = data;
        MotherPanel = motherPanel;
        
        FreshView();
    }

    public void FreshView()
    {
        
        Text_Title.text = Data.Name.GetValue();
        // Text_Text_BG is a child of Text_Title and shows the same name string.
        Text_Text_BG.text = Data.Name.GetValue();
        Text_Des.text = Data.Des.GetValue();
        
        //按照奖励组进行分组，渲染
        foreach (var datas in Data.PlayerDatas.GroupBy(data => data.Type).Select(group => group.ToList()).ToList())
        {
            // GroupBy keeps groups in the order in which each Type first appears. For example,
            // Types A, A, B give two elements: the first holds two entries and the second holds
            // one.
            if (datas is not null && datas.Count > 0)
            {
                var element = Pool_Pool.Alloc<UIRTEPlayerModActivityElement>();
                element.Fresh(datas);
                _cacheElement.Add(element);
            }
        }
        
        
        // One thank element is made per JudgesList entry, in list order; an empty list adds none.
        foreach (var id in Data.JudgesList)
        {
            var thanks = Pool_ThankPool.Alloc<UIRTEPlayerModActivityThankTextElement>();
            thanks.Fresh(id);
            _cacheThankElement.Add(thanks);
        }
        
        
        // The content is shown only after all elements have been allocated.
        Anim_Content.gameObject.SetActive(true);
    }
    
    
    

    public void Close()
    {
        
        if (IsOpen == false) return;

        Anim_Content.gameObject.SetActive(false);
        if (MotherPanel != null)
        {
            // This undoes the hide done in UIRTEPlayerModActivityListPanel.OnClickElement, so the
            // list is visible again behind this panel.
            MotherPanel.Trans_ElementScrollView.gameObject.SetActive(true);
        }
        
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        // Clear runs before IsOpen is reset, so the next Open starts with empty caches and
        // FreshView adds only the new entry's elements.
        Clear();
        MotherPanel = null;
        IsOpen = false;
    }
    public void Clear()
    {
        foreach (var element in _cacheElement)
        {
            // Each element is cleared before it is recycled, and it goes back to the pool it came
            // from.
            element.Clear();
            Pool_Pool.Recycle(element.transform);
        }
        _cacheElement.Clear();
        
        foreach (var element in _cacheThankElement)
        {
            element.Clear();
            Pool_ThankPool.Recycle(element.transform);
        }
        _cacheThankElement.Clear();
        // With Data set to null here, FreshView can only run again after Open has assigned new
        // data.
        Data = null;
    }
    protected override void Awake()
    {
        // As in the list panel, these lookups depend on the exact prefab hierarchy paths and run
        // before base.Awake.
        Pool_Pool =  gameObject.transform.Find("Pool_Pool").GetComponent<FastPrefabPool>();
        Pool_ThankPool =  gameObject.transform.Find("Pool_ThankPool").GetComponent<FastPrefabPool>();
        Anim_Content =  gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG_Common =  gameObject.transform.Find("Anim_Content/Image_BG_Common").GetComponent<Image>();
        Trans_ScrollView =  gameObject.transform.Find("Anim_Content/Trans_ScrollView").GetComponent<Transform>();
        Trans_Content =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content").GetComponent<Transform>();
        Trans_ImageBG =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_ImageBG").GetComponent<Transform>();
        Trans_Title =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_Title").GetComponent<Transform>();
        Text_Title =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_Title/Text_Title").GetComponent<Text>();
        Text_Text_BG =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_Title/Text_Title/Text_Text_BG").GetComponent<Text>();
        Text_Des =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_Title/Text_Des").GetComponent<Text>();
        Trans_RewardContent =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_RewardContent").GetComponent<Transform>();
        Trans_ThankTitle =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_ThankTitle").GetComponent<Transform>();
        Text_ThankTitle =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_ThankTitle/Text_ThankTitle").GetComponent<Text>();
        Text_ThanksDes =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_ThankTitle/Text_ThanksDes").GetComponent<Text>();
        Trans_ThanksDesGroup =  gameObject.transform.Find("Anim_Content/Trans_ScrollView/Viewport/Trans_Content/Trans_ThankTitle/Trans_ThanksDesGroup").GetComponent<Transform>();
        Trans_Arrows =  gameObject.transform.Find("Anim_Content/Trans_Arrows").GetComponent<Transform>();
        Button_TopArrow =  gameObject.transform.Find("Anim_Content/Trans_Arrows/Button_TopArrow").GetComponent<Button>();
        Button_BottomArrow =  gameObject.transform.Find("Anim_Content/Trans_Arrows/Button_BottomArrow").GetComponent<Button>();
        Button_Close =  gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu =  gameObject.transform.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        base.Awake();
    }

    /// <summary>
    /// These lists track the elements taken from Pool_Pool and Pool_ThankPool, so that Clear can
    /// return each one to its own pool.
    /// </summary>
    private List<UIRTEPlayerModActivityElement> _cacheElement = new List<UIRTEPlayerModActivityElement>();
    private List<UIRTEPlayerModActivityThankTextElement> _cacheThankElement = new List<UIRTEPlayerModActivityThankTextElement>();
}
