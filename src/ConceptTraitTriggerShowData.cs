/*
 * Builds the display entry for a triggered trait: a fixed title key plus the trait's localized
 * name, looked up by TraitId.
 */
using UnityEngine;
using MOD;

/// <summary>
/// 信念特质触发数据
/// </summary>
public class ConceptTraitTriggerShowData : BaseChangeData
{
    /// <summary>
    /// 特质Id
    /// </summary>
    public int TraitId;

    public override void CreatChangeDec()
    {
        base.CreatChangeDec();

        //1.生成描述
        MOD.TraitData traitData = Singleton<ResManager>.Instance.TraitFactory.GetConfig(TraitId);

        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = "触发信念特质",
            InputText = "触发信念特质"
        };

        // The name is resolved to a string and then wrapped as both key and input text. If there
        // is no config or no name, DecStr is left unassigned.
        if (traitData != null && traitData.Localization_Name != null)
        {
            string _str = traitData.Localization_Name.GetValue();
            this.DecStr = new LocalizationGlobalKeyData()
            {
                TarKey = _str,
                InputText = _str
            };
        }
    }
}
