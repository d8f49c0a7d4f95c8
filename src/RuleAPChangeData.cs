/*
 * Builds the display entry for a change in the rule module's action points, using a fixed title
 * key and a name read from global localization.
 */
using UnityEngine;
using MOD;

/// <summary>
/// AP变化数据
/// </summary>
public class RuleAPChangeData : BaseChangeData
{
    /// <summary>
    /// 变化前
    /// </summary>
    public int upCost;

    /// <summary>
    /// 变化后
    /// </summary>
    public int nextCost;

    public override void CreatChangeDec()
    {
        base.CreatChangeDec();

        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = "行动力变化",
            InputText = "行动力变化"
        };

        // The description is the global value for this fixed key, with an empty second argument.
        // upCost and nextCost are left as the caller set them.
        string name = Singleton<LocalizationHandler>.Instance.GetGlobalValue("规则模组行动力名称", "");

        this.DecStr = new LocalizationGlobalKeyData()
        {
            TarKey = name,
            InputText = name
        };
    }
}
