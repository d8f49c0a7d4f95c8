/*
 * Shows one team role's portrait, name, HP and sanity on a card and passes clicks to
 * UITeamInfoPanel. Fresh first tells the panel this card is deselected and clears option buttons.
 * It then waits for the head icon to load and drops the result if a newer call has replaced the
 * role. After that it fills the text and sliders and wires the role button. CreatBtnFunc adds
 * pooled option buttons that ask the panel to add or switch a battle role at a given index, and
 * ClearBtnEles returns every one of them to the pool.
 */
using System.Collections.Generic;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITeamRoleElement : MonoBehaviour
{
    /// <summary>
    /// Option buttons taken from Pool_BtnElement by CreatBtnFunc; ClearBtnEles recycles each entry
    /// and empties the list, so every entry must have come from that pool.
    /// </summary>
    private List<UITeamRoleBtnElement> _btnElements = new List<UITeamRoleBtnElement>();
    [HideInInspector] public RoleData TeamRole;
    [HideInInspector] public RoleModel teamRoleModel;
    [HideInInspector] public BattleRole EleRole;
    /// <summary>
    /// Set from the index argument of Fresh.
    /// </summary>
    public int RoleListIndex;
    public Sprite DefaultIcon;

    public FastPrefabPool Pool_BtnElement;
    public Image Image_BG;
    public Image Image_IconMask;
    public Image Image_RoleIcon;
    public Transform Trans_BasicInfoContent;
    public Image Image_HpMask;
    public Slider Slider_HP;
    public Image Image_SanMask;
    public Slider Slider_San;
    public Text Text_CurHp;
    public Text Text_MaxHp;
    public Text Text_CurSan;
    public Text Text_MaxSan;
    public Text Text_RoleNameTxt;
    public Button Button_RoleBtn;
    public Image Image_BtnBg;

    //设置
    public async void Fresh(BattleRole role,int index)
    {
        if (role == null || role.Data == null)
        {
            Debug.LogError("role为空");
            return;
        }
        PrefabSingleton<UITeamInfoPanel>.Instance.SwitchSelectState(false,this);
        ClearBtnEles();
        EleRole = role;
        TeamRole = role.Data;
        RoleListIndex = index;
        SwitchSelectState(false);

        // Filled by the load callback; it stays null if no sprite arrives, and then DefaultIcon is
        // used.
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(TeamRole.HeadIcon,spr =>
        {
            loadSpr = spr;
        });
        // As in the teammate card, a result whose role a later call has replaced in EleRole is
        // stale and is dropped.
        if (EleRole != role)
        {
            return;
        }
        var icon = loadSpr;
        if (icon == null)
        {
            icon = DefaultIcon;
        }
        Image_RoleIcon.sprite = icon;
        var config = TeamRole.ConfigData;
        // Prefers the localized character name from the config and falls back to the raw role name
        // when the config or its name is missing.
        if (config != null && config.CharacterName != null)
        {
            Text_RoleNameTxt.SetLocalization(config.CharacterName);
        }
        else
        {
            Text_RoleNameTxt.text = TeamRole.Name;
        }
        

        //设置HP和San     
        int curHp = TeamRole.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
        int maxHp = TeamRole.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
        Text_CurHp.text = curHp.ToString();
        Text_MaxHp.text = maxHp.ToString();
        // Both values are cast to float so the ratio is not truncated by integer division; for
        // example, 45 HP of 60 gives 0.75 rather than 0.
        Slider_HP.value = (float)curHp / (float)maxHp;
        
        int curSan = TeamRole.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
        int maxSan = TeamRole.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan);
        Text_CurSan.text = curSan.ToString();
        Text_MaxSan.text = maxSan.ToString();
        Slider_San.value = (float)curSan / (float)maxSan;
        // Option buttons may have been created by CreatBtnFunc while the icon was loading, so they
        // are cleared again here before the card is used.
        ClearBtnEles();
        // Removing listeners first keeps repeated Fresh calls from stacking several
        // OnClickTeamRole handlers on the same button.
        Button_RoleBtn.onClick.RemoveAllListeners();
        Button_RoleBtn.onClick.AddListener(OnClickTeamRole);
    }

    /// <summary>
    /// The select argument is not read; every call only recycles the option buttons.
    /// </summary>
    public void SwitchSelectState(bool select)
    {
        ClearBtnEles();
    }

    /// <summary>
    /// Plays the normal button sound, then hands this card to the panel, which decides what
    /// selection means.
    /// </summary>
    public void OnClickTeamRole()
    {
        var audioManager = PrefabSingleton<AudioManager>.Instance;
        audioManager.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false, null);
        PrefabSingleton<UITeamInfoPanel>.Instance.OnClickSelectTeamRole(this);
    }

    //快速创建指定按钮功能
    public void CreatBtnFunc(string keyParOne, int tarIndex,bool isReplace)
    {
        var btnEle = Pool_BtnElement.Alloc<UITeamRoleBtnElement>();
        btnEle.Fresh(keyParOne, () =>
        {
            if(isReplace) PrefabSingleton<UITeamInfoPanel>.Instance.OnClickSwitchBattleRole(tarIndex);
            else PrefabSingleton<UITeamInfoPanel>.Instance.OnClickAddBattleRole(tarIndex);
        });
        _btnElements.Add(btnEle);
    }

    /// <summary>
    /// Recycling goes through each element's transform; the list is cleared afterwards so the same
    /// element is not recycled twice.
    /// </summary>
    public void ClearBtnEles()
    {
        for (var i = 0; i < _btnElements.Count; i++)
        {
            Pool_BtnElement.Recycle(_btnElements[i].transform);
        }
        _btnElements.Clear();
    }

    /// <summary>
    /// Gives UI focus to the role button and reports the selected state to the panel.
    /// </summary>
    public void OnSelect()
    {
        Button_RoleBtn.Select();
        PrefabSingleton<UITeamInfoPanel>.Instance.SwitchSelectState(true,this);
    }

    public void OnDeSelect()
    {
        PrefabSingleton<UITeamInfoPanel>.Instance.SwitchSelectState(false,this);
    }

    /// <summary>
    /// Child paths are fixed. If a child is renamed, Find returns null and the GetComponent call on
    /// it throws.
    /// </summary>
    public void Awake()
    {
        Pool_BtnElement = gameObject.transform.Find("Pool_BtnElement").GetComponent<FastPrefabPool>();
        Image_BG = gameObject.transform.Find("Image_BG").GetComponent<Image>();
        Image_IconMask = gameObject.transform.Find("Image_IconMask").GetComponent<Image>();
        Image_RoleIcon = gameObject.transform.Find("Image_IconMask/Image_RoleIcon").GetComponent<Image>();
        Trans_BasicInfoContent = gameObject.transform.Find("Trans_BasicInfoContent").GetComponent<Transform>();
        Image_HpMask = gameObject.transform.Find("Trans_BasicInfoContent/Image_HpMask").GetComponent<Image>();
        Slider_HP = gameObject.transform.Find("Trans_BasicInfoContent/Image_HpMask/Slider_HP").GetComponent<Slider>();
        Image_SanMask = gameObject.transform.Find("Trans_BasicInfoContent/Image_SanMask").GetComponent<Image>();
        Slider_San = gameObject.transform.Find("Trans_BasicInfoContent/Image_SanMask/Slider_San").GetComponent<Slider>();
        Text_CurHp = gameObject.transform.Find("Trans_BasicInfoContent/HPRoot/Text_CurHp").GetComponent<Text>();
        Text_MaxHp = gameObject.transform.Find("Trans_BasicInfoContent/HPRoot/Text_MaxHp").GetComponent<Text>();
        Text_CurSan = gameObject.transform.Find("Trans_BasicInfoContent/SanRoot/Text_CurSan").GetComponent<Text>();
        Text_MaxSan = gameObject.transform.Find("Trans_BasicInfoContent/SanRoot/Text_MaxSan").GetComponent<Text>();
        Text_RoleNameTxt = gameObject.transform.Find("Text_RoleNameTxt").GetComponent<Text>();
        Button_RoleBtn = gameObject.transform.Find("Button_RoleBtn").GetComponent<Button>();
        Image_BtnBg = gameObject.transform.Find("Image_BtnBg").GetComponent<Image>();
    }
}
