/*
 * Fills one check-detail row. Fresh picks which attribute, extra attribute or explore skill is
 * being checked and loads its icon. It then derives the bonus or penalty dice and the success
 * percentage for that check through BattleHelper. Only the first non-None of attr, extra and skill
 * is used, in that order. Fresh is async void, so callers cannot await it: the dice and rate
 * update only after the icon load finishes, and an early return on missing config leaves them at
 * their previous values.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game;
using MOD;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMultipleSkillElement : MonoBehaviour
{

    /// <summary>
    /// Shown when the matched config entry has no icon reference.
    /// </summary>
    public Sprite DefaultSkillIcon;

    /// <summary>
    /// Text color for a positive extra-dice count; _punishTextColor is used for a negative one.
    /// </summary>
    [SerializeField]
    private Color _rewardTextColor;
    [SerializeField]
    private Color _punishTextColor;

    // -------------------------------------------
    public Image Image_NormalBG;

    public Image Image_SkillIcon;

    public Image Image_RewardDice;

    public Text Text_RewardDiceNum;

    public Text Text_SucTxt;

    // -------------------------------------------
    /*"生成代码请勿修改_Start_Components"*/
    /*"生成代码请勿修改_End_Components"*/

    // -------------------------------------------
    public void Awake()
    {
        /*"生成代码请勿修改_Start_Init components"*/
        Image_NormalBG = gameObject.transform.Find("Image_NormalBG").GetComponent<Image>();
        Image_SkillIcon = gameObject.transform.Find("Image_SkillIcon").GetComponent<Image>();
        Image_RewardDice = gameObject.transform.Find("Image_RewardDice").GetComponent<Image>();
        Text_RewardDiceNum = gameObject.transform.Find("Text_RewardDiceNum").GetComponent<Text>();
        Text_SucTxt = gameObject.transform.Find("Text_SucTxt").GetComponent<Text>();
        /*"生成代码请勿修改_End_Init Components"*/
    }

    /// <summary>
    /// Optional parameters default to None, so a caller passes only the one being checked; if all
    /// three are None, an error is logged and the dice and rate are still computed with
    /// EDiceValueType.None and id 0.
    /// </summary>
    public async void Fresh(BattleRole checkRole, EDiceResult checkResult, EHeroAttribute attr=EHeroAttribute.None, GamePlayEvent.EExploreSkill skill = GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute extra = ERoleExtraAttribute.None, CheckDetailAdditionalData addData=null)
    {
        GlobalData data =  ResManager.Instance.GlobalFactory.Data;
        EDiceValueType valueType = EDiceValueType.None;
        int checkId = 0;
        if (attr!= EHeroAttribute.None)
        {
            List<GlobalRoleAttrData> attrDatas = data.RoleAttrs;//技能图标
            // Attribute icons come from BattleHelper, whereas the extra-attribute branch scans
            // data.RoleAttrs itself for a matching Id.
            var attrData = BattleHelper.GetAttrIcon(attr);
            if (attrData == null)
            {
                Debug.LogError("未找到对应ID配置的属性数据,数据id:" + attr.ToString());
                return;
            }
            if (attrData.IconPathReference != null)
            {
                Sprite loadSpr = null;
                // The callback stores the loaded sprite, which is assigned only after the await
                // completes, so a null result leaves the icon empty.
                await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, (Sprite o) => { loadSpr = o; });
                Image_SkillIcon.sprite = loadSpr;
            }
            else
            {
                Image_SkillIcon.sprite = DefaultSkillIcon;
            }

            valueType = EDiceValueType.Attr;
            checkId = (int)attr;

        }
        else if (extra != ERoleExtraAttribute.None)
        {
            List<GlobalRoleAttrData> attrDatas = data.RoleAttrs;
            GlobalRoleAttrData extraData = null;
            // Linear search by Id; the first match wins if ids repeat.
            for (int i = 0; i < attrDatas.Count; i++)
            {
                if (attrDatas[i].Id == (int)extra)
                {
                    extraData = attrDatas[i];
                    break;
                }
            }

            if (extraData == null)
            {
                Debug.LogError("未找到对应ID配置的属性数据,数据id:" + extra.ToString());
                return;
            }
            if (extraData.IconPathReference != null)
            {
                Sprite loadSpr = null;
                await ResourceLibraryHelper.GetResLoad(extraData.IconPathReference, (Sprite o) => { loadSpr = o; });
                Image_SkillIcon.sprite = loadSpr;
            }
            else
            {
                Image_SkillIcon.sprite = DefaultSkillIcon;
            }

            valueType = EDiceValueType.ExtraAttr;
            checkId = (int)extra;
        }
        else if (skill != GamePlayEvent.EExploreSkill.None)
        {
            List<GlobalSkillData> skillDatas = data.Skills;//技能图标
            GlobalSkillData skillData = null;
            for (int i = 0; i < skillDatas.Count; i++)
            {
                if (skillDatas[i].Id == (int)skill)
                {
                    skillData = skillDatas[i];
                    break;
                }
            }
            if (skillData == null)
            {
                Debug.LogError("未找到对应ID配置的属性数据,数据id:" + skill.ToString());
                return;
            }
            if (skillData.IconPathReference != null)
            {
                Sprite loadSpr = null;
                await ResourceLibraryHelper.GetResLoad(skillData.IconPathReference, (Sprite o) => { loadSpr = o; });
                Image_SkillIcon.sprite = loadSpr;
            }
            else
            {
                Image_SkillIcon.sprite = DefaultSkillIcon;
            }
            valueType = EDiceValueType.Skill;
            checkId = (int)skill;
        }
        else
        {
            Debug.LogError("无技能进行检定");
        }
        // checkId is the enum's integer value, which, together with valueType, is how BattleHelper
        // identifies the check.
        SetRewardDice(checkRole, valueType, checkId, addData);
        SetSuccessRate(checkRole, valueType, checkId, addData);
    }

    public void SetRewardDice(BattleRole role, EDiceValueType valueType, int checkId, CheckDetailAdditionalData addData)
    {
        // The sign of exDice picks the look: 0 hides both dice widgets, positive uses switch image
        // 0 and the reward color, and negative uses image 1 and the punish color. The text shows
        // the magnitude, so -2 reads "2".
        int exDice = BattleHelper.GetExDiceCount(role, valueType, checkId, addData);

        Image_RewardDice.gameObject.SetActive(exDice!=0);
        Text_RewardDiceNum.gameObject.SetActive(exDice!=0);
        // The switch component is optional; without it the dice keeps whatever sprite it already
        // has.
        UIImageSwitch imgSwitch = Image_RewardDice.GetComponent<UIImageSwitch>();
        if (imgSwitch != null)
        {
            imgSwitch.SetImage(exDice>0? 0: 1);
        }
        Text_RewardDiceNum.color = exDice > 0 ? _rewardTextColor : _punishTextColor;
        Text_RewardDiceNum.text = Mathf.Abs(exDice).ToString();
    }

    public void SetSuccessRate(BattleRole role, EDiceValueType valueType, int checkId, CheckDetailAdditionalData addData)
    {
        float rate = BattleHelper.CalculateSuccessRate(role, valueType, checkId, addData, false);

        // P0 multiplies by 100 and rounds to a whole percent in the current culture, so 0.756
        // shows as 76%.
        Text_SucTxt.text = $"{rate:P0}";
    }
}
