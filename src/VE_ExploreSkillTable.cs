/*
 * Lists explore initiative skill rows in the creator. Fresh rebuilds TableWrappers from the
 * explore initiative skill factory with one VE_ExploreSkillWrapper per row, and CreateNew opens
 * the config view on a new ExploreInitiativeSkillData. Wrappers carry only Id and the localized
 * name, with no icon.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(17)]
public class VE_ExploreSkillTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "探索主动技能表"
            };
    }

    /// <summary>
    /// Clearing first keeps repeated refreshes from duplicating rows. BuiltIn mode lists built-in
    /// rows then UGC rows, External mode lists only RTE rows, and other modes leave the list empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.ExploreInitiativeSkillFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ExploreSkillWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.ExploreInitiativeSkillFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ExploreSkillWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.ExploreInitiativeSkillFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ExploreSkillWrapper(o));
                    });
                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new MOD.ExploreInitiativeSkillData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}

public class VE_ExploreSkillWrapper : VE_BaseWrapper
{
    public VE_ExploreSkillWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public MOD.ExploreInitiativeSkillData ExploreSkillData => Data as MOD.ExploreInitiativeSkillData;

    /// <summary>
    /// This is synchronous, so the wrapper is complete once the constructor returns. A row with no
    /// name key keeps Name unset.
    /// </summary>
    public override void Intall(BaseSheetData data)
    {
        Data = data;
        var battleSkill = ExploreSkillData;
        Id = battleSkill.Id;
        if (battleSkill.Name != null) Name = battleSkill.Name.GetValue();
    }
}
