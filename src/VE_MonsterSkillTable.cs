/*
 * Lists monster battle skills for the editor table and wraps each for display. In BuiltIn mode the
 * built-in records come first, then the UGC records. External mode shows the RTE records, and any
 * other mode leaves the list empty. Each wrapper takes the id, icon, localized name and
 * description, and a plain comment from its record.
 */
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[PropertyOrder(8)]
public class VE_MonsterSkillTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return new LocalizationGlobalKeyData() { InputText = "怪物技能表" };
    }

    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.MonsterBattleSkillData.BuildIn.ForEach(o =>
                {
                    TableWrappers.Add(new VE_MonsterSkillWrapper(o));
                });
                Singleton<ResManager>.Instance.Data.MonsterBattleSkillData.UGC.ForEach(o =>
                {
                    TableWrappers.Add(new VE_MonsterSkillWrapper(o));
                });
                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.MonsterBattleSkillData.RTE.ForEach(o =>
                {
                    TableWrappers.Add(new VE_MonsterSkillWrapper(o));
                });
                break;
        }
    }

    public override void CreateNew()
    {
        // New records are created with IsMonster already true.
        CreatorHelper.CreatorConfigView(new BattleSkillTableData() { IsMonster = true });
    }
}

public class VE_MonsterSkillWrapper : VE_BaseWrapper
{
    public VE_MonsterSkillWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public string Comment;

    public BattleSkillTableData BattleSkillTableData
    {
        get { return Data as BattleSkillTableData; }
    }

    public override async Task LoadIcon()
    {
        if (Icon == null)
        {
            await ResourceLibraryHelper.GetResLoad(BattleSkillTableData.MonsterSkillIconReference, delegate(Sprite o) { Icon = o; });
        }
    }

    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        var battleSkill = BattleSkillTableData;
        Id = battleSkill.Id;
        // Intall skips the icon load when the reference is null, while LoadIcon does not check for
        // that.
        if (battleSkill.MonsterSkillIconReference != null)
        {
            await ResourceLibraryHelper.GetResLoad(battleSkill.MonsterSkillIconReference,
                delegate(Sprite o) { Icon = o; });
        }

        Id = battleSkill.Id;
        // Name and Des are set after the icon await, so right after construction they may not be
        // filled yet.
        if (battleSkill.Name != null)
        {
            Name = battleSkill.Name.GetValue();
        }

        if (battleSkill.Description != null)
        {
            Des = battleSkill.Description.GetValue();
        }

        // Comment is copied as it is, without localization.
        Comment = battleSkill.Comment;
    }
}
