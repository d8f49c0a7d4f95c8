/*
 * Defines editor-configured options for the rule module mode, each an async Run that acts on a
 * unit element and on shared game state reached through BattleHelper and UI singletons. The light
 * option tweens a Light2D's radii and can store its strength in the hero's dynamic data map, so
 * later additive runs build on it. The stage, action point, tutorial and room-state options change
 * the shared record or room flags and then refresh the rule module display or mesh map. The search
 * option reads a per-room search counter to decide whether a dice check is needed, runs that
 * check, enters one unsearched effect from its pool, and then records both the found key and the
 * new count. The scenario option replaces a target's scenario records by key.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game;
using GamePlayEvent.Check;
using GamePlayEvent.Record;
using MOD;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace GamePlayEvent.ModuleGamePlay
{
    /// <summary>
    /// Sets a Light2D's outer radius to a strength and its inner radius to half of it, optionally
    /// adding to a stored base value and optionally storing the result.
    /// </summary>
    [LabelText("节点修改光照强度(已过时)")]
    public class SetBaseLightStenth : BaseOption
    {
        /// <summary>
        /// Resolved against the running element in Run; if it gives no object or no Light2D, no
        /// tween plays, but the stored value has already been written by then.
        /// </summary>
        [LabelText("光照目标")]
        public TargetData Target = new TargetData();
        /// <summary>
        /// Becomes the outer radius target directly, or is added to the stored base value when
        /// IsAdd is set.
        /// </summary>
        [LabelText("强度值")]
        public float Strength = 1;
        /// <summary>
        /// When true, the result is Strength plus the last stored value; when false, Strength
        /// replaces it.
        /// </summary>
        [LabelText("是否为加值")]
        public bool IsAdd;
        /// <summary>
        /// When true, the result is not written back, so the next additive run still starts from
        /// the earlier stored value.
        /// </summary>
        [LabelText("是否为临时")]
        public bool IsTemp;

        /// <summary>
        /// 效果处理
        /// </summary>
        /// <param name="element"></param>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // One fixed key, so every instance of this option reads and writes the same stored
            // base value in the hero's record.
            string dynamicDataKey = "ModuleGamePlay_LightStenth_Base";
            var strength = 0f;
            if (IsAdd)
            {
                string baseValue;
                // The stored value is a string and is parsed back to float. Example: stored "2"
                // and Strength 1 give 3; with no stored key the base is 0, so the result is just
                // Strength.
                strength = Strength + (BattleHelper.MapHero.CurrentRecordData.DynamicDataMap.TryGetValue(dynamicDataKey, out baseValue) ? float.Parse(baseValue) : 0f);
            }
            else
            {
                strength = Strength;
            }

            // Persisting happens before the target is resolved, so even a run with no valid light
            // changes the base used by later additive runs.
            if (!IsTemp)
            {
                if (!BattleHelper.MapHero.CurrentRecordData.DynamicDataMap.ContainsKey(dynamicDataKey))
                {
                    BattleHelper.MapHero.CurrentRecordData.DynamicDataMap.Add(dynamicDataKey, 0.ToString());
                }
                // Stored as text with ToString, which is the form the additive branch parses on
                // later runs.
                BattleHelper.MapHero.CurrentRecordData.DynamicDataMap[dynamicDataKey] = strength.ToString();
            }

            var obj = Target.GetTarget(element);
            if (obj == null)
                return;
            var light = obj.GetComponent<Light2D>();
            if (light == null)
                return;

            // Both tweens run over 0.5 seconds at the same time. Example: strength 4 moves the
            // outer radius to 4 and the inner radius to 2.
            DOTween.To(() => light.pointLightOuterRadius, x => light.pointLightOuterRadius = x, strength, 0.5f);
            DOTween.To(() => light.pointLightInnerRadius, x => light.pointLightInnerRadius = x, strength * 0.5f, 0.5f);
            // Waits out the tween duration, so the caller's next option starts after the light has
            // finished changing.
            await new WaitForSeconds(0.5f);
        }
    }
    //规则模组节点根据距离开灯
    [LabelText("节点根据距离修改光照强度(已过时)")]
    public class SetLightByDistanceTrigger : BaseOption
    {
        //对谁开灯
        [LabelText("光照目标")]
        public TargetData Target = new TargetData();
        //多近开始让光变亮
        [LabelText("开始生效距离")]
        public float CheckDis = 3;
        //多近让光熄灭
        [LabelText("熄灭距离")]
        public float SlakeDis = 0.5f;
        //多近时视野效果发生过渡
        [LabelText("过渡临界值")]
        public float BeFadeThreshold = 0.5f;
        //离开的效果
        [LabelText("离开效果")]
        public List<BaseOption> BeLeaveOtps = new List<BaseOption>();
        //过渡的效果
        [LabelText("过渡效果")]
        public List<BaseOption> BeFadeOtps = new List<BaseOption>();
        //熄灭的效果
        [LabelText("熄灭效果")]
        public List<BaseOption> BeSlakeOtps = new List<BaseOption>();
    }
    //显示规则模组画面
    [LabelText("显示规则模组地图界面")]
    [HelpLink("https://docs.example/rule-module#euV30")]
    public class OpenMeshMapPanelOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Completes only when the panel's show task finishes, so options after it run with the
            // mesh map already shown.
            await UIAvgPanel.Instance.ShowPanel(EAvgPanelShowType.MeshMap, true);
        }
    }
    //切换阶段
    [LabelText("切换规则模组阶段")]
    [HelpLink("https://docs.example/rule-module#sBAaj")]
    public class SwitchRuleModuleStage : BaseOption
    {

        /// <summary>
        /// Chosen from the stage keys in the editor info; an empty value makes Run do nothing.
        /// </summary>
        [LabelText("阶段标识")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys")]
        public string StageKey;
        /// <summary>
        /// Stage changes are one-way. A key equal to the current stage or already in the visited
        /// list is rejected with an error log, and nothing changes.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (StageKey == BattleHelper.Record.RuleModuleStageKey)
            {
                Debug.LogError("现在正处于该阶段，无法切换：" + StageKey);
                return;
            }
            if (BattleHelper.Record != null && BattleHelper.Record.RuleModuleStageKeyRecords.Contains(StageKey))
            {
                Debug.LogError("已经经历过该阶段，无法切换：" + StageKey);
                return;
            }
            if (!string.IsNullOrEmpty(StageKey))
            {
                if (BattleHelper.World != null && BattleHelper.Record != null)
                {
                    // Awaited, so options that follow see the world already in the new stage.
                    await BattleHelper.World.SetRuleModuleStage(StageKey, BattleHelper.Record, false);
                }

            }
        }
    }
    //修改行动力
    [LabelText("修改规则模组行动力")]
    [HelpLink("https://docs.example/rule-module#GmjCY")]

    public class ChangeRuleModuleActionPoint : BaseOption
    {
        /// <summary>
        /// Chooses between assignment, increase and reduce handling in Run; any other value changes
        /// nothing but still refreshes the display.
        /// </summary>
        [LabelText("改变类型")]
        public ECalculationType ChangeType;
        /// <summary>
        /// Means the new value for Assignment, the amount added for Increase, and the cost passed
        /// on for Reduce.
        /// </summary>
        [LabelText("修改值")]
        public int ChangeValue;
        /// <summary>
        /// Only offered for Assignment. When set, the maximum is replaced first, so the clamp that
        /// follows uses the new maximum.
        /// </summary>
        [ShowIf("@ChangeType == ECalculationType.Assignment")]
        [LabelText("修改最大值")]
        public bool ChangeMaxValue;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Snapshot of the value before the change; it is compared afterwards to decide whether
            // the change animation plays.
            var upCost = BattleHelper.Record.CurActionPoint;
            switch (ChangeType)
            {
                case ECalculationType.Assignment:
                    if (ChangeMaxValue)
                    {
                        BattleHelper.Record.TotalActionPoint = ChangeValue;
                    }
                    // Clamped to the maximum. Example: maximum 5 and ChangeValue 8 give current 5,
                    // but with ChangeMaxValue both become 8.
                    BattleHelper.Record.CurActionPoint = Mathf.Min(ChangeValue, BattleHelper.Record.TotalActionPoint);
                    break;
                case ECalculationType.Increase:
                    // Only an upper bound is applied here. Example: current 3, maximum 5 and
                    // ChangeValue 4 give 5.
                    var addValue = BattleHelper.Record.CurActionPoint + ChangeValue;
                    BattleHelper.Record.CurActionPoint = Mathf.Min(addValue, BattleHelper.Record.TotalActionPoint);
                    break;
                case ECalculationType.Reduce:
                    // The cost is handled by the map content. If that sets the break flag, Run
                    // returns early, with no animation and no display refresh.
                    await BattleHelper.MapContent.TriggerActionPointCostInRuleModule(ChangeValue, "");
                    if (BattleHelper.GameOptionIsBreak)
                    {
                        return;
                    }
                    break;
            }
            var cost = BattleHelper.Record.CurActionPoint;
            //播放动画
            if (upCost != cost && ChangeType != ECalculationType.Assignment && AvgPresenterHelper.IsShowAvgChangeTip)
            {
                // Plays only when the value really changed, the change was not an assignment, and
                // change tips are enabled; both the old and new values are passed.
                await GameEventManager.Instance.TriggerEvent(EGameEvent_RuleModeTrigger.ActionPowerChange, upCost, cost);
            }
            // The rule module info display is refreshed on every path except a break during
            // Reduce.
            AvgPresenter.Instance.UpdateRuleModuleInfoDisplay();
        }
    }
    //修改教程进度
    [LabelText("设置教程进度")]
    public class CompleteTutorialOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Passes Index straight through; nothing here is awaited, so the task completes at
            // once.
            HallWorld.Instance.SetTutorialState(Index);
        }

        [LabelText("序号")]
        public int Index;
    }
    //修改节点状态
    [LabelText("修改规则模组节点状态")]
    [HelpLink("https://docs.example/rule-module#E9MH6")]

    public class SwitchRuleModuleRoomState : BaseOption
    {
        /// <summary>
        /// A single room key. When it is non-empty it takes precedence, and RoomKeys is ignored in
        /// Run.
        /// </summary>
        [ShowIf("@!string.IsNullOrEmpty(RoomKey)")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        [LabelText("节点名")]
        public string RoomKey;
        /// <summary>
        /// Used only when RoomKey is empty; keys that match no room are skipped.
        /// </summary>
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        [LabelText("节点列表")]
        public List<string> RoomKeys = new List<string>();
        /// <summary>
        /// The state applied to every matched room.
        /// </summary>
        [LabelText("是否激活")]
        public bool Active;
        /// <summary>
        /// Only rooms going from inactive to active are animated; all other rooms get their flag
        /// set directly.
        /// </summary>
        [LabelText("显示激活动画")]
        public bool ShowActiveProcess;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Outside rule modules this does nothing; when map content is null, the check is
            // skipped and Run goes on.
            if (BattleHelper.MapContent != null)
            {
                if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                {
                    return;
                }
            }
            var allRooms = new List<string>();
            if (!string.IsNullOrEmpty(RoomKey))
                allRooms.Add(RoomKey);
            else if (RoomKeys != null && RoomKeys.Count > 0)
                allRooms.AddRange(RoomKeys);

            var toActiveRooms = new List<BattleRoom>();
            // All room work needs a live game instance world; without one, even the panel refresh
            // is skipped.
            if (Singleton<GameWorld>.Instance.GameInstance != null && Singleton<GameWorld>.Instance.GameInstance.World != null)
            {
                if (allRooms.Count > 0)
                {
                    for (var i = 0; i < allRooms.Count; i++)
                    {
                        // Matches on the room data key and takes the first match.
                        var room = Singleton<GameWorld>.Instance.GameInstance.World.Rooms.Find(o => o.Data.DataKey == allRooms[i]);
                        if (room != null)
                        {
                            // Rooms that need the activation animation are held back.
                            // Deactivations, already-active rooms, and activations without
                            // animation are applied right away.
                            if (!room.UIActiveInRuleModule && Active && ShowActiveProcess)
                            {
                                toActiveRooms.Add(room);
                            }
                            else
                            {
                                room.UIActiveInRuleModule = Active;
                            }
                        }
                    }
                }
                if (toActiveRooms.Count > 0 && ShowActiveProcess)
                {
                    for (int i = 0; i < toActiveRooms.Count; i++)
                    {
                        // Flags are set before the animation, so the mesh map already treats these
                        // rooms as active when it plays.
                        toActiveRooms[i].UIActiveInRuleModule = true;
                    }
                    if (UIAvgPanel.Instance.AvgMesh != null)
                    {
                        // The mesh map panel is shown first, so the activation process plays on a
                        // visible map.
                        await UIAvgPanel.Instance.ShowPanel(EAvgPanelShowType.MeshMap, true);
                        await UIAvgPanel.Instance.AvgMesh.ActiveNodeElementProcess(toActiveRooms.Select(o => o.Data.DataKey).ToList());
                    }
                }
                if (UIAvgPanel.Instance.AvgMesh != null)
                {
                    // Runs after any change, including when no key matched, so the mesh map always
                    // reflects the current room flags.
                    await UIAvgPanel.Instance.AvgMesh.UpdatePanelShow();
                }
            }
        }
    }
    /// <summary>
    /// A room search. A pool of effects is split into reachable and unreachable ones that have not
    /// been found yet. Whether a dice check is required depends on how many times this room has
    /// been searched. On success, one reachable effect is entered and recorded as found.
    /// </summary>
    [LabelText("规则模组抽取效果功能")]
    [HelpLink("https://docs.example/rule-module#yfGuf")]

    public class SearchRuleModuleRoomOption : BaseOption
    {
        //节点列表
        [ShowIf("@EnableNormalDiceCheck == true")]
        [LabelText("通用骰子配置")]
        public DiceCheckOption DiceCheckOpt = new DiceCheckOption()
        {
            DisableResultFuncs = false
        };
        /// <summary>
        /// Used when EnableCheckSelect is set; if it is empty, the default check data from the
        /// battle config is used instead.
        /// </summary>
        [ShowIf("@EnableCheckSelect == true")]
        [LabelText("替代技能配置")]
        public CheckSelectOperationData CheckData = new CheckSelectOperationData();
        /// <summary>
        /// Only used when the check-select path is off, because check select is tried first.
        /// </summary>
        [LabelText("激活骰子检定")]
        public bool EnableNormalDiceCheck;
        [LabelText("激活可选替代技能")]
        public bool EnableCheckSelect;
        //基础配置
        [LabelText("使用通用配置")]
        public bool UseDefaultSuccessConfig = true;
        /// <summary>
        /// Threshold for skipping the second search's check, compared with &gt;= against each
        /// listed attribute, skill and extra attribute.
        /// </summary>
        [ShowIf("@UseDefaultSuccessConfig == false")]
        [LabelText("直接成功的最低数值")]
        public int SkipValue;
        [ShowIf("@UseDefaultSuccessConfig == false")]
        [LabelText("基础属性")]
        public List<EHeroAttribute> Attributes = new List<EHeroAttribute>();
        [ShowIf("@UseDefaultSuccessConfig == false")]
        [LabelText("技能")]
        public List<EExploreSkill> Skills = new List<EExploreSkill>();
        [ShowIf("@UseDefaultSuccessConfig == false")]
        [LabelText("额外属性")]
        public List<ERoleExtraAttribute> ExtraAttrs = new List<ERoleExtraAttribute>();

        //成功后随机抽取
        [LabelText("随机抽取")]
        public bool RandomSelect;
        //效果池
        [LabelText("效果池")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<CheckOption> Results = new List<CheckOption>();
        /// <summary>
        /// Search order: count past searches, decide whether a check is needed, stop with a hint if
        /// nothing is left, run the check, then enter an effect and store the results.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            //检查免检定
            var needCheck = true;
            // The room that holds the search counter; with no room, every search counts as the
            // first.
            var room = BattleHelper.WorldContent.CurrentActiveRoom;
            var canSearchOpts = new List<CheckOption>();
            var unSearchOpts = new List<CheckOption>();
            // Both lists are replaced inside the helper; the empty lists created above are never
            // used.
            this._GetSearchOpts(element, out canSearchOpts, out unSearchOpts);

            // One more than the stored count. The count is only raised after a successful find, so
            // failed checks do not advance it.
            var count = 1;
            if (room != null && room.Record != null)
            {
                var one = room.Record.Records.Find(o => o.Key == "RuleModuleSearchCount");
                if (one != null)
                {
                    count = one.Count + 1;
                }
            }
            // The first search is never checked. The second may be skipped by thresholds. The
            // third and later searches are always checked, and the fourth and later also add the
            // penalty change.
            if (count == 1)
            {
                //第一次不用检查
                needCheck = false;
            }
            else if (count == 2)
            {
                if (BattleHelper.SceneHeroData != null)
                {

                    if (UseDefaultSuccessConfig)
                    {
                        var scout = BattleHelper.SceneHeroData.GetSkillValue(EExploreSkill.Scout);
                        var listen = BattleHelper.SceneHeroData.GetSkillValue(EExploreSkill.Listen);
                        var intelligence = BattleHelper.SceneHeroData.GetAttributeValue(EHeroAttribute.INT);
                        var luck = BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                        // Default rule: if any one of scout, listen, INT or luck is 70 or more,
                        // the check is skipped. Example: listen 72 with all others lower means no
                        // check.
                        if (scout >= 70 || listen >= 70 || intelligence >= 70 || luck >= 70)
                        {
                            needCheck = false;
                        }
                    }
                    else
                    {
                        //基础属性检查
                        for (var i = 0; i < Attributes.Count; i++)
                        {
                            // The lists are checked in order, and the first value at or above
                            // SkipValue ends the search for a skip; empty lists never skip.
                            if (BattleHelper.SceneHeroData.GetAttributeValue(Attributes[i]) >= SkipValue)
                            {
                                needCheck = false;
                                break;
                            }
                        }
                        //技能检查
                        if (needCheck)
                        {
                            for (var i = 0; i < Skills.Count; i++)
                            {
                                if (BattleHelper.SceneHeroData.GetSkillValue(Skills[i]) >= SkipValue)
                                {
                                    needCheck = false;
                                    break;
                                }
                            }
                            //额外属性检查
                            if (needCheck)
                            {
                                for (var i = 0; i < ExtraAttrs.Count; i++)
                                {
                                    if (BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ExtraAttrs[i]) >= SkipValue)
                                    {
                                        needCheck = false;
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
            }

            // Nothing is left to find, either because the pool is empty or every key is already
            // recorded. A hint is shown only when there is an active room, and no check runs.
            if (canSearchOpts.Count <= 0 && unSearchOpts.Count <= 0)
            {
                if (BattleHelper.World.World.CurrentActiveRoom != null)
                {
                    if (AvgPresenter.Instance.IsRun && AvgPresenter.Instance.ModuleType == EModuleType.Rule)
                        await AvgPresenterHelper.ShowRuleModuleOtherEffectToTextMode("规则模组-搜索房间无线索提示");
                    else if (BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                    {
                        await UIMsgHintPanel.Instance.ShowPopup("规则模组-搜索房间无线索提示", false);
                    }

                }
                return;
            }
            // Effects remain, but none are reachable now; a different hint is shown and Run ends
            // without a check.
            if (canSearchOpts.Count == 0 && unSearchOpts.Count > 0)
            {
                if (BattleHelper.World.World.CurrentActiveRoom != null)
                {
                    if (AvgPresenter.Instance.IsRun && AvgPresenter.Instance.ModuleType == EModuleType.Rule)
                        await AvgPresenterHelper.ShowRuleModuleOtherEffectToTextMode("规则模组-搜索房间无可用线索提示");
                    else if (BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                    {
                        await UIMsgHintPanel.Instance.ShowPopup("规则模组-搜索房间无可用线索提示", false);
                    }

                }
                return;
            }
            // Stays true when no check is needed or when both check modes are off, so the search
            // succeeds without any roll.
            var success = true;
            if (needCheck)
            {
                // True from the fourth search onward.
                var addPunishDice = count >= 4;

                // Check select is used first; the plain dice check is only reached when this mode
                // is off or its data is null.
                if (EnableCheckSelect && CheckData != null)
                {
                    CheckSelectOperationData selectData = null;
                    if (CheckData != null && !CheckData.IsEmptyData)
                    {
                        selectData = CheckData;
                    }
                    else
                    {
                        selectData = BattleConfig.Instance.DefaultCheckData;
                    }

                    if (selectData != null)
                    {
                        BaseSelectData baseSelectData = null;
                        BattleRole role = null;
                        // The callback captures the chosen select data and role; if either is
                        // missing afterwards, Run ends without finding anything or raising the
                        // count.
                        await selectData.Run((data, selectedRole) =>
                        {
                            baseSelectData = data;
                            role = selectedRole;
                        }, BattleHelper.MapHero, true);

                        var result = EDiceResult.None;
                        if (baseSelectData == null || role == null)
                        {
                            return;
                        }
                        //惩罚骰
                        if (addPunishDice && baseSelectData is SkillSelectData skillSelectData)
                        {
                            var change = new ChangeAttrData();
                            change.ExDiceData = new ExDiceData();
                            if (skillSelectData.UseCheck.CheckAttr != default)
                            {
                                change.ExDiceData.HeroAttribute.Type = skillSelectData.UseCheck.CheckAttr;
                                change.ExDiceData.HeroAttribute.IsTemp = true;
                                change.ExDiceData.HeroAttribute.Value = -1;
                            }
                            if (skillSelectData.UseCheck.CheckSkillId != default)
                            {
                                change.ExDiceData.ExploreSkill.Type = skillSelectData.UseCheck.CheckSkillId;
                                change.ExDiceData.ExploreSkill.IsTemp = true;
                                change.ExDiceData.ExploreSkill.Value = -1;
                            }
                            if (skillSelectData.UseCheck.CheckExtraId != default)
                            {
                                change.ExDiceData.ExtraAttribute.Type = skillSelectData.UseCheck.CheckExtraId;
                                change.ExDiceData.ExtraAttribute.IsTemp = true;
                                change.ExDiceData.ExtraAttribute.Value = -1;
                            }
                            await role.Data.ChangeAttr(true, change, "");
                        }
                        await baseSelectData.GetResult((o) => { result = o; }, role, true);
                        // Success means a result level equal to or above the plain Success level.
                        success = BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success);
                    }
                }
                else if (EnableNormalDiceCheck && DiceCheckOpt != null)
                {
                    //惩罚骰
                    if (addPunishDice)
                    {
                        // Same temporary -1 change as the check-select path, but built from the
                        // dice check's own fields and applied to the scene hero.
                        var change = new ChangeAttrData();
                        change.ExDiceData = new ExDiceData();
                        if (DiceCheckOpt.CheckAttr != default)
                        {
                            change.ExDiceData.HeroAttribute.Type = DiceCheckOpt.CheckAttr;
                            change.ExDiceData.HeroAttribute.IsTemp = true;
                            change.ExDiceData.HeroAttribute.Value = -1;
                        }
                        if (DiceCheckOpt.CheckSkillId != default)
                        {
                            change.ExDiceData.ExploreSkill.Type = DiceCheckOpt.CheckSkillId;
                            change.ExDiceData.ExploreSkill.IsTemp = true;
                            change.ExDiceData.ExploreSkill.Value = -1;
                        }
                        if (DiceCheckOpt.CheckExtraId != default)
                        {
                            change.ExDiceData.ExtraAttribute.Type = DiceCheckOpt.CheckExtraId;
                            change.ExDiceData.ExtraAttribute.IsTemp = true;
                            change.ExDiceData.ExtraAttribute.Value = -1;
                        }
                        await BattleHelper.SceneHeroData.ChangeAttr(true, change, "");
                    }
                    // The check runs inside Enter, and its outcome is read afterwards from
                    // DiceResult.
                    await DiceCheckOpt.Enter(element, true);
                    success = BattleHelper.GetLevel(DiceCheckOpt.DiceResult) >= BattleHelper.GetLevel(EDiceResult.Success);
                }
            }
            // A failed check finds nothing, and the search count is not raised.
            if (success && canSearchOpts.Count > 0)
            {
                CheckOption searchOpt;
                if (RandomSelect)
                {
                    // With random selection, a random index is taken; otherwise the first
                    // reachable effect in Results order is used.
                    searchOpt = canSearchOpts[BattleHelper.RandomRange(0, canSearchOpts.Count)];
                }
                else
                {
                    searchOpt = canSearchOpts[0];
                }
                if (searchOpt != null)
                {
                    // The effect runs first; its key is then stored so the helper leaves it out of
                    // later searches.
                    await searchOpt.Enter(element, true);
                    if (element != null)
                    {
                        if (element.Node != null)
                        {
                            // The search record is created on first use, so later finds can add
                            // keys to it.
                            if (element.Node.CurrentRecordData.SearchRecord == null)
                            {
                                element.Node.CurrentRecordData.SearchRecord = new SearchConfig.SearchRecord();
                            }
                            // A key is never stored twice.
                            if (!element.Node.CurrentRecordData.SearchRecord.SearchKeys.Contains(searchOpt.BaseKey))
                            {
                                element.Node.CurrentRecordData.SearchRecord.SearchKeys.Add(searchOpt.BaseKey);
                            }
                        }
                        else
                        {
                            // Elements without a node store the find through RecordHelper, which
                            // the helper reads back with LoadRecord to exclude it.
                            RecordHelper.SaveRecord(searchOpt.BaseKey, ERecordType.Element, element);
                        }
                    }
                    #region 记录搜索次数
                    // The counter changes only after an effect is actually found; the first find
                    // creates the entry.
                    if (room != null && room.Record != null)
                    {
                        var one = room.Record.Records.Find(o => o.Key == "RuleModuleSearchCount");
                        if (one != null)
                        {
                            one.Count++;
                        }
                        else
                        {
                            room.Record.Records.Add(new MapRecordValue() { Key = "RuleModuleSearchCount", Value = 1 });
                        }
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// True only when there is an active room and at least one unsearched effect that is
        /// reachable now; it uses the same split as Run.
        /// </summary>
        public bool CanTriggerActionCost(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.WorldContent.CurrentActiveRoom != null)
            {
                var canSearchOpts = new List<CheckOption>();
                var unSearchOpts = new List<CheckOption>();
                this._GetSearchOpts(element, out canSearchOpts, out unSearchOpts);
                if (canSearchOpts.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Splits Results into reachable and unreachable effects, leaving out those already found.
        /// A null element gives two empty lists, which Run treats as nothing left.
        /// </summary>
        void _GetSearchOpts(MOD_Entity_BaseUnit element, out List<CheckOption> canSearchOpts, out List<CheckOption> cannotSearchOpts)
        {
            canSearchOpts = new List<CheckOption>();
            cannotSearchOpts = new List<CheckOption>();
            if (element == null)
                return;
            if (element.Node != null)
            {
                // With no record yet, every effect is split only by IsReach.
                if (element.Node.CurrentRecordData.SearchRecord == null)
                {
                    //没有任何搜索记录
                    for (var i = 0; i < Results.Count; i++)
                    {
                        var one = Results[i];
                        if (one.IsReach(element))
                        {
                            canSearchOpts.Add(one);
                        }
                        else
                        {
                            cannotSearchOpts.Add(one);
                        }
                    }
                }
                else
                {
                    //有已经搜寻的钥匙
                    for (var i = 0; i < Results.Count; i++)
                    {
                        var one = Results[i];
                        var key = one.BaseKey;
                        // Found keys are left out of both lists, so a fully searched pool ends in
                        // Run's nothing-left branch.
                        if (!element.Node.CurrentRecordData.SearchRecord.SearchKeys.Contains(key))
                        {
                            if (one.IsReach(element))
                            {
                                canSearchOpts.Add(one);
                            }
                            else
                            {
                                cannotSearchOpts.Add(one);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a node, the element's own record data is needed; if it is null, both
                // lists stay empty. Effects with a saved record are skipped.
                if (element.CurrentRecordData != null)
                {
                    for (var i = 0; i < Results.Count; i++)
                    {
                        var one = Results[i];
                        var record = RecordHelper.LoadRecord(one.BaseKey, ERecordType.Element, element);
                        if (record is null)
                        {
                            if (one.IsReach(element))
                            {
                                canSearchOpts.Add(one);
                            }
                            else
                            {
                                cannotSearchOpts.Add(one);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Regenerates each effect's BaseKey. Found keys are stored by BaseKey, so finds recorded
        /// under old keys no longer exclude those effects.
        /// </summary>
        [Button("刷新所有效果的baseKey")]
        public void UpdateOptsBaseKey()
        {
            if (Results != null)
            {
                Results.ForEach(o => o.FreshBaseKey());
            }
        }
    }
    /// <summary>
    /// Writes configured scenario records into the target's record list, replacing any entry with
    /// the same data key.
    /// </summary>
    [LabelText("规则模组修改情景描述")]
    [HelpLink("https://docs.example/rule-module#uFAAo")]
    public class ScenarioConfigOption : BaseOption
    {
        /// <summary>
        /// Resolved against the running element; if it gives nothing, Run does nothing.
        /// </summary>
        public TargetData Target = new TargetData();
        [LabelText("情景描述列表")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<ScenarioConfig.ScenarioRecord> Records = new List<ScenarioConfig.ScenarioRecord>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit target = null;
            if (Target != null)
            {
                target = Target.GetTarget(element);
            }
            if (target == null)
            {
                return;
            }

            // For each configured record, the first existing record with the same key is removed
            // and the configured one is appended, so replaced entries move to the end of the list.
            for (int i = 0; i < Records.Count; i++)
            {
                ScenarioConfig.ScenarioRecord currentRecord = Records[i];
                List<ScenarioConfig.ScenarioRecord> targetRecords = target.CurrentRecordData.ScenarioRecords;
                ScenarioConfig.ScenarioRecord record = targetRecords.Find(o => o.Data.Key == currentRecord.Data.Key);
                if (record != null)
                {
                    targetRecords.Remove(record);
                }
                targetRecords.Add(currentRecord);
            }
        }
    }
}
