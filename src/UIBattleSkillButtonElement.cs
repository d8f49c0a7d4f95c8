/*
 * Runs one battle action button. SetButtonElement takes an EBattleActionType and a click callback.
 * It collects the skill point switches, sets the icon and the localized name, hides the bottom
 * panels and, for Magic, writes current and maximum MP as digit images. SetSkillValue fills the
 * skill point images from the tens digit of a value. The select, disable and new-skill methods
 * toggle overlays. Hover shows the skill name, and EventSystem selection shows the name and the
 * choose frame. Awake must bind the widgets first. SetButtonElement must run before SetSkillValue,
 * because it fills the point list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBattleSkillButtonElement : MonoBehaviour
{
    /// <summary>
    /// Set by SetButtonElement; UpdateMpShow reads it to decide whether MP digits are drawn.
    /// </summary>
    public EBattleActionType ActionType;
    private List<UIImageSwitch>         _skillPointList;

    public Transform    Trans_Bottom;
    public Image        Image_NormalBG;
    public Image        Image_WithBullet;
    public Image        Image_WithMP;
    public Transform    Trans_Points;
    public Transform    Trans_Bullet;
    public Transform    Trans_BulletCount;
    public Image        Image_BulletNumHundreds;
    public Image        Image_BulletNumDecade;
    public Image        Image_BulletNumUnit;
    public Transform    Trans_MP;
    public Transform    Trans_MPInfo;
    public Image        Image_CurNumDecade;
    public Image        Image_CurNumUnit;
    public Image        Image_Slash;
    public Image        Image_MaxNumDecade;
    public Image        Image_MaxNumUnit;
    public Transform    Trans_NewSkillTip;
    public Image        Image_Deselect;
    public Image        Image_Select;
    public Image        Image_SkillIcon;
    public Button       Button_Click;
    public Image        Image_ChooseFrame;
    public Image        Image_Disable;
    public Transform    Trans_SkillName;
    public Text         Text_SkillName;

    public void SetButtonElement(EBattleActionType type,UnityAction<UIBattleSkillButtonElement> callback)
    {
        // None returns before anything changes, so the earlier listener, icon and ActionType stay
        // in place.
        if (type == EBattleActionType.None)
        {
            return;
        }

        // Init must run while Trans_Points is active. GetComponentsInChildren without
        // includeInactive skips inactive objects, and this method hides Trans_Points a few steps
        // later.
        Init();
        SetSelectState(false);
        ActionType = type;
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            callback?.Invoke(this);
        });

        // The sprite changes only when the config map has an entry for the type; otherwise the
        // icon keeps its previous sprite.
        if (BattleConfig.Instance.BattleSkillIcon != null && BattleConfig.Instance.BattleSkillIcon.ContainsKey(type))
        {
            Image_SkillIcon.sprite = BattleConfig.Instance.BattleSkillIcon[type];
        }
        
        GameHelper.SetLocalization(Text_SkillName, BattleHelper.GetLocalizationKey(type));
        // All bottom panels are hidden here. The MP digits below are still written, although their
        // parent stays hidden.
        Trans_Bottom.gameObject.SetActive(false);
        Image_NormalBG.gameObject.SetActive(false);
        Image_WithBullet.gameObject.SetActive(false);
        Image_WithMP.gameObject.SetActive(false);
        Trans_Points.gameObject.SetActive(false);
        Trans_Bullet.gameObject.SetActive(false);
        Trans_MP.gameObject.SetActive(false);
        
        UpdateBulletShow();
        UpdateMpShow();
    }

    /// <summary>
    /// 设置技能点Image Switch 显示
    /// </summary>
    public void SetSkillValue(int value)
    {
        // Init fills this list, so calling this before SetButtonElement only logs an error.
        if (_skillPointList == null)
        {
            Debug.LogError("[Error]技能点Image Switch为空");
            return;
        }

        // Below 10 the tens digit is zero, so every point shows image 1.
        if (value < 10)
        {
            _skillPointList.ForEach(o => { o.SetImage(1); });
            return;
        }

        // The tens digit gives the number of points drawn with image 0. For 35 it is 3, so points
        // 0 to 2 use image 0 and the rest use image 1. Hundreds are dropped: 120 gives 2, and 100
        // gives 0.
        int validCount = value % 100 / 10;
        for (int i = 0; i < _skillPointList.Count; i++)
        {
            if (i < validCount)
            {
                _skillPointList[i].SetImage(0);
            }
            else
            {
                _skillPointList[i].SetImage(1);
            }
        }
    }

    public void UpdateBulletShow()
    {
    }

    public void UpdateMpShow()
    {
        // Only Magic actions draw MP; other types leave the MP digits as they were.
        if (ActionType == EBattleActionType.Magic)
        {
            _SetMPShow();
        }
    }

    public void SetSelectFrame(bool select)
    {
        Image_ChooseFrame.gameObject.SetActive(select);
    }

    public void SetSelectState(bool select)
    {
        // The choose frame follows the select state, and the select and deselect backgrounds
        // always show opposite states.
        SetSelectFrame(select);
        Image_Select.gameObject.SetActive(select);
        Image_Deselect.gameObject.SetActive(!select);
    }

    public void SetCanSelect(bool canSelect)
    {
        // Disabling blocks clicks through Button.interactable and also shows the disable overlay.
        Button_Click.interactable = canSelect;
        Image_Disable.gameObject.SetActive(!canSelect);
    }

    public void ActiveNewSillTip(bool active)
    {
        Trans_NewSkillTip.gameObject.SetActive(active);

    }
    private void _SetBulletCountShow()
    {
        // Splits the bullet count into hundreds, tens and units: 205 gives 2, 0, 5, and 45 gives
        // 0, 4, 5. Counts of 1000 or more keep only their last three digits.
        int bullet = BattleHelper.BattleHeroInfo.Data.Bullet;
        int numHundreds = bullet%1000/100;
        int numDecade = bullet % 100 / 10;
        int numUnit = bullet % 10;

        // Leading zeros are hidden. The hundreds digit shows only when it is nonzero, and the tens
        // digit shows when it or the hundreds digit is nonzero. So 205 shows "205", 45 shows "45"
        // and 5 shows "5".
        Image_BulletNumHundreds.gameObject.SetActive(numHundreds>0);
        var numSwitch = Image_BulletNumHundreds.GetComponent<UIImageSwitch>();
        if (numSwitch != null && numHundreds>0)
        {
            numSwitch.SetImage(numHundreds);
        }
        
        Image_BulletNumDecade.gameObject.SetActive((numHundreds > 0 || numDecade>0));
        numSwitch = Image_BulletNumDecade.GetComponent<UIImageSwitch>();
        if (numSwitch != null)
        {
            numSwitch.SetImage(numDecade);
        }
        // The unit digit always shows, so a count of zero appears as a single 0.
        Image_BulletNumUnit.gameObject.SetActive(true);
        numSwitch = Image_BulletNumUnit.GetComponent<UIImageSwitch>();
        if (numSwitch != null)
        {
            numSwitch.SetImage(numUnit);
        }
    }

    private void _SetMPShow()
    {
        // Both numbers come from the CurrentMp extra attribute: its value and its maximum.
        int curMp = BattleHelper.BattleHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp);
        int maxMp = BattleHelper.BattleHeroData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp);
         
        // Only the last two digits are kept: 37 gives 3 and 7, while 105 gives 0 and 5.
        int curNumDecade = curMp % 100 / 10;
        int curNumUnit = curMp % 10;

        int maxNumDecade = maxMp % 100 / 10;
        int maxNumUnit = maxMp % 10;
        
        // A zero tens digit is hidden, and unlike the bullet count no higher digit can force it to
        // show. So 7 shows as "7", and 105 shows as "5".
        Image_CurNumDecade.gameObject.SetActive(curNumDecade>0);
        var numSwitch = Image_CurNumDecade.GetComponent<UIImageSwitch>();
        if (numSwitch != null && curNumDecade>0)
        {
            numSwitch.SetImage(curNumDecade);
        }
        Image_CurNumUnit.gameObject.SetActive(true);
        numSwitch = Image_CurNumUnit.GetComponent<UIImageSwitch>();
        if (numSwitch != null)
        {
            numSwitch.SetImage(curNumUnit);
        }

        
        // The maximum uses the same rule as the current value; Image_Slash is never toggled here.
        Image_MaxNumDecade.gameObject.SetActive(maxNumDecade>0);
        numSwitch = Image_MaxNumDecade.GetComponent<UIImageSwitch>();
        if (numSwitch != null && maxNumDecade>0)
        {
            numSwitch.SetImage(maxNumDecade);
        }
        Image_MaxNumUnit.gameObject.SetActive(true);
        numSwitch = Image_MaxNumUnit.GetComponent<UIImageSwitch>();
        if (numSwitch != null)
        {
            numSwitch.SetImage(maxNumUnit);
        }
    }


    public void OnPointerEnter(BaseEventData data)
    {
        // Hover only shows the name. OnSelect also shows the choose frame, without changing the
        // select backgrounds.
        Trans_SkillName.gameObject.SetActive(true);
    }

    public void OnPointerExit(BaseEventData data)
    {
        Trans_SkillName.gameObject.SetActive(false);
    }

    public void OnSelect(BaseEventData data)
    {
        SetSelectFrame(true);
        Trans_SkillName.gameObject.SetActive(true);
    }

    public void OnDeselect(BaseEventData data)
    {
        SetSelectFrame(false);
        Trans_SkillName.gameObject.SetActive(false);
    }

    public void Init()
    {
        // Rebuilds the point list from the active UIImageSwitch components under Trans_Points, in
        // hierarchy order. SetSkillValue fills them by this index.
        _skillPointList =  Trans_Points.GetComponentsInChildren<UIImageSwitch>().ToList();
    }


    public void Awake()
    {
        // Every path must exist under this object. Transform.Find returns null for a missing
        // child, and GetComponent on that null then throws.
        Trans_Bottom = this.gameObject.transform.Find("Trans_Bottom").GetComponent<UnityEngine.Transform>();
        Image_NormalBG = this.gameObject.transform.Find("Trans_Bottom/Image_NormalBG").GetComponent<UnityEngine.UI.Image>();
        Image_WithBullet = this.gameObject.transform.Find("Trans_Bottom/Image_WithBullet").GetComponent<UnityEngine.UI.Image>();
        Image_WithMP = this.gameObject.transform.Find("Trans_Bottom/Image_WithMP").GetComponent<UnityEngine.UI.Image>();
        Trans_Points = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_Points").GetComponent<UnityEngine.Transform>();
        Trans_Bullet = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_Bullet").GetComponent<UnityEngine.Transform>();
        Trans_BulletCount = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_Bullet/Trans_BulletCount").GetComponent<UnityEngine.Transform>();
        Image_BulletNumHundreds = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_Bullet/Trans_BulletCount/Image_BulletNumHundreds").GetComponent<UnityEngine.UI.Image>();
        Image_BulletNumDecade = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_Bullet/Trans_BulletCount/Image_BulletNumDecade").GetComponent<UnityEngine.UI.Image>();
        Image_BulletNumUnit = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_Bullet/Trans_BulletCount/Image_BulletNumUnit").GetComponent<UnityEngine.UI.Image>();
        Trans_MP = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_MP").GetComponent<UnityEngine.Transform>();
        Trans_MPInfo = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_MP/Trans_MPInfo").GetComponent<UnityEngine.Transform>();
        Image_CurNumDecade = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_MP/Trans_MPInfo/Image_CurNumDecade").GetComponent<UnityEngine.UI.Image>();
        Image_CurNumUnit = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_MP/Trans_MPInfo/Image_CurNumUnit").GetComponent<UnityEngine.UI.Image>();
        Image_Slash = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_MP/Trans_MPInfo/Image_Slash").GetComponent<UnityEngine.UI.Image>();
        Image_MaxNumDecade = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_MP/Trans_MPInfo/Image_MaxNumDecade").GetComponent<UnityEngine.UI.Image>();
        Image_MaxNumUnit = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_MP/Trans_MPInfo/Image_MaxNumUnit").GetComponent<UnityEngine.UI.Image>();
        Trans_NewSkillTip = this.gameObject.transform.Find("Trans_Bottom/Root/Trans_NewSkillTip").GetComponent<UnityEngine.Transform>();
        Image_Deselect = this.gameObject.transform.Find("Image_Deselect").GetComponent<UnityEngine.UI.Image>();
        Image_Select = this.gameObject.transform.Find("Image_Select").GetComponent<UnityEngine.UI.Image>();
        Image_SkillIcon = this.gameObject.transform.Find("Image_SkillIcon").GetComponent<UnityEngine.UI.Image>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
        Image_ChooseFrame = this.gameObject.transform.Find("Image_ChooseFrame").GetComponent<UnityEngine.UI.Image>();
        Image_Disable = this.gameObject.transform.Find("Image_Disable").GetComponent<UnityEngine.UI.Image>();
        Trans_SkillName = this.gameObject.transform.Find("Trans_SkillName").GetComponent<UnityEngine.Transform>();
        Text_SkillName = this.gameObject.transform.Find("Trans_SkillName/Text_SkillName").GetComponent<UnityEngine.UI.Text>();
        
    }
}
