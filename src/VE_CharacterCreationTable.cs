/*
 * Lists character creation settings rows in the creator. Fresh rebuilds TableWrappers from the
 * creation factory with one VE_CharacterCreatioWrapper per row, and CreateNew opens the config
 * view on a new CharacterCreationData. Wrappers take their Id and Name straight from the row, with
 * no icon or localization lookup.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[PropertyOrder(10)]
public class VE_CharacterCreationTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return
            new LocalizationGlobalKeyData()
            {
                InputText = "角色创建设置表"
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
                    Singleton<ResManager>.Instance.Data.CreationFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CharacterCreatioWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.CreationFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CharacterCreatioWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.CreationFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_CharacterCreatioWrapper(o));
                    });

                    break;
                }
        }
    }

    public override void CreateNew()
    {
        var data = new CharacterCreationData();
        CreatorHelper.CreatorConfigView(data, "");
    }
}


public class VE_CharacterCreatioWrapper : VE_BaseWrapper
{
    public VE_CharacterCreatioWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public CharacterCreationData CharacterCreationData => Data as CharacterCreationData;

    /// <summary>
    /// Id comes from the row's Index field rather than an Id field. Name is the row's plain Name
    /// string, so it shows exactly as stored, untranslated.
    /// </summary>
    public override void Intall(BaseSheetData data)
    {
        Data = data;
        this.Id = this.CharacterCreationData.Index;
        this.Name = this.CharacterCreationData.Name;
    }
}
