/*
 * Lists interlude study rows in the creator. Fresh rebuilds TableWrappers from the interlude study
 * factory with one VE_InterludeStudyWrapper per row, and CreateNew opens the config view on a new
 * InterludeStudyConfig. Wrappers show the row's VacatId and localized title.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(14)]
public class VE_InterludeStudyTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "幕间研习表"
            };
    }

    /// <summary>
    /// BuiltIn mode adds built-in rows before UGC rows, External mode adds only RTE rows, and any
    /// other mode ends with an empty list.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.InterludeStudyFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_InterludeStudyWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.InterludeStudyFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_InterludeStudyWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.InterludeStudyFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_InterludeStudyWrapper(o));
                    });

                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.InterludeStudyConfig();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_InterludeStudyWrapper : VE_BaseWrapper
{
    public VE_InterludeStudyWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public MOD.InterludeStudyConfig StudyData => Data as MOD.InterludeStudyConfig;

    /// <summary>
    /// Id is taken from the row's VacatId field, and Name comes from TitleTxt only when a title key
    /// is present. The method is synchronous, so the wrapper is ready when the constructor returns.
    /// </summary>
    public override void Intall(BaseSheetData data)
    {
        Data = data;
        var battleSkill = StudyData;
        Id = battleSkill.VacatId;
        if (battleSkill.TitleTxt != null) Name = battleSkill.TitleTxt.GetValue();
    }
}
