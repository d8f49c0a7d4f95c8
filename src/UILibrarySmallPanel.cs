/*
 * Shows the library roles as small pooled cards for picking one and hands the pick back through a
 * callback. Open stores the preselected role and the callback, registers the panel with UIRoot and
 * builds one card per library role except "editorRole", marking the card whose role equals the
 * preselected one. Clicking a card that has data stores its role, invokes the callback and closes;
 * clicking the big background or pressing escape closes without a pick. Close recycles every card
 * and unregisters the panel.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UILibrarySmallPanel/UILibrarySmallPanel")]
[AsyncLoadEnable(false)]
public class UILibrarySmallPanel : PrefabSingleton<UILibrarySmallPanel>
{
    #region 成员变量

    /// <summary>
    /// 当前选中的角色
    /// </summary>
    public RoleLibraryData CurRole;
    public bool IsOpen = false;
    public List<UIRoleCardSmallElement> RoleCardList = new List<UIRoleCardSmallElement>();
    /// <summary>
    /// Replaced on every Open, so an open without a callback drops the one from an earlier open.
    /// </summary>
    public UnityAction<RoleLibraryData> Callback;

    #endregion

    #region 脚本工具生成的代码

    public FastPrefabPool Pool_Role;
    public Animator Anim_Content;
    public Image Image_BigBG;
    public Button Button_BigBG;
    public Text Text_Title;
    public Transform Trans_Info;
    public ScrollRect ScrollView_Lib;

    protected override void Awake()
    {
        Pool_Role = gameObject.transform.Find("Pool_Role").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BigBG = gameObject.transform.Find("Anim_Content/Image_BigBG").GetComponent<Image>();
        Button_BigBG = gameObject.transform.Find("Anim_Content/Image_BigBG/Button_BigBG").GetComponent<Button>();
        Text_Title = gameObject.transform.Find("Anim_Content/BG/Text_Title").GetComponent<Text>();
        Trans_Info = gameObject.transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        ScrollView_Lib = gameObject.transform.Find("Anim_Content/Trans_Info/ScrollView_Lib").GetComponent<ScrollRect>();
        base.Awake();
    }

    #endregion


    public void OnKeyDownEscape()
    {
        OnCloseClick();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Initialize()
    {
        // Old listeners are removed first so repeated Initialize calls leave a single close
        // handler on the background.
        Button_BigBG.onClick.RemoveAllListeners();
        Button_BigBG.onClick.AddListener(() =>
        {
            OnCloseClick();
        });
    }

    public void Open(RoleLibraryData libraryData=null,UnityAction<RoleLibraryData>callback=null)
    {
        // CurRole starts as the preselected role and decides which card is built marked; null
        // marks no card.
        CurRole = libraryData;
        PrefabSingleton<UIHallPanel>.Instance.ActivePosContent(false);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);
        Callback = callback;
        FreshCard();
    }

    #region Card

    public void FreshCard()
    {
        _ClearRoleCard();
        _FreshLibrary();
    }

    private void _FreshLibrary()
    {
        for (int i = 0; i < Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles.Count; i++)
        {
            var role = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles[i];
            if (role.Key == "editorRole") continue;
            var element = Pool_Role.Alloc<UIRoleCardSmallElement>();
            // OnCardClick fills two callback slots, and the last argument marks the card whose
            // role compares equal to CurRole.
            element.Fresh(OnCardClick, OnCardClick, ActiveElementFrame, role, CurRole == role);
            RoleCardList.Add(element);
        }
    }


    /// <summary>
    /// 卡牌选中框切换
    /// </summary>
    /// <param name="element"></param>
    public void ActiveElementFrame(UIRoleCardSmallElement element)
    {
        // Only the given card's frame is turned on; null turns every frame off.
        for (var i = 0; i < RoleCardList.Count; i++)
        {
            var resultItem = RoleCardList[i];
            resultItem.ActiveFrame(resultItem == element);
        }
    }

    public void OnCardClick(UIRoleCardSmallElement element)
    {
        // A card without data is ignored, leaving the panel open and the callback uncalled.
        if (element.Data == null)
        {
            return;
        }

        CurRole = element.Data;
        // The callback runs before Close, while the cards are still allocated and the panel still
        // registered.
        Callback?.Invoke(CurRole);
        OnCloseClick();
    }

    #endregion

    public void OnCloseClick()
    {
        Close();
    }

    #region UI状态


    public void Close()
    {
        _ClearRoleCard();
        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    private void _ClearRoleCard()
    {
        // Cards are returned to the pool before the list is emptied, so each rebuild starts from
        // an empty list.
        RoleCardList.ForEach(panel => Pool_Role.Recycle(panel.transform));
        RoleCardList.Clear();
    }

    #endregion
}
