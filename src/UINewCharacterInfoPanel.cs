/*
 * Drives a character detail panel that shows one role at a time: a header with either a portrait
 * or a text-only name, profession and description, a row of tab buttons, and optional arrows for
 * cycling through tabs and through related roles. Open records the role and a show type, then
 * InitProcess rebuilds state in a fixed order. InitRoleList fills CurRoleList, InitSubPanels fills
 * subPanelDatas from the role's data, InitButtons turns those entries into pooled title buttons
 * and selects one, and InitTitleView loads the header. Choosing a button goes through
 * OnClickButton, which closes the instantiated sub panel singletons and opens the one matching the
 * tab. Role and tab cycling, from buttons or from keyboard input polled in Update, change CurRole
 * or the selection and rerun the same path, while Close tears down the shared state and restores
 * canvas sort orders.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UINewCharacterInfoPanel", false)]
[AsyncLoadEnable(false)]
public class UINewCharacterInfoPanel : PrefabSingleton<UINewCharacterInfoPanel>
{
    #region 参数管理
    /// <summary>
    /// Roles the top arrows cycle through. InitRoleList rebuilds it according to EShowType and
    /// Close empties it. It holds one entry for Hall and SingleRole, the allies or the current-wave
    /// enemies in battle, and the scene hero plus team members otherwise.
    /// </summary>
    public List<BattleRole> CurRoleList = new List<BattleRole>(); //当前展示信息所对应角色列表

    /// <summary>
    /// Role whose data fills the header and is passed to every sub panel; set by Open and by the
    /// role arrows, and null while the panel is closed.
    /// </summary>
    public BattleRole CurRole; //当前查看角色

    /// <summary>
    /// Optional library record passed along with the role. The role arrows reset it to null on
    /// every switch, and InitSubPanels may replace it from HallWorld when the experience tab
    /// applies. When it is not null, InitTitleView takes the head icon offset from the library
    /// model instead of the live model.
    /// </summary>
    public RoleLibraryData CurLibraryRole; //当前临时角色数据

    /// <summary>
    /// Guards Open against reentry, gates the input polled in Update, and ends the
    /// SetPanelsSortOrder loop once Close clears it.
    /// </summary>
    public bool IsOpen = false; //面板是否打开

    /// <summary>
    /// Open never leaves this as None, because a None argument is replaced by Hall, Enemy or Team;
    /// Close resets it to None, and InitRoleList closes the panel if it finds None.
    /// </summary>
    public ENewCharacterInfoPanelShowType EShowType = ENewCharacterInfoPanelShowType.None; //弹出路径类型

    /// <summary>
    /// Tab requested by the caller of Open; InitButtons selects the matching button, or the first
    /// one when no tab of that type was built.
    /// </summary>
    public ENewCharacterInfoSubPanelType OpenSubPanel = ENewCharacterInfoSubPanelType.None; //默认弹出的池面板类型

    /// <summary>
    /// Title button elements allocated from Pool_TitleButtons in the same order as subPanelDatas;
    /// the bottom arrows step through positions in this list.
    /// </summary>
    private List<UINewCharacterInfoTitleElement> _cacheList = new List<UINewCharacterInfoTitleElement>(); //可切换界面按钮缓存

    /// <summary>
    /// Captured from the panel canvas in Initialize and restored by RestPanelSortOrder, so raising
    /// the order while the panel is open does not lose the resting value.
    /// </summary>
    private int _defaultSortOrder; //面板默认渲染层级

    private Canvas _panelCanvas; //当前面板的Canvas

    #region 界面ui组成
    public FastPrefabPool Pool_TitleButtons;//可切换界面按钮缓存
    #region 顶层信息
    public Animator Anim_Content;

    public Image Image_BG_Common; //半透明遮罩

    public Image Image_BG; //面板半透明背景图

    public Transform Trans_RoleWithIcon; //顶层信息Icon角色相关信息

    public Image Image_Icon_Mask; //角色图标遮罩

    public Image Image_Icon; //角色图标

    public Text Text_Role_Name_withicon; //角色名字

    public Text Text_Role_Des_withicon; //角色描述

    public Text Text_Role_Career_withicon; //角色职业

    public Transform Trans_RoleWithoutIcon; //顶层信息无Icon角色相关信息

    public Text Text_Role_Name_withouticon; //角色名字

    public Text Text_Role_Des_withouticon; //角色描述

    public Text Text_Role_Career_withouticon; //角色职业

    public Button Button_Close; //关闭按钮

    public Button Button_Menu; //前往菜单按钮

    #endregion

    #region 切换标题
    public Transform Trans_TitleContent; //标题父级物体

    #region 左右两侧切换按钮
    public Transform Trans_SwitchInfo; //两侧切换信息父级物体

    public Image Image_RB;

    public Button Button_RB; //右侧切换按钮

    public Image Image_LB;

    public Button Button_LB; //左侧切换按钮
    #endregion

    public Image Image_BG_Title; //按钮背景半透明图

    public Text Text_Mid_White; // 当前按钮文字

    public Transform Trans_TitleButtons; //按钮父级物体
    #endregion

    #region 角色切换
    public Transform Trans_SwitchRole; //角色切换父级物体

    public Image Image_LT;

    public Button Button_LT; //角色切换左侧按钮

    public Image Image_RT;

    public Button Button_RT; //角色切换右侧按钮

    #endregion

    #region 详情界面位置UI

    public Transform Trans_DetailPos; //详情界面位置跟随物体的位置

    #endregion

    #endregion
    #endregion

    #region Life Cycle

    protected override void Awake()
    {
        #region 界面ui初始化
        #region 顶层信息
        // Binds every UI reference by its path under this object. The strings must match the
        // prefab hierarchy, because a missing node makes Find return null and the chained
        // GetComponent call then throws.
        Pool_TitleButtons = gameObject.transform.Find("Pool_TitleButtons").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG_Common = gameObject.transform.Find("Anim_Content/Image_BG_Common").GetComponent<Image>();
        Image_BG = gameObject.transform.Find("Anim_Content/Image_BG").GetComponent<Image>();
        Trans_RoleWithIcon = gameObject.transform.Find("Anim_Content/Trans_RoleWithIcon").GetComponent<Transform>();
        Image_Icon_Mask = gameObject.transform.Find("Anim_Content/Trans_RoleWithIcon/Image_Icon_Mask").GetComponent<Image>();
        Image_Icon = gameObject.transform.Find("Anim_Content/Trans_RoleWithIcon/Image_Icon_Mask/Offset/Image_Icon").GetComponent<Image>();
        Text_Role_Name_withicon = gameObject.transform.Find("Anim_Content/Trans_RoleWithIcon/Text_Role_Name_withicon").GetComponent<Text>();
        Text_Role_Des_withicon = gameObject.transform.Find("Anim_Content/Trans_RoleWithIcon/Text_Role_Des_withicon").GetComponent<Text>();
        Text_Role_Career_withicon = gameObject.transform.Find("Anim_Content/Trans_RoleWithIcon/Text_Role_Career_withicon").GetComponent<Text>();
        Trans_RoleWithoutIcon = gameObject.transform.Find("Anim_Content/Trans_RoleWithoutIcon").GetComponent<Transform>();
        Text_Role_Name_withouticon = gameObject.transform.Find("Anim_Content/Trans_RoleWithoutIcon/Text_Role_Name_withouticon").GetComponent<Text>();
        Text_Role_Des_withouticon = gameObject.transform.Find("Anim_Content/Trans_RoleWithoutIcon/Text_Role_Des_withouticon").GetComponent<Text>();
        Text_Role_Career_withouticon = gameObject.transform.Find("Anim_Content/Trans_RoleWithoutIcon/Text_Role_Career_withouticon").GetComponent<Text>();
        Button_Close = gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu = gameObject.transform.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        #endregion
        #region 切换标题
        Trans_TitleContent = gameObject.transform.Find("Anim_Content/Trans_TitleContent").GetComponent<Transform>();
        #region 左右两侧切换按钮
        Trans_SwitchInfo = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Trans_SwitchInfo").GetComponent<Transform>();
        Image_RB = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Trans_SwitchInfo/Image_RB").GetComponent<Image>();
        Button_RB = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Trans_SwitchInfo/Image_RB/Button_RB").GetComponent<Button>();
        Image_LB = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Trans_SwitchInfo/Image_LB").GetComponent<Image>();
        Button_LB = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Trans_SwitchInfo/Image_LB/Button_LB").GetComponent<Button>();
        #endregion
        Image_BG_Title = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Image_BG_Title").GetComponent<Image>();
        Text_Mid_White = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Image_BG_Title/Text_Mid_White").GetComponent<Text>();
        Trans_TitleButtons = gameObject.transform.Find("Anim_Content/Trans_TitleContent/Trans_TitleButtons").GetComponent<Transform>();
        #endregion
        #region 角色切换
        Trans_SwitchRole = gameObject.transform.Find("Anim_Content/Trans_SwitchRole").GetComponent<Transform>();
        Image_LT = gameObject.transform.Find("Anim_Content/Trans_SwitchRole/Image_LT").GetComponent<Image>();
        Button_LT = gameObject.transform.Find("Anim_Content/Trans_SwitchRole/Image_LT/Button_LT").GetComponent<Button>();
        Image_RT = gameObject.transform.Find("Anim_Content/Trans_SwitchRole/Image_RT").GetComponent<Image>();
        Button_RT = gameObject.transform.Find("Anim_Content/Trans_SwitchRole/Image_RT/Button_RT").GetComponent<Button>();
        #endregion
        #region 详情界面位置UI
        Trans_DetailPos = gameObject.transform.Find("Anim_Content/Trans_DetailPos").GetComponent<Transform>();

        #endregion
        #endregion
        base.Awake();
    }
    #endregion

    #region 基础信息
    /// <summary>
    /// Tab descriptors built by InitSubPanels; their order is the button order, and each carries
    /// the sub panel type and the localization key later shown as the middle title.
    /// </summary>
    public List<UINewCharacterInfoSubPanelData> subPanelDatas = new List<UINewCharacterInfoSubPanelData>();

    /// <summary>
    /// Bound to the close button in Initialize; the magic panel is closed through its Instance
    /// before Close runs its general sub panel pass.
    /// </summary>
    public void OnKeyDownEscape()
    {
        PrefabSingleton<UICharacterMagicInfoPanel>.Instance.Close();
        Close();
    }

    /// <summary>
    ///     打开角色基础信息面板
    /// </summary>
    /// <param name="role">角色实体</param>
    /// <param name="libRole">角色临时数据项</param>
    public async Task Open(BattleRole role, RoleLibraryData libRole = null, 
        ENewCharacterInfoPanelShowType eShopType = ENewCharacterInfoPanelShowType.None,
        bool activeClose = true, 
        ENewCharacterInfoSubPanelType openSubPanel = ENewCharacterInfoSubPanelType.None)
    {
        // Each guard returns silently with nothing changed: no role, the panel already open, or
        // the option panel or game-set panel currently open.
        if (role == null)
            return;
        if (IsOpen)
            return;
        if(PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
            return;
        if(PrefabSingleton<UIGameSetPanel>.Instance.IsOpen)
            return;
        #region 初始化
        //界面展示状态
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        // Reapplies the canvas's current order so the child canvases sit one and two above it
        // before the content is shown.
        SetPanelTarSortOrder(GetComponent<Canvas>().sortingOrder);
        Anim_Content.gameObject.SetActive(true);
        IsOpen = true;
        // Callers can pass false to open the panel without a visible close button.
        Button_Close.gameObject.SetActive(activeClose);
        //当前操作的角色
        CurRole = role;

        CurLibraryRole = libRole;

        if (PrefabSingleton<UITeammateInfoPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchPanelDisplayState(true);
        }

        // 判断弹出界面路径
        if (eShopType == ENewCharacterInfoPanelShowType.None)
        {
            // Without a GameWorld singleton the panel counts as opened in the hall. Inside a game
            // world, a non-ally clicked during battle gives Enemy, and every other case gives
            // Team.
            if (!Singleton<GameWorld>.HasInstance)
            {
                // 大厅
                EShowType = ENewCharacterInfoPanelShowType.Hall;
            }
            else if(BattleHelper.IsInBattle && !CurRole.IsAlly)
            {
                //场景中 战斗状态且点击的不是我方
                EShowType = ENewCharacterInfoPanelShowType.Enemy;
            }
            else
            {
                //场景中 点击我方或者不是战斗状态（商店 壁橱 捡起来zhuangbei）
                EShowType = ENewCharacterInfoPanelShowType.Team;
            }
        }
        else
        { 
            EShowType = eShopType;
        }

        // Read later by InitButtons to choose the tab that opens first.
        OpenSubPanel = openSubPanel;
        #endregion
        // InitProcess finishes before the open event fires, so listeners see a filled role list,
        // tabs and header; the event carries the role passed to Open, not any role switched to
        // later.
        await InitProcess();
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.CharacterDetailPanelOpen, role);
        // The menu button shows only when UIRoot allows key-opened panels, the same flag
        // OpenMenuPanel checks.
        Button_Menu.gameObject.SetActive(PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel);
    }

    public void Close()
    {

        // Teardown runs in a fixed order. It dismisses the tip panel, clears the teammate panel's
        // selection, wipes role state, recycles buttons, closes sub panels, drops the tab data,
        // restores sort orders, unregisters from UIRoot, hides the content and fires the close
        // event. IsOpen goes false early, so a running SetPanelsSortOrder loop exits on its next
        // pass.
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }

        if (PrefabSingleton<UITeammateInfoPanel>.HasInstance)
        {
            PrefabSingleton<UITeammateInfoPanel>.Instance.ClearCurSelectRole();
        }

        IsOpen = false;
        CurRole = null;
        CurLibraryRole = null;
        CurRoleList.Clear();
        EShowType = ENewCharacterInfoPanelShowType.None;

        ClearButtons();
        CloseSubPanels();

        subPanelDatas.Clear();

        ResetPanelsSortOrder();
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        Anim_Content.gameObject.SetActive(false);

        // The close event is raised with a null payload after everything is hidden.
        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.CharacterDetailPanelClose, null);
    }

    public void ClearButtons()
    {
        //缓存处理
        for (int i = 0; i < _cacheList.Count; i++)
        {
            // Each element is reset before its transform goes back to the pool, so a reused button
            // carries no old data or selection; the cache is then emptied so indices restart at
            // zero.
            _cacheList[i].Reset();
            Pool_TitleButtons.Recycle(_cacheList[i].transform);
        }

        _cacheList.Clear();
    }

    public void CloseSubPanels()
    {
        // Closes each sub panel type that reports HasInstance. Called before any tab opens and on
        // Close, so a sub panel from the previous tab or role does not stay open.
        if (PrefabSingleton<UICharacterBaseExperienceInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterBaseExperienceInfoPanel>.Instance.Close();
        }

        if (PrefabSingleton<UICharacterBaseInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterBaseInfoPanel>.Instance.Close();
        }

        if (PrefabSingleton<UICharacterMagicInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterMagicInfoPanel>.Instance.Close();
        }

        if (PrefabSingleton<UICharacterMythicalItemInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterMythicalItemInfoPanel>.Instance.Close();
        }

        if (PrefabSingleton<UICharacterSkillInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterSkillInfoPanel>.Instance.Close();
        }

        if (PrefabSingleton<UICharacterSpecailSkillInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterSpecailSkillInfoPanel>.Instance.Close();
        }

        if (PrefabSingleton<UICharacterTraitInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterTraitInfoPanel>.Instance.Close();
        }
        if (PrefabSingleton<UICharacterCareerInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterCareerInfoPanel>.Instance.Close();
        }
    }

    public void InitRoleList()
    {
        // Rebuilds CurRoleList from EShowType and shows the role arrows only for two or more
        // roles. With None it closes the whole panel and returns before touching the arrows.
        CurRoleList.Clear();
        switch (EShowType)
        {
            case ENewCharacterInfoPanelShowType.None:
                Close();
                return;
            case ENewCharacterInfoPanelShowType.Hall:
            case ENewCharacterInfoPanelShowType.SingleRole:
                CurRoleList.Add(CurRole);
                break;
            case ENewCharacterInfoPanelShowType.Team:
                // In battle the list is the fight's allies. Outside battle it is the scene hero
                // first, followed by team roles that are not null and not flagged IsHero.
                if (BattleHelper.IsInBattle)
                {
                    CurRoleList.AddRange(BattleHelper.FightContent.Allies);
                }
                else
                {
                    //把玩家加进列表里 
                    CurRoleList.Add(BattleHelper.SceneHeroInfo);
                
                    //加英雄的队伍
                    var heroTeamRoles = BattleHelper.GetHeroTeamRoleList();
            
                    if (heroTeamRoles.Count > 0)
                    {
                        for (var i = 0; i < heroTeamRoles.Count; i++)
                        {
                            if (heroTeamRoles[i] == null || heroTeamRoles[i].IsHero) continue;
                            CurRoleList.Add(heroTeamRoles[i]);
                        }
                    }
                }

                break;
            case ENewCharacterInfoPanelShowType.Enemy:
                // The Enemy view cycles through the current wave only.
                CurRoleList.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                break;
        }

        //左右切换框是否显示，只有两人以上时才进行显示
        var active = CurRoleList.Count > 1;

        // Example: a Team list holding the hero and two companions has Count 3 and shows the
        // arrows, while a Hall list of one role hides them.
        Trans_SwitchRole.gameObject.SetActive(active);
    }

    public void InitSubPanels()
    {
        // Decides which tabs the current role gets and in what order. Human roles always get base
        // info and skill, then special skill, career, trait, mythical item, magic and experience
        // tabs as each condition passes. Non-human roles get exactly base info, skill and special
        // skill. Sub panels are closed first so none keeps showing data from the previous role.
        CloseSubPanels();
        subPanelDatas.Clear();

        if (CurRole.Data.IsHuman)
        {
            subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                ENewCharacterInfoSubPanelType.BaseInfo,
                "基础信息"));

            subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                ENewCharacterInfoSubPanelType.Skill,
                "技能"));

            // The special skill tab appears only when at least one battle skill has IsMonsterSkill
            // set.
            var monsterSkillDatas = CurRole.Data.BattleSkills.FindAll(o => o.IsMonsterSkill);

            if (monsterSkillDatas != null && monsterSkillDatas.Count>0)
            {
                subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                    ENewCharacterInfoSubPanelType.SpecialSkill,
                    "特殊技能"));
            }

            if (CurRole.Data.Career != null && CurRole.Data.IsHuman)
            {
                // The career tab needs a career plus one of three things: being in the hall, the
                // role being the scene hero, or a non-empty RoleLibraryKey.
                if (BattleHelper.IsInHall || CurRole == BattleHelper.SceneHeroInfo ||
                    !string.IsNullOrEmpty(CurRole.Data.RoleLibraryKey))
                {
                    subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                        ENewCharacterInfoSubPanelType.Career,
                        "职业"));
                }
            }
            var traitList = CurRole.Data.Traits;

            if (traitList != null && traitList.Count > 0)
            {
                subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                    ENewCharacterInfoSubPanelType.Trait,
                    "创角特质标题"));
            }

            // The mythical item tab is limited to the Investigator and Partner role types.
            if (CurRole.Data.RoleType == ERoleType.Investigator || CurRole.Data.RoleType == ERoleType.Partner)
            {
                subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                    ENewCharacterInfoSubPanelType.MythicalItem,
                    "神话物品"));
            }
            
            var magicSkills = CurRole.Data.MagicSkills;

            // The magic tab appears when any unlock record has a non-empty MagicPool. In the hall
            // the records come from the library role's BaseData, so without a library role the tab
            // is skipped; in a game world they come from the live role's data. A null at any level
            // leaves the flag false.
            bool isMagicRecordOverZero = false;

            if (!Singleton<GameWorld>.HasInstance)
            {
                //大厅
                if (CurLibraryRole != null)
                {
                    if (CurLibraryRole.BaseData != null)
                    {
                        if (CurLibraryRole.BaseData.MagicUnlockRecord != null)
                        {
                            if (CurLibraryRole.BaseData.MagicUnlockRecord.Count > 0)
                            {
                                for (int i = 0; i < CurLibraryRole.BaseData.MagicUnlockRecord.Count; i++)
                                {
                                    if (CurLibraryRole.BaseData.MagicUnlockRecord[i].MagicPool.Count > 0)
                                    {
                                        isMagicRecordOverZero = true;
                                    }
                                }
                            }

                        }
                    }
                }
               
            }
            else
            {
                if (CurRole != null)
                {
                    if (CurRole.Data != null)
                    {
                        if (CurRole.Data.MagicUnlockRecord != null)
                        {
                            if (CurRole.Data.MagicUnlockRecord.Count > 0)
                            {
                                for (int i = 0; i < CurRole.Data.MagicUnlockRecord.Count; i++)
                                {
                                    if (CurRole.Data.MagicUnlockRecord[i].MagicPool.Count > 0)
                                    {
                                        isMagicRecordOverZero = true;
                                    }
                                }
                            }

                        }
                    }
                }
               
            }

            if (isMagicRecordOverZero)
            {
                subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                    ENewCharacterInfoSubPanelType.Magic,
                    "菜单查阅魔法"));
            }
            
            // Experience tab: LookExpCheack passes in the hall or for the scene hero. Inside a
            // game world, CurLibraryRole is overwritten with HallWorld's library role before the
            // null check, so the header and every tab opened afterwards receive that record.
            var active = LookExpCheack();
            
            if (active)
            {
                if (Singleton<GameWorld>.HasInstance)
                {
                    CurLibraryRole = Singleton<HallWorld>.Instance.GetLibRole();
                }
                
                if (CurLibraryRole != null)
                {
                    subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                        ENewCharacterInfoSubPanelType.Experience,
                        "创角经历标题"));
                }

            }
        }
        else
        {
            subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                ENewCharacterInfoSubPanelType.BaseInfo,
                "基础信息"));

            subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                ENewCharacterInfoSubPanelType.Skill,
                "技能"));

            subPanelDatas.Add(new UINewCharacterInfoSubPanelData(
                ENewCharacterInfoSubPanelType.SpecialSkill,
                "特殊技能"));
        }
    }

    public void InitButtons()
    {
        // Builds one pooled title element per tab descriptor, with OnClickButton as its callback,
        // then selects the initial tab; the bottom arrows show only with two or more tabs.
        ClearButtons();

        for (var i = 0; i < subPanelDatas.Count; i++)
        {
            var element = Pool_TitleButtons.Alloc<UINewCharacterInfoTitleElement>();
            element.FreshView(subPanelDatas[i], OnClickButton);
            _cacheList.Add(element);
        }

        var active = _cacheList.Count > 1;

        Image_RB.gameObject.SetActive(active);
        Image_LB.gameObject.SetActive(active);

        //默认展示第一个面板
        if (_cacheList != null && _cacheList.Count > 0)
        {
            // Example: with tabs BaseInfo, Skill and Trait and OpenSubPanel set to Trait, the
            // search gives index 2; with OpenSubPanel set to Magic it returns -1 and the first tab
            // is selected.
            if (OpenSubPanel != ENewCharacterInfoSubPanelType.None)
            {
                var index =
                    _cacheList.FindIndex(o => o.Data.SubPanelType == OpenSubPanel);

                if (index > -1 && index < _cacheList.Count)
                {
                    _cacheList[index].OnClickElement();
                }
                else
                {
                    _cacheList[0].OnClickElement();
                }
            }
            else
            {
                _cacheList[0].OnClickElement();
            }
        }
    }

    public async Task InitTitleView()
    {
        // Loads the role's head icon and picks one of two header layouts: text only when no sprite
        // loads, otherwise the portrait plus the texts. The portrait offset comes from
        // HeadIconData found on the library role's custom model or, with no library role, on the
        // live role's Model.
        Sprite loadSpr = null;

        await ResourceLibraryHelper.GetResLoad(CurRole.Data.HeadIcon, (o) => { loadSpr = o; });

        // Exactly one of the two header layouts is active, chosen by whether the sprite loaded.
        Trans_RoleWithoutIcon.gameObject.SetActive(loadSpr == null);
        Trans_RoleWithIcon.gameObject.SetActive(loadSpr != null);

        HeadIconData iconData = null;
        //无图则展示文字
        if (loadSpr == null)
        {
            Text_Role_Name_withouticon.text = CurRole.Data.Name;
            // The profession line hides when ProfessionName is null or its InputText is empty; the
            // same rule applies in the icon layout below.
            if (CurRole.Data.ProfessionName != null)
            {
                Text_Role_Career_withouticon.gameObject.SetActive(
                    !string.IsNullOrEmpty(CurRole.Data.ProfessionName.InputText));

                GameHelper.SetLocalization(Text_Role_Career_withouticon,
                    CurRole.Data.ProfessionName);
            }
            else
            {
                Text_Role_Career_withouticon.gameObject.SetActive(false);
            }

            Text_Role_Des_withouticon.text = CurRole.Data.Des;
        }

        //展示图片信息
        else
        {
            Image_Icon.sprite = loadSpr;

            Image_Icon.SetNativeSize();

            iconData = new HeadIconData();

            //大厅
            if (CurLibraryRole != null)
            {
                GameObject model = null;

                // A custom model name takes priority over the model reference; the model is looked
                // up by name, and its head icon data is picked by the library role's HeadIcon key.
                if (!string.IsNullOrEmpty(CurLibraryRole.BaseData.Custom_RoleModelName))
                {
                    var data = MODHelper.GetTarRoleModel(CurLibraryRole.BaseData.Custom_RoleModelName);
                    if (data != null)
                    {
                        iconData = MODHelper.GetRoleModelHeadIcon(data, CurLibraryRole.BaseData.HeadIcon.Key);
                    }
                }
                else
                {
                    if (CurLibraryRole.BaseData.Custom_ModelReference != null &&
                        !string.IsNullOrEmpty(CurLibraryRole.BaseData.Custom_ModelReference.Key))
                    {
                        // The model reference is loaded asynchronously and the callback stores the
                        // result; a missing model or RoleModel component leaves iconData as the
                        // fresh object created above.
                        await ResourceLibraryHelper.GetResLoad(CurLibraryRole.BaseData.Custom_ModelReference, false,
                            (o) => { model = o; });


                        if (model != null)
                        {
                            var roleModel = model.GetComponent<RoleModel>();
                            if (roleModel != null)
                            {
                                iconData = roleModel.GetHeadIconData(CurLibraryRole.BaseData.HeadIcon.Key);
                            }
                        }
                    }
                }
            }
            //战斗
            else
            {
                if (null != CurRole.Model)
                    iconData = CurRole.Model.GetHeadIconData(CurRole.Data.HeadIcon.Key);
            }

            // iconData starts as a fresh HeadIconData, so the zero fallback applies only when a
            // lookup returns null. Resetting to zero keeps a previous role's offset from staying
            // on the reused image.
            if (iconData != null)
            {
                Image_Icon.rectTransform.anchoredPosition = iconData.Offset;
            }
            else
            {
                Image_Icon.rectTransform.anchoredPosition = Vector3.zero;
            }

            Text_Role_Name_withicon.text = CurRole.Data.Name;

            if (CurRole.Data.ProfessionName != null)
            {
                Text_Role_Career_withicon.gameObject.SetActive(
                    !string.IsNullOrEmpty(CurRole.Data.ProfessionName.InputText));

                GameHelper.SetLocalization(Text_Role_Career_withicon,
                    CurRole.Data.ProfessionName);
            }
            else
            {
                Text_Role_Career_withicon.gameObject.SetActive(false);
            }

            Text_Role_Des_withicon.text = CurRole.Data.Des;


            iconData = null;
        }

        // Enemies always show the career line, in both layouts, with a localized enemy category
        // from their config's CharacterType, overriding any profession text set above.
        if (EShowType == ENewCharacterInfoPanelShowType.Enemy)
        {
            Text_Role_Career_withicon.gameObject.SetActive(true);
            GameHelper.SetLocalization(Text_Role_Career_withicon, BattleHelper.GetEnemyLocalization(CurRole.Data.ConfigData.CharacterType));
                     
            Text_Role_Career_withouticon.gameObject.SetActive(true);
            GameHelper.SetLocalization(Text_Role_Career_withouticon, BattleHelper.GetEnemyLocalization(CurRole.Data.ConfigData.CharacterType));
        }

        // Completes at the end of the frame, so callers awaiting InitProcess resume after the
        // frame that applied these changes.
        await new WaitForEndOfFrame();
    }

    public async Task InitProcess()
    {
        // Order matters: InitRoleList reads EShowType, InitSubPanels needs CurRole's data,
        // InitButtons needs subPanelDatas and opens the first tab, and the header loads last.
        InitRoleList();
        InitSubPanels();
        InitButtons();
        await InitTitleView();
    }
    #endregion

    #region Event
    //点击下方标题回调函数
    public async void OnClickButton(UINewCharacterInfoTitleElement element)
    {
        // Sub panels close before the null check, so even an invalid element clears what was
        // showing. After the end-of-frame wait, every cached title is deselected and the chosen
        // one selected, the middle title is set from its localization key, and the matching sub
        // panel opens with the current role and library record.
        CloseSubPanels();

        if (element == null || element.Data == null)
            return;

        await new WaitForEndOfFrame();

        if (_cacheList != null)
        {
            foreach (var title in _cacheList)
            {
                if (title == null)
                    continue;
                title.SetSelected(false);
            }
        }

        // Exceptions are logged with their stack trace instead of escaping this async void
        // handler; the magic and career opens are awaited, so their failures also land here.
        try
        {
            //设置按钮选中状态
            Text_Mid_White.text = Singleton<LocalizationHandler>.Instance.GetValue(element.Data.ButtonNameKey,"");
            element.SetSelected(true);
            switch (element.Data.SubPanelType)
            {
                case ENewCharacterInfoSubPanelType.BaseInfo:
                    PrefabSingleton<UICharacterBaseInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
                case ENewCharacterInfoSubPanelType.Skill:
                    PrefabSingleton<UICharacterSkillInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
                case ENewCharacterInfoSubPanelType.SpecialSkill:
                    PrefabSingleton<UICharacterSpecailSkillInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
                case ENewCharacterInfoSubPanelType.Trait:
                    PrefabSingleton<UICharacterTraitInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
                case ENewCharacterInfoSubPanelType.MythicalItem:
                    PrefabSingleton<UICharacterMythicalItemInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
                case ENewCharacterInfoSubPanelType.Magic:
                    await PrefabSingleton<UICharacterMagicInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
                case ENewCharacterInfoSubPanelType.Experience:
                    PrefabSingleton<UICharacterBaseExperienceInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
                case ENewCharacterInfoSubPanelType.Career:
                    await PrefabSingleton<UICharacterCareerInfoPanel>.Instance.Open(CurRole, CurLibraryRole);
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    protected override void Initialize()
    {
        // Each listener is removed before it is added, so repeated initialization does not stack
        // handlers. The panel canvas and its resting sort order are cached here, before any Open
        // can raise that order, and the content starts hidden.
        base.Initialize();

        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(OnKeyDownEscape);

        Button_LT.onClick.RemoveAllListeners();
        // The role arrow handlers are async void, so each click starts a switch and returns at
        // once.
        Button_LT.onClick.AddListener(async () => { OnClick_LT(); });

        Button_RT.onClick.RemoveAllListeners();
        Button_RT.onClick.AddListener(async () => { OnClick_RT(); });

        Button_LB.onClick.RemoveAllListeners();
        Button_LB.onClick.AddListener(OnClick_LB);

        Button_RB.onClick.RemoveAllListeners();
        Button_RB.onClick.AddListener(OnClick_RB);
        
        Button_Menu.onClick.RemoveAllListeners();
        Button_Menu.onClick.AddListener(OpenMenuPanel);

        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;

        Anim_Content.gameObject.SetActive(false);
    }

    //左上角按钮响应
    public async void OnClick_LT()
    {
        // Steps to the previous role with wraparound. In battle the list is rebuilt and sorted by
        // PositionInBattle, so the order follows battle positions; with 3 roles, index 0 goes to 2
        // and index 2 goes to 1.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        var index = 0;
        if (BattleHelper.IsInBattle)
        {
            InitRoleList();
            if (CurRole == null)
            {
                return;
            }

            //战斗时应该是按照位置排序
            CurRoleList.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
            var curIndex = CurRoleList.IndexOf(CurRole);

            if (curIndex < 0)
            {
                return;
            }

            if (!(curIndex < CurRoleList.Count))
                return;
            if (curIndex == 0)
            {
                index = CurRoleList.Count - 1;
            }
            else
            {
                index = curIndex - 1;
            }

            var role = CurRoleList[index];
            CurRole = role;
            CurLibraryRole = null;
            await InitProcess();
        }
        else
        {
            // Outside battle, the current role is located by its data and the existing list is
            // reused. A hero always resolves to index 0, where the Team list puts the scene hero.
            // Other roles match by RoleLibraryKey when set, otherwise by ConfigId, keeping the
            // last match, and with no match the index stays 0.
            for (var i = 0; i < CurRoleList.Count; i++)
            {
                if (CurRole.IsHero)
                {
                    if (CurRoleList[i].IsHero)
                    {
                        index = i;
                        break;
                    }

                    break;
                }

                if (string.IsNullOrEmpty(CurRole.Data.RoleLibraryKey))
                {
                    // 判断这两个角色是否是同一个角色数据
                    if (CurRole.Data.ConfigId == CurRoleList[i].Data.ConfigId)
                    {
                        index = i;
                    }
                }
                else
                {
                    if (CurRole.Data.RoleLibraryKey == CurRoleList[i].Data.RoleLibraryKey)
                    {
                        index = i;
                    }
                }
            }

            // 超过了数组长度进行控制
            index = (index - 1 + CurRoleList.Count) % CurRoleList.Count;

            // Count is added before the modulo so index 0 wraps to the last entry: with Count 4,
            // (0 - 1 + 4) % 4 = 3.
            var role = CurRoleList[index];
            CurRole = role;
            // The library record belongs to the previous role, so it is dropped before the
            // rebuild.
            CurLibraryRole = null;
            await InitProcess();
        }
    }

    // 右上角按钮相应
    public async void OnClick_RT()
    {
        // Mirror of OnClick_LT that steps forward: in battle the last position wraps to the first,
        // so index 2 of 3 goes to 0.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        var index = 0;
        if (BattleHelper.IsInBattle)
        {
            InitRoleList();
            if (CurRole == null)
            {
                return;
            }

            //战斗时应该是按照位置排序
            CurRoleList.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
            var curIndex = CurRoleList.IndexOf(CurRole);

            if (curIndex < 0)
            {
                return;
            }


            if (curIndex == CurRoleList.Count - 1)
            {
                index = 0;
            }
            else
            {
                index = curIndex + 1;
            }

            var role = CurRoleList[index];
            CurRole = role;
            CurLibraryRole = null;
            await InitProcess();
        }
        else
        {
            for (var i = 0; i < CurRoleList.Count; i++)
            {
                if (CurRole.IsHero)
                {
                    if (CurRoleList[i].IsHero)
                    {
                        index = i;
                        break;
                    }

                    break;
                }

                if (string.IsNullOrEmpty(CurRole.Data.RoleLibraryKey))
                {
                    // 判断这两个角色是否是同一个角色数据
                    if (CurRole.Data.ConfigId == CurRoleList[i].Data.ConfigId)
                    {
                        index = i;
                    }
                }
                else
                {
                    if (CurRole.Data.RoleLibraryKey == CurRoleList[i].Data.RoleLibraryKey)
                    {
                        index = i;
                    }
                }
            }

            index = (index + 1) % CurRoleList.Count;

            // Forward wrap: with Count 4, index 3 gives (3 + 1) % 4 = 0.
            var role = CurRoleList[index];
            CurRole = role;
            CurLibraryRole = null;

            await InitProcess();
        }
    }

    //右侧按钮组左侧按钮响应
    public void OnClick_LB()
    {
        // Finds the tab whose IsSelect is true, keeping the last one if several are and index 0 if
        // none is. It then selects the previous tab with wraparound: 5 tabs with selection 0 gives
        // (0 - 1 + 5) % 5 = 4. With no tabs it returns before the modulo.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        if (_cacheList.Count == 0)
        {
            return;
        }
        
        var index = 0; //切换到的目标按钮序号
        
        for (var i = 0; i < _cacheList.Count; i++)
        {
            if (_cacheList[i].IsSelect) index = i;
        }

        index = (index - 1 + _cacheList.Count) % _cacheList.Count;

        _cacheList[index].OnClickElement();
    }

    public void OnClick_RB()
    {
        // Same search as OnClick_LB, then the next tab: selection 4 of 5 gives (4 + 1) % 5 = 0.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        if (_cacheList.Count == 0)
        {
            return;
        }
        
        var index = 0; //切换到的目标按钮序号

        for (var i = 0; i < _cacheList.Count; i++)
        {
            if (_cacheList[i].IsSelect) index = i;
        }

        index = (index + 1) % _cacheList.Count;

        _cacheList[index].OnClickElement();
    }

    protected override void Uninitialize()
    {
        // Detaches the listeners that Initialize added to the close button and the four arrow
        // buttons.
        base.Uninitialize();

        Button_Close.onClick.RemoveAllListeners();

        Button_LT.onClick.RemoveAllListeners();

        Button_RT.onClick.RemoveAllListeners();

        Button_LB.onClick.RemoveAllListeners();

        Button_RB.onClick.RemoveAllListeners();
    }
    #endregion

    #region public

    public bool LookExpCheack()
    {
        // Gates the experience tab: always true in the hall, when there is no GameWorld, and
        // inside a game world true only when CurRole is the scene hero.
        if (!Singleton<GameWorld>.HasInstance)
        {
            //大厅
            {
                return true;
            }

        }
        else
        {
            if (BattleHelper.SceneHeroInfo != CurRole)
            {
                return false;
            }
        }

        return true;
    }
    
    private void Update()
    {
        // Polls input every frame while the panel is open and CanSwitch allows it. Common_Switch
        // cycles tabs, positive to the next and negative to the previous. Option Switch cycles
        // roles, but only while the role arrows are active in the hierarchy, which InitRoleList
        // limits to lists of two or more.
        if (IsOpen)
        {
            if (!CanSwitch())
            {
                return;
            }
            
            if (KeyboardEventManager.Instance.CurPlayer.GetButtonDown("Common_Switch"))
            {
                OnClick_RB();
            }
            else if (KeyboardEventManager.Instance.CurPlayer.GetNegativeButtonDown("Common_Switch"))
            {
                OnClick_LB();
            }

            if (Trans_SwitchRole.gameObject.activeInHierarchy)
            {
                if (KeyboardEventManager.Instance.CurPlayer.GetButtonDown("Option Switch"))
                {
                    OnClick_RT();
                }
                else if (KeyboardEventManager.Instance.CurPlayer.GetNegativeButtonDown("Option Switch"))
                {
                    OnClick_LT();
                }
            }

        }

    }
    
    public bool CanSwitch()
    {
        // Blocks keyboard switching while the record panel is open or the career panel shows its
        // additional popup, so tab and role changes do not happen beneath them.
        if (PrefabSingleton<UIAvgRecordPanel>.HasInstance)
        {
            if (PrefabSingleton<UIAvgRecordPanel>.Instance.IsOpen)
            {
                return false;
            }
        }

        if (PrefabSingleton<UICharacterCareerInfoPanel>.HasInstance)
        {
            if (PrefabSingleton<UICharacterCareerInfoPanel>.Instance.IsOpen)
            {
                if (PrefabSingleton<UICharacterCareerInfoPanel>.Instance.Trans_AdditionalPopup.gameObject.activeSelf)
                {
                    return false;
                }
            }
        }

        return true;
    }
    #endregion

    #region 面板Sort Order管理

    /// <summary>
    /// Reading or writing this changes the order RestPanelSortOrder restores; it starts as the
    /// canvas order captured in Initialize.
    /// </summary>
    public int DefaultSortLayer
    {
        get
        {
            return _defaultSortOrder;
        }
        set
        {
            _defaultSortOrder = value;
        }
    }

    //直接设定当前面板SortingOrder
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        //首先设置为目标的order
        _panelCanvas.sortingOrder = tarSortOrder;
        // Child canvases go above the panel: a target of 10 gives 11 to the close button, switch
        // arrows and title background, and 12 to the title buttons so they draw over the title
        // background.
        var renderSortOrder = tarSortOrder + 1;

        var transformImageBgCanvasCloseButton =
            Button_Close.gameObject.transform.GetComponent<Canvas>();
        var transformTransSwitchInfo =
            Trans_SwitchInfo.gameObject.transform.GetComponent<Canvas>();
        var transformImageTitleCanvasBG =
           Image_BG_Title.gameObject.transform.GetComponent<Canvas>();
        var transformTransTitleButtonsCanvas =
            Trans_TitleButtons.gameObject.transform.GetComponent<Canvas>();

        transformImageBgCanvasCloseButton.sortingOrder = renderSortOrder;
        transformTransSwitchInfo.sortingOrder = renderSortOrder;
        transformImageTitleCanvasBG.sortingOrder = renderSortOrder;
        transformTransTitleButtonsCanvas.sortingOrder = renderSortOrder+1;
    }

    public void RestPanelSortOrder()
    {
        //首先设置为目标的order
        _panelCanvas.sortingOrder = _defaultSortOrder;
        // Same layout as SetPanelTarSortOrder but based on the cached default: a default of 5
        // gives 5, 6 and 7.
        var renderSortOrder = _defaultSortOrder + 1;

        var transformImageBgCanvasCloseButton =
            Button_Close.gameObject.transform.GetComponent<Canvas>();
        var transformTransSwitchInfo =
            Trans_SwitchInfo.gameObject.transform.GetComponent<Canvas>();
        var transformImageTitleCanvasBG =
            Image_BG_Title.gameObject.transform.GetComponent<Canvas>();
        var transformTransTitleButtonsCanvas =
            Trans_TitleButtons.gameObject.transform.GetComponent<Canvas>();

        transformImageBgCanvasCloseButton.sortingOrder = renderSortOrder;
        transformTransSwitchInfo.sortingOrder = renderSortOrder;
        transformImageTitleCanvasBG.sortingOrder = renderSortOrder;
        transformTransTitleButtonsCanvas.sortingOrder = renderSortOrder + 1;
    }

    public void ResetPanelsSortOrder()
    {
        // Restores this panel first, then each instantiated sub panel through its own
        // ResetPanelSortOrder.
        RestPanelSortOrder();

        if (PrefabSingleton<UICharacterBaseExperienceInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterBaseExperienceInfoPanel>.Instance.ResetPanelSortOrder();
        }

        if (PrefabSingleton<UICharacterBaseInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterBaseInfoPanel>.Instance.ResetPanelSortOrder();
        }

        if (PrefabSingleton<UICharacterMagicInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterMagicInfoPanel>.Instance.ResetPanelSortOrder();
        }

        if (PrefabSingleton<UICharacterMythicalItemInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterMythicalItemInfoPanel>.Instance.ResetPanelSortOrder();
        }

        if (PrefabSingleton<UICharacterSkillInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterSkillInfoPanel>.Instance.ResetPanelSortOrder();
        }

        if (PrefabSingleton<UICharacterSpecailSkillInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterSpecailSkillInfoPanel>.Instance.ResetPanelSortOrder();
        }

        if (PrefabSingleton<UICharacterTraitInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterTraitInfoPanel>.Instance.ResetPanelSortOrder();
        }
        if (PrefabSingleton<UICharacterCareerInfoPanel>.HasInstance)
        {
            PrefabSingleton<UICharacterCareerInfoPanel>.Instance.ResetPanelSortOrder();
        }
    }

    public async Task SetPanelsSortOrder(int tarSortOrder)
    {
        // Keeps this panel at tarSortOrder and each instantiated sub panel at tarSortOrder + 1,
        // reapplying once per frame so sub panels created or reopened later still pick it up. The
        // task finishes only after Close clears IsOpen and returns at once if the panel is closed,
        // so awaiting it holds the caller until then.
        while (IsOpen)
        {
            var childTarSortOrder = tarSortOrder + 1;

            SetPanelTarSortOrder(tarSortOrder);

            if (PrefabSingleton<UICharacterBaseExperienceInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterBaseExperienceInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            if (PrefabSingleton<UICharacterBaseInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterBaseInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            if (PrefabSingleton<UICharacterMagicInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterMagicInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            if (PrefabSingleton<UICharacterMythicalItemInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterMythicalItemInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            if (PrefabSingleton<UICharacterSkillInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterSkillInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            if (PrefabSingleton<UICharacterSpecailSkillInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterSpecailSkillInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            if (PrefabSingleton<UICharacterTraitInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterTraitInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            if (PrefabSingleton<UICharacterCareerInfoPanel>.HasInstance)
            {
                PrefabSingleton<UICharacterCareerInfoPanel>.Instance
                    .SetPanelTarSortOrder(childTarSortOrder);
            }

            await new WaitForEndOfFrame();
        }
    }
    #endregion

    #region 菜单打开逻辑
    public void OpenMenuPanel()
    {
        // Toggles the module menu only when UIRoot allows key-opened panels; the menu is opened
        // for the scene hero, not for CurRole.
        if (!PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel)
            return;
        //菜单已打开则关闭，否则打开菜单
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
        }
        else
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo,
                UIModuleMenuPanel.EInfoPanelType.NewCharacterInfo);
        }
    }
    #endregion
}
