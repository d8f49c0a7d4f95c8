/*
 * Defines the steps an initiative skill can run against a battle role. Every class here except
 * InitiativeResultFuncData derives from BaseInitiativeSkillOption and overrides Run to do one
 * action: pick a random step, advance the round, run a dice check, branch on conditions, deal
 * damage, show a tip, trigger traits, change items or their charges, or hand off to general
 * options. Steps that hold child steps await each child's Enter, so a parent step finishes only
 * after its children. InitiativeResultFuncData maps a dice result to one of its option lists, and
 * the check-select step uses it once the player has picked a check and a role.
 */
using GamePlayEvent;
using Game;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using Rewired;
using DG.Tweening;
using UnityEngine;
using System.Threading.Tasks;
using MOD;

/// <summary>
/// 随机触发
/// </summary>
[LabelText("随机触发")]
public class RandomInitiativeOption : BaseInitiativeSkillOption
{
    /// <summary>
    /// Candidate steps; each call to Run enters one of them.
    /// </summary>
    public List<BaseInitiativeSkillOption> RandomList = new List<BaseInitiativeSkillOption>();

    public override async Task Run(BattleRole role)
    {
        // The index comes from BattleHelper.RandomRange with bounds 0 and Count. The chosen step's
        // Enter is awaited, so this step completes only after the picked one does.
        await RandomList[BattleHelper.RandomRange(0, RandomList.Count)].Enter(role);
    }
}

/// <summary>
/// 用于跳过回合使用
/// </summary>
[LabelText("等待回合")]
public class WaitRoundInitiativeOption : BaseInitiativeSkillOption
{
    [HideInInspector]
    public int Id;
    public override async Task Run(BattleRole role)
    {
        // Advances the round through the time manager singleton. Nothing is awaited, so the step
        // finishes as soon as that call returns.
        MonoSingleton<MOD_TimeManager>.Instance.RoundChange();
    }

}

/// <summary>
/// 根据骰子结果进行调取
/// </summary>
[LabelText("骰子检定")]
public class InitiativeResultFuncData : MOD_ES3Data
{
    public async Task ResultAction(EDiceResult result, BattleRole role)
    {
        // A fresh map is built on every call from the current lists, so edits to the lists take
        // effect on the next result.
        Dictionary<EDiceResult, List<BaseInitiativeSkillOption>> targetDic = new Dictionary<EDiceResult, List<BaseInitiativeSkillOption>>();

        targetDic.Add(EDiceResult.Success, SuccessOpts);
        targetDic.Add(EDiceResult.Fail, FailOpts);
        targetDic.Add(EDiceResult.DiffSuc, DiffSuccessOpts);
        // Great success and great fail entries are registered only when this flag is true. With it
        // false, those two results have no list in the map.
        if (IgnoreGreatResult)
        {
            targetDic.Add(EDiceResult.GreatSuccess, GreatSuccessOpts);
            targetDic.Add(EDiceResult.GreatFail, GreatFailOpts);
        }

        // The map, the rolled result and the role go to BattleHelper.ResultAction, which is
        // awaited, so this method completes after it.
        await BattleHelper.ResultAction(targetDic, result, role);
    }

    /// <summary>
    /// True enables the two great-result lists: it shows them in the inspector and adds them to the
    /// map in ResultAction.
    /// </summary>
    [LabelText("开启大成功大失败")]
    public bool IgnoreGreatResult;

    [ShowIf("@IgnoreGreatResult==true")]
    [LabelText("大成功回调")]
    public List<BaseInitiativeSkillOption> GreatSuccessOpts = new List<BaseInitiativeSkillOption>();

    [LabelText("困难成功")]
    public List<BaseInitiativeSkillOption> DiffSuccessOpts = new List<BaseInitiativeSkillOption>();

    [LabelText("成功回调")]
    public List<BaseInitiativeSkillOption> SuccessOpts = new List<BaseInitiativeSkillOption>();

    [LabelText("失败回调")]
    public List<BaseInitiativeSkillOption> FailOpts = new List<BaseInitiativeSkillOption>();

    [ShowIf("@IgnoreGreatResult==true")]
    [LabelText("大失败回调")]
    public List<BaseInitiativeSkillOption> GreatFailOpts = new List<BaseInitiativeSkillOption>();

}

/// <summary>
/// 替换判定界面
/// </summary>
[LabelText("检定替换选择界面")]
public class CheckSelectInitiativeOption : BaseInitiativeSkillOption
{
    /// <summary>
    /// Passed to Data.Run as the select-role switch. Run forces it to false when IsOnlyHero is set.
    /// </summary>
    [LabelText("是否开放选人检定功能")]
    [ShowIf("@IsOnlyHero==false")]
    public bool EnableSelectRole;
    [LabelText("选人检定界面是否可以不做选择回退")]
    public bool IsCanBack;
    [LabelText("仅玩家检定")]
    public bool IsOnlyHero;
    [LabelText("检定数据")]
    public CheckSelectOperationData Data = new CheckSelectOperationData();
    [LabelText("目标限制")]
    public List<BaseChooseRoleCheck> TargetChecks = new List<BaseChooseRoleCheck>();
    [LabelText("检定结果")]
    public InitiativeResultFuncData ResultData = new InitiativeResultFuncData();

    public override async Task Run(BattleRole role)
    {
        // Both start null and are filled only by the callback given to Data.Run. The result stage
        // runs only if both were set.
        BaseSelectData selectData = null;
        BattleRole selectRole = null;
        // Without the hero-only flag, the player first picks a checking role through
        // ChooseCheckRole, limited by TargetChecks, and that pick replaces the incoming role
        // argument.
        if (IsOnlyHero == false)
        {
            await BattleHelper.ChooseCheckRole("选择目标角色", false, null, TargetChecks);
            // With at least one teammate the pick is read back from the multiple dice panel. With
            // none, the scene hero is used directly.
            if (BattleHelper.SceneHeroData.TeamMate.Count >= 1)
            {
                role = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole;
            }
            else
            {
                role = BattleHelper.SceneHeroInfo;
            }
            // Pauses 0.2 seconds after the choice, before the check selection opens.
            await new WaitForSeconds(0.2f);
        }
        else
        {
            // Hero-only checks always run as the scene hero.
            role = BattleHelper.SceneHeroInfo;
        }
        if (IsOnlyHero)
        {
            // This writes the field itself, not a local, so the stored setting stays false for
            // later runs too.
            EnableSelectRole = false;
        }
        // Data.Run receives the map hero, the select-role switch and the back option. Its callback
        // reports the chosen check data and the role that will roll.
        await Data.Run((o, r) =>
        {
            selectData = o;
            selectRole = r;
        }, BattleHelper.MapHero, EnableSelectRole, IsCanBack);

        if (selectData != null && selectRole != null)
        {
            // The result stays None if GetResult never invokes its callback.
            EDiceResult result = EDiceResult.None;
            await selectData.GetResult((o) =>
            {
                result = o;
            }, selectRole, ResultData.IgnoreGreatResult);
            // Options run for role, the one chosen before the check, not for selectRole, who made
            // the roll.
            await ResultData.ResultAction(result, role);
        }
    }
}

/// <summary>
/// 判断检定有效性
/// </summary>
[LabelText("判断检测")]
public class CheckInitiativeOption : BaseInitiativeSkillOption
{
    /// <summary>
    /// 用于内部判断检定有效性的检定
    /// </summary>
    [LabelText("判断条件")]
    public List<BaseInitiativeSkillCheck> Checks = new List<BaseInitiativeSkillCheck>();

    [LabelText("成功回调")]
    public List<BaseInitiativeSkillOption> SucOpts = new List<BaseInitiativeSkillOption>();

    [LabelText("失败回调")]
    public List<BaseInitiativeSkillOption> FailOpts = new List<BaseInitiativeSkillOption>();

    public override async Task Run(BattleRole role)
    {
        // Exactly one branch runs, chosen by BattleHelper.TriggerChecks over Checks for this role.
        // Each option in the branch is awaited before the next starts, so options run strictly in
        // list order.
        if (BattleHelper.TriggerChecks(Checks, role))
        {
            for (int i = 0; i < SucOpts.Count; i++)
            {
                await SucOpts[i].Enter(role);
            }
        }
        else
        {
            for (int i = 0; i < FailOpts.Count; i++)
            {
                await FailOpts[i].Enter(role);
            }
        }
    }
}

/// <summary>
/// 骰子使用触发伤害
/// </summary>
[LabelText("造成伤害")]
public class DirectDamageInitiativeOption : BaseInitiativeSkillOption
{
    [LabelText("伤害配置")]
    public DamageData Damage = new DamageData();

    [LabelText("是否为满值伤害")]
    public bool IsMaxDamage;

    [LabelText("伤害倍数")]
    public float DamageRatio = 1;

    [LabelText("直接造成伤害")]
    public bool IsDirectDamage;

    [LabelText("是否为致命一击")]
    public bool IsCritical;


    [LabelText("受buff层数影响")]
    public bool IsBuffLayer;
    [ShowIf("@IsBuffLayer==true")]
    [ValueDropdown("@MODHelper.EditorConfigBuffList")]
    [LabelText("buff id")]
    public int BuffId;
    public bool IsAwait = true;
    public override async Task Run(BattleRole role)
    {
        DamageData tempDamge = GameHelper.Clone(Damage);
        // A role with a fixed damage type overrides the configured type for this hit.
        if (role.HaveFixedDamageType())
        {
            tempDamge.DamageType = role.GetFixedDamageType();
        }
        DiceValueData diceValue = new DiceValueData();
        diceValue.FreshDiceValue(tempDamge.Value);
        int damageValue = diceValue.GetValue(false);

        // Records the acting role as the damage source that is handed to OnHit.
        DamageSourceRecord damageSource = new DamageSourceRecord()
        {
            Source = role
        };
        // Source type is Other, and the flags mirror this step's settings. EnableChangeDamageValue
        // is always on here.
        DamageAdditionalData addData = new DamageAdditionalData();
        addData.SourceType = EDamageSourceType.Other;
        addData.IsDirectDamage = IsDirectDamage;
        addData.MaxDamage = IsMaxDamage;
        addData.IsCritical = IsCritical;
        addData.EnableChangeDamageValue = true;
        addData.DamageRatio = DamageRatio;
        // Attack effect types are taken from the damage data after the fixed type override has
        // been applied.
        addData.AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(tempDamge);

        // The target is the acting role itself, so the damage lands on the user and the last
        // argument to Play is false.
        BattleRole effectTarget = role;
        var damagePlayDamage = GameHelper.Clone(tempDamge);
        // With IsBuffLayer, BattleHelper.DoubleChangeValue changes the value using the current
        // layer count of BuffId on the target. If the role lacks that buff, the value stays as
        // configured.
        if (IsBuffLayer)
        {
            BuffData buff = BuffHelper.GetBuff(effectTarget, BuffId);
            if (buff != null)
            {
                damagePlayDamage.Value = BattleHelper.DoubleChangeValue(damagePlayDamage.Value, buff.CurLayer);
            }
        }

        // With IsAwait false, Play is started without awaiting, so Run can return before the hit
        // resolves. Otherwise Run waits for Play to complete.
        if (IsAwait == false)
        {
            damagePlayDamage.Play(role, effectTarget, async () =>
            {
                // A log entry is created only inside a battle that has a log recorder. Otherwise
                // OnHit receives null.
                BattleSkillEffectLogData log = null;
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    log = new BattleSkillEffectLogData()
                    {
                        LogType = EBattleLogType.BattleSkill,
                        EffectType = EBattleLogEffectType.Damage
                    };
                }
                // Final damage is computed inside the callback, when Play invokes it, from the
                // buff-adjusted data and the additional data.
                damageValue = BattleHelper.CalculationDamage(damagePlayDamage, role, effectTarget, addData);
                await effectTarget.OnHit(role, damageValue, damagePlayDamage, addData, damageSource, log);
            }, effectTarget != role);
        }
        else
        {
            await damagePlayDamage.Play(role, effectTarget, async () =>
            {
                BattleSkillEffectLogData log = null;
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    log = new BattleSkillEffectLogData()
                    {
                        LogType = EBattleLogType.BattleSkill,
                        EffectType = EBattleLogEffectType.Damage
                    };
                }
                damageValue = BattleHelper.CalculationDamage(damagePlayDamage, role, effectTarget, addData);
                await effectTarget.OnHit(role, damageValue, damagePlayDamage, addData, damageSource, log);
            }, effectTarget != role);
        }


    }
}

[LabelText("显示提示弹窗")]
public class ShowTipOption : BaseInitiativeSkillOption
{
    [LabelText("提示多语言")]
    public LocalizationKeyData Loc = new LocalizationKeyData();
    public override async Task Run(BattleRole role)
    {
        // Awaits the popup, so the step completes only after ShowPopup does.
        await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(Loc);
    }
}


[LabelText("触发信念特质效果")]
public class Initiative_TriggerRoleConceptTraitOption : BaseInitiativeSkillOption
{

    [HideInInspector]
    public int Id;
    public override async Task Run(BattleRole role)
    {

        // Each trait of the role is triggered in list order with true, and each trigger is
        // awaited. A missing role, role data or trait list makes the step do nothing.
        if (role != null && role.Data != null && role.Data.Traits != null)
        {
            for (int i = 0; i < role.Data.Traits.Count; i++)
            {
                await role.Data.Traits[i].TriggerConceptTraitEffect(true);
            }
        }
    }
}

[LabelText("道具变化")]
public class Initiative_ItemChangeOption : BaseInitiativeSkillOption
{
    [ShowIf("@AddByRandomPool == false")]
    [ValueDropdown("@MODHelper.EditorConfigItemList")]
    [LabelText("道具id")]
    public List<int> ItemIds = new List<int>();

    [LabelText("修改类型")]
    public EAddChangeMode ChangeType;

    [LabelText("随机池抽取")]
    public bool AddByRandomPool;
    [ShowIf("@AddByRandomPool == true")]
    [ValueDropdown("@MODHelper.EditorConfigItemList")]
    [LabelText("随机道具池")]
    public List<int> RandomItemIds = new List<int>();


    public override async Task Run(BattleRole role)
    {
        // Without a role or role data, the step does nothing.
        if (role == null || role.Data == null)
        {
            return;
        }

        List<int> toChangeItems = new List<int>();
        // Random pool mode changes a single id drawn from RandomItemIds. Otherwise every id in
        // ItemIds is processed, and a repeated id is added or removed once per occurrence.
        if (AddByRandomPool)
        {
            var randomIndex = BattleHelper.RandomRange(0, RandomItemIds.Count);
            var randomOne = RandomItemIds[randomIndex];
            toChangeItems.Add(randomOne);
        }
        else
        {
            toChangeItems.AddRange(ItemIds);
        }

        for (int i = 0; i < toChangeItems.Count; i++)
        {
            // Only Add and Remove act. Any other mode leaves items unchanged.
            switch (ChangeType)
            {
                case EAddChangeMode.Add:
                    await role.Data.AddItem(toChangeItems[i]);
                    break;
                case EAddChangeMode.Remove:
                    await role.Data.RemoveItem(toChangeItems[i], false);
                    break;
                default:
                    break;
            }
        }
    }
}

[LabelText("道具充能变化")]
public class Initiative_ItemChargeChangeOption : BaseInitiativeSkillOption
{
    [LabelText("修改所有装备中的道具充能")]
    public bool ChangeAllEquips;
    [ShowIf("@ChangeAllEquips == false")]
    [ValueDropdown("@MODHelper.EditorConfigItemList")]
    [LabelText("道具id")]
    public List<int> ItemIds = new List<int>();

    [LabelText("充能变化数")]
    public int ChangeCount;

    [ShowIf("@ChangeCount > 0")]
    [LabelText("充能上限")]
    public int ChargeLimit;

    public override async Task Run(BattleRole role)
    {
        if (role == null || role.Data == null)
        {
            return;
        }
        var toChangeItems = new List<MOD_Dynamic_Item>();
        // With ChangeAllEquips, every non-null equip and weapon whose IsShowCharge is set is
        // collected, and ItemIds is ignored.
        if (ChangeAllEquips)
        {
            if (role.Data.Equips != null)
            {
                var equips = role.Data.Equips.Where(o => o != null && o.IsShowCharge).ToList();
                if (equips != null && equips.Count > 0)
                {
                    toChangeItems.AddRange(equips);
                }
            }
            if (role.Data.Weapons != null)
            {
                var weapons = role.Data.Weapons.Where(o => o != null && o.IsShowCharge).ToList();
                if (weapons != null && weapons.Count > 0)
                {
                    toChangeItems.AddRange(weapons);
                }
            }
        }
        else
        {
            // For each id the role holds, all matching items in AllItem with IsShowCharge are
            // collected. Several copies of one item therefore all change, and an id listed twice
            // adds its items twice.
            if (ItemIds != null)
            {
                for (int i = 0; i < ItemIds.Count; i++)
                {
                    var itemId = ItemIds[i];
                    if (role.HaveItem(itemId))
                    {
                        var items = role.AllItem.FindAll(o => o.Id == itemId && o.IsShowCharge);
                        toChangeItems.AddRange(items);
                    }
                }
            }
        }

        for (int i = 0; i < toChangeItems.Count; i++)
        {
            var item = toChangeItems[i];
            // The limit applies only when ChargeLimit and ChangeCount are both positive, and an
            // item already at or above it is skipped. Example: with limit 5, charge 5 is skipped;
            // charge 3 with change 4 gives 7, which is clamped to 5 below.
            if (ChargeLimit > 0 && item.ChargeCount >= ChargeLimit && ChangeCount > 0)
            {
                GameHelper.MyDebug("道具充能超过限制，跳过充能变化，道具 id：" + item.Id);
                continue;
            }

            // A zero or negative ChangeCount, or a ChargeLimit of 0, ignores the limit. For
            // example, charge 3 with change -2 passes 1 to SetCharge.
            var toChangeNum = item.ChargeCount + ChangeCount;
            if (ChargeLimit > 0 && item.ChargeCount + ChangeCount > ChargeLimit && ChangeCount > 0)
            {
                toChangeNum = ChargeLimit;
            }

            // SetCharge receives the new total, not the difference.
            await item.SetCharge(role, toChangeNum, false);
        }
    }
}

[LabelText("转接通用option功能")]
public class Initiative_ConvertToGameOption : BaseInitiativeSkillOption
{
    public List<BaseOption> Opts = new List<BaseOption>();

    public override async Task Run(BattleRole role)
    {
        // The generic options run against the role's map model. A missing role, model or map model
        // skips them all.
        if (role != null)
        {
            if (role.Model != null && role.Model.MapModel != null)
            {
                await BattleHelper.TriggerOpts(Opts, role.Model.MapModel);
            }
        }
    }
}
