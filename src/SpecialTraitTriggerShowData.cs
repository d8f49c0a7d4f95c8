/*
 * Builds the display entry for a trait's special effect. The title is a fixed key, and the
 * description fills a global format string with the effect's name and the trait's name. Only the
 * Buff effect type supplies a name, taken from the config for BuffId, so None leaves DecStr unset.
 */
using UnityEngine;
using MOD;

/// <summary>
/// 特质触发特殊效果显示
/// </summary>
public class SpecialTraitTriggerShowData : BaseChangeData
{
    /// <summary>
    /// 特殊效果类型
    /// </summary>
    public ESpecialEffectType EffectType;

    /// <summary>
    /// 特殊效果Buff
    /// </summary>
    public int BuffId;

    /// <summary>
    /// 特质Id
    /// </summary>
    public int TraitId;

    public override void CreatChangeDec()
    {
        base.CreatChangeDec();

        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = "触发特殊特质",
            InputText = "触发特殊特质"
        };

        //1.生成描述

        MOD.TraitData traitData = Singleton<ResManager>.Instance.TraitFactory.GetConfig(TraitId);

        // This stays null unless EffectType is Buff and that buff's config has a name, and a null
        // value skips the description below.
        LocalizationKeyData _keyData = null;

        if (EffectType == ESpecialEffectType.Buff)
        {
            MOD.BuffTableData buffData = Singleton<ResManager>.Instance.BuffFactory.GetConfig(BuffId);
            if (buffData != null && buffData.Name != null)
            {
                _keyData = buffData.Name;
            }
        }

        string _str = Singleton<LocalizationHandler>.Instance.GetGlobalValue("特质特殊触发提示", "");

        if (traitData != null && traitData.Localization_Name != null && _keyData != null)
        {
            string _traitName = traitData.Localization_Name.GetValue();
            // The buff name is passed as format argument 0 and the trait name as argument 1.
            string _strEnd = string.Format(_str, _keyData.GetValue(), _traitName);

            this.DecStr = new LocalizationGlobalKeyData()
            {
                TarKey = _strEnd,
                InputText = _strEnd
            };
        }
    }

    /// <summary>
    /// 特殊效果类型
    /// </summary>
    public enum ESpecialEffectType
    {
        None = 0,

        Buff = 1,
    }
}
