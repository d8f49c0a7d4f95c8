/*
 * Lists magic rows from the MagicSkillData factory in the creator. Fresh wraps each row in a
 * VE_MagicWrapper according to the creator mode, and CreateNew opens the config view on a new
 * MagicData.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(3)]
public class VE_MagicTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "法术表"
            };
    }

    /// <summary>
    /// Clearing first keeps a refresh from stacking rows. BuiltIn mode lists built-in then UGC
    /// rows, External mode lists only RTE rows, and other modes leave the list empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);

        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.MagicSkillData.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_MagicWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.MagicSkillData.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_MagicWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.MagicSkillData.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_MagicWrapper(o));
                    });

                    break;
                }
        }
    }

    /// <summary>
    /// Nothing is added to TableWrappers here; the new row is only handed to the shared config
    /// view.
    /// </summary>
    public override void CreateNew()
    {
        var data = new MOD.MagicData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}
