/*
 * Describes a change to one hero attribute for display. CreatChangeDec sets a fixed title key and
 * uses the attribute's localized name as the description, then derives IsShowTipsMask from the
 * before and after values. Only a drop in POW turns the mask on.
 */
using UnityEngine;

/// <summary>
/// 角色属性变化
/// </summary>
public class RoleAttrChange : BaseChangeData
{
    /// <summary>
    /// 属性类型
    /// </summary>
    public EHeroAttribute AttrType;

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

    /// <summary>
    /// 创建说明
    /// </summary>
    public override void CreatChangeDec()
    {
        //1.获取属性配置

        string _name = BattleHelper.GetLocalizationKeyData(AttrType, false).GetValue();

        //2.组装数据

        this.title = new LocalizationGlobalKeyData()
        {
            // 属性变化：pow +3
            TarKey = "属性变化",
            InputText = "属性变化"
        };

        this.DecStr = new LocalizationGlobalKeyData()
        {
            TarKey = _name,
            InputText = _name
        };

        // The flag is recomputed on every call from UpVaule and NextVaule, so the caller must fill
        // those first.
        _CheckShowMask();
    }

    /// <summary>
    /// 检查是否需要显示遮罩
    /// </summary>
    private void _CheckShowMask()
    {
        //1.力量下降显示遮罩
        if (AttrType == EHeroAttribute.POW)
        {
            //力量下降显示遮罩
            if (NextVaule < UpVaule)
            {
                // Example: POW going from 5 to 3 gives true, while 3 to 3 or 3 to 5 falls to the
                // else branch.
                IsShowTipsMask = true;
                return;
            }
            else
            {
                IsShowTipsMask = false;
                return;
            }
        }
        // Any attribute other than POW clears the mask, whatever the values.
        IsShowTipsMask = false;
    }
}
