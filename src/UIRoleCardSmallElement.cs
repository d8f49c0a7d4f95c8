/*
 * Shows one role as a small card with head icon, name and profession, and routes clicks, hovers
 * and selects to callbacks supplied by its owner. Fresh stores those callbacks and the role,
 * starts the asynchronous icon and text load, and sets the selected or unselected background.
 * ChangeBG handles the background and ActiveFrame handles the frame, and the element keeps no
 * selected flag of its own.
 */
using System;
using Cysharp.Threading.Tasks;
using GamePlayEvent;
using LitJson;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class UIRoleCardSmallElement : MonoBehaviour
{
    public RoleLibraryData Data;
    /// <summary>
    /// Callbacks from the last Fresh with a non-null role; each is invoked with this card and
    /// skipped while null.
    /// </summary>
    private UnityAction<UIRoleCardSmallElement> _onClickRole;
    private UnityAction<UIRoleCardSmallElement> _onSelectEvent;
    private UnityAction<UIRoleCardSmallElement> _onPointEnterEvent;

    public Transform Trans_Normal;
    public Transform Trans_UnSelect;
    public Transform Trans_Select;
    public Transform Trans_Info;
    public Text Text_RoleName;
    public Text Text_CareerName;
    public Image Image_Icon_Mask;
    public Image Image_Icon;
    public LimitedButton LimitedButton_Click;
    public Animator Anim_Select;
    public Image Image_Frame;

    // Start is called before the first frame update
    private void Start()
    {
        // Clearing first keeps OnClickRole as the only runtime listener.
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener((() => { OnClickRole(); }));
    }

    private void _PlaySound()
    {
        //确认音
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }

    /// <summary>
    /// A null role returns before anything changes, so the previous callbacks and content stay.
    /// Anim_Select is hidden on every refresh.
    /// </summary>
    public void Fresh(UnityAction<UIRoleCardSmallElement> onClickRole, UnityAction<UIRoleCardSmallElement> onSelectEvent,
        UnityAction<UIRoleCardSmallElement> onPointEnterEvent, RoleLibraryData role, bool isSelected)
    {
        if (role == null)
            return;
        _onClickRole = onClickRole;
        _onSelectEvent = onSelectEvent;
        _onPointEnterEvent = onPointEnterEvent;
        Anim_Select.gameObject.SetActive(false);

        Data = role;
        // FreshMessageInfo is async void and not awaited, so ChangeBG runs at once while the icon
        // and texts arrive later.
        FreshMessageInfo(role);
        ChangeBG(isSelected);
    }
    
    /// <summary>
    /// Loads the head icon and sets it to native size, then waits for the end of the frame before
    /// filling the localized name and profession. The profession line is hidden when its InputText
    /// is null or empty.
    /// </summary>
    public async void FreshMessageInfo(RoleLibraryData role)
    {
        var baseInfo = role.BaseData;
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(baseInfo.HeadIcon, (o) => { loadSpr = o; });
        Image_Icon.sprite = loadSpr;
        Image_Icon.SetNativeSize();
        await new UnityEngine.WaitForEndOfFrame();
        GameHelper.SetLocalization(Text_RoleName, baseInfo.Name);
        GameHelper.SetLocalization(Text_CareerName, baseInfo.ProfessionName);
        Text_CareerName.gameObject.SetActive(!string.IsNullOrEmpty(baseInfo.ProfessionName.InputText));
    }

    public void OnClickRole()
    {
        _onClickRole?.Invoke(this);
    }

    public void OnPointEnter()
    {
        _onPointEnterEvent?.Invoke(this);
    }

    public void OnSelect()
    {
        _onSelectEvent?.Invoke(this);
    }

    /// <summary>
    /// Toggles only the frame; the background stays as ChangeBG left it.
    /// </summary>
    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Exactly one of the two backgrounds is visible.
    /// </summary>
    public void ChangeBG(bool isSelected)
    {
        Trans_Select.gameObject.SetActive(isSelected);
        Trans_UnSelect.gameObject.SetActive(!isSelected);
    }

    /// <summary>
    /// Widgets are found by fixed paths: the info widgets under Trans_Normal, and the button,
    /// selection animator and frame under Button.
    /// </summary>
    public void Awake()
    {
        Trans_Normal = (UnityEngine.Transform)this.gameObject.transform.Find("Trans_Normal").GetComponent<UnityEngine.Transform>();
        Trans_UnSelect = (UnityEngine.Transform)this.gameObject.transform.Find("Trans_Normal/Trans_UnSelect").GetComponent<UnityEngine.Transform>();
        Trans_Select = (UnityEngine.Transform)this.gameObject.transform.Find("Trans_Normal/Trans_Select").GetComponent<UnityEngine.Transform>();
        Trans_Info = (UnityEngine.Transform)this.gameObject.transform.Find("Trans_Normal/Trans_Info").GetComponent<UnityEngine.Transform>();
        Text_RoleName = (UnityEngine.UI.Text)this.gameObject.transform.Find("Trans_Normal/Trans_Info/Text_RoleName").GetComponent<UnityEngine.UI.Text>();
        Text_CareerName = (UnityEngine.UI.Text)this.gameObject.transform.Find("Trans_Normal/Trans_Info/Text_CareerName").GetComponent<UnityEngine.UI.Text>();
        Image_Icon_Mask = (UnityEngine.UI.Image)this.gameObject.transform.Find("Trans_Normal/Trans_Info/Image_Icon_Mask").GetComponent<UnityEngine.UI.Image>();
        Image_Icon = (UnityEngine.UI.Image)this.gameObject.transform.Find("Trans_Normal/Trans_Info/Image_Icon_Mask/Offset/Image_Icon").GetComponent<UnityEngine.UI.Image>();
        LimitedButton_Click = (LimitedButton)this.gameObject.transform.Find("Button/LimitedButton_Click").GetComponent<LimitedButton>();
        Anim_Select = (UnityEngine.Animator)this.gameObject.transform.Find("Button/Anim_Select").GetComponent<UnityEngine.Animator>();
        Image_Frame = (UnityEngine.UI.Image)this.gameObject.transform.Find("Button/Anim_Select/Image_Frame").GetComponent<UnityEngine.UI.Image>();
    }
}
