/*
 * Shows a description tip for the attribute, extra attribute or skill chosen in the inspector, and
 * toggles a selection marker. OpenDesPanel resolves the localization key and opens the shared
 * UIDetailedTipPanel at PosTransform, or at this object's position when PosTransform is unset.
 * CloseDesPanel closes the same panel.
 */
using GamePlayEvent;
using UnityEngine;

/// <summary>
/// 绘制详情UI（最初设计的是绘制规则描述，现在按需求修改）
/// </summary>
public class UIDetailsControl : MonoBehaviour
{
    [Sirenix.OdinInspector.LabelText("基础属性")]
    public EHeroAttribute Attribute;
    [Sirenix.OdinInspector.LabelText("额外属性")]
    public ERoleExtraAttribute ExtraAttribute;
    [Sirenix.OdinInspector.LabelText("技能")]
    public EExploreSkill Skill;

    public Transform PosTransform; //如果有指定的透传进来，取此

    /// <summary>
    /// 角色被选中时的图标（在地图上）
    /// </summary>
    public GameObject SelectedTip;

    /// <summary>
    /// 用于编辑器挂载，技能按钮的ui上点击事件的绑定
    /// </summary>
    public void OpenDesPanel()
    {
        //文案转义
        LocalizationKeyData temp = new LocalizationKeyData();
        // Only the first of Attribute, ExtraAttribute and Skill that is not None is used; when all
        // three are None, a default LocalizationKeyData is passed on.
        if (Attribute != EHeroAttribute.None)
        {
            temp = BattleHelper.GetDes(Attribute);
        }
        else if(ExtraAttribute != ERoleExtraAttribute.None)
        {
            temp = BattleHelper.GetDes(ExtraAttribute);
        }
        else if (Skill != EExploreSkill.None)
        {
            temp = BattleHelper.GetDes(Skill);
        }

        //透传的指定位置优先 绘制提示面板   左偏是因为这个tip一般都在图片右侧，
        Vector3 posTemp = PosTransform != null ? PosTransform.position : this.transform.position;
        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(temp, posTemp, null, ETipAlignmentType.LeftCenter);
    }

    public void CloseDesPanel()
    {
        //关闭描述
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }


    /// <summary>
    /// GM_激活tip
    /// </summary>
    public void ActiveTip(bool active)
    {
        SelectedTip.gameObject.SetActive(active);
    }
}
