/*
 * Combat log entry filled in two steps. CreateRecord stores the current module key, the
 * participant IDs and the starting life state; SetValue later stores the fight result and the
 * final life state.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;

public class CombatRecord : BaseRecordData
{
    public string ModuleKey; // 出现的模组
    public EFightResult FightResult;
    public ELifeState BeginLifeState;
    public ELifeState EndLifeState;

    public List<int> Enemies = new List<int>();
    public List<int> Members = new List<int>();


    public void CreateRecord(List<int> enemies, List<int> members,ELifeState lifeState)
    {
        var module = BattleHelper.CurModule;
        // ModuleKey stays null when no module is current.
        if (module != null)
        {
            ModuleKey = module.Key;
        }
        // The caller's lists are stored by reference, not copied.
        Enemies = enemies;
        Members = members;
        BeginLifeState = lifeState;
    }

    public void SetValue(EFightResult result,ELifeState lifeState)
    {
        FightResult = result;
        EndLifeState = lifeState;
    }

    public override void SetRecordType()
    {
        RecordType = EGameRecordType.ComBat;
    }
}
