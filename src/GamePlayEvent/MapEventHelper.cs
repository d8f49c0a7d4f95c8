/*
 * Extension methods that decide whether configured TriggerEvents fire, and run their ConfigFuncs
 * in order when they do. Each trigger kind has a per-trigger method that filters by type, by its
 * own conditions and by the trigger's Checks. The list versions await each trigger in turn, so
 * functions run one after another. Distance triggers record their key in the element's
 * CurrentRecordData.IsTriggerEvents so that a non-continued trigger fires once per entry into
 * range. BackHallEvenCheck is a synchronous test of whether a module-clear trigger would qualify.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Random = UnityEngine.Random;
using UnityEngine;
using System.Threading.Tasks;
using GamePlayTag;
using System.Linq;

namespace GamePlayEvent
{
    public static class MapEventHelper
    {
        /// <summary>
        /// True when the list is null or empty or every check passes; Find stops at the first
        /// failing check.
        /// </summary>
        public static bool IsReach(this List<BaseBranchCheck> checks, MOD_Entity_BaseUnit element)
        {
            if (checks != null && checks.Find(o => { return !o.IsReach(element); }) != null)
            {
                return false;
            }
            return true;
        }

      
        /// <summary>
        /// Fires a Distance or LeaveDistance trigger from the path length between the map hero and
        /// the element, once its Checks pass. Example with Distance 3 and IsContinued false: a path
        /// of 2 records the key and fires; a second path of 2 finds the key and does nothing; a
        /// path of 5 removes the key; the next path of 2 fires again.
        /// </summary>
        public static async Task OnTriggerDistanceEvent(this TriggerEvent trigger, MOD_Entity_BaseUnit element)
        {
            if (trigger.Type != TriggerEvent.ETriggerType.Distance && trigger.Type != TriggerEvent.ETriggerType.LeaveDistance)
            {
                return;
            }
            if (trigger.Checks != null && trigger.Checks.Find(o => { return !o.IsReach(element); }) != null)
            {
                return;
            }
            bool isDistanceCheck=false;
            await element.Room.ABFind(BattleHelper.MapHero.transform.position , element.transform.position,(o) => {
                bool isResult = false;
                var distance = o.GetTotalLength();
                // A zero path length counts only when the two positions are within 0.1 units;
                // otherwise neither trigger type can match, and the key is cleared.
                if (distance != 0 || Vector3.Distance(BattleHelper.MapHero.transform.position, element.transform.position) <= 0.1f)
                {
                    if (trigger.Type == TriggerEvent.ETriggerType.Distance && distance <= trigger.Distance)
                    {
                        isResult = true;
                    }
                    if (trigger.Type == TriggerEvent.ETriggerType.LeaveDistance && distance > trigger.Distance)
                    {
                        isResult = true;
                    }
                }
                if (isResult)
                {
                    // Returning here leaves isDistanceCheck false, so a recorded non-continued
                    // trigger does not fire again until it leaves range.
                    if (!trigger.IsContinued && element.CurrentRecordData.IsTriggerEvents.Contains(trigger.Key))
                    {
                        return;
                    }
                    if (!element.CurrentRecordData.IsTriggerEvents.Contains(trigger.Key))
                    {
                        element.CurrentRecordData.IsTriggerEvents.Add(trigger.Key);
                    }
                    isDistanceCheck = true;
                }
                else
                {
                    // Dropping the key re-arms the trigger for the next time the condition holds.
                    element.CurrentRecordData.IsTriggerEvents.Remove(trigger.Key);
                }
            });
            // Set inside the path callback; the functions run only when it was set to true there.
            if (isDistanceCheck)
            {
                for (int i = 0; i < trigger.ConfigFuncs.Count; i++)
                {
                    await trigger.ConfigFuncs[i].Enter(element,true);
                }
            }
        }

        /// <summary>
        /// Does nothing for a null list or when no map is loaded; Count is re-read on each pass, so
        /// triggers added while awaiting are also visited.
        /// </summary>
        public static async Task OnTriggerDistanceEvent(this List<TriggerEvent> triggers, MOD_Entity_BaseUnit element)
        {
            if (triggers == null || BattleHelper.MapContent == null)
            {
                return;
            }
            int index = 0;
            while (index < triggers.Count) 
            {
                await OnTriggerDistanceEvent(triggers[index], element);              
                index++;               
            }
        }
        /// <summary>
        /// Fires a StagePointChange trigger. When range checking is on, addvalue is compared with
        /// StagePointChangeValue; with GreaterEqual and value 10, an addvalue of 10 passes and 9
        /// does not. Any comparison type not listed leaves isReach false and blocks the trigger.
        /// </summary>
        public static async Task OnTriggerStagePointEvent(this TriggerEvent trigger, int addvalue, MOD_Entity_BaseUnit element)
        {
            if (trigger.Type != TriggerEvent.ETriggerType.StagePointChange) return;
            var type = trigger.StagePointChangeType;
            if (trigger.CheckStagePointRange)
            {
                var value = trigger.StagePointChangeValue;
                bool isReach = false;
                switch (type)
                {
                    case MoneyCheck.EType.Equal:
                        isReach=addvalue == value;
                        break;
                    case MoneyCheck.EType.Greater:
                        isReach = addvalue > value;
                        break;
                    case MoneyCheck.EType.GreaterEqual:
                        isReach= addvalue >= value;
                        break;
                    case MoneyCheck.EType.Less:
                        isReach=addvalue < value;
                        break;
                    case MoneyCheck.EType.LessEqual:
                        isReach=addvalue <= value;
                        break;
                    default:
                        break;
                }
                if (!isReach)
                {
                    return;
                }
            }
            if (trigger.Checks != null && trigger.Checks.Find(o => { return !o.IsReach(element); }) != null)
            {
                return;
            }
            for (int i = 0; i < trigger.ConfigFuncs.Count; i++)
            {
                await trigger.ConfigFuncs[i].Enter(element, true);
            }
        }
        /// <summary>
        /// Runs every trigger in order; unlike the distance version, there is no null guard on the
        /// list.
        /// </summary>
        public static async Task OnTriggerStagePointEvent(this List<TriggerEvent> triggers,int addvalue, MOD_Entity_BaseUnit element)
        {
            int index = 0;
            while (index < triggers.Count)
            {
               await OnTriggerStagePointEvent(triggers[index], addvalue, element);
                index++;
            }
        }
        public static async Task OnTriggerModuleClearEvent(this List<TriggerEvent> triggers,bool isDeath, string endingName = "", string moduleKey = "", MOD_Entity_BaseUnit element = null)
        {
            int index = 0;
            while (index < triggers.Count)
            {
                await OnTriggerModuleClearEvent(triggers[index], isDeath, endingName, moduleKey, element);
                index++;
            }
        }
        /// <summary>
        /// True as soon as any trigger in the list would qualify under _BackHallEvenCheck; an empty
        /// list gives false.
        /// </summary>
        public static bool BackHallEvenCheck(this List<TriggerEvent> triggers, bool isDeath, string endingName = "", string moduleKey = "", MOD_Entity_BaseUnit element = null)
        {
            for (int i = 0; i < triggers.Count; i++)
            {
                if (_BackHallEvenCheck(triggers[i], isDeath, endingName, moduleKey, element))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stricter than OnTriggerModuleClearEvent: a trigger with no assigned module always gives
        /// false here, and the result also needs a non-empty Funcs list rather than ConfigFuncs.
        /// </summary>
        static bool _BackHallEvenCheck(this TriggerEvent trigger, bool isDeath, string endingName = "", string moduleKey = "", MOD_Entity_BaseUnit element = null)
        {
            if (trigger.Type != TriggerEvent.ETriggerType.ModuleClear) return false;
            if (!trigger.IsNoAssignModule)
            {
                // An assigned trigger needs the ending key to match, a non-empty module key, and
                // that module key to match.
                if (endingName != trigger.EndingKey || string.IsNullOrEmpty(moduleKey) || moduleKey != trigger.ModuleKey) return false;
            }
            else
            {
               return false;
            }
            if (trigger.Checks!=null&& trigger.Checks.Find(o => { return !o.IsReach( element); }) != null)
            {
                return false;
            }
            if (trigger.Funcs != null && trigger.Funcs.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// An assigned trigger must match the ending and module keys; an unassigned trigger instead
        /// fires only when isDeath equals its IsDeathFail flag.
        /// </summary>
        public static async Task OnTriggerModuleClearEvent(this TriggerEvent trigger, bool isDeath,string endingName = "", string moduleKey = "", MOD_Entity_BaseUnit element = null)
        {
            if (trigger.Type != TriggerEvent.ETriggerType.ModuleClear) return;
            if (!trigger.IsNoAssignModule)
            {
                if (endingName != trigger.EndingKey || string.IsNullOrEmpty(moduleKey) || moduleKey != trigger.ModuleKey) return;
            }
            else
            {
                if (isDeath != trigger.IsDeathFail) return;
            }
            if (trigger.Checks != null && trigger.Checks.Find(o => { return !o.IsReach(element); }) != null)
            {
                return;
            }
            for (int i = 0; i < trigger.ConfigFuncs.Count; i++)
            {
                await trigger.ConfigFuncs[i].Enter(element, true);
            }
         
        }
        /// <summary>
        /// Each GetTriggerEvent overload returns a new filtered list, so the callers' loops are not
        /// affected by later changes to the source list.
        /// </summary>
        public static List<TriggerEvent> GetTriggerEvent(this List<TriggerEvent> triggers, TriggerEvent.ENpcTriggerType type)
        {
           return  triggers.Where(o=>o.NpcTriggerType== type).ToList();
        }
        public static List<TriggerEvent> GetTriggerEvent(this List<TriggerEvent> triggers, EGameEvent_BattleTrigger type)
        {
            return triggers.Where(o => o.BattleTriggerType == type).ToList();
        }
        public static List<TriggerEvent> GetTriggerEvent(this List<TriggerEvent> triggers, TriggerEvent.ETriggerType type)
        {
            return triggers.Where(o => o.Type  == type).ToList();
        }
        /// <summary>
        /// The condition parses as (Checks != null) == false, so a trigger runs when it has no
        /// Checks or when all of them pass. Each function is skipped if it is null, if element is
        /// null, or once BattleHelper.GameOptionIsBreak is set, so a function that sets the flag
        /// stops the rest.
        /// </summary>
        public static async Task OnTriggerEvent(this List<TriggerEvent> triggers, TriggerEvent.ETriggerType type, MOD_Entity_BaseUnit element)
        {
            if (triggers == null || BattleHelper.MapContent == null)
            {
                return;
            }
           var events =GetTriggerEvent(triggers, type);
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Checks!=null==false || events[i].Checks.Find(o => { return !o.IsReach(element); }) == null)
                {
                    for (int j = 0; j < events[i].ConfigFuncs.Count; j++)
                    {
                        if (events[i].ConfigFuncs[j] != null && element != null && !BattleHelper.GameOptionIsBreak)
                        {
                            await events[i].ConfigFuncs[j].Enter(element,true);
                        }
                    }
                }
              

            }
        }
        /// <summary>
        /// Same flow as the ETriggerType overload, filtered by battle trigger type.
        /// </summary>
        public static async Task OnTriggerEvent(this List<TriggerEvent> triggers, EGameEvent_BattleTrigger type, MOD_Entity_BaseUnit element)
        {
            if (triggers == null || BattleHelper.MapContent == null)
            {
                return;
            }
            var events = GetTriggerEvent(triggers, type);
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Checks != null == false || events[i].Checks.Find(o => { return !o.IsReach(element); }) == null)
                {
                    for (int j = 0; j < events[i].ConfigFuncs.Count; j++)
                    {
                        if (events[i].ConfigFuncs[j] != null && element != null && !BattleHelper.GameOptionIsBreak)
                        {
                            await events[i].ConfigFuncs[j].Enter(element, true);
                        }
                    }
                }


            }
        }
        /// <summary>
        /// Filters by NPC trigger type and skips only null functions; unlike the other two
        /// overloads, there is no element or break-flag check.
        /// </summary>
        public static async Task OnTriggerEvent(this List<TriggerEvent> triggers, TriggerEvent.ENpcTriggerType type, MOD_Entity_BaseUnit element)
        {
            if (triggers == null || BattleHelper.MapContent == null) return;
            var events = GetTriggerEvent(triggers, type);
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Checks != null == false || events[i].Checks.Find(o => { return !o.IsReach(element); }) == null)
                {
                    for (int j = 0; j < events[i].ConfigFuncs.Count; j++)
                    {
                        if (events[i].ConfigFuncs[j] != null)
                        {
                            await events[i].ConfigFuncs[j].Enter(element,true);
                        }
                    }
                }


            }
        }
    }
}
