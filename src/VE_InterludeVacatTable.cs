/*
 * Lists interlude vacation rows in the creator. Fresh rebuilds TableWrappers from the interlude
 * vacation factory with one VE_InterludeVacatWrapper per row, and CreateNew opens the config view
 * on a new InterludeVacationConfig. Wrappers show the row's VacatId and localized title, with no
 * icon.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(13)]
public class VE_InterludeVacatTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "幕间度假表"
            };
    }

    /// <summary>
    /// Clearing first keeps a refresh from stacking rows. BuiltIn mode lists built-in then UGC
    /// rows, External mode lists RTE rows only, and other modes leave the list empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.InterludeVacationFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_InterludeVacatWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.InterludeVacationFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_InterludeVacatWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.InterludeVacationFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_InterludeVacatWrapper(o));
                    });

                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.InterludeVacationConfig();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_InterludeVacatWrapper : VE_BaseWrapper
{
    public VE_InterludeVacatWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public MOD.InterludeVacationConfig VacatData => Data as MOD.InterludeVacationConfig;

    /// <summary>
    /// Id comes from VacatId, and Name comes from TitleTxt when that key is present; otherwise Name
    /// stays at its default.
    /// </summary>
    public override void Intall(BaseSheetData data)
    {
        Data = data;
        var battleSkill = VacatData;
        Id = battleSkill.VacatId;
        if (battleSkill.TitleTxt != null) Name = battleSkill.TitleTxt.GetValue();
    }
}
