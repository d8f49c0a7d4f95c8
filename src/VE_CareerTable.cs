/*
 * Lists career sheet rows in the creator. Fresh rebuilds TableWrappers from the career factory
 * with one VE_CareerWrapper per row, and CreateNew opens the config view on a fresh
 * MOD.CareerData. Each wrapper records only the row, its Id and its localized name; no icon is
 * loaded for careers.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(10)]
public class VE_CareerTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "职业表"
            };
    }

    /// <summary>
    /// BuiltIn mode adds built-in rows before UGC rows, External mode adds only RTE rows, and other
    /// modes end with an empty list.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);

        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.CareerFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CareerWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.CareerFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CareerWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.CareerFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CareerWrapper(o));
                    });

                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.CareerData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_CareerWrapper : VE_BaseWrapper
{
    public VE_CareerWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public MOD.CareerData CareerData => Data as MOD.CareerData;

    /// <summary>
    /// This runs synchronously, so the wrapper is complete when the constructor returns. A row
    /// without a name key keeps Name at its default.
    /// </summary>
    public override void Intall(BaseSheetData data)
    {
        Data = data;
        var careerData = CareerData;
        Id = careerData.Id;
        if (careerData.Name != null) Name = careerData.Name.GetValue();
    }
}
