/*
 * Lists buff sheet rows in the creator. Fresh rebuilds TableWrappers from the buff factory,
 * wrapping each row in a VE_BuffWrapper, and CreateNew opens the config view for a new empty buff
 * row. Each wrapper keeps its row as Data and fills Id, Name and Icon from it.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// The order value sets where this table appears among the other creator tables in the Odin
/// inspector.
/// </summary>
[PropertyOrder(11)]
public class VE_BuffTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "Buff表"
            };
    }

    /// <summary>
    /// Clearing first keeps repeated refreshes from duplicating rows. BuiltIn mode lists built-in
    /// rows followed by UGC rows, External mode lists only RTE rows, and any other mode leaves the
    /// list empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.BuffFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_BuffWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.BuffFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_BuffWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.BuffFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_BuffWrapper(o));
                    });
                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.BuffTableData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_BuffWrapper : VE_BaseWrapper
{
    public VE_BuffWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public MOD.BuffTableData BuffTableData => Data as MOD.BuffTableData;

    public override async System.Threading.Tasks.Task LoadIcon()
    {
        if (Icon == null)
        {
            await ResourceLibraryHelper.GetResLoad(BuffTableData.IconPathReference, (o) =>
            {
                Icon = o;
            });
        }
    }

    /// <summary>
    /// Name is assigned only after the awaited LoadIcon resumes, so right after construction the
    /// wrapper can have an Id but no Name yet.
    /// </summary>
    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        Id = BuffTableData.Id;
        await LoadIcon();
        Name = BuffTableData.Name.GetValue();
    }
}
