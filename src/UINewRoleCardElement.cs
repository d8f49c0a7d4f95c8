/*
 * Draws one role card in a scrolling list, or an "add" placeholder in its place. Fresh stores the
 * callbacks, the role and its flags, sets the state overlay, and then starts the async
 * FreshMessageInfo. FreshMessageInfo applies the background through ChangeBG, loads the head icon,
 * and fills in the name, career and partner lock info. FreshInCreate skips the role and only shows
 * the add entry. Both entry points store the ScrollRect that the drag and scroll handlers forward
 * to, and _freshVersion makes sure that only the newest async fill writes to the card.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UINewRoleCardElement : MonoBehaviour
{
    //任务是否选中删除
    private bool _isSelected = false;
    /// <summary>
    /// Read by ChangeBG to choose between the select and unselect images. Setting it does not
    /// redraw the card, so call ChangeBG afterwards.
    /// </summary>
    public bool IsSelected { get => _isSelected; set => _isSelected = value; }

    //是否阵容中
    private bool _isInTeam = false;
    /// <summary>
    /// Only matters when EElementBelongTo is RoleSelect, where it also shows the chosen background
    /// pair.
    /// </summary>
    public bool IsInTeam { get => _isInTeam; set => _isInTeam = value; }

    /// <summary>
    /// 是否已完成
    /// </summary>
    public bool IsFinish = false;
    /// <summary>
    /// 是否模组中
    /// </summary>
    public bool IsInModule = false;

    /// <summary>
    /// When false, FreshMessageInfo never touches Image_OverLimit, so a reused card keeps whatever
    /// over-limit state it showed last.
    /// </summary>
    public bool IsShowTraitOverLimit = false;

    //点击元素所属面板
    public EUINewRoleCardElementBelong EElementBelongTo = EUINewRoleCardElementBelong.None;

    public RoleLibraryData Data;

    //事件
    private UnityAction<UINewRoleCardElement> _onClickRole = null;
    /// <summary>
    /// Set by both FreshInCreate and Fresh, and invoked by OnSelected.
    /// </summary>
    private UnityAction<UINewRoleCardElement> _onSelectEvent = null;
    /// <summary>
    /// Only Fresh assigns this. FreshInCreate leaves whatever an earlier Fresh stored.
    /// </summary>
    private UnityAction<UINewRoleCardElement> _onPointEnterEvent = null;
    /// <summary>
    /// Incremented on every FreshMessageInfo call. Each call keeps its own copy and compares it
    /// after every await, so a superseded call stops writing to the UI.
    /// </summary>
    private int _freshVersion = 0;
    /// <summary>
    /// Target of the forwarded drag and scroll events. FreshInCreate or Fresh must run before any
    /// OnButton handler fires, or the call hits a null reference.
    /// </summary>
    private ScrollRect _scrollRect;

    public Transform Trans_NormalBG;
    public UIImageSwitch ImageSwitch_normalselect;
    public UIImageSwitch ImageSwitch_normalunselect;
    public Transform Trans_ChosenBG;
    public Image Image_Chosen_BG_unselect;
    public Image Image_Chosen_BG_select;
    public Transform Trans_Normal;
    public Transform Trans_State;
    public Text Text_State;
    public Transform Trans_Info;
    public Image Image_Icon;
    public Text Text_RoleName;
    public Text Text_CareerName;
    public Image Image_OverLimit;
    public Transform Trans_Add;
    public Button Button_Click;
    public Transform Trans_Partner;
    public Text Text_UnLockModule;
    public Image Image_Lock;
    public Image Image_Frame;

    //新建查看时的创建方法
    public void FreshInCreate(UnityAction clickAction, UnityAction<UINewRoleCardElement> onSelectEvent)
    {
        // In create mode the scroll rect comes from the library panel singleton instead of a
        // parameter.
        _scrollRect = PrefabSingleton<UILibraryPanel>.Instance.ScrollView_Lib;
        ActiveFrame(false);

        // Hides the role content and shows the add placeholder in its place.
        Trans_Normal.gameObject.SetActive(false);
        Trans_Add.gameObject.SetActive(true);
        // Clearing first keeps exactly one handler on a card that is refreshed again. Without it,
        // each refresh would add another click sound and callback.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            clickAction?.Invoke();
        });
        _onSelectEvent = onSelectEvent;
    }

    //填充角色信息
    public async void FreshMessageInfo(RoleLibraryData role)
    {
        // Example: two quick calls get versions 1 and 2. When the first resumes, _freshVersion is
        // already 2, so it returns without writing.
        int version = ++_freshVersion;
        // The background is updated and the career text is cleared before any await, so the old
        // career name is not shown while the icon loads.
        ChangeBG();
        Text_CareerName.text = "";
        HeroRoleData baseData = role.BaseData;
        // Awaiting the icon load lets a later Fresh start before this one finishes, so an older
        // call stops here once a newer one has started.
        Sprite loadSpr = null; await ResourceLibraryHelper.GetResLoad(baseData.HeadIcon, (o) => loadSpr = o);
        if (version != _freshVersion) return;

        PartnerLibraryData pData = role as PartnerLibraryData;
        Image_Lock.gameObject.SetActive(pData != null);
        // 0 for a plain role and 1 for a partner. The same index is used on both background image
        // switches below.
        var lockType = pData == null ? 0 : 1;
        // The partner overlay shows only for a partner that is still locked. The module name is
        // written only if the module lookup returns something; otherwise the text keeps its
        // previous value.
        Trans_Partner.gameObject.SetActive(pData != null && !pData.Unlock);
        if (pData != null)
        {
            var module = Singleton<HallWorld>.Instance.GetModule(pData.ModuleKey);
            if (module != null) GameHelper.SetLocalization(Text_UnLockModule, module.Name);
        }
        ImageSwitch_normalselect.SetImage(lockType);
        ImageSwitch_normalunselect.SetImage(lockType);
        Image_Icon.sprite = loadSpr;
        // Resizing runs only when a sprite was loaded. A null result is still assigned, which
        // clears the icon.
        if (loadSpr != null) GameHelper.AdjustImage(Image_Icon, new Vector2(64f, 64f));
        GameHelper.SetLocalization(Text_RoleName, baseData.Name);

        // Career text is filled one frame later. The version is checked again because another
        // Fresh may have started during that wait.
        await new WaitForEndOfFrame();
        if (version != _freshVersion) return;
        if (baseData.ProfessionName != null)
        {
            GameHelper.SetLocalization(Text_CareerName, baseData.ProfessionName);
            // If localization leaves the text empty, ProfessionName.GetValue() is shown directly
            // instead.
            if (string.IsNullOrEmpty(Text_CareerName.text))
            {
                Text_CareerName.text = baseData.ProfessionName.GetValue();
            }
        }

        //特性上限
        if (IsShowTraitOverLimit) Image_OverLimit.gameObject.SetActive(baseData.IsTraitOverLimit);
    }

    //设置Role状态遮罩
    private void _SetStateInfo(ERoleCardState state = ERoleCardState.None)
    {
        // Any state other than None shows the overlay. Only InModule and Finish set its text; any
        // other value keeps the text already there.
        bool active = state != ERoleCardState.None;
        switch (state)
        {
            case ERoleCardState.InModule:
                GameHelper.SetLocalization(Text_State, "调查中");
                break;
            case ERoleCardState.Finish:
                GameHelper.SetLocalization(Text_State, "调查结束");
                break;
        }
        Trans_State.gameObject.SetActive(active);
    }

    //阵容
    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    //根据目标改变BG显示
    public void ChangeBG()
    {
        switch (EElementBelongTo)
        {
            case EUINewRoleCardElementBelong.RoleSelect:
                // A team member in role select shows both the normal and chosen backgrounds, and
                // each select/unselect pair follows _isSelected.
                if (_isInTeam)
                {
                    Trans_NormalBG.gameObject.SetActive(true);
                    Trans_ChosenBG.gameObject.SetActive(true);
                    ImageSwitch_normalselect.gameObject.SetActive(_isSelected);
                    ImageSwitch_normalunselect.gameObject.SetActive(!_isSelected);
                    Image_Chosen_BG_select.gameObject.SetActive(_isSelected);
                    Image_Chosen_BG_unselect.gameObject.SetActive(!_isSelected);
                }
                else
                {
                    Trans_NormalBG.gameObject.SetActive(true);
                    Trans_ChosenBG.gameObject.SetActive(false);
                    ImageSwitch_normalselect.gameObject.SetActive(_isSelected);
                    ImageSwitch_normalunselect.gameObject.SetActive(!_isSelected);
                    Image_Chosen_BG_select.gameObject.SetActive(false);
                    Image_Chosen_BG_unselect.gameObject.SetActive(false);
                }
                break;
            // Library and Partner share the layout of a role-select card that is not in the team:
            // normal background only.
            case EUINewRoleCardElementBelong.Library:
            case EUINewRoleCardElementBelong.Partner:
                Trans_NormalBG.gameObject.SetActive(true);
                Trans_ChosenBG.gameObject.SetActive(false);
                ImageSwitch_normalselect.gameObject.SetActive(_isSelected);
                ImageSwitch_normalunselect.gameObject.SetActive(!_isSelected);
                Image_Chosen_BG_select.gameObject.SetActive(false);
                Image_Chosen_BG_unselect.gameObject.SetActive(false);
                break;
            // None and any unlisted value leave every background object untouched.
            default:
                break;
        }
    }

    //选中
    public void OnSelected()
    {
        // Notifies the owner through whichever select callback the last FreshInCreate or Fresh
        // stored.
        _onSelectEvent?.Invoke(this);
    }

    //Hover
    public void OnPointEnter()
    {
        _onPointEnterEvent?.Invoke(this);
    }

    //填充方法
    public void Fresh(UnityAction<UINewRoleCardElement> onClickRole, UnityAction<UINewRoleCardElement> onSelectEvent, UnityAction<UINewRoleCardElement> onPointEnterEvent,
        RoleLibraryData role, ScrollRect scrollRect, EUINewRoleCardElementBelong Ebelong = EUINewRoleCardElementBelong.None,
        bool finish = false, bool inModule = false, bool isShowTraitOverLimit = false)
    {
        // A null role returns before anything changes, so the card keeps its previous content and
        // callbacks.
        if (role == null) return;
        _scrollRect = scrollRect;
        ActiveFrame(false);

        Trans_Normal.gameObject.SetActive(true);
        Trans_Add.gameObject.SetActive(false);
        _onClickRole = onClickRole;
        _onSelectEvent = onSelectEvent;
        _onPointEnterEvent = onPointEnterEvent;
        EElementBelongTo = Ebelong;
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // Reads _onClickRole when the click happens, so it always uses the callback from the
            // latest Fresh.
            _onClickRole?.Invoke(this);
        });

        Data = role;
        IsInModule = inModule;
        IsFinish = finish;
        IsShowTraitOverLimit = isShowTraitOverLimit;
        ERoleCardState state = ERoleCardState.None;
        // InModule wins over Finish: with inModule and finish both true, the overlay shows the
        // InModule text.
        if (inModule) state = ERoleCardState.InModule;
        else if (finish) state = ERoleCardState.Finish;
        _SetStateInfo(state);
        // FreshMessageInfo is not awaited, so Fresh returns before the icon, name and career are
        // filled.
        FreshMessageInfo(role);
    }

    //开始拖拽
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        // Passes the pointer event to the stored ScrollRect so that dragging which starts on the
        // card moves the list. The cast yields null for event data that is not a PointerEventData.
        // The three handlers below do the same for end drag, scroll and drag.
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }
    //结束拖拽
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }
    //滑动
    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }
    //光标
    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }
    

    /// <summary>
    /// Looks up every reference by child path. Renaming or moving a child in the prefab makes Find
    /// return null, and the GetComponent call on it then throws.
    /// </summary>
    public void Awake()
    {
        Trans_NormalBG = transform.Find("Trans_NormalBG").GetComponent<Transform>();
        ImageSwitch_normalselect = transform.Find("Trans_NormalBG/ImageSwitch_normalselect").GetComponent<global::UIImageSwitch>();
        ImageSwitch_normalunselect = transform.Find("Trans_NormalBG/ImageSwitch_normalunselect").GetComponent<global::UIImageSwitch>();
        Trans_ChosenBG = transform.Find("Trans_ChosenBG").GetComponent<Transform>();
        Image_Chosen_BG_unselect = transform.Find("Trans_ChosenBG/Image_Chosen_BG_unselect").GetComponent<Image>();
        Image_Chosen_BG_select = transform.Find("Trans_ChosenBG/Image_Chosen_BG_select").GetComponent<Image>();
        Trans_Normal = transform.Find("Trans_Normal").GetComponent<Transform>();
        Trans_State = transform.Find("Trans_Normal/Trans_State").GetComponent<Transform>();
        Text_State = transform.Find("Trans_Normal/Trans_State/Text_State").GetComponent<Text>();
        Trans_Info = transform.Find("Trans_Normal/Trans_Info").GetComponent<Transform>();
        Image_Icon = transform.Find("Trans_Normal/Trans_Info/Image_Icon").GetComponent<Image>();
        Text_RoleName = transform.Find("Trans_Normal/Trans_Info/Text_RoleName").GetComponent<Text>();
        Text_CareerName = transform.Find("Trans_Normal/Trans_Info/Text_CareerName").GetComponent<Text>();
        Image_OverLimit = transform.Find("Trans_Normal/Image_OverLimit").GetComponent<Image>();
        Trans_Add = transform.Find("Trans_Add").GetComponent<Transform>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
        Trans_Partner = transform.Find("Trans_Partner").GetComponent<Transform>();
        Text_UnLockModule = transform.Find("Trans_Partner/LockInfo/Text_UnLockModule").GetComponent<Text>();
        Image_Lock = transform.Find("Trans_Partner/LockInfo/Image_Lock").GetComponent<Image>();
        Image_Frame = transform.Find("Image_Frame").GetComponent<Image>();
    }
}
