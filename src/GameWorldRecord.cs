/*
 * World record for module worlds other than the main hall. It reads stages from the module config
 * and gets its starting hero from the hall world. It reloads the hero and any saved roles that
 * entered the module. GetModuleData falls back to an empty config when no module data is set.
 */
using Game;
using MOD;
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// 非主神空间记录
/// </summary>
[ResourceConfig("GameModule/Common/Prefabs/GameWorldRoot")]
public class GameWorldRecord : WorldRecord
{
    public override List<MOD_Pack_Stage> GetStages()
    {
        // If ModuleData holds something that is not a ModuleConfig, the cast gives null here.
        return GetModuleData().Stages;
    }

    public override BattlePlayerRole GetInitPlayer()
    {
        return Singleton<HallWorld>.Instance.InitEnterModuleRole();
    }

    public List<EnterModuleTeammateData> GetEnterModuleTeammates(ModuleRecordData Data)
    {
        // A new list is returned, so callers can change it without touching Data.Teammates. If
        // there are no teammates, the list is empty.
        List<EnterModuleTeammateData> teammateDatas = new List<EnterModuleTeammateData>();
        if (Data.Teammates != null)
        {
            teammateDatas.AddRange(Data.Teammates);
        }
        return teammateDatas;
    }

    public override void ReloadPlayer(ModuleRecordData Data)
    {
        Data.HeroRole.Reload();
    }

    public void ReloadEnterModuleRoles(ModuleRecordData Data)
    {
        if (Data.EnterModuleRoles != null) Data.EnterModuleRoles.ForEach(o => o.Reload());
    }

    public override ModuleConfig GetModuleData()
    {
        if (ModuleData == null)
        {
            // A new empty config is made on each call and never stored, so changes to it are lost.
            return new ModuleConfig();
        }

        return this.ModuleData as ModuleConfig;
    }
}
