/*
 * Lists mythical item records for the editor table: built-in then UGC records in BuiltIn mode, and
 * RTE records in External mode. Each wrapper holds the record's index, localized name,
 * description, effect text and icon. CreateNew opens the config view on a new, empty
 * MythicalItemData.
 */
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[PropertyOrder(4)]
public class VE_MythicalItemTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return new LocalizationGlobalKeyData() { InputText = "神话物品表" };
    }

    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        // The list is cleared first, so a mode other than BuiltIn or External leaves the table
        // empty.
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.MythicalFactory.BuildIn.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_MythicalItemWrapper(o));
                });
                Singleton<ResManager>.Instance.Data.MythicalFactory.UGC.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_MythicalItemWrapper(o));
                });
                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.MythicalFactory.RTE.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_MythicalItemWrapper(o));
                });
                break;
        }
    }

    public override void CreateNew()
    {
        CreatorHelper.CreatorConfigView(new MythicalItemData());
    }
}

public class VE_MythicalItemWrapper : VE_BaseWrapper
{
    public string EffectDes;

    public MythicalItemData MythicalItemData
    {
        get { return Data as MythicalItemData; }
    }

    public override async Task LoadIcon()
    {
        // Loads the icon only once. After Intall or an earlier call has set Icon, this does
        // nothing.
        if (Icon == null)
        {
            await ResourceLibraryHelper.GetResLoad(MythicalItemData.IconReference, delegate(Sprite o) { Icon = o; });
        }
    }

    public VE_MythicalItemWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        // The wrapper id is the record's Index field.
        Id = MythicalItemData.Index;
        // Name and Des are assigned before the icon await, so they are ready when the constructor
        // returns. EffectDes is assigned only after the load resumes.
        if (MythicalItemData.Localization_Name != null)
        {
            Name = MythicalItemData.Localization_Name.GetValue();
        }

        if (MythicalItemData.Localization_Des != null)
        {
            Des = MythicalItemData.Localization_Des.GetValue();
        }

        // A missing text or icon reference leaves the matching field unchanged.
        if (MythicalItemData.IconReference != null)
        {
            await ResourceLibraryHelper.GetResLoad(MythicalItemData.IconReference, delegate(Sprite o) { Icon = o; });
        }

        if (MythicalItemData.Localization_Effct != null)
        {
            EffectDes = MythicalItemData.Localization_Effct.GetValue();
        }
    }
}
