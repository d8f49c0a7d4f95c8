/*
 * Shows a character's module experiences as a paged row of pooled slot elements, and opens the
 * record view when a filled slot is clicked. Open stores the role and library data, builds the
 * slots through InitElements, selects the first filled slot and hooks the arrow buttons to the
 * scroll view's paging. InitElements and Clear share the pooled element list, which Close empties
 * before resetting the open flag. The canvas sort order read at initialization can be raised with
 * SetPanelTarSortOrder and restored with ResetPanelSortOrder.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterBaseExperienceInfoPanel/UICharacterBaseExperienceInfoPanel", false)]
[AsyncLoadEnable(false)]
public class UICharacterBaseExperienceInfoPanel : PrefabSingleton<UICharacterBaseExperienceInfoPanel>
{
    public BattleRole CurRole;
    public RoleLibraryData CurLibraryData;
    public bool IsOpen;
    public float PageValue;
    public FastPrefabPool Pool_Experience;
    public Animator Anim_Content;
    public ScrollRect ScrollView_Exp;
    public Image Image_LeftArrow;
    public Button Button_Buff_LeftArrow;
    public Image Image_RightArrow;
    public Button Button_Buff_RightArrow;

    /// <summary>
    /// Minimum slot count: shorter lists are padded with empty slots up to this number. For
    /// example, one experience gives one filled slot and two empty ones.
    /// </summary>
    private static int _displayCount = 3;//和美术约好一次展示三个
    
    public List<UICharacterBaseExperienceElement> _cacheModuleExperienceElements = new List<UICharacterBaseExperienceElement>();
    private List<ModuleExperienceData> _moduleExperienceDatas = new List<ModuleExperienceData>();

    #region 初始化

    public void Open(BattleRole role, RoleLibraryData libRole = null)
    {
        // A second Open while the panel is already open is ignored. Close must run first to reset
        // IsOpen and release the slots.
        if (role == null || IsOpen == true)
        {
            return;
        }

        IsOpen = true;
        CurRole = role;
        CurLibraryData = libRole;
        Anim_Content.gameObject.SetActive(true);
        InitElements();
        // Index 0 always exists because InitElements pads to at least three slots. It is selected
        // only when it holds data, so a role without library data gets no selection.
        if (_cacheModuleExperienceElements[0].Data != null)
        {
            _cacheModuleExperienceElements[0].Button_Select.Select();
        }
        
        
        // Navigation is initialized after the slots are built. Each arrow's listeners are replaced
        // rather than added, so repeated opens do not stack paging calls.
        var _nevigation = ScrollView_Exp.GetComponent<ScrollViewNevigation>();
        _nevigation.Init();
        Button_Buff_RightArrow.onClick.RemoveAllListeners();
        Button_Buff_RightArrow.onClick.AddListener(() =>
        {
            _nevigation.NextPage();
        });
        Button_Buff_LeftArrow.onClick.RemoveAllListeners();
        Button_Buff_LeftArrow.onClick.AddListener(() =>
        {
            _nevigation.PreviousPage();
        });

    }
    /// <summary>
    /// Rebuilds all slots from CurLibraryData; Open passes libRole through, and a null value
    /// leaves only empty slots.
    /// </summary>
    public void InitElements()
    {
        Clear();
        _moduleExperienceDatas = new List<ModuleExperienceData>();
        if (CurLibraryData != null)
        {
            _moduleExperienceDatas.AddRange(CurLibraryData.Experiences);
        }
        
        for (int i = 0; i < _moduleExperienceDatas.Count; i++)
        {
            var d  = _moduleExperienceDatas[i];
            var element = Pool_Experience.Alloc<UICharacterBaseExperienceElement>();
            element.Fresh(d, OnClickElement);
            // Selection reuses the hover handlers, so selecting a slot lights its frame the same
            // way as pointing at it.
            element.SetPointerEventCallBack(OnPointEnterElement, OnPointExitElement, OnPointEnterElement, OnPointExitElement);
            _cacheModuleExperienceElements.Add(element);
        }

        // With three or more experiences no empty slots are added; with zero experiences, three
        // empty slots are added.
        if (_moduleExperienceDatas.Count < _displayCount)
        {
            int l = _displayCount - _moduleExperienceDatas.Count;
            for (int i = 0; i < l; i++)
            {
                var element = Pool_Experience.Alloc<UICharacterBaseExperienceElement>();

                element.SetEmpty();
               
                _cacheModuleExperienceElements.Add(element);
            }
        }
    }
    
    
    public void Close()
    {
        Clear();
        CurRole = null;
        CurLibraryData = null;
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns every slot to the pool and empties both lists, so the next InitElements starts from
    /// nothing.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _cacheModuleExperienceElements.Count; i++)
        {
            Pool_Experience.Recycle(_cacheModuleExperienceElements[i].transform);
        }
        _cacheModuleExperienceElements.Clear();
        _moduleExperienceDatas.Clear();
    }
    #endregion

    #region 事件

    /// <summary>
    /// The sound plays before the null check, so a slot without data still clicks audibly but opens
    /// nothing. The record view gets the history's text records when the library has a history for
    /// this module, and null otherwise.
    /// </summary>
    public async void OnClickElement(UICharacterBaseExperienceElement experienceElement)
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (experienceElement.Data == null)
        {
            return;
        }

        //打开档案页面
        var avgmodulehistorydata = CurLibraryData.GetAvgModuleHistory(experienceElement.Data.ModuleKey);
        if (avgmodulehistorydata == null)
        {
            await Singleton<AvgRecordPresenter>.Instance.Open(new List<ModuleExperienceData>() { experienceElement.Data }, null);
        }
        else
        {
            await Singleton<AvgRecordPresenter>.Instance.Open(new List<ModuleExperienceData>() { experienceElement.Data }, avgmodulehistorydata.TextRecordDatas);
        }
    }
    
    public void OnPointEnterElement(UICharacterBaseExperienceElement element)
    {
        // Hiding every frame first keeps at most one slot highlighted when the pointer and the
        // selection land on different slots.
        foreach (var e in _cacheModuleExperienceElements)
        {
            e.ActiveFrame(false);
        }
        
        element.ActiveFrame(true);
    }
    
    public void OnPointExitElement(UICharacterBaseExperienceElement element)
    {
        element.ActiveFrame(false);
    }
    
    #endregion
    private Canvas _panelCanvas;
    private int _defaultSortOrder;
    
    /// <summary>
    /// Caches the canvas and its starting order so that ResetPanelSortOrder can return to it after
    /// SetPanelTarSortOrder.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;
    }
    
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        _panelCanvas.sortingOrder = tarSortOrder;
    }
    
    public void ResetPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortOrder;
    }
    /// <summary>
    /// Children are bound by path before base.Awake runs, so the references are already set by
    /// then.
    /// </summary>
    protected override void Awake()
    {
        Pool_Experience = this.gameObject.transform.Find("Pool_Experience").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        ScrollView_Exp = this.gameObject.transform.Find("Anim_Content/ScrollView_Exp").GetComponent<ScrollRect>();
        Image_LeftArrow = this.gameObject.transform.Find("Anim_Content/ScrollView_Exp/Image_LeftArrow").GetComponent<Image>();
        Button_Buff_LeftArrow = this.gameObject.transform.Find("Anim_Content/ScrollView_Exp/Image_LeftArrow/Button_Buff_LeftArrow").GetComponent<Button>();
        Image_RightArrow = this.gameObject.transform.Find("Anim_Content/ScrollView_Exp/Image_RightArrow").GetComponent<Image>();
        Button_Buff_RightArrow = this.gameObject.transform.Find("Anim_Content/ScrollView_Exp/Image_RightArrow/Button_Buff_RightArrow").GetComponent<Button>();
        base.Awake();
    }
}
