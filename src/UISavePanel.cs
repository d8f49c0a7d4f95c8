/*
 * Shows the list of save records, opens and closes the panel, and keeps a little auto-save icon
 * outside the list. Open checks for blocked cases, binds the close button to suit the call, closes
 * several other panels and then calls FreshSaveRecord to rebuild the list. FreshSaveRecord returns
 * pooled elements to the pool and allocates new ones through _AddElement in display order, and
 * _cacheSaveElements holds those elements until the next rebuild. OnKeyDownEscape, OnCloseClick
 * and AcitveElementSelecte all act on that cache. DeleteData rebuilds the list after a save is
 * removed and moves focus to the element centred in the scroll view.
 */
using System;
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using BestHTTP;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 存档界面
/// </summary>
[ResourceConfig("UI/Prefabs/UISavePanel/UISavePanel", false)]
[AsyncLoadEnable(false)]
public class UISavePanel : PrefabSingleton<UISavePanel>
{
    /// <summary>
    /// 界面是否打开
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// True when the last FreshSaveRecord found at least one entry in the record's Saves list,
    /// empty entries included. The auto save and the placeholder are not counted. The value only
    /// changes when the panel is open, because FreshSaveRecord returns early when it is closed.
    /// </summary>
    public bool IsExitSave
    {
        get
        {
            if (_saveDatas != null && _saveDatas.Count > 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// When set, the next Close writes hall data through SaveManager and then clears this flag.
    /// </summary>
    public bool ChangeNoteFlag;

    public UINavArea NavArea;

    public bool IsBegin;

    #region 界面组件

    /// <summary>
    /// 对象池
    /// </summary>
    public FastPrefabPool Pool_SaveInfo;
    /// <summary>
    /// 动画
    /// </summary>
    public Animator Anim_Content;
    /// <summary>
    /// 主背景
    /// </summary>
    public Image Image_BackBg;
    /// <summary>
    /// 存档列表
    /// </summary>
    public ScrollRect ScrollView_Elements;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button Button_Close;
    /// <summary>
    /// 菜单按钮
    /// </summary>
    public Button Button_Menu;
    /// <summary>
    /// 提示图标
    /// </summary>
    public Animator Anim_Tip;

    #endregion

    /// <summary>
    /// 存档数据
    /// </summary>
    private List<SaveData> _saveDatas = new List<SaveData>();
    /// <summary>
    /// 缓存的格子
    /// </summary>
    private List<UISaveDataElement> _cacheSaveElements = new List<UISaveDataElement>();
    /// <summary>
    /// 自动存档图标是否显示
    /// </summary>
    private bool _isAutoSaveTipShow;

    /// <summary>
    /// Listeners are removed before adding, so running Initialize again leaves one OpenMenuPanel
    /// handler on the button.
    /// </summary>
    protected override void Initialize()
    {
        Button_Menu.onClick.RemoveAllListeners();
        Button_Menu.onClick.AddListener(OpenMenuPanel);
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// 快捷键取消
    /// </summary>
    public void OnKeyDownEscape()
    {
        // If any element is open, Escape only closes the first open one and leaves the panel up. A
        // second press then reaches the close button.
        for (int i = 0; i < _cacheSaveElements.Count; i++)
        {
            UISaveDataElement data = _cacheSaveElements[i];
            if (data.IsOpen)
            {
                data.ActiveSelect(false);
                return;
            }
        }

        // This runs whatever Open bound to the close button: OnCloseClick, or BackToHall. If Open
        // ran with isBegin true and complete false, the button has no listeners and nothing
        // happens.
        Button_Close.onClick?.Invoke();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnCloseClick()
    {
        for (int i = 0; i < _cacheSaveElements.Count; i++)
        {
            UISaveDataElement data = _cacheSaveElements[i];
            if (data.IsOpen)
            {
                data.ActiveSelect(false);
                return;
            }
        }

        Close();
    }

    /// <summary>
    /// 开启
    /// </summary>
    public async void Open(bool isBegin = false, bool complete = true)
    {
        // Three early exits. An open panel is ignored, a hero standing in a room whose config is a
        // TransferMapConfig gets no feedback, and a tutorial module shows a popup.
        if (IsOpen) return;

        if (BattleHelper.MapHero != null
            && BattleHelper.MapHero.Room != null
            && BattleHelper.MapHero.Room.RoomEntity != null
            && BattleHelper.MapHero.Room.RoomEntity.Config is TransferMapConfig)
        {
            return;
        }

        if (BattleHelper.CurModule != null && BattleHelper.CurModule.IsTutorial)
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("在教程中无法使用存档功能", false);
            return;
        }

        // The close button is hidden and cleared first, so it stays hidden with no handler unless
        // one of the two branches below binds it.
        Button_Close.gameObject.SetActive(false);
        Button_Close.onClick.RemoveAllListeners();

        IsBegin = isBegin;

        // IsOpen must be true before FreshSaveRecord below, which does nothing while the panel is
        // closed.
        IsOpen = true;

        if (isBegin == false)
        {
            Button_Close.onClick.AddListener(() =>
            {
                OnCloseClick();
            });
            
            Button_Close.gameObject.SetActive(true);
        }
        else if (complete == true)
        {
            Button_Close.onClick.AddListener(() =>
            {
                MonoSingleton<Launcher>.Instance.BackToHall(false);
            });

            Button_Close.gameObject.SetActive(true);
        }

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);

        if (PrefabSingleton<UILoadingPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        }

        PrefabSingleton<UIGameSetPanel>.Instance.Close();

        //关闭信息面板
        PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();

        Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();

        //关闭词条提示
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

        FreshSaveRecord();

        // This uses the same condition that OpenMenuPanel checks, so the menu button is only shown
        // when pressing it can open the menu.
        Button_Menu.gameObject.SetActive(PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel == true && PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen == false);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        if (IsOpen == false) return;

        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);

        if (ChangeNoteFlag)
        {
            Singleton<SaveManager>.Instance.SaveHallData();
        }

        ChangeNoteFlag = false;

        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// 重置界面
    /// </summary>
    public void ResetPanel()
    {
        FreshSaveRecord();
    }

    /// <summary>
    /// 刷新存档记录
    /// </summary>
    public void FreshSaveRecord(bool select = true)
    {
        if (IsOpen == false) return;

        // Every element is deselected before it goes back to the pool, so no element keeps its
        // selected state when it is reused.
        _cacheSaveElements.ForEach(o =>
        {
            o.ActiveSelect(false);
        });

        _cacheSaveElements.ForEach(o =>
        {
            Pool_SaveInfo.Recycle(o.transform);
        });

        _cacheSaveElements.Clear();
        _saveDatas.Clear();

        // With a GameWorld present, a placeholder with null data and IsNormal false goes in first.
        // This is skipped while the module clear panel is open.
        if (Singleton<GameWorld>.HasInstance && PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen == false)
        {
            _AddElement(null, false);
        }

        PlayerSaveRecord saveRecord = Singleton<SaveManager>.Instance.GetStorageData();

        _saveDatas.AddRange(saveRecord.Saves);
        // The sort is ascending by SaveTime and the loop below walks backwards, so the newest save
        // comes first. Times 10, 30, 20 sort to 10, 20, 30 and are added as 30, 20, 10, all after
        // the auto save.
        _saveDatas.Sort((a, b) =>
        {
            return a.SaveTime.CompareTo(b.SaveTime);
        });

        if (saveRecord.AutoData != null && !saveRecord.AutoData.IsEmpty)
        {
            _AddElement(saveRecord.AutoData);
        }

        for (int i = _saveDatas.Count - 1; i >= 0; i--)
        {
            // Every manual save has IsAuto cleared before display. Empty saves stay in _saveDatas
            // but get no element.
            _saveDatas[i].IsAuto = false;
            if (!_saveDatas[i].IsEmpty)
            {
                _AddElement(_saveDatas[i]);
            }
        }
    }

    /// <summary>
    /// 删除存档
    /// </summary>
    public async void DeleteData()
    {
        FreshSaveRecord();

        // 等待一帧，确保 UI Layout 已更新
        await new WaitForEndOfFrame();

        // The element at the scroll view's centre gets its button selected, so keyboard or gamepad
        // focus lands on a live entry after the list is rebuilt.
        GameObject element = UIHelper.GetCenteredItem(ScrollView_Elements);

        if (element != null)
        {
            UISaveDataElement target = _cacheSaveElements.Find(o => o.gameObject == element);
            if (target != null)
            {
                target.LimitedButton_Click.Select();
            }
        }

        // With no GameWorld there is no placeholder. An empty cache therefore means no saves are
        // left: the panel closes, and if the current module has IsPrefab set, its saved module
        // data is cleared.
        if (_cacheSaveElements.Count == 0 && Singleton<GameWorld>.HasInstance == false)
        {
            Close();

            StoryModuleData data = Singleton<HallWorld>.Instance.GetCurrentModule();
            if (data != null && data.IsPrefab)
            {
                Singleton<HallWorld>.Instance.ClearModuleSaveData();
            }
        }
    }

    /// <summary>
    /// 设置自动存档的图标显示
    /// </summary>
    public async Task SetActiveAutoSaveTip(bool isActive)
    {
        // The tip's visibility flag is kept apart from the panel's open state.
        _isAutoSaveTipShow = isActive;

        // Showing is immediate and then waits 0.5 seconds before the task completes.
        if (isActive)
        {
            Anim_Tip.SetBool("IsShow", isActive);
            await new WaitForSeconds(0.5f);
            return;
        }

        // Hiding waits one second and then checks the flag again. If a show call came in
        // meanwhile, for example a hide at 0 s and a show at 0.4 s, the flag is true at 1 s and
        // the icon stays visible.
        await new WaitForSeconds(1.0f);

        if (_isAutoSaveTipShow == false)
        {
            Anim_Tip.SetBool("IsShow", false);
        }
    }

    /// <summary>
    /// 添加存档内容
    /// </summary>
    /// <param name="data"></param>
    private void _AddElement(SaveData data, bool IsNormal = true)
    {
        // Null data is let through for the placeholder element, while a non-null empty save adds
        // nothing.
        if (data != null && data.IsEmpty)
        { return; }

        UISaveDataElement element = Pool_SaveInfo.Alloc<UISaveDataElement>(null);
        element.FreshData(data, IsNormal);
        _cacheSaveElements.Add(element);
    }

    /// <summary>
    /// 点击存档组件事件
    /// </summary>
    public void OnElementClick(UISaveDataElement element)
    {
        AcitveElementSelecte(element);
    }

    /// <summary>
    /// 选择的存档内容
    /// </summary>
    /// <param name="element"></param>
    public void AcitveElementSelecte(UISaveDataElement element = null)
    {
        // Only the element passed in is selected and every other element is deselected. The
        // default null matches no live element, so it clears the whole selection.
        for (int i = 0; i < _cacheSaveElements.Count; i++)
        {
            if (_cacheSaveElements[i] != element)
            {
                _cacheSaveElements[i].ActiveSelect(false);
            }
            else
            {
                _cacheSaveElements[i].ActiveSelect(true);
            }
        }
    }

    /// <summary>
    /// 打开菜单界面
    /// </summary>
    public void OpenMenuPanel()
    {
        // When the menu panel is open, this closes it instead, so the button toggles the menu.
        if (PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel == false || PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen) return;

        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
            return;
        }

        PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo, UIModuleMenuPanel.EInfoPanelType.Record);
    }

    /// <summary>
    /// Fields are looked up by child path, which replaces any references set in the inspector. If a
    /// child is renamed, Find returns null and the GetComponent call throws.
    /// </summary>
    protected override void Awake()
    {
        Pool_SaveInfo = gameObject.transform.Find("Pool_SaveInfo").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BackBg = gameObject.transform.Find("Anim_Content/Image_BackBg").GetComponent<Image>();
        ScrollView_Elements = gameObject.transform.Find("Anim_Content/ScrollView_Elements").GetComponent<ScrollRect>();
        Button_Close = gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu = gameObject.transform.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        Anim_Tip = gameObject.transform.Find("Anim_Tip").GetComponent<Animator>();
        base.Awake();
    }
}
