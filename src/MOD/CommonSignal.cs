/*
 * Routes game events from the GameEventManager singleton to the trait, mythical item, battle
 * trigger, buff and career focus systems. Install registers each handler on one or more event
 * enums, and Unstall removes the same handler and enum pairs, so the two lists must stay matched
 * or a handler keeps firing after removal. Handlers receive a raw integer id and decode it by
 * range: 100 to 199 are read as EGameEvent_Role and 200 and up as EGameEvent_GamePlay, with some
 * handlers capping at 499. Most handlers take the acting BattleRole from the first param and await
 * each downstream call in turn, so effects run one after another in list order.
 */
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using Game;
using MOD;

namespace MOD
{
    /// <summary>
    /// Has no fields; every handler reads shared game state through singletons and BattleHelper.
    /// </summary>
    public class CommonSignal
    {



        /// <summary>
        /// 安装
        /// </summary>
        public void Install()
        {




            // OnTriggerTrait is registered on both the gameplay and role channels, and it tells
            // them apart only by the id range, not by which channel invoked it.
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_GamePlay>(OnTriggerTrait);
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(OnTriggerTrait);
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_GamePlay>(OnTriggerMythicalItem);
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattleTrigger>(OnTriggerBattleEvent);
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(OnTriggerBuff);
            
            // Same pairing as traits: career focus effects listen to role events for attribute
            // changes and to gameplay events for module entry and option unlocks.
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(OnTriggerCareerFocusSkillEffect);
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_GamePlay>(OnTriggerCareerFocusSkillEffect);
        }



        /// <summary>
        /// 卸载
        /// </summary>
        public void Unstall()
        {

            // Removals mirror Install line for line, including both enum registrations of the
            // handlers that were added twice.
            Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_GamePlay>(OnTriggerTrait);
            Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(OnTriggerTrait);
            Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_GamePlay>(OnTriggerMythicalItem);
            Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattleTrigger>(OnTriggerBattleEvent);
            Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(OnTriggerBuff);
            
            Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(OnTriggerCareerFocusSkillEffect);
            Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_GamePlay>(OnTriggerCareerFocusSkillEffect);
        }



        /// <summary>
        /// 使用词条的处理
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task OnTriggerTrait(int eventId, params object[] param)
        {
            // role stays null when param is empty or its first item is not a BattleRole, and the
            // handler then does nothing.
            BattleRole role = null;
            if (param.Length != 0)
            {
                role = param[0] as BattleRole;
            }

            if (role != null)
            {
                // Testing 200 first means ids 200 and above become gameplay events and only 100 to
                // 199 become role events; for example id 150 takes the role branch, id 250 the
                // gameplay branch, and ids below 100 are ignored.
                if (eventId >= 200)
                {
                    EGameEvent_GamePlay type = (EGameEvent_GamePlay) eventId;
                    await TraitHelper.TriggerTrait(role, type, param);
                }
                else if (eventId >= 100)
                {
                    EGameEvent_Role type = (EGameEvent_Role) eventId;
                    await TraitHelper.TriggerTrait(role, type, param);
                }
            }
        }


        /// <summary>
        /// 使用秘文装备的处理
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task OnTriggerMythicalItem(int eventId, params object[] param)
        {
            // Uses the library role from HallWorld rather than param, so the event's own arguments
            // play no part in this handler.
            var roleData = Singleton<HallWorld>.Instance.GetLibRole();
            
            if (roleData == null) return;

            var mythicalItemList = roleData.BaseData.GetMythicalItems();

            if (mythicalItemList == null) return;

            // Only gameplay ids 200 to 499 are handled; any other id leaves the item list
            // untouched.
            if (eventId >= 200 && eventId < 500)
            {
                var type = (EGameEvent_GamePlay) eventId;
                for (int i = 0; i < mythicalItemList.Count; i++)
                {
                    var v = mythicalItemList[i];
                    // Null entries and MythicalId values 0 and -1 are skipped before any factory
                    // lookup, and items whose id is not found in MythicalFactory are skipped as
                    // well.
                    if (v != null && v.MythicalId != 0 && v.MythicalId != -1)
                    {
                        var data = Singleton<ResManager>.Instance.MythicalFactory.Find(v.MythicalId);
                        if (data != null)
                        {
                            await BattleHelper.TriggerOpts(data.TriggerEven, type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 战斗内的事件触发效果
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task OnTriggerBattleEvent(int eventId, params object[] param)
        {
            // Without a fight content and room there are no units to notify, and while
            // GameOptionIsBreak is set all battle triggers are dropped.
            if (BattleHelper.FightContent == null || BattleHelper.FightContent.Room == null) return;
            if (BattleHelper.GameOptionIsBreak) return;


            // The id is cast straight to EGameEvent_BattleTrigger with no range check.
            var type = (EGameEvent_BattleTrigger) eventId;

            var list = BattleHelper.FightContent.Room.AllUnits;
            for (int i = 0; i < list.Count; i++)
            {
                // Awaited one unit at a time, so each unit's trigger finishes before the next unit
                // in AllUnits starts.
                await BattleHelper.OnTrigger(list[i], type);
            }
        }


        /// <summary>
        /// buff 系统专属的处理
        /// </summary>
        /// <param name="param"></param>
        public async Task OnTriggerBuff(int eventId, params object[] param)
        {
            BattleRole role = null;
            if (param.Length != 0)
            {
                role = param[0] as BattleRole;
            }

            if (role != null)
            {
                // Only the role attribute-change event does anything here; other role ids and all
                // gameplay ids pass through with no effect.
                if (eventId >= 100 && eventId < 200)
                {
                    //角色属性发生变化，需要触发 buff 相关的处理
                    if (eventId == (int) EGameEvent_Role.AttrChange)
                    {
                        // The changed role reacts first with its own AttrChange buffs, before any
                        // other unit sees the change.
                        await role.TriggerBuffs(EBuffTriggerType.AttrChange, param);

                        //触发角色享有 buff 的触发类型
                        if (BattleHelper.IsInBattle)
                        {
                            //判断是否是单位受到buff影响的
                            //队友
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var a = BattleHelper.FightContent.Allies[i];
                                // The reference comparison keeps the changed role from receiving
                                // both trigger types for one change.
                                if (role != a && !a.IsDeath)
                                {
                                    await a.TriggerBuffs(EBuffTriggerType.OtherAttrChangeInBattle, param);
                                }
                            }
                            
                            //敌人
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var b = BattleHelper.FightContent.CurWaveEnemies[i];
                                if (role != b && !b.IsDeath)
                                {
                                    await b.TriggerBuffs(EBuffTriggerType.OtherAttrChangeInBattle, param);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 流派的触发
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task OnTriggerCareerFocusSkillEffect(int eventId, params object[] param)
        {
            BattleRole role = null;
            if (param.Length != 0)
            {
                role = param[0] as BattleRole;
            }

            // Unlike the other handlers this one exits early, so both branches below need a role
            // in param.
            if (role == null)
                return;

            if (eventId >= 100 && eventId < 200)
            {
                //角色属性发生变化，需要触发 buff 相关的处理
                if (eventId == (int) EGameEvent_Role.AttrChange)
                {
                    // Mirrors the fan-out in OnTriggerBuff, but drives career focus effects:
                    // SelfAttrChange for the role, then OtherAttrChangeInBattle for living allies
                    // and current-wave enemies.
                    await CareerHelper.TriggerCareerFocusSkillEffect(role, ECareerEffectTrigger.SelfAttrChange, param);
                        
                    //触发角色享有 buff 的触发类型
                    if (BattleHelper.IsInBattle)
                    {
                        //判断是否是单位受到buff影响的
                        //队友
                        for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            var a = BattleHelper.FightContent.Allies[i];
                            if (role != a && !a.IsDeath)
                            {
                                await CareerHelper.TriggerCareerFocusSkillEffect(a, ECareerEffectTrigger.OtherAttrChangeInBattle, param);
                            }
                        }
                            
                        //敌人
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            var b = BattleHelper.FightContent.CurWaveEnemies[i];
                            if (role != b && !b.IsDeath)
                            {
                                await CareerHelper.TriggerCareerFocusSkillEffect(b, ECareerEffectTrigger.OtherAttrChangeInBattle, param);
                            }
                        }
                    }
                }
            }

            // Only EnterModule and UnlockLockedOption trigger career effects here, and param is
            // not forwarded for them; every other gameplay id in range is ignored.
            if (eventId >= 200 && eventId < 500)
            {
                var eventType = (EGameEvent_GamePlay)eventId;
                switch (eventType)
                {
                    case EGameEvent_GamePlay.EnterModule:
                        await CareerHelper.TriggerCareerFocusSkillEffect(role, ECareerEffectTrigger.EnterModule);
                        break;
                    
                    case EGameEvent_GamePlay.UnlockLockedOption:
                        await CareerHelper.TriggerCareerFocusSkillEffect(role, ECareerEffectTrigger.UnlockLockedOption);
                        break;
                }
            }
        }
    }
}
