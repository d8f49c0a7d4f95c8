/*
 * Builds the display entry for a gained trait, described by the localization name of the trait
 * found by SpecId.
 */
using UnityEngine;

/// <summary>
/// 获得特质
/// </summary>
public class SpecAddChange : BaseChangeData
{
    /// <summary>
    /// 特质Id
    /// </summary>
    public int SpecId;

    public override void CreatChangeDec()
    {
        title = new LocalizationGlobalKeyData()
        {
            TarKey = "获得特质",
            InputText = "获得特质"
        };

        base.CreatChangeDec();

        MOD.TraitData traitData = Singleton<ResManager>.Instance.TraitFactory.Find(SpecId);

        // The trait's key data is assigned directly rather than resolved to text, and nothing is
        // assigned when no trait is found.
        if (traitData != null)
            DecStr = traitData.Localization_Name;
    }
}
