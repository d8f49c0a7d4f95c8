/*
 * Base for serializable battle enhancement options: GetTargets gathers the roles an option should
 * act on from the current fight, and Run is the asynchronous hook that performs the action.
 * Outside a battle GetTargets returns an empty list, so derived Run logic that loops over targets
 * does nothing. Roles grabbed by a fighter are included right after that fighter.
 */
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    public class BaseBattleEnhanceOption:MOD_ES3Data
    {
        [HideInInspector]
        public string SourceKey;

        /// <summary>
        /// 获取行为的对象
        /// </summary>
        public List<Game.BattleRole> GetTargets(EBattleEnhanceTargetType type)
        {
            // A new list is built on every call, so callers may add or remove entries without
            // touching the fight's own lists.
            List<Game.BattleRole> list = new List<BattleRole>();
            // When no battle is running, or the type is None, the list comes back empty.
            if (BattleHelper.IsInBattle)
            {
                switch (type)
                {
                    case EBattleEnhanceTargetType.AllAlly:
                        for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                        {
                            Game.BattleRole battleRole = BattleHelper.FightContent.AllAllies[i];
                            list.Add(battleRole);
                            // A role held in a grab is added straight after its grabber, and only
                            // when both the grab data and its role are non-null.
                            if (battleRole.GrabData != null)
                            {
                                if (battleRole.GrabData.Role != null)
                                {
                                    list.Add(battleRole.GrabData.Role);
                                }
                            }
                        }
                        break;
                    case EBattleEnhanceTargetType.AllEnemy:
                        for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                        {
                            Game.BattleNpcRole battleRole = BattleHelper.FightContent.AllEnemies[i];
                            list.Add(battleRole);
                            if (battleRole.GrabData != null)
                            {
                                if (battleRole.GrabData.Role != null)
                                {
                                    list.Add(battleRole.GrabData.Role);
                                }
                            }
                        }
                        break;
                    // All joins the AllAlly and AllEnemy results: allies with their grabbed roles
                    // first, then enemies with theirs. Example: two allies, one holding a grabbed
                    // role, and three enemies give six entries in that order.
                    case EBattleEnhanceTargetType.All:
                        for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                        {
                            Game.BattleRole battleRole = BattleHelper.FightContent.AllAllies[i];
                            list.Add(battleRole);
                            if (battleRole.GrabData != null)
                            {
                                if (battleRole.GrabData.Role != null)
                                {
                                    list.Add(battleRole.GrabData.Role);
                                }
                            }
                        }
                        for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                        {
                            Game.BattleNpcRole battleRole = BattleHelper.FightContent.AllEnemies[i];
                            list.Add(battleRole);
                            if (battleRole.GrabData != null)
                            {
                                if (battleRole.GrabData.Role != null)
                                {
                                    list.Add(battleRole.GrabData.Role);
                                }
                            }
                        }
                        break;
                }
            }
            return list;
        }

        /// <summary>
        /// 执行行为
        /// </summary>
        public virtual async System.Threading.Tasks.Task Run()
        {

        }

        /// <summary>
        /// Selects the side used by GetTargets; None (0) is the default and matches no case, giving
        /// an empty list.
        /// </summary>
        public enum EBattleEnhanceTargetType
        {
            None = 0,
            [LabelText("所有友方")]
            AllAlly,
            [LabelText("所有敌方")]
            AllEnemy,
            [LabelText("所有角色")]
            All,
        }
    }
}
