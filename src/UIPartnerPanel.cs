/*
 * Shows the player's library of partners as cards and gives each unlocked card a small action
 * menu. Open registers the panel with UIRoot and calls Fresh. Fresh returns every existing card to
 * the pool and allocates one card per entry in the hall's partner library. Close unregisters the
 * panel and hides its content. Clicking a card moves navigation focus and the selection highlight
 * to it, then offers detail, ending-writing and reset actions, each of which awaits another panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 伙伴面板
///</summary>
[ResourceConfig("UI/Prefabs/UIPartnerPanel/UIPartnerPanel", false)]
[AsyncLoadEnable(false)]
public class UIPartnerPanel : PrefabSingleton<UIPartnerPanel>
{
    #region 属性

    /// <summary>
    /// 全部Card物体
    /// </summary>
    public List<UINewRoleCardElement> Elements = new List<UINewRoleCardElement>();

    public bool IsOpen = false;

    #endregion

    #region 字段

    public UINavArea NavArea;

    /// <summary>
    /// 对象池
    /// </summary>
    public FastPrefabPool Pool_Role;

    public Animator Anim_Content;

    public Transform Trans_Info;

    public Button Button_Return;

    public ScrollRect ScrollView_Lib;
    
    #endregion

    #region 方法

    protected override void Initialize()
    {
        // Clearing first keeps repeated initialization from stacking a second close handler on the
        // button.
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() => { OnReturnClick(); });
    }

    protected override void Uninitialize()
    {
    }

    public void OnKeyDownEscape()
    {
        OnReturnClick();
    }

    public void OnReturnClick()
    {
        Close();
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    public void Open()
    {
        IsOpen = true;
        UIRoot.Instance.AddOpenPanel(gameObject);
        Fresh();
        Anim_Content.gameObject.SetActive(true);
    }


    /// <summary>
    /// 关闭面板
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        UIRoot.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    ///  刷新界面上的伙伴卡片
    /// </summary>
    public void Fresh()
    {
        // Every card goes back to the pool before the list is cleared, so a refresh reuses card
        // objects instead of leaving stale ones on screen.
        Elements.ForEach((o) => Pool_Role.Recycle(o.transform));
        Elements.Clear();
        for (int i = 0; i < HallWorld.Instance.HallData.PartnerData.LibraryPartners.Count; i++)
        {
            PartnerLibraryData data = HallWorld.Instance.HallData.PartnerData.LibraryPartners[i];
            var item = Pool_Role.Alloc<UINewRoleCardElement>(null);
            // OnCardClick is the click handler, and ActiveElementFrame is passed for both of the
            // next two callbacks, so either of those events only moves the highlight frame.
            item.Fresh(OnCardClick, ActiveElementFrame, ActiveElementFrame, data, ScrollView_Lib,
                EUINewRoleCardElementBelong.Partner);
            Elements.Add(item);
        }
    }

    public void OnCardClick(UINewRoleCardElement element)
    {
        NavArea.SetCurElement(element.Button_Click);
        SetElementBg(element);
        // A submenu left open from a previous card is closed first. A locked partner stops here
        // with only the selection changed and no menu shown.
        UISubMenuPanel.Instance.Close();
        var partner = element.Data as PartnerLibraryData;
        if (!partner.Unlock)
        {
            return;
        }

        List<SubMenuSelectionViewData> list = new List<SubMenuSelectionViewData>();
        SubMenuSelectionViewData info = new SubMenuSelectionViewData()
        {
            ButtonLocKey = "伙伴详情",
            Callback = () => { OnDetailClick(element.Data); }
        };
        list.Add(info);

        SubMenuSelectionViewData ending = new SubMenuSelectionViewData()
        {
            ButtonLocKey = "撰写经历",
            Callback = () => { UIModuleEndingPanel.Instance.Open((RoleLibraryData) partner); }
        };
        list.Add(ending);
        
        SubMenuSelectionViewData reset = new SubMenuSelectionViewData()
        {
            ButtonLocKey = "重新投影",
            Callback = () => { ResetPartner(element.Data); }
        };
        list.Add(reset);

        // The menu opens 12 units right of and 5 units above the card's world position, with
        // right-bottom alignment.
        UISubMenuPanel.Instance.Open(list, new Vector3(element.transform.position.x + 12f, element.transform.position.y+5f, element.transform.position.z), ETipAlignmentType.RightBottom, true,
            () =>
            {
            });
    }

    public async void ResetPartner(RoleLibraryData role)
    {
        var partner = role as PartnerLibraryData;
        bool isReset = false;
        // isReset only becomes true inside the confirm callback. Cancelling leaves it false, so
        // the partner is reset only after explicit confirmation, once the awaited dialog finishes.
        await UIMsgConfirmPanel.Instance.ShowOpt("这一操作将会使该伙伴重置为刚解锁时的初始状态,点击确认以继续", "确定","取消" , () =>
        {
            isReset = true;
        }, null, true,true,true);

        if (isReset && partner != null)
        {
            partner.Reset();
        }
    }

    public async void OnDetailClick(RoleLibraryData clickRole)
    {
        // A new BattleRole is built and the partner's base data installed into it before the info
        // panel opens, so the panel gets a fully installed role to display.
        Game.BattleRole role = new Game.BattleRole();
        role.Data = clickRole.BaseData;
        await clickRole.BaseData.Install(role);
        await UINewCharacterInfoPanel.Instance.Open(role, clickRole, ENewCharacterInfoPanelShowType.None, true, ENewCharacterInfoSubPanelType.None);
    }

    /// <summary>
    /// 设置按钮底部刷新状态
    /// </summary>
    /// <param name="element"></param>
    public void SetElementBg(UINewRoleCardElement element = null)
    {
        // Every card is deselected first, then only the given one is selected. Passing null clears
        // the selection everywhere.
        for (int i = 0; i < Elements.Count; i++)
        {
            Elements[i].IsSelected = false;
            Elements[i].ChangeBG();
        }

        if (element != null)
        {
            element.IsSelected = true;
            element.ChangeBG();
        }
    }

    /// <summary>
    /// 设置元素边框激活状态
    /// </summary>
    /// <param name="element"></param>
    public void ActiveElementFrame(UINewRoleCardElement element)
    {
        for (int i = 0; i < Elements.Count; ++i)
        {
            var item = Elements[i];
            
            // Only the card equal to the argument gets its frame. Null, or a card not in Elements,
            // turns all frames off.
            item.ActiveFrame(item == element);
        }
    }

    #endregion

    protected override void Awake()
    {
        // Child components are found by fixed hierarchy paths before base.Awake runs, so renaming
        // a child in the prefab breaks these lookups.
        Pool_Role = this.gameObject.transform.Find("Pool_Role").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Info = this.gameObject.transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        Button_Return = this.gameObject.transform.Find("Anim_Content/Trans_Info/Button_Return").GetComponent<Button>();
        ScrollView_Lib = this.gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Lib")
            .GetComponent<ScrollRect>();
        base.Awake();
    }
}
