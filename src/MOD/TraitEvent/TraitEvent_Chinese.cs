/*
 * Trait options that a dynamic trait runs on Active and undoes, where overridden, on UnActive,
 * each configured through inspector fields. They act on the RoleData passed in, or on targets
 * resolved from it, by changing attributes, buffs, items, records or trait states through helper
 * classes. CheckOption, DiceResultCheckOption and RoleAttrResultOption test conditions or the
 * trigger's param array, then pass control to nested option lists through TraitHelper.OnTrigger or
 * BattleHelper.ResultAction. Their UnActive calls UnActive on every nested option they hold,
 * whichever branch ran.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD.TraitEvent
{
    /// <summary>
    /// Applies the Datas attribute changes to each target that GetTargets returns for TargetType,
    /// with IsRemove turning Active from adding into removing. When
    /// AvgPresenterHelper.CheckAvgShowChangeInfo accepts Datas, each change goes through
    /// _AvgShowHpTip one at a time instead of one batched ChangeAttr call.
    /// </summary>
    [LabelText("改变角色属性")]
    public class ChangeRoleValueDataOption : BaseTraitOption
    {
        [LabelText("目标类型")]
        public ETraitTargetType TargetType = ETraitTargetType.Self;
        [LabelText("数据配置")]
        public List<ChangeAttrData> Datas = new List<ChangeAttrData>();
        [LabelText("是否移除")]
        public bool IsRemove = false;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // isAvgShow is computed once from Datas, so every target in the loop takes the same
            // path.
            var isAvgShow = AvgPresenterHelper.CheckAvgShowChangeInfo(Datas);
            var targets = GetTargets(TargetType, role, trait);
            for (var index = 0; index < targets.Count; index++)
            {
                var target = targets[index];
                if (isAvgShow)
                {
                    if (Datas != null && target != null && target.Data != null)
                    {
                        // The add flag is !IsRemove: with IsRemove false the changes are added,
                        // and with IsRemove true Active itself removes them.
                        await _AvgShowHpTip(Datas, trait, target.Data, !IsRemove);
                    }
                }
                else
                {
                    // The batched path passes role.Role as the last argument, which the matching
                    // call in UnActive leaves out.
                    if (target.Data != null)
                        await target.Data.ChangeAttr(!IsRemove, Datas, trait.SourceKey, true, true, role.Role);
                }
            }
        }

        /// <summary>
        /// UnActive passes false as the add flag regardless of IsRemove, on the same targets and
        /// the same path choice as Active.
        /// </summary>
        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            var isAvgShow = AvgPresenterHelper.CheckAvgShowChangeInfo(Datas);
            var targets = GetTargets(TargetType, role, trait);
            for (var index = 0; index < targets.Count; index++)
            {
                var target = targets[index];
                if (isAvgShow)
                {
                    if (Datas != null && target != null && target.Data != null)
                    {
                        await _AvgShowHpTip(Datas, trait, target.Data, false);
                    }
                }
                else
                {
                    if (target.Data != null)
                        await target.Data.ChangeAttr(false, Datas, trait.SourceKey, true, true);
                }
            }
        }

        /// <summary>
        /// Applies the changes one by one so CurrentHp changes can be shown as a before and after
        /// pair. A null or empty list returns at once, and null entries or entries without
        /// RoleExAttr are skipped entirely, so they are not applied on this path.
        /// </summary>
        async Task _AvgShowHpTip(List<ChangeAttrData> changes, MOD_Dynamic_Trait trait, RoleData target, bool isAdd)
        {
            if (changes == null || changes.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < changes.Count; i++)
            {
                var change = changes[i];
                if (change != null)
                {
                    if (change.RoleExAttr != null)
                    {
                        var extra = change.RoleExAttr;
                        if (extra != null)
                        {
                            if (extra.Type == ERoleExtraAttribute.CurrentHp)
                            {
                                // CurrentHp is read before and after the change so
                                // ShowHpChangeToTextMode gets both values, for example 30 before
                                // and 22 after an 8 point loss, along with the trait's localized
                                // name.
                                var upCurHp = target.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                                // This call passes two extra flags, true and false, that the
                                // non-Hp branch below leaves at their defaults.
                                await target.ChangeAttr(isAdd, change, trait.SourceKey, true, false);
                                var curCurHp = target.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                                await AvgPresenterHelper.ShowHpChangeToTextMode(trait.Config.Localization_Name,
                                    target.NameKeyData, upCurHp, curCurHp);
                            }
                            else
                            {
                                await target.ChangeAttr(isAdd, change, trait.SourceKey);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores a record under Key for this trait through RecordHelper; there is no UnActive
    /// override, so deactivation does not delete it here.
    /// </summary>
    [LabelText("保存记录")]
    public class SaveRecordOption : BaseTraitOption
    {
        public string Key;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            RecordHelper.SaveRecord(Key, trait);
        }
    }

    /// <summary>
    /// Deletes the record under Key for this trait; there is no UnActive override, so deactivation
    /// does not restore it here.
    /// </summary>
    [LabelText("删除记录")]
    public class DeleteRecordOption : BaseTraitOption
    {
        public string Key;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            RecordHelper.DeleteRecord(Key, trait);
        }
    }

    /// <summary>
    /// Evaluates Checks through TraitHelper.OnCheck, with AnyReach forwarded unchanged, then runs
    /// SuccessOpts on a pass or FailOpts otherwise, forwarding the same param array.
    /// </summary>
    [LabelText("检测条件")]
    public class CheckOption : BaseTraitOption
    {
        public List<BaseTraitCheck> Checks = new List<BaseTraitCheck>();
        public List<BaseTraitOption> SuccessOpts = new List<BaseTraitOption>();
        public List<BaseTraitOption> FailOpts = new List<BaseTraitOption>();

        [LabelText("任一条件通过即算成功")]
        public bool AnyReach;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (TraitHelper.OnCheck(Checks, role, trait, AnyReach, param))
            {
                await TraitHelper.OnTrigger(SuccessOpts, role, trait, param);
            }
            else
            {
                await TraitHelper.OnTrigger(FailOpts, role, trait, param);
            }
        }

        /// <summary>
        /// Active keeps no record of which branch ran, so UnActive calls UnActive on both lists,
        /// success options first, each awaited in order.
        /// </summary>
        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (SuccessOpts != null && SuccessOpts.Count > 0)
            {
                for (int i = 0; i < SuccessOpts.Count; i++)
                {
                    await SuccessOpts[i].UnActive(role, trait);
                }
            }

            if (FailOpts != null && FailOpts.Count > 0)
            {
                for (int i = 0; i < FailOpts.Count; i++)
                {
                    await FailOpts[i].UnActive(role, trait);
                }
            }
        }
    }

    /// <summary>
    /// Adds Count to the Count of the record stored under Key for this trait, creating the record
    /// through SaveRecord on first use. Each activation adds again, so three activations with Count
    /// 2 raise the stored value by 6, and a negative Count lowers it.
    /// </summary>
    [LabelText("计数器")]
    public class CounterOption : BaseTraitOption
    {
        [LabelText("存储Key")]
        public string Key;

        [LabelText("递增值")]
        public int Count;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            var record = RecordHelper.LoadRecord(Key, trait);
            if (record == null)
            {
                // The record returned by SaveRecord is the object incremented below.
                record = RecordHelper.SaveRecord(Key, trait);
            }

            record.Count += Count;
        }
    }

    /// <summary>
    /// Three modes chosen by flags, tested in this order: RandomSwitchNoCostTrait toggles one
    /// random eligible trait, RandomSwitchCrazyTrait sleeps or wakes up to CrazyTraitSwitchCount
    /// random crazy traits, and otherwise the switch is handed to role.TraitSwitch.AddOrFresh with
    /// Type, Id and Count. In the inspector each random flag is hidden while the other is set; if
    /// both are set in data, the no-cost mode wins.
    /// </summary>
    [LabelText("唤醒或沉睡特质")]
    public class WakeOrSleepOption : BaseTraitOption
    {
        [LabelText("是否沉睡")]
        [ShowIf("@RandomSwitchCrazyTrait == false", true)]
        public bool IsSleep = true;

        [LabelText("随机切换一个消耗为0的特质状态")]
        [ShowIf("@RandomSwitchCrazyTrait == false", true)]
        public bool RandomSwitchNoCostTrait = false;

        [LabelText("随机切换疯狂特质")]
        [ShowIf("@RandomSwitchNoCostTrait == false", true)]
        public bool RandomSwitchCrazyTrait = false;

        [LabelText("切换疯狂特质的数量")]
        [ShowIf("@RandomSwitchNoCostTrait == false && RandomSwitchCrazyTrait == true", true)]
        public int CrazyTraitSwitchCount = 1;

        [LabelText("筛选类型")]
        [ShowIf("@RandomSwitchNoCostTrait == false && RandomSwitchCrazyTrait == false", true)]
        public ETraitType Type;

        [LabelText("目标Id")]
        [ShowIf("@Type==ETraitType.None && RandomSwitchNoCostTrait == false && RandomSwitchCrazyTrait == false",
            true)]
        public int Id;

        [LabelText("数量-从左往右")]
        [ShowIf("@RandomSwitchNoCostTrait == false && RandomSwitchCrazyTrait == false", true)]
        public int Count;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Candidates exclude the trait running this option and all crazy traits. A Wake trait
            // qualifies only with a SleepyEvent and ActiveToHideCustom.SpaceTimePoint equal to 0,
            // a Sleepy one only with a WakeEvent and HideToActiveCustom.SpaceTimePoint equal to 0;
            // other states are skipped.
            if (RandomSwitchNoCostTrait)
            {
                if (role != null && role.Traits.Count > 0)
                {
                    var targetTraits = new List<MOD_Dynamic_Trait>();
                    for (int i = 0; i < role.Traits.Count; i++)
                    {
                        var temp = role.Traits[i];
                        if (temp.Id != trait.Id && !temp.IsCrazyTrait)
                        {
                            switch (temp.CurrentState)
                            {
                                case ETraitState.Wake:
                                    if (temp.Config != null && temp.Config.SleepyEvent != null &&
                                        temp.Config.ActiveToHideCustom.SpaceTimePoint == 0)
                                    {
                                        targetTraits.Add(temp);
                                    }

                                    break;
                                case ETraitState.Sleepy:
                                    if (temp.Config != null && temp.Config.WakeEvent != null &&
                                        temp.Config.HideToActiveCustom.SpaceTimePoint == 0)
                                    {
                                        targetTraits.Add(temp);
                                    }

                                    break;
                            }
                        }
                    }

                    if (targetTraits.Count > 0)
                    {
                        // The loop below acts only on the entry whose position equals index,
                        // sending a Wake trait to sleep or waking a Sleepy one, then stops; if no
                        // position matches, nothing changes.
                        var index = BattleHelper.RandomRange(0, targetTraits.Count);
                        for (var i = 0; i < targetTraits.Count; i++)
                        {
                            if (index == i)
                            {
                                var target = targetTraits[i];
                                switch (target.CurrentState)
                                {
                                    case ETraitState.Wake:
                                        await target.SleepTrait();
                                        break;
                                    case ETraitState.Sleepy:
                                        await target.AwakeTrait();
                                        break;
                                }

                                break;
                            }
                        }
                    }
                }
            }
            else if (RandomSwitchCrazyTrait)
            {
                // With IsSleep true the pool is the role's awake crazy traits, which get put to
                // sleep; otherwise it is the sleepy crazy traits, which get woken. The running
                // trait is always excluded.
                if (role != null && role.Traits.Count > 0)
                {
                    var filterTraits = new List<MOD_Dynamic_Trait>();
                    if (IsSleep)
                    {
                        filterTraits = role.Traits.Where(o => o.Id != trait.Id
                                                              && o.IsCrazyTrait
                                                              && o.CurrentState == ETraitState.Wake).ToList();
                    }
                    else
                    {
                        filterTraits = role.Traits.Where(o => o.Id != trait.Id
                                                              && o.IsCrazyTrait
                                                              && o.CurrentState == ETraitState.Sleepy).ToList();
                    }

                    // Each pass removes the chosen trait from filterTraits, so no trait is
                    // switched twice. Once the list is empty, later passes do nothing; for
                    // example, CrazyTraitSwitchCount 3 with 2 candidates switches both and the
                    // third pass finds an empty list.
                    if (filterTraits.Count > 0 && CrazyTraitSwitchCount > 0)
                    {
                        for (var index = 0; index < CrazyTraitSwitchCount; index++)
                        {
                            var random = new System.Random((int)System.DateTime.Now.Ticks);
                            // Random.Next(0, Count) returns an index from 0 to Count minus 1, so
                            // while the list is non-empty it always matches one entry in the loop
                            // below.
                            var randomIndex = random.Next(0, filterTraits.Count);
                            if (filterTraits.Count > 0)
                            {
                                for (var i = 0; i < filterTraits.Count; i++)
                                {
                                    if (randomIndex == i)
                                    {
                                        var temp = filterTraits[i];
                                        if (IsSleep)
                                        {
                                            await temp.SleepTrait();
                                        }
                                        else
                                        {
                                            await temp.AwakeTrait();
                                        }

                                        filterTraits.RemoveAt(randomIndex);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The default mode hands IsSleep, Type, Id and Count to role.TraitSwitch; UnActive
                // later calls Remove for this trait.
                await role.TraitSwitch.AddOrFresh(role, trait, IsSleep, Type, Id, Count);
            }
        }

        /// <summary>
        /// UnActive always calls TraitSwitch.Remove for this trait, whichever mode ran; random
        /// toggles made by Active are not reversed here.
        /// </summary>
        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            await role.TraitSwitch.Remove(role, trait);
        }
    }

    /// <summary>
    /// Registers Limit in role.SystemAttribute.Limit together with the role and trait; UnActive
    /// removes it by the same role and trait.
    /// </summary>
    [LabelText("事件选项限制")]
    public class EventSelectLimitOption : BaseTraitOption
    {
        public EventSelectLimitData.EEventSelectLimit Limit;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            role.SystemAttribute.Limit.Add(role, trait, Limit);
        }

        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            role.SystemAttribute.Limit.Remove(role, trait);
        }
    }

    /// <summary>
    /// Reacts to a dice check. Active reads param only when it has exactly four entries: param[1]
    /// is the EDiceValueType, param[2] is an id whose ToString parses as int, and param[3] is the
    /// EDiceResult; param[0] is not read. After the filters pass, the branch for the result runs
    /// through BattleHelper.ResultAction.
    /// </summary>
    [LabelText("检定结果")]
    public class DiceResultCheckOption : BaseTraitOption
    {
        public EDiceValueType CheckType;

        [ShowIf("@CheckType == EDiceValueType.Skill")]
        public GamePlayEvent.EExploreSkill CheckSkill;

        [ShowIf("@CheckType == EDiceValueType.Attr")]
        public EHeroAttribute CheckAttr;

        [ShowIf("@CheckType == EDiceValueType.ExtraAttr")]
        public ERoleExtraAttribute CheckExtraAttr;

        /// <summary>
        /// Hidden stored branch table; N_ResultFuncs rebuilds it from ConfigResultFuncs whenever
        /// that object exists.
        /// </summary>
        [ShowIf("@false")]
        public Dictionary<EDiceResult, List<BaseTraitOption>> ResultFuncs = new Dictionary<EDiceResult, List<BaseTraitOption>>();

        /// <summary>
        /// Inspector view of the branches, filled once from ResultFuncs by ED_ResultFuncsInit when
        /// the inspector opens.
        /// </summary>
        [LabelText("骰子结果分支")]
        [ShowInInspector]
        [OnInspectorInit(nameof(ED_ResultFuncsInit))]
        public ResultTraitFuncData ConfigResultFuncs;

        /// <summary>
        /// Acts only while ConfigResultFuncs is null: it creates one and assigns each dictionary
        /// entry's list to the matching field. The lists themselves are shared, not copied, and
        /// keys other than the four handled results are ignored.
        /// </summary>
        public void ED_ResultFuncsInit()
        {
            if (ConfigResultFuncs == null)
            {
                var res = ConfigResultFuncs = new ResultTraitFuncData();
                if (ResultFuncs != null && ResultFuncs.Count > 0)
                {
                    foreach (var temp in ResultFuncs)
                    {
                        switch (temp.Key)
                        {
                            case EDiceResult.GreatSuccess:
                                if (res.GreatSuccessOpts == null)
                                {
                                    res.GreatSuccessOpts = new List<BaseTraitOption>();
                                }

                                res.GreatSuccessOpts = temp.Value;
                                break;
                            case EDiceResult.Success:
                                if (res.SuccessOpts == null)
                                {
                                    res.SuccessOpts = new List<BaseTraitOption>();
                                }

                                res.SuccessOpts = temp.Value;
                                break;
                            case EDiceResult.GreatFail:
                                if (res.GreatFailOpts == null)
                                {
                                    res.GreatFailOpts = new List<BaseTraitOption>();
                                }

                                res.GreatFailOpts = temp.Value;
                                break;
                            case EDiceResult.Fail:
                                if (res.FailOpts == null)
                                {
                                    res.FailOpts = new List<BaseTraitOption>();
                                }

                                res.FailOpts = temp.Value;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When ConfigResultFuncs exists, every get clears ResultFuncs and refills it: Success and
        /// Fail always, GreatSuccess and GreatFail only when IgnoreGreatResult is true and their
        /// list is non-empty. When ConfigResultFuncs is null, the stored dictionary comes back
        /// unchanged. Because each read rewrites the same dictionary, a foreach over one read must
        /// finish before the property is read again.
        /// </summary>
        public Dictionary<EDiceResult, List<BaseTraitOption>> N_ResultFuncs
        {
            get
            {
                if (ConfigResultFuncs == null)
                {
                    return ResultFuncs;
                }

                ResultFuncs.Clear();
                ResultFuncs.Add(EDiceResult.Success,ConfigResultFuncs.SuccessOpts);
                ResultFuncs.Add(EDiceResult.Fail,ConfigResultFuncs.FailOpts);
                if (ConfigResultFuncs.IgnoreGreatResult)
                {
                    if (ConfigResultFuncs.GreatSuccessOpts != null && ConfigResultFuncs.GreatSuccessOpts.Count > 0)
                    {
                        ResultFuncs.Add(EDiceResult.GreatSuccess,ConfigResultFuncs.GreatSuccessOpts);
                    }

                    if (ConfigResultFuncs.GreatFailOpts != null && ConfigResultFuncs.GreatFailOpts.Count > 0)
                    {
                        ResultFuncs.Add(EDiceResult.GreatFail,ConfigResultFuncs.GreatFailOpts);
                    }
                }

                return ResultFuncs;
            }
        }
        
        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Any other param length ends Active with no effect; a CheckType of None accepts every
            // incoming check type.
            if (param.Length == 4)
            {
                var checkType = (EDiceValueType)(param[1]);
                if (CheckType == EDiceValueType.None || CheckType == checkType)
                {
                    // For the matching type, a selector of None accepts any id; otherwise param[2]
                    // is parsed with int.Parse, which throws if its text is not an integer, and a
                    // different id returns early.
                    if (CheckType == EDiceValueType.Skill)
                    {
                        if (CheckSkill != GamePlayEvent.EExploreSkill.None &&
                            CheckSkill != (GamePlayEvent.EExploreSkill)(int.Parse(param[2].ToString())))
                        {
                            return;
                        }
                    }

                    if (CheckType == EDiceValueType.Attr)
                    {
                        if (CheckAttr != EHeroAttribute.None &&
                            CheckAttr != (EHeroAttribute)(int.Parse(param[2].ToString())))
                        {
                            return;
                        }
                    }

                    if (CheckType == EDiceValueType.ExtraAttr)
                    {
                        if (CheckExtraAttr != ERoleExtraAttribute.None &&
                            CheckExtraAttr != (ERoleExtraAttribute)(int.Parse(param[2].ToString())))
                        {
                            return;
                        }
                    }

                    // param[3], like param[1], is cast directly rather than parsed, so it must
                    // arrive boxed as a value that unboxes to the enum.
                    var res = (EDiceResult)(param[3]);
                    await BattleHelper.ResultAction(N_ResultFuncs, res, role, trait, param);
                }
            }
        }

        /// <summary>
        /// Active does not record which result ran, so UnActive calls UnActive on every option of
        /// every branch in N_ResultFuncs.
        /// </summary>
        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (N_ResultFuncs != null && N_ResultFuncs.Count > 0)
            {
                foreach (var temp in N_ResultFuncs)
                {
                    if (temp.Value != null && temp.Value.Count > 0)
                    {
                        for (int i = 0; i < temp.Value.Count; i++)
                        {
                            await temp.Value[i].UnActive(role, trait);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs Funcs when the ChangeInfoData in param[3] holds at least one change matching every
    /// configured selector and the IsAdd direction. Active needs more than three params, and
    /// returns if param[3] is not a ChangeInfoData.
    /// </summary>
    [LabelText("属性改变时")]
    public class RoleAttrResultOption : BaseTraitOption
    {
        public EHeroAttribute CheckAttr;
        public GamePlayEvent.EExploreSkill CheckSkill;
        public ERoleExtraAttribute CheckEx;

        [LabelText("是否为增加")]
        public bool IsAdd = false;

        public List<BaseTraitOption> Funcs = new List<BaseTraitOption>();

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (param.Length > 3)
            {
                var res = param[3] as ChangeInfoData;
                if (res == null)
                {
                    return;
                }

                var isSuccess = false;
                if (res.Datas != null)
                {
                    for (int i = 0; i < res.Datas.Count; i++)
                    {
                        var temp = res.Datas[i];
                        // Each selector that is not None requires the entry to be of its change
                        // type and kind, and any mismatch moves on to the next entry, so one entry
                        // must satisfy all set selectors at once. With all three at None, the
                        // first entry in Datas matches.
                        if (CheckAttr != EHeroAttribute.None)
                        {
                            if (!(temp is RoleAttrChange))
                            {
                                continue;
                            }

                            var check = temp as RoleAttrChange;
                            if (CheckAttr != check.AttrType)
                            {
                                continue;
                            }

                            // IsAdd true rejects decreases and IsAdd false rejects increases,
                            // while an unchanged value passes both; for example UpVaule 50 and
                            // NextVaule 45 fails when IsAdd is true.
                            if ((IsAdd && check.NextVaule < check.UpVaule) ||
                                (IsAdd == false && check.NextVaule > check.UpVaule))
                            {
                                continue;
                            }
                        }

                        if (CheckSkill != GamePlayEvent.EExploreSkill.None)
                        {
                            if (!(temp is SkillChange))
                            {
                                continue;
                            }

                            var check = temp as SkillChange;
                            if (CheckSkill != check.SkillType)
                            {
                                continue;
                            }

                            if ((IsAdd && check.NextVaule < check.UpVaule) ||
                                (IsAdd == false && check.NextVaule > check.UpVaule))
                            {
                                continue;
                            }
                        }

                        if (CheckEx != ERoleExtraAttribute.None)
                        {
                            if (!(temp is RoleExtraChange))
                            {
                                continue;
                            }

                            var check = temp as RoleExtraChange;
                            if (CheckEx != check.ExtraType)
                            {
                                continue;
                            }

                            if ((IsAdd && check.NextVaule < check.UpVaule) ||
                                (IsAdd == false && check.NextVaule > check.UpVaule))
                            {
                                continue;
                            }
                        }

                        isSuccess = true;
                        break;
                    }
                }

                if (isSuccess)
                {
                    await TraitHelper.OnTrigger(Funcs, role, trait, param);
                }
            }
        }

        /// <summary>
        /// Calls UnActive on every option in Funcs, whether or not Active ever triggered them.
        /// </summary>
        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (Funcs != null && Funcs.Count > 0)
            {
                for (int i = 0; i < Funcs.Count; i++)
                {
                    await Funcs[i].UnActive(role, trait);
                }
            }
        }
    }

    /// <summary>
    /// Builds candidate ids from Ids or from every configured trait of Type, then draws up to Count
    /// distinct ids at random and adds each to the role. With IsUsePool false and Type None, the
    /// list starts empty and nothing is added.
    /// </summary>
    [LabelText("增加随机特质")]
    public class AddRandomTraitOption : BaseTraitOption
    {
        [LabelText("使用自定义池")]
        public bool IsUsePool;

        [LabelText("特质列表")]
        [ShowIf("@IsUsePool==true")]
        public List<int> Ids = new List<int>();

        [LabelText("特质类型")]
        [ShowIf("@IsUsePool==false")]
        public ETraitType Type;

        [LabelText("获得数量")]
        public int Count;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            var tmp = new List<int>();
            if (IsUsePool)
            {
                tmp.AddRange(Ids);
            }
            else if (Type != ETraitType.None)
            {
                tmp = Singleton<ResManager>.Instance.TraitFactory.Traits.Where(o => o.Type == Type)
                    .Select(o => o.Id).ToList();
            }

            // Keeps only ids whose config Type is Experience and that the role does not already
            // hold, so when IsUsePool is false only a Type of Experience can leave candidates.
            tmp = tmp.Where(o => TraitHelper.GetTraitConfig(o).Type == ETraitType.Experience &&
                                 TraitHelper.GetTraitData(role.Role, o) == null).ToList();
            
            for (int i = 0; i < Count; i++)
            {
                if (tmp.Count > 0)
                {
                    // Each drawn id is removed from the candidates so it cannot be added twice;
                    // when they run out, the remaining iterations do nothing, for example Count 3
                    // with 2 candidates adds 2.
                    var traitId = tmp[BattleHelper.RandomRange(0, tmp.Count)];
                    tmp.Remove(traitId);
                    var isBattle = false;
                    // isBattle is true only when role.Role equals BattleHelper.SceneHeroInfo under
                    // the == comparison.
                    if(role.Role == BattleHelper.SceneHeroInfo)
                    {
                        isBattle = true;
                    }
                    await TraitHelper.AddTrait(role.Role, traitId, isBattle, false, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Adds BuffId to role.Role, passing role.Role as both of the first two arguments; UnActive
    /// removes the same buff id. A null role or role.Role skips both steps.
    /// </summary>
    [LabelText("添加buff")]
    public class ActiveBuffOption : BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null && role.Role != null)
            {
                await BuffHelper.AddBuff(role.Role, role.Role, BuffId);
            }
        }

        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role != null && role.Role != null)
            {
                await BuffHelper.RemoveBuff(role.Role, BuffId);
            }
        }
    }

    /// <summary>
    /// Removes BuffId from role.Role; there is no UnActive override, so deactivation does not add
    /// it back here.
    /// </summary>
    [LabelText("移除buff")]
    public class RemoveBuffOption : BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null && role.Role != null)
            {
                await BuffHelper.RemoveBuff(role.Role, BuffId);
            }
        }
    }

    /// <summary>
    /// Passes each id in Items to role.AddItem in list order, awaiting each call; duplicate ids are
    /// passed once per occurrence.
    /// </summary>
    [LabelText("增加道具")]
    public class AddItemOption : BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public List<int> Items = new List<int>();

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                await role.AddItem(Items[i]);
            }
        }
    }

    /// <summary>
    /// Sends Data to BuffHelper.ActiveImmunizationBuff under the trait's SourceKey. UnActive, only
    /// when Data.IsOpen is true, sends a clone with IsOpen set to false under the same SourceKey,
    /// so the configured Data keeps IsOpen true for the next activation.
    /// </summary>
    [LabelText("免疫buff")]
    public class Trait_ImmuneBuffOption : BaseTraitOption
    {
        [LabelText("免疫buff配置")]
        public ImmunBuffData Data = new ImmunBuffData();

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role.Role != null)
            {
                await BuffHelper.ActiveImmunizationBuff(role.Role, trait.SourceKey, Data);
            }
        }

        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role.Role != null && Data.IsOpen == true)
            {
                var change = GameHelper.Clone(Data);
                change.IsOpen = false;
                await BuffHelper.ActiveImmunizationBuff(role.Role, trait.SourceKey, change);
            }
        }
    }

    [LabelText("恢复回收站的角色")]
    public class RecoverLibRoleOption : BaseTraitOption
    {
        public ChangeAttrData Change = new ChangeAttrData();

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
        }
    }

    /// <summary>
    /// Clones the current hero's traits, taken from the battle hero when in battle and the scene
    /// hero otherwise, onto the library role from HallWorld.GetLibRole, then moves that library
    /// role to the trash pool. The role argument is not read, and a null library role ends Active
    /// with no effect.
    /// </summary>
    [LabelText("将当前角色从角色库移动到回收站")]
    public class TransforLibRoleOption : BaseTraitOption
    {
        public ChangeAttrData Change = new ChangeAttrData();

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            RoleLibraryData saveRefRole = null;
            var heroRole = BattleHelper.IsInBattle ? BattleHelper.BattleHeroData : BattleHelper.SceneHeroData;
            saveRefRole = Singleton<HallWorld>.Instance.GetLibRole();
            if (saveRefRole == null)
            {
                return;
            }

            // Each trait is cloned, so the library role does not share trait objects with the live
            // hero.
            saveRefRole.BaseData.Traits = heroRole.Traits.Select(o => GameHelper.Clone(o)).ToList();
            Singleton<HallWorld>.Instance.MoveLibRoleToTrashPool(saveRefRole);
        }
    }

    /// <summary>
    /// Adds Value to one random skill that is still below its maximum, optionally limited to pro
    /// skills or to non-pro skills. ChangeProSkill is tested first, so it wins if both flags are
    /// set in data.
    /// </summary>
    [LabelText("更改随机技能值")]
    public class ChangeRandomSkillOption : BaseTraitOption
    {
        [LabelText("变化值")]
        public int Value;

        [LabelText("仅在本职职业中随机")]
        [ShowIf("@ChangeUnproSkill == false", true)]
        public bool ChangeProSkill = false;

        [LabelText("仅在非本职职业中随机")]
        [ShowIf("@ChangeProSkill == false", true)]
        public bool ChangeUnproSkill = false;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role == null)
            {
                return;
            }

            var allSkill = new List<RoleSkill>();
            allSkill.AddRange(role.RoleSkills);
            //满值不能加
            var targetSkills = new List<RoleSkill>();
            // If every eligible skill is already at its maximum, targetSkills stays empty and
            // Active changes nothing.
            for (var index = 0; index < allSkill.Count; index++)
            {
                var temp = allSkill[index];
                if (role.GetSkillValue(temp.SkillType) < role.GetSkillMaxValue(temp.SkillType))
                {
                    var isProSkill = temp.IsProSkill;
                    if (ChangeProSkill)
                    {
                        if (isProSkill)
                        {
                            targetSkills.Add(temp);
                        }
                    }
                    else if (ChangeUnproSkill)
                    {
                        if (isProSkill == false)
                        {
                            targetSkills.Add(temp);
                        }
                    }
                    else
                    {
                        targetSkills.Add(temp);
                    }
                }
            }

            if (targetSkills.Count > 0)
            {
                var index = BattleHelper.RandomRange(0, targetSkills.Count);
                var target = targetSkills[index];
                await role.ChangeAttr(true, new ChangeAttrData(target.SkillType, Value.ToString(), true),
                    trait.SourceKey);
            }
        }

        /// <summary>
        /// Active does not store which skill it raised, so UnActive sends a removal of Value for
        /// every skill in role.RoleSkills under the trait's SourceKey, with the third
        /// ChangeAttrData argument false where Active passes true.
        /// </summary>
        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role != null)
            {
                for (int i = 0; i < role.RoleSkills.Count; i++)
                {
                    var temp = role.RoleSkills[i];
                    await role.ChangeAttr(false, new ChangeAttrData(temp.SkillType, Value.ToString(), false),
                        trait.SourceKey);
                }
            }
        }
    }
}
