/*
 * Lists spreadsheet-backed config records for a creator editor. A table fills TableWrappers with
 * one wrapper per record, choosing its source lists by ECreatorMode. Each wrapper copies the
 * record's display fields and forwards edit, delete and import to the record. The battle-enhance
 * and battle-skill tables share this shape and differ only in the data set they read and the
 * record type CreateNew opens.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base defaults are an empty table name, a CreateNew that does nothing, and a Fresh that only
/// stores the mode. Subclasses call base.Fresh before rebuilding TableWrappers.
/// </summary>
public class VE_BaseTable
{
    #region Base

    public List<VE_BaseWrapper> TableWrappers = new List<VE_BaseWrapper>(); //包装的Excel容器
    public ECreatorMode TabeleMode;

    public virtual LocalizationKeyData GetTableName()
    {
        return new LocalizationKeyData();
    }

    public virtual async void CreateNew()
    {
    }

    public virtual async void Fresh(ECreatorMode mode)
    {
        this.TabeleMode = mode;
    }

    #endregion
}

public class VE_BaseWrapper
{
    #region Base

    public int Id;
    public BaseSheetData Data;
    public Sprite Icon;
    public string Name;
    public string Des;

    public virtual async void Intall(BaseSheetData data)
    {
    }

    public virtual async Task LoadIcon()
    {
    }

    public virtual void Editor()
    {
        CreatorHelper.CreatorConfigView(this.Data, "");
    }


    /// <summary>
    /// A wrapper with no record does nothing on delete.
    /// </summary>
    public virtual void Delete()
    {
        if (Data == null)
        {
            return;
        }

        this.Data.Delete();
    }

    /// <summary>
    /// IsBusy is set before the short wait so the editor is blocked for the whole save. If Save
    /// throws, IsBusy is reset and the error is logged.
    /// </summary>
    public virtual async void Import()
    {
        CreatorHelper.IsBusy = true;
        try
        {
            await new WaitForSeconds(0.1f);
            await this.Data.Save(this.Data.GetFolderName());
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            return;
        }
        finally
        {
            // finally runs before the tip below. The tip is reached only when Save succeeds,
            // because the catch returns.
            CreatorHelper.IsBusy = false;
        }
        CreatorHelper.ShowTip("导入完成");
    }

    #endregion
}

#region Boss

[PropertyOrder(17)]
public class VE_BattleEnhanceTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        LocalizationGlobalKeyData nameKey = new LocalizationGlobalKeyData();
        nameKey.InputText = "战斗强化表";
        return nameKey;
    }

    /// <summary>
    /// The list is cleared before refilling, so repeated calls don't duplicate rows. BuiltIn lists
    /// BuildIn records then UGC records, External lists RTE records, and any other mode leaves the
    /// table empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.BattleEnhanceData.BuildIn.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_BattleEnhanceWrapper(o));
                });
                Singleton<ResManager>.Instance.Data.BattleEnhanceData.UGC.ForEach((o) =>
                {
                    TableWrappers.Add( new VE_BattleEnhanceWrapper(o));
                });
                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.BattleEnhanceData.RTE.ForEach((o) =>
                {
                    TableWrappers.Add( new VE_BattleEnhanceWrapper(o));
                });
                break;
        }
    }

    public override void CreateNew()
    {
        CreatorHelper.CreatorConfigView(new BattleEnhanceData(), "");
    }
}

public class VE_BattleEnhanceWrapper : VE_BaseWrapper
{
    public string BaseEffectDes;
    public string EnhanceEffectDes;
    public BattleEnhanceData EnhanceData => Data as BattleEnhanceData;

    /// <summary>
    /// Intall is async void with no await, so it finishes before the constructor returns and the
    /// fields are ready at once.
    /// </summary>
    public VE_BattleEnhanceWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public override async void Intall(BaseSheetData data)
    {
        // data must be a BattleEnhanceData; otherwise the cast gives null and reading Id throws.
        // Name and Des are not set here.
        Data = data;
        BattleEnhanceData tmp = EnhanceData;
        this.Id = tmp.Id;

        // A missing description leaves the matching string null.
        if (tmp.BaseDesc != null)
        {
            this.BaseEffectDes = tmp.BaseDesc.GetValue();
        }

        if (tmp.AdvanceDesc != null)
        {
            this.EnhanceEffectDes = tmp.AdvanceDesc.GetValue();
        }
    }
}

#endregion

#region BattleSkill

[PropertyOrder(7)]
public class VE_BattleSkillTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        LocalizationGlobalKeyData nameKey = new LocalizationGlobalKeyData();
        nameKey.InputText = "角色技能表";
        return nameKey;
    }

    /// <summary>
    /// Same pattern as the battle-enhance table, reading CharacterBattleSkillData instead.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.CharacterBattleSkillData.BuildIn.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_BattleSkillWrapper(o));
                });

                Singleton<ResManager>.Instance.Data.CharacterBattleSkillData.UGC.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_BattleSkillWrapper(o));
                });

                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.CharacterBattleSkillData.RTE.ForEach((o) =>
                {
                    TableWrappers.Add(new VE_BattleSkillWrapper(o));
                });
                break;
        }
    }

    /// <summary>
    /// Opens the config view on a new BattleSkillTableData, which is not added to TableWrappers
    /// here.
    /// </summary>
    public override void CreateNew()
    {
        CreatorHelper.CreatorConfigView(new BattleSkillTableData(), "");
    }
}
#endregion
