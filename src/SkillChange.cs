/*
 * Builds the display entry for a skill value change, with a fixed title key and the skill's
 * localized name as the description.
 */
using UnityEngine;

/// <summary>
/// 技能变化
/// </summary>
public class SkillChange : BaseChangeData
{
    /// <summary>
    /// 技能类型
    /// </summary>
    public GamePlayEvent.EExploreSkill SkillType;

    /// <summary>
    /// 变化前数值
    /// </summary>
    public int UpVaule;

    /// <summary>
    /// 变化后的数值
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

        // UpVaule and NextVaule are not touched, so they keep whatever the caller stored.
        string extertTypeName = BattleHelper.GetLocalizationKeyData(SkillType).GetValue();

        this.DecStr = new LocalizationGlobalKeyData()
        {
            TarKey = extertTypeName,
            InputText = extertTypeName
        };
    }
}
