/*
 * Wraps a trait sheet entry for the editor tables, copying its id, localized name and the
 * localized name of its trait type.
 */
using LitJson;
using MOD;
using System;
public class VE_TraitDataWrapper : VE_BaseWrapper
{
    public VE_TraitDataWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public TraitData TraitData
    {
        get
        {
            return Data as TraitData;
        }
    }
    public override void Intall(BaseSheetData data)
    {
        Data = data;
        var wrapperData = TraitData;
        Id = wrapperData.Id;
        // Without a localized name, Name keeps whatever value it held before.
        if (wrapperData.Localization_Name != null)
        {
            Name = wrapperData.Localization_Name.GetValue();
        }
        Des = Singleton<LocalizationHandler>.Instance.GetValue(GameHelper.GetTraitTypeName(wrapperData.Type), "");

    }
}
