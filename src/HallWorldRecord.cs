/*
 * World record for the main hall. Its module data is read as a main-hall pack, and stages come
 * from that pack. The starting hero is built from hero config 2 and given a fixed display name.
 * ReloadPlayer replaces a saved hero whose config id is 0 with that starting hero.
 */
using Game;
using MOD;
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// 主神空间记录
/// </summary>
[ResourceConfig("GameModule/Common/Prefabs/HallWorldRoot")]
public class HallWorldRecord : WorldRecord
{
    /// <summary>
    /// Null when ModuleData is not a MOD_Pack_MainHall, and GetStages then fails.
    /// </summary>
    public MOD_Pack_MainHall HallWorldData => this.ModuleData as MOD_Pack_MainHall;

    public override List<MOD_Pack_Stage> GetStages()
    {
        return HallWorldData.Stages;
    }

    public override BattlePlayerRole GetInitPlayer()
    {
        BattlePlayerRole role = new BattlePlayerRole();
        HeroRoleData data = new HeroRoleData();
        // The data is filled from config before it is installed on the role and before the role's
        // own Install runs.
        data.LoadConfigData(2, true);
        data.Install(role);
        data.Custom_Name_KeyData = new LocalizationKeyData() { InputText = "亚南" };
        role.HeroData = data;
        role.Install();
        return role;
    }

    public override void ReloadPlayer(ModuleRecordData Data)
    {
        Data.HeroRole.Reload();
        // A config id of 0 after reload counts as no valid hero, so a new starting hero replaces
        // the saved one.
        if (Data.HeroRole.Data.ConfigId == 0)
        {
            Debug.Log("检测到原有数据配置为：" + Data.HeroRole.Data.ConfigId + ",初始化主神空间角色配置");
            Data.HeroRole = GetInitPlayer();
        }
    }
}
