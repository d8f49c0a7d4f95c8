/*
 * Builds the display entry for skill growth. It recomputes the before and after values from the
 * skill's current value and GrowVaule.
 */
using UnityEngine;

/// <summary>
/// 技能成长
/// </summary>
public class SkillGrowChange : BaseChangeData
{
    /// <summary>
    /// 技能类型
    /// </summary>
    public GamePlayEvent.EExploreSkill SkillType;

    /// <summary>
    /// 技能成长数值
    /// </summary>
    public int GrowVaule;

    /// <summary>
    /// 变化前
    /// </summary>
    public int UpVaule;

    /// <summary>
    /// 变化后
    /// </summary>
    public int NextVaule;

    public override void CreatChangeDec()
    {
        //1.组装数据
        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = "技能变化",
            InputText = "技能变化"
        };

        string extertTypeName = BattleHelper.GetLocalizationKeyData(SkillType).GetValue();

        // NextVaule is overwritten with the current skill value, and UpVaule takes the growth back
        // off, floored at 0. Example: current 12 with growth 5 gives 7, and current 3 with growth
        // 5 gives 0.
        NextVaule = BattleHelper.GetSkillVaule(SkillType, null);
        UpVaule = Mathf.Max(0, NextVaule - GrowVaule);
        this.DecStr = new LocalizationGlobalKeyData()
        {
            TarKey = extertTypeName,
            InputText = extertTypeName
        };
    }
}
