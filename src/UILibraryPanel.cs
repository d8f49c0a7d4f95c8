/*
 * Shows the hall's library of saved roles as a scrolling list of pooled cards and turns a click on
 * a card into a sub-menu of actions for that role. Open hides the hall's position content,
 * registers the panel with UIRoot and rebuilds the cards, while Close recycles them and
 * unregisters the panel. FreshCard puts a create card first, then adds one card per library role
 * except the one keyed "editorRole". RoleCardList holds the cards currently taken from Pool_Role,
 * so each rebuild clears it first. The selected role lives in CurRole, which several menu
 * callbacks read when they run rather than when the menu is built.
 */
using System;
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UILibraryPanel/UILibraryPanel")]
[AsyncLoadEnable(false)]
public class UILibraryPanel : PrefabSingleton<UILibraryPanel>
{
    #region 成员变量

    public EEnterLibraryState State;
    /// <summary>
    /// 当前选中的角色
    /// </summary>
    public RoleLibraryData CurRole;
    public bool IsOpen = false;
    /// <summary>
    /// Cards currently allocated from Pool_Role; after FreshCard the create card is at index 0, and
    /// _ClearRoleCard returns every entry to the pool.
    /// </summary>
    public List<UINewRoleCardElement> RoleCardList = new List<UINewRoleCardElement>();


    #endregion

    #region 脚本工具生成的代码

    public FastPrefabPool Pool_Role;
    public Animator Anim_Content;
    public Transform Trans_Info;
    public Button Button_Return;
    public ScrollRect ScrollView_Lib;

    protected override void Awake()
    {
        Pool_Role = gameObject.transform.Find("Pool_Role").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Info = gameObject.transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        Button_Return = gameObject.transform.Find("Anim_Content/Trans_Info/Button_Return").GetComponent<Button>();
        ScrollView_Lib = gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Lib").GetComponent<ScrollRect>();
        // The references are filled before base.Awake, so they are already set when control passes
        // to the base class.
        base.Awake();
    }

    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Initialize()
    {
        // Removing old listeners first keeps repeated Initialize calls from stacking a second quit
        // handler on the button.
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() =>
        {
            OnQuitClick();
        });
    }

    /// <summary>
    /// 反初始化
    /// </summary>
    protected override void Uninitialize()
    {

    }

    public  void OnKeyDownEscape( )
    {
        Close();
    }

    public void OnDetailClick(RoleLibraryData clickRole)
    {
        // Builds a new BattleRole around the role's base data and lets that data Install itself
        // onto it, then passes both the battle view and the library record to the character info
        // panel.
        var battleRole = new BattleRole();
        battleRole.Data = clickRole.BaseData;
        clickRole.BaseData.Install(battleRole);
        PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(battleRole,clickRole);
    }

    #region Card

    public void FreshCard()
    {
        // Cards from an earlier build are recycled first, so the list never carries them twice.
        _ClearRoleCard();

        // The create card is allocated before any role card, so it is index 0 in RoleCardList.
        var createButton = Pool_Role.Alloc<UINewRoleCardElement>();
        createButton.FreshInCreate(OnCreateClick, ActiveElementFrame);
        RoleCardList.Add(createButton);

        _FreshLibrary();
    }

    private void _FreshLibrary()
    {
        // Walks the hall library in stored order; with four library roles, one of them keyed
        // "editorRole", the list ends with the create card plus three role cards.
        for (int i = 0; i < Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles.Count; i++)
        {
            var role = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles[i];
            if (role.Key == "editorRole") continue;
            var element = Pool_Role.Alloc<UINewRoleCardElement>();
            // ActiveElementFrame fills two callback slots, and the card is told it belongs to the
            // library and is handed ScrollView_Lib.
            element.Fresh(OnCardClick, ActiveElementFrame,ActiveElementFrame, role, ScrollView_Lib, Ebelong: EUINewRoleCardElementBelong.Library);
            RoleCardList.Add(element);
        }

        // Called with no element, this resets every card's background to unselected.
        SetElementBg();
    }

    public void OnCreateClick()
    {
        // The library closes, recycling its cards, before the character creation panel opens.
        Close();
        PrefabSingleton<UICharGenPanel>.Instance.Open();
    }

    /// <summary>
    /// Marks the clicked card selected, stores its role in CurRole and opens a sub-menu beside the
    /// card; the detail and mythical item entries are always added, delete only when
    /// HallWorld.HaveLibCheck passes, career only for a human role with a career unlock record, and
    /// the writing entry only when the interlude controller reports the role's key as not saved.
    /// </summary>
    public void OnCardClick(UINewRoleCardElement element)
    {
        SetElementBg(element);
        CurRole = element.Data;
        // Any sub-menu left from an earlier click is closed before the new one is built.
        PrefabSingleton<UISubMenuPanel>.Instance.Close();
        // One BattleRole is built per click and shared by the mythical item and career callbacks.
        var battleRole = new BattleRole();
        battleRole.Data = CurRole.BaseData;
        CurRole.BaseData.Install(battleRole);
        var list = new List<SubMenuSelectionViewData>();   
        var detail = new SubMenuSelectionViewData()
        {
            ButtonLocKey = "角色详情",
            Callback = () =>
            {
                // Reads CurRole when the entry is chosen, so it acts on whichever role is selected
                // at that moment.
                OnDetailClick(CurRole);
            }
        };
        list.Add(detail);
     
        if (Singleton<HallWorld>.Instance.HaveLibCheck(CurRole))
        {
            var delete = new SubMenuSelectionViewData()
            {
                ButtonLocKey = "删除角色",
                Callback = () =>
                {
                    DeleteRoleCard(CurRole);
                }
            };
            list.Add(delete);
        }
        // The label key depends on whether the role is PartnerLibraryData; either way the entry
        // opens the info panel on its mythical item sub-page without passing the library record.
        var equipment = new SubMenuSelectionViewData()
        {
            ButtonLocKey = element.Data is PartnerLibraryData?"查看神话物品":"调整神话物品",
            Callback = async () =>
            {
                await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(battleRole, null, ENewCharacterInfoPanelShowType.None, true, ENewCharacterInfoSubPanelType.MythicalItem);
            }
        };
        list.Add(equipment);
        if (CurRole.BaseData.IsHuman&&CurRole.BaseData.CareerUnlockRecord!=null)
        {
            var career = new SubMenuSelectionViewData()
            {
                ButtonLocKey = "职业强化",
                Callback = async () =>
                {
                    await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(battleRole,CurRole, ENewCharacterInfoPanelShowType.None,true,ENewCharacterInfoSubPanelType.Career);
                }
            };
            list.Add(career);  
        }
    
        if (!PrefabSingleton<UIInterludePanel>.Instance.InterludeCtrl.CheckRoleIsSave(CurRole.Key))
        {
            var log = new SubMenuSelectionViewData()
            {
                ButtonLocKey = "撰写经历",
                Callback = () =>
                {
                    PrefabSingleton<UIModuleEndingPanel>.Instance.Open(CurRole);
                }
            };
            list.Add(log);
        }
     
        // The menu is placed 12 units right of and 5 units above the card's world position, with
        // right-bottom alignment.
        PrefabSingleton<UISubMenuPanel>.Instance.Open(list, new Vector3(element.transform.position.x + 12,
            element.transform.position.y + 5, element.transform.position.z), ETipAlignmentType.RightBottom, true, () => { });
    }


    /// <summary>
    /// 卡牌选中框切换
    /// </summary>
    /// <param name="element"></param>
    public void ActiveElementFrame(UINewRoleCardElement element)
    {
        // Only the card passed in gets its frame turned on; passing null or a card not in the list
        // turns every frame off.
        for (var i = 0; i < RoleCardList.Count; i++)
        {
            var resultItem = RoleCardList[i];
            resultItem.ActiveFrame(resultItem == element);
        }
    }

    #endregion

    public void OnQuitClick()
    {
        // The card sub-menu is a separate panel that Close does not touch, so it is closed here
        // first.
        PrefabSingleton<UISubMenuPanel>.Instance.Close();
        Close();
    }

    #region UI状态

    public void Open()
    {
        // Clearing CurRole makes each open start with no role selected.
        CurRole = null;
        PrefabSingleton<UIHallPanel>.Instance.ActivePosContent(false);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);
        FreshCard();
    }


    public void Close()
    {
        // Cards go back to the pool on close, so the next open rebuilds them from current library
        // data.
        _ClearRoleCard();
        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    public bool IsEnterModule => true;

    private void _ClearRoleCard()
    {
        // Each card is returned to Pool_Role by its transform before the list is emptied, so a
        // later clear does not recycle the same objects again.
        RoleCardList.ForEach(panel => Pool_Role.Recycle(panel.transform));
        RoleCardList.Clear();
    }
    

 

    #endregion

    /// <summary>
    /// Asks for confirmation twice: the second dialog is shown only if the first was confirmed, and
    /// only confirming the second deletes the role through HallWorld and rebuilds the cards;
    /// cancelling either dialog leaves the library unchanged.
    /// </summary>
    public async void DeleteRoleCard(RoleLibraryData data)
    {
        var isDelete = false;
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("将会删除该角色其他存档是否继续?", "确定", "取消", () =>
        {
            isDelete = true;
        }, () => { }, true, true, true, "");

        if (isDelete)
        {
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("此操作不可逆是否继续?", "确定", "取消", () =>
            {
                Singleton<HallWorld>.Instance.DeleteLibraryRole(data);
                FreshCard();
            }, () => { }, true, true, true, "");
        }
    }

    /// <summary>
    /// Clears the selected flag and refreshes the background on every card, then marks only the
    /// given card; with null, every card ends unselected.
    /// </summary>
    public void SetElementBg( UINewRoleCardElement element = null)
    {
        for (var i = 0; i < RoleCardList.Count; i++)
        {
            RoleCardList[i].IsSelected = false;
            RoleCardList[i].ChangeBG();
        }
        
        if (element != null)
        {
            element.IsSelected = true;
            element.ChangeBG();
        }
    }
}

public enum EEnterLibraryState
{
    Library,
    Map
}
