/*
 * Builds the display entry for a buff being gained or removed. The title is one of two fixed
 * localization keys, chosen by IsRemove, and the description is the buff's configured name, looked
 * up by BuffId.
 */
using UnityEngine;

/// <summary>
/// Buff变化数据
/// </summary>
public class BuffChangeData : BaseChangeData
{
    /// <summary>
    /// BuffId
    /// </summary>
    public int BuffId;

    /// <summary>
    /// 是否是移除Buff
    /// </summary>
    public bool IsRemove;

    public override void CreatChangeDec()
    {
        base.CreatChangeDec();

        string titleStr = "";

        //1.读取Buff名字

        MOD.BuffTableData buffData = Singleton<ResManager>.Instance.BuffFactory.GetConfig(BuffId);

        if (IsRemove)
        {
            // 移除Buff

            titleStr = "移除Buff";
        }
        else
        {
            //获得Buff
            titleStr = "获得Buff";
        }
        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = titleStr,
            InputText = titleStr
        };

        // When BuffId has no config, or the config has no name, DecStr is not assigned here.
        if (buffData != null && buffData.Name != null)
        {
            this.DecStr = buffData.Name;
        }
    }
}
