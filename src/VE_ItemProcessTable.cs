/*
 * Lists item processing rows in the creator. Each VE_ItemProcessWrapper looks up the item with the
 * same Id in the item factory and takes its name and icon from that item. The wrapper also marks
 * the row open when its mod list names nothing but the localized all-mods key. Fresh rebuilds the
 * wrappers per creator mode, and CreateNew opens the config view on a new ItemProcessData.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(6)]
public class VE_ItemProcessTable : VE_BaseTable
{
    public List<MOD.ItemData> AllItems = new List<MOD.ItemData>();

    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "加工表"
            };
    }

    /// <summary>
    /// BuiltIn mode lists built-in rows then UGC rows, External mode lists only RTE rows, and other
    /// modes leave TableWrappers empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.ItemProcessResFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ItemProcessWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.ItemProcessResFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ItemProcessWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.ItemProcessResFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ItemProcessWrapper(o));
                    });

                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.ItemProcessData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_ItemProcessWrapper : VE_BaseWrapper
{
    public MOD.ItemData ItemData;

    public bool IsOpen;

    /// <summary>
    /// The item lookup must happen before Intall, because Intall reads ItemData for Name. If no
    /// item has this Id, ItemData stays null, Name stays unset and LoadIcon does nothing.
    /// </summary>
    public VE_ItemProcessWrapper(MOD.ItemProcessData data)
    {
        ItemData = Singleton<ResManager>.Instance.Data.ItemFactory.Find(data.Id);
        Intall(data);
    }

    public override async System.Threading.Tasks.Task LoadIcon()
    {
        if (Icon == null)
        {
            if (ItemData!=null)
            {
                await ResourceLibraryHelper.GetResLoad(ItemData.IconPathReference, (o) =>
                {
                    Icon = o;
                });
            }
        }
    }

    public MOD.ItemProcessData ItemProcessData => Data as MOD.ItemProcessData;

    public override void Intall(BaseSheetData data)
    {
        Data = data;



        // This is the localized text of the all-mods key, which is compared against each ModList
        // entry below.
        var key = new LocalizationKeyData()
        {
            TarKey = "所有模组",
            InputText = "所有模组"
        }.GetValue();
        // Find returns the first entry that differs from the key, so IsOpen is true when ModList
        // is null, empty or holds only that key. For example, [all-mods] yields no differing
        // entry, so IsOpen is true; [all-mods, "ModA"] returns "ModA", so IsOpen is false.
        IsOpen = ItemProcessData.ModList == null || ItemProcessData.ModList.Find(o => o != key)==null;
        Id = ItemProcessData.Id;
        if (ItemData!=null)  Name = ItemData.ItemName.GetValue();
    }
}
