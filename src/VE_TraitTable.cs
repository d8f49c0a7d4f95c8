/*
 * Editor table for traits, placed at order 9 in the inspector: Fresh refills TableWrappers from
 * ResManager's trait factory for the given mode, and CreateNew opens a config view for a blank
 * TraitData.
 */
using LitJson;
using MOD;
using Sirenix.OdinInspector;
[PropertyOrder(9f)]
public class VE_TraitTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return new LocalizationGlobalKeyData { InputText = "特质表" };
    }

    public async override void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        // BuiltIn mode lists built-in then UGC traits, External lists RTE traits only, and other
        // modes leave the table empty.
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.TraitFactory.BuildIn.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_TraitDataWrapper(o));
                });

                Singleton<ResManager>.Instance.Data.TraitFactory.UGC.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_TraitDataWrapper(o));
                });
                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.TraitFactory.RTE.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_TraitDataWrapper(o));
                });
                break;
        }
    }

    public override void CreateNew()
    {
        CreatorHelper.CreatorConfigView(new TraitData(), "");
    }
}
