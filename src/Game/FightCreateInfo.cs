/*
 * Gathers what a fight needs before it starts: scene, allies, enemies, custom enemy waves, end
 * conditions and option lists. The constructor only forwards to Install, which reads the trigger
 * room from the map hero, flags the default scene when no key is given, falls back to the scene
 * hero when no allies are passed, and keeps the caller's lists by reference. It then installs
 * every enemy and every custom-wave enemy, hiding each one's map model, and installs non-hero
 * allies.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using GamePlayEvent;
using UnityEngine;
using MOD;

namespace Game
{
    /// <summary>
    /// 战斗创建信息
    /// </summary>
    public class FightCreateInfo
    {
        /// <summary>
        /// 场景key
        /// </summary>
        public string SceneKey;

        /// <summary>
        /// 战斗bgm
        /// </summary>
        public AudioClipData BGM;

        /// <summary>
        /// 触发的房间
        /// </summary>
        public BattleRoom TriggerRoom;

        /// <summary>
        /// 胜利条件失败条件
        /// </summary>
        public BattleOverCheckData OverCheck;

        /// <summary>
        /// 是否使用自定义的波次
        /// </summary>
        public bool IsCustomWaveEnemy;

        /// <summary>
        /// 是否一定能逃跑
        /// </summary>
        public bool CanEscape;

        /// <summary>
        /// 逃跑后是否禁用敌人
        /// </summary>
        public bool DisableEscapeEnemy;

        /// <summary>
        /// 死亡后是否弹出死亡ui
        /// </summary>
        public bool OpenDeathPanelOnHeroDeath;

        /// <summary>
        /// 是否是战斗场景使用的默认的场景
        /// </summary>
        public bool UseDefaultSceneBattle;

        /// <summary>
        /// 战斗场景使用的分支
        /// </summary>
        public int BattleSceneBranchIndex;

        /// <summary>
        /// 进入战斗后保持当前的bgm
        /// </summary>
        public bool KeepCurBgmOnExitBattle;

        /// <summary>
        /// 此战斗由关系触发(不删关系)
        /// </summary>
        public bool IsRoleRelationTrigger;

        /// <summary>
        /// 缓存的触发战斗的可交互物体
        /// </summary>
        public MOD_Entity_BaseUnit CacheOptElement;

        /// <summary>
        /// 盟友列表
        /// </summary>
        public List<BattleRole> Allies = new List<BattleRole>();

        /// <summary>
        /// 敌人列表
        /// </summary>
        public List<BattleNpcRole> Enemeys = new List<BattleNpcRole>();

        /// <summary>
        /// 自定义的召唤波次
        /// </summary>
        public List<List<BattleNpcRole>> CustomWaveEnemeys = new List<List<BattleNpcRole>>();

        /// <summary>
        /// 战斗场景的触发key
        /// </summary>
        public List<string> BattleTriggerKeys = new List<string>();

        /// <summary>
        /// Starts empty; Install never touches this list or the two option lists below.
        /// </summary>
        public List<BattleObserverConfigData> ObserverDatas = new List<BattleObserverConfigData>();

        public List<BaseOption> BeforeBattleStartOptions = new List<BaseOption>();
        public List<BaseOption> BattleEndOptions = new List<BaseOption>();

        /// <summary>
        /// 初始化battleCreateInfo
        /// </summary>
        /// <param name="sceneKey">自定义的战斗场景的key</param>
        /// <param name="allies">假如是联合玩法传入主角,因为可能分的是关卡,就不用传</param>
        /// <param name="enemys">敌人</param>
        /// <param name="overCheck">除了每张地图中战斗剩最后一个敌人的出口触法的战斗结算,会使用这个结算
        /// 否则使用默认固定的全灭结算</param>
        public FightCreateInfo(string sceneKey, List<BattleRole> allies, List<BattleNpcRole> enemys,
            BattleOverCheckData overCheck, bool customWaveEnemy, List<List<BattleNpcRole>>
                customWaveEnemyList)
        {
            // All setup lives in Install.
            Install(sceneKey, allies, enemys, overCheck, customWaveEnemy, customWaveEnemyList);
        }

        public void Install(string sceneKey, List<BattleRole> allies, List<BattleNpcRole> enemies,
            BattleOverCheckData overCheck, bool customWaveEnemy, List<List<BattleNpcRole>>
                customWaveEnemyList)
        {
            // Taken from the hero's room at the moment Install runs.
            TriggerRoom = BattleHelper.MapHero.Room;
            SceneKey = sceneKey;
            // A null or empty key sets the flag; a non-empty key does not reset it to false.
            if (string.IsNullOrEmpty(SceneKey))
            {
                UseDefaultSceneBattle = true;
            }

            // Stored as passed, including null.
            OverCheck = overCheck;
            //没有传入盟友话默认使用主角
            if (allies == null || allies.Count == 0)
            {
                // Appended to the current Allies list rather than a new one, so a second Install
                // call adds the hero again.
                Allies.Add(BattleHelper.SceneHeroInfo);
            }
            else
            {
                // Kept by reference, so later changes to the caller's list show up here.
                Allies = allies;
            }

            IsCustomWaveEnemy = customWaveEnemy;
            // Also kept by reference; enemies must not be null, since the loop below reads its
            // Count.
            Enemeys = enemies;
            if (customWaveEnemyList != null)
            {
                // A null wave list is replaced by an empty one so the wave loop can run.
                CustomWaveEnemeys = customWaveEnemyList;
            }
            else
            {
                CustomWaveEnemeys = new List<List<BattleNpcRole>>();
            }

            //初始化敌人
            for (int i = 0; i < Enemeys.Count; i++)
            {
                // Each enemy is installed, then its map model is hidden if both the model and its
                // map model exist.
                Enemeys[i].Install();
                if (Enemeys[i].Model != null && Enemeys[i].Model.MapModel != null)
                {
                    Enemeys[i].Model.MapModel.SetActive(false);
                }
            }

            for (int i = 0; i < CustomWaveEnemeys.Count; i++)
            {
                var list = CustomWaveEnemeys[i];
                // Null waves are skipped, but a null role inside a wave is not checked.
                if (list != null)
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        list[j].Install();
                        if (list[j].Model != null && list[j].Model.MapModel != null
                        )
                        {
                            list[j].Model.MapModel.SetActive(false);
                        }
                    }
                }
            }

            //非主角才进行数据实例化
            //因为主角的数据现在是控制器那边提前初始化了
            //这边实例化会重新赋值成默认的
            for (int i = 0; i < Allies.Count; i++)
            {
                if (!Allies[i].IsHero)
                {
                    Allies[i].Install();
                }
            }
        }
    }
}
