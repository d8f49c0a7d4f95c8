/*
 * Keeps the random-event cards offered in battle under two separate schemes. Per role, a deck of
 * draw and discard piles is seeded from every event in ResManager. DrawCards offers up to three
 * cards whose checks the role passes, moves each offered card to discard, and refills from discard
 * when the draw pile runs short. Separately, a fixed list and a scene-specific list, filled by
 * InitCanUseRandomEventsByBattleSceneType, feed GetRandomEvents and TriggerRandomEvent. Install
 * must run first, since AllRoleDecks has no initializer; UnInstall empties all three collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MOD;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Game;
using DG.Tweening;
using System.Threading.Tasks;

/// <summary>
/// 随机性事件
/// </summary>
public class BattleRandomEventRecorder
{
    /// <summary>
    /// One deck per role, created by AddRoleDeck or lazily by DrawCards; it stays null until
    /// Install runs, so every method that reads it needs Install first.
    /// </summary>
    public Dictionary<BattleRole, BattleRandomEventRecordData> AllRoleDecks;
    /// <summary>
    /// 不会被消耗的事件
    /// </summary>
    public List<BattleRandomEventData> FixedRandomEvents = new List<BattleRandomEventData>();
    /// <summary>
    /// 当次战斗场景可用的随机性事件
    /// </summary>
    public List<BattleRandomEventData> BattleSceneRandomEvents = new List<BattleRandomEventData>();

    /// <summary>
    /// Replaces the collections with new instances rather than clearing them, so list references
    /// handed out earlier keep their old contents.
    /// </summary>
    public void Install()
    {
        AllRoleDecks = new Dictionary<BattleRole, BattleRandomEventRecordData>();
        FixedRandomEvents = new List<BattleRandomEventData>();
        BattleSceneRandomEvents = new List<BattleRandomEventData>();
    }

    /// <summary>
    /// Clears the current instances in place and needs Install to have run, since AllRoleDecks is
    /// dereferenced directly.
    /// </summary>
    public void UnInstall()
    {
        AllRoleDecks.Clear();
        FixedRandomEvents.Clear();
        BattleSceneRandomEvents.Clear();
    }

    /// <summary>
    /// 添加卡组
    /// </summary>
    /// <param name="role"></param>
    public void AddRoleDeck(BattleRole role)
    {
        if (role == null)
        {
            return;
        }

        // Indexer assignment replaces any existing deck for this role, so calling it again resets
        // both piles to the full event set.
        AllRoleDecks[role] = new BattleRandomEventRecordData();
        AllRoleDecks[role].GachaPool = new List<BattleRandomEventData>();
        // AddRange copies the entries into a new list, so removing cards from this pile leaves
        // ResManager's list untouched.
        AllRoleDecks[role].GachaPool.AddRange(Singleton<ResManager>.Instance.BattleRandomEvents);
        AllRoleDecks[role].DiscardPool = new List<BattleRandomEventData>();
    }

    public void RemoveRoleDeck(BattleRole role)
    {
        if (role == null)
        {
            return;
        }

        if (AllRoleDecks.ContainsKey(role))
        {
            AllRoleDecks.Remove(role);
        }
    }

    /// <summary>
    /// 从卡池中抽取卡牌
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public List<BattleRandomEventData> DrawCards(BattleRole role)
    {
        if (role == null)
        {
            return new List<BattleRandomEventData>();
        }

        // A role without a deck gets one on its first draw, so callers need not call AddRoleDeck
        // beforehand.
        if (!AllRoleDecks.ContainsKey(role))
        {
            AddRoleDeck(role);
        }
        List<BattleRandomEventData> ret = new List<BattleRandomEventData>();
        BattleRandomEventRecordData data = AllRoleDecks[role];
        if (data.GachaPool != null)
        {
            List<BattleRandomEventData> canUseList = new List<BattleRandomEventData>();
            // An empty draw pile is refilled from discard before filtering; disposable cards stay
            // in discard and do not come back.
            if (data.GachaPool.Count == 0)
            {
                _AddDiscardToGachaPool(role);
            }

            // Only cards whose checks all pass for the role are candidates; failing cards stay in
            // the draw pile for later draws.
            canUseList = _GetCanUseList(role, data.GachaPool);
            if (canUseList.Count < 3)
            {
                // With fewer than three candidates the pile is refilled and the list rebuilt, then
                // up to three cards are drawn from it.
                _AddDiscardToGachaPool(role);
                canUseList = _GetCanUseList(role, data.GachaPool);
                // Each pick removes the card from canUseList, so a card is offered at most once
                // per call; with fewer than three candidates after the refill the result is
                // shorter, e.g. two candidates give two cards.
                for (int i = 0; i < 3; i++)
                {
                    BattleRandomEventData card = _GetGachaCard(role, canUseList);
                    if (card != null)
                    {
                        ret.Add(card);
                    }
                }
            }
            else if (canUseList.Count == 3)
            {
                // Exactly three candidates are returned as they are and moved to the discard pile.
                ret.AddRange(canUseList);
                for (int i = 0; i < canUseList.Count; i++)
                {
                    data.GachaPool.Remove(canUseList[i]);
                    data.DiscardPool.Add(canUseList[i]);
                }
            }
            else
            {
                // More than three candidates gives three random picks without repetition, each
                // moved from the draw pile to discard by _GetGachaCard. Example: five candidates
                // leave two in the draw pile for the next call.
                for (int i = 0; i < 3; i++)
                {
                    BattleRandomEventData card = _GetGachaCard(role, canUseList);
                    if (card != null)
                    {
                        ret.Add(card);
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Runs the checks on every entry and returns only the entries whose checks all pass for
    /// role.
    /// </summary>
    private List<BattleRandomEventData> _GetCanUseList(BattleRole role, List<BattleRandomEventData> list)
    {
        List<BattleRandomEventData> canUseList = new List<BattleRandomEventData>();
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                BattleRandomEventData data = list[i];
                bool isValid = true;
                // An entry with a null or empty CheckList always qualifies.
                if (data.CheckList != null && data.CheckList.Count > 0)
                {
                    for (int j = 0; j < data.CheckList.Count; j++)
                    {
                        if (!data.CheckList[j].IsReach(role))
                        {
                            isValid = false;
                            break;
                        }
                    }
                }
                if (isValid)
                {
                    canUseList.Add(data);
                }
            }
        }

        return canUseList;
    }

    /// <summary>
    /// Moves every non-disposable card from the discard pile back to the draw pile;
    /// DisposableInBattle cards remain in discard, so they leave circulation for the rest of this
    /// deck's life. Does nothing for a null role or a role with no deck.
    /// </summary>
    private void _AddDiscardToGachaPool(BattleRole role)
    {
        if (role == null)
        {
            return;
        }

        if (!AllRoleDecks.ContainsKey(role))
        {
            return;
        }

        List<BattleRandomEventData> gachaPool = AllRoleDecks[role].GachaPool;
        List<BattleRandomEventData> discardPool = AllRoleDecks[role].DiscardPool;
        if (discardPool.Count > 0)
        {
            List<BattleRandomEventData> dataList = discardPool.Where(o=>o.DisposableInBattle == false).ToList();
            if (dataList.Count > 0)
            {
                gachaPool.AddRange(dataList);
                // dataList is materialized by ToList first, so removing from discardPool here does
                // not disturb the query.
                for (int i = 0; i < dataList.Count; i++)
                {
                    discardPool.Remove(dataList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Picks one random candidate, moves it from the role's draw pile to its discard pile, and
    /// removes it from canUseList so that repeated calls on the same list cannot return it again.
    /// Returns null for a null role or an empty list.
    /// </summary>
    private BattleRandomEventData _GetGachaCard(BattleRole role, List<BattleRandomEventData> canUseList)
    {
        if (role == null)
        {
            return null;
        }

        if (canUseList == null || canUseList.Count == 0)
        {
            return null;
        }

        int index = BattleHelper.RandomRange(0, canUseList.Count);
        BattleRandomEventData data = canUseList[index];
        if (AllRoleDecks.ContainsKey(role))
        {
            List<BattleRandomEventData> gachaPool = AllRoleDecks[role].GachaPool;
            List<BattleRandomEventData> discardPool = AllRoleDecks[role].DiscardPool;
            // The Contains guard only protects the removal; the card is appended to discard either
            // way.
            if (gachaPool.Contains(data))
            {
                gachaPool.Remove(data);
            }

            discardPool.Add(data);
        }

        canUseList.RemoveAt(index);
        return data;
    }

    /// <summary>
    /// Rebuilds the fixed list from the two event ids in GameConstants, skipping any id ResManager
    /// lacks, then appends the events listed for the scene type. Only FixedRandomEvents is cleared
    /// here; scene events are added on top of the current BattleSceneRandomEvents contents.
    /// </summary>
    public void InitCanUseRandomEventsByBattleSceneType(EBattleSceneType type)
    {
        FixedRandomEvents.Clear();
        List<BattleRandomEventData> randomEvents = Singleton<ResManager>.Instance.BattleRandomEvents;
        BattleRandomEventData findCoverData = randomEvents.Find(o => o.Id == GameConstants.FIND_COVER_EVENT_ID);
        if (findCoverData != null)
        {
            FixedRandomEvents.Add(findCoverData);
        }

        BattleRandomEventData findWeakPointData = randomEvents.Find(o => o.Id == GameConstants.FIND_WEAK_POINT_EVENT_ID);
        if (findWeakPointData != null)
        {
            FixedRandomEvents.Add(findWeakPointData);
        }
        
        // Only the first pool record matching the scene type is used; ids with no matching event
        // data are skipped.
        BattleSceneRandomEventRecord record = Singleton<ResManager>.Instance.BattleSceneRandomEventPool.Find(
            o => o.SceneType == type);
        if (record != null && record.RandomEvents != null)
        {
            for (int i = 0; i < record.RandomEvents.Count; i++)
            {
                int eventId = record.RandomEvents[i];
                BattleRandomEventData data = randomEvents.Find(o => o.Id == eventId);
                if (data != null)
                {
                    BattleSceneRandomEvents.Add(data);
                }
            }
        }
        
    }

    /// <summary>
    /// Returns up to count events for source. Fixed and scene candidates that pass their checks
    /// share one index range, so each pick is weighted by candidate count rather than by list.
    /// </summary>
    public List<BattleRandomEventData> GetRandomEvents(BattleRole source, int count)
    {
        List<BattleRandomEventData> ret = new List<BattleRandomEventData>();
        if (source != null && count > 0)
        {
            List<BattleRandomEventData> canTriggerEvents = new List<BattleRandomEventData>();
            List<BattleRandomEventData> triggerEvents = new List<BattleRandomEventData>();
            for (int i = 0; i < FixedRandomEvents.Count; i++)
            {
                bool isValid = true;
                BattleRandomEventData eventData = FixedRandomEvents[i];
                if (eventData.CheckList != null && eventData.CheckList.Count > 0)
                {
                    for (int j = 0; j < eventData.CheckList.Count; j++)
                    {
                        if (!eventData.CheckList[j].IsReach(source))
                        {
                            isValid = false;
                            break;
                        }
                    }
                }

                if (isValid)
                {
                    canTriggerEvents.Add(eventData);
                }
            }

            for (int i = 0; i < BattleSceneRandomEvents.Count; i++)
            {
                bool isValid = true;
                BattleRandomEventData eventData = BattleSceneRandomEvents[i];
                if (eventData.CheckList != null && eventData.CheckList.Count > 0)
                {
                    for (int j = 0; j < eventData.CheckList.Count; j++)
                    {
                        if (!eventData.CheckList[j].IsReach(source))
                        {
                            isValid = false;
                            break;
                        }
                    }
                }

                if (isValid)
                {
                    triggerEvents.Add(eventData);
                }
            }
            
            List<BattleRandomEventData> removeList = new List<BattleRandomEventData>();
            for (int i = 0; i < count; i++)
            {
                int canTriggerCount = canTriggerEvents.Count + triggerEvents.Count;
                if (canTriggerCount > 0)
                {
                    // An index below the fixed count selects a fixed candidate, otherwise the
                    // scene candidate at index minus that count. Example: with two fixed and three
                    // scene candidates, index 3 picks scene candidate 1.
                    int index = BattleHelper.RandomRange(0, canTriggerCount);
                    if (index < canTriggerEvents.Count)
                    {
                        BattleRandomEventData data = canTriggerEvents[index];
                        // A non-disposable fixed event stays in FixedRandomEvents and is
                        // remembered in removeList for reuse; a disposable one is dropped from
                        // FixedRandomEvents for the rest of the battle. Either way it leaves the
                        // local candidates, so it is not picked twice while others remain.
                        if (!data.DisposableInBattle)
                        {
                            removeList.Add(data);
                        }
                        else
                        {
                            FixedRandomEvents.Remove(data);
                        }

                        canTriggerEvents.Remove(data);
                        ret.Add(data);
                    }
                    else
                    {
                        int triggerIndex = index - canTriggerEvents.Count;
                        BattleRandomEventData data = triggerEvents[triggerIndex];
                        // Scene events are always consumed: once removed from
                        // BattleSceneRandomEvents, later calls do not offer them until the list is
                        // filled again.
                        BattleSceneRandomEvents.Remove(data);
                        triggerEvents.Remove(data);
                        ret.Add(data);
                    }
                }
                else
                {
                    // Once every candidate is used, further picks repeat a random non-disposable
                    // fixed event picked earlier in this call; if there is none, the slot stays
                    // empty. Example: count 3 with one reusable fixed and one scene candidate
                    // returns both, then the fixed one again.
                    if (removeList.Count > 0)
                    {
                        int index = BattleHelper.RandomRange(0, removeList.Count);
                        BattleRandomEventData data = removeList[index];
                        ret.Add(data);
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// 发动随机事件
    /// </summary>
    /// <param name="source"></param>
    /// <param name="id"></param>
    public async Task TriggerRandomEvent(BattleRole source,int id)
    {
        if (source == null)
        {
            return;
        }
        // Re-runs the same checks as GetRandomEvents on both lists, so an id triggers only if that
        // event is still listed and currently valid for source; nothing is consumed here.
        List<BattleRandomEventData> canTriggerEvents = new List<BattleRandomEventData>();
        for (int i = 0; i < FixedRandomEvents.Count; i++)
        {
            bool isValid = true;
            BattleRandomEventData eventData = FixedRandomEvents[i];
            if (eventData.CheckList != null && eventData.CheckList.Count > 0)
            {
                for (int j = 0; j < eventData.CheckList.Count; j++)
                {
                    if (!eventData.CheckList[j].IsReach(source))
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            if (isValid)
            {
                canTriggerEvents.Add(eventData);
            }
        }

        for (int i = 0; i < BattleSceneRandomEvents.Count; i++)
        {
            bool isValid = true;
            BattleRandomEventData eventData = BattleSceneRandomEvents[i];
            if (eventData.CheckList != null && eventData.CheckList.Count > 0)
            {
                for (int j = 0; j < eventData.CheckList.Count; j++)
                {
                    if (!eventData.CheckList[j].IsReach(source))
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            if (isValid)
            {
                canTriggerEvents.Add(eventData);
            }
        }

        if (canTriggerEvents.Count > 0)
        {
            // If several valid entries share the id, only the first found runs; its effects run
            // one after another, each awaited before the next starts.
            BattleRandomEventData randomEvent = canTriggerEvents.Find(o => o.Id == id);
            if (randomEvent != null && randomEvent.EventEffects != null)
            {
                for (int i = 0; i < randomEvent.EventEffects.Count; i++)
                {
                    await randomEvent.EventEffects[i].Run(source);
                }
            }
        }
    }
}

/// <summary>
/// Per-role deck state: cards still drawable and cards already drawn. DrawCards and
/// _AddDiscardToGachaPool move entries between the two lists.
/// </summary>
public class BattleRandomEventRecordData
{
    public List<BattleRandomEventData> GachaPool = new List<BattleRandomEventData>();
    public List<BattleRandomEventData> DiscardPool = new List<BattleRandomEventData>();
}
