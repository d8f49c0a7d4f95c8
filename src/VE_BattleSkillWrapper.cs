/*
 * Builds the creator's list entry for one battle skill sheet row. The constructor hands the row to
 * Intall, which caches Id, the localized Name and Description, and Comment, and also picks an
 * icon. The icon comes from the row's own icon reference when one is set, and otherwise from
 * BattleConfig's icon map keyed by action type. LoadIcon makes the same choice later, but only
 * while Icon is still null.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

public class VE_BattleSkillWrapper : VE_BaseWrapper
{
    public string Comment;
    public VE_BattleSkillWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public MOD.BattleSkillTableData BattleSkillTableData => Data as MOD.BattleSkillTableData;

    public override async System.Threading.Tasks.Task LoadIcon()
    {
        if (Icon == null)
        {
            if (BattleSkillTableData.BattleSkillIconReference != null)
            {
                await ResourceLibraryHelper.GetResLoad(BattleSkillTableData.BattleSkillIconReference, (o) =>
                {
                    Icon = o;
                });
            }
            else
            {
                if (BattleConfig.Instance.BattleSkillIcon.ContainsKey(BattleSkillTableData.ActionType))
                {
                    var configData = BattleConfig.Instance.BattleSkillIcon;
                    if (configData.ContainsKey(BattleSkillTableData.ActionType))
                    {
                        Icon = configData[BattleSkillTableData.ActionType];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Being async void, this can return to the constructor at the first await. Name, Des and
    /// Comment are then filled only after the icon load resumes, so a caller may briefly see a
    /// wrapper with just Data and Id set.
    /// </summary>
    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        var bsGameData = BattleSkillTableData;
        Id = bsGameData.Id;
        if (bsGameData.BattleSkillIconReference != null)
        {
            await ResourceLibraryHelper.GetResLoad(bsGameData.BattleSkillIconReference, (o) =>
            {
                Icon = o;
            });
        }

        // This is the fallback when no reference was set or the load callback produced nothing. An
        // action type missing from the map leaves Icon null.
        if (Icon == null)
        {
            if (BattleConfig.Instance.BattleSkillIcon.ContainsKey(bsGameData.ActionType))
            {
                var configData = BattleConfig.Instance.BattleSkillIcon;
                if (configData.ContainsKey(bsGameData.ActionType))
                {
                    Icon = configData[bsGameData.ActionType];
                }
            }
        }
        Id = bsGameData.Id;
        if (bsGameData.Name != null) Name = bsGameData.Name.GetValue();
        if (bsGameData.Description != null) Des = bsGameData.Description.GetValue();
        Comment = bsGameData.Comment;
    }
}
