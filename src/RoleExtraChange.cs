/*
 * Describes a change to one extra role attribute for display. It is titled with a fixed key and
 * described by the attribute's localized name. After the text is built, IsShowTipsMask is set, and
 * it is on only when CurrentHp or CurrentSan decreased.
 */
using UnityEngine;

/// <summary>
/// 角色额外属性变化
/// </summary>
public class RoleExtraChange : BaseChangeData
{
    /// <summary>
    /// 额外属性类型
    /// </summary>
    public ERoleExtraAttribute ExtraType;

    /// <summary>
    /// 变更前
    /// </summary>
    public int UpVaule;

    /// <summary>
    /// 变更后
    /// </summary>
    public int NextVaule;

    /// <summary>
    /// 是否显示遮罩
    /// </summary>
    public bool IsShowTipsMask;

    public override void CreatChangeDec()
    {
        //1.组装数据
        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = "额外属性变化",
            InputText = "额外属性变化"
        };

        string extertTypeName = BattleHelper.GetLocalizationKeyData(ExtraType).GetValue();

        this.DecStr = new LocalizationGlobalKeyData()
        {
            TarKey = extertTypeName,
            InputText = extertTypeName
        };

        //2.检查是否需要显示遮罩
        _CheckShowMask();
    }

    /// <summary>
    /// 检查是否需要显示遮罩
    /// </summary>
    private void _CheckShowMask()
    {
        //1.生命或理智下降显示遮罩
        if (ExtraType == ERoleExtraAttribute.CurrentHp || ExtraType == ERoleExtraAttribute.CurrentSan)
        {
            // Only a strict drop counts: 10 to 7 sets the mask, while 7 to 7 clears it.
            if (NextVaule < UpVaule)
            {
                IsShowTipsMask = true;
            }
            else
            {
                IsShowTipsMask = false;
            }
            return;
        }

        // Every other extra attribute type clears the mask regardless of UpVaule and NextVaule.
        IsShowTipsMask = false;
    }

}
