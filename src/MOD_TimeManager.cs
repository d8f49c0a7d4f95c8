/*
 * Measures rounds of exploration time and fires per-round effects. TimeLapse adds frame time to
 * Timer, and once Timer passes RoundMaxTime, RoundChange resets it. It then raises the
 * round-change game event, triggers each hero team member's equipment effects and, in AVG mode
 * with a Rule module, costs one action point. TimeChangeInRuleModule raises the same event and
 * effects, but it awaits the event and neither resets Timer nor costs action points. Separately,
 * Update grows the flagged event records every frame.
 */
using Game;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using static Game.FixedSkill;
public class MOD_TimeManager : MonoSingleton<MOD_TimeManager>
{
    public static float RoundMaxTime = 12f;
    public float Timer;
    public void TimeLapse()
    {
        Timer += Time.deltaTime * Time.timeScale;
        // Timer is set back to 0 rather than reduced by RoundMaxTime, so any overshoot is lost: at
        // 12.01 the next round starts counting from 0.
        if (Timer > RoundMaxTime)
        {
            RoundChange();
        }
    }

    public async Task TimeChangeInRuleModule()
    {
        await GameEventManager.Instance.TriggerEvent(EGameEvent_Time.RoundChange, BattleHelper.SceneHeroInfo, false, true);

        List<BattleRole> teamList = BattleHelper.GetHeroTeamRoleList();
        for (int i = 0; i < teamList.Count; i++)
        {
            teamList[i].TriggerEquipItemsEffect(ESkillTriggerType.ExploreRoundChange);
        }
    }

    public void RoundChange()
    {
        Timer = 0;
        // The returned task is not awaited, so the equipment effects below may run before
        // asynchronous event handlers finish.
        GameEventManager.Instance.TriggerEvent(EGameEvent_Time.RoundChange, BattleHelper.SceneHeroInfo, false, false);

        List<BattleRole> teamList = BattleHelper.GetHeroTeamRoleList();
        for (int i = 0; i < teamList.Count; i++)
        {
            teamList[i].TriggerEquipItemsEffect(ESkillTriggerType.ExploreRoundChange);
        }

        if (AvgPresenterHelper.IsAvgMode && BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            BattleHelper.MapContent.TriggerActionPointCostInRuleModule(1, "");
        }
    }

    void Update()
    {
        UpdateRecordTimeValue();
    }

    private void UpdateRecordTimeValue()
    {
        if (BattleHelper.SceneHeroData == null || BattleHelper.SceneHeroData.Info == null)
        {
            return;
        }

        if (BattleHelper.SceneHeroData.Info.EventRecords == null || BattleHelper.SceneHeroData.Info.EventRecords.Count <= 0)
        {
            return;
        }

        List<MapRecordValue> recordList = BattleHelper.SceneHeroData.Info.EventRecords;
        for (int i = 0; i < recordList.Count; ++i)
        {
            MapRecordValue record = recordList[i];
            if (record == null)
                continue;

            if (string.IsNullOrEmpty(record.Key))
                continue;

            if (record.Key.IndexOf(GamePlayEvent.Record.DeltaTimeOption.DeltaTimeOptionFlag) == -1)
                continue;

            if (record.Count != 0)
                continue;

            record.Value += Time.deltaTime;
        }
    }
}
