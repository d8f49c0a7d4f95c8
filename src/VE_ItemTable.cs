/*
 * Lists item rows in the creator. Fresh rebuilds TableWrappers from the item factory with one
 * VE_ItemWrapper per row, and CreateNew opens the config view on a new ItemData. Each wrapper
 * takes its unique id and localized name from the row and loads the item's icon. LoadIcon loads
 * the icon again only while none is cached.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(2)]
public class VE_ItemTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "道具表"
            };
    }


    /// <summary>
    /// Clearing first keeps repeated refreshes from duplicating rows. BuiltIn mode adds built-in
    /// then UGC rows, External mode adds RTE rows only, and other modes end empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.ItemFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ItemWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.ItemFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ItemWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.ItemFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ItemWrapper(o));
                    });

                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.ItemData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_ItemWrapper : VE_BaseWrapper
{
    public MOD.ItemData ItemData => Data as MOD.ItemData;

    public VE_ItemWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public override async System.Threading.Tasks.Task LoadIcon()
    {
        if (Icon == null)
        {
            await ResourceLibraryHelper.GetResLoad(ItemData.IconPathReference, (o) =>
            {
                Icon = o;
            });
        }
    }

    /// <summary>
    /// Id comes from GetUniqueId rather than a plain Id field. Des is assigned inside the
    /// icon-reference branch after the awaited load, so an item without an icon reference gets no
    /// description. An item with a reference gets Des only once the load resumes, which can be
    /// after the constructor has returned.
    /// </summary>
    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        Id = ItemData.GetUniqueId();
        Name = ItemData.ItemName.GetValue();
        if (ItemData.IconPathReference != null)
        {
            await ResourceLibraryHelper.GetResLoad(ItemData.IconPathReference, (o) =>
            {
                Icon = o;
            });

            Des = ItemData.ItemDes.GetValue();
        }
    }
}
