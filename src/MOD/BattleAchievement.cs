/*
 * Achievement definition: conditions on the starting life state, the enemy count and the fight
 * result, plus localized name and description keys, with defaults Alive and Victory.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [Serializable]
    public class BattleAchievement
    {
        [LabelText("战斗开始角色生命状态")] public ELifeState BeginLifeState = ELifeState.Alive;

        [LabelText("敌人数量")] public int EnemyCount;

        [LabelText("战斗结果")] public Game.EFightResult Result = Game.EFightResult.Victory;

        [LabelText("成就名称")] public LocalizationAchievementKeyData AchievementName;
        [LabelText("成就描述")] public LocalizationAchievementKeyData AchievementDes;
    }

}
