/*
 * Lists the moments at which a buff can fire, each labeled in the Odin inspector with when it
 * applies: at creation, at round and action boundaries, on attacks and hits, on deaths, dice
 * checks and luck spending, on items, on rooms, and at battle start or end. Values count up from 0
 * except for LayerAdded, which jumps to 11, so every later member is numbered on from there. The
 * numbers do not follow timing: BeforeRoundStart (15) is higher than RoundStart (2), so compare
 * triggers by member, not by value.
 */
using Sirenix.OdinInspector;

public enum EBuffTriggerType
{
    None,

    /// <summary>
    /// Stable, value 1, is labeled as firing when the buff is created.
    /// </summary>
    [LabelText("创建时")]
    Stable,

    [LabelText("回合开始")]
    RoundStart,

    [LabelText("回合结束")]
    RoundEnd,

    [LabelText("行动开始")]
    ActionStart,

    [LabelText("行动结束")]
    ActionEnd,

    [LabelText("攻击时")]
    Attack,

    [LabelText("攻击命中时")]
    Damage,

    [LabelText("被击时")]
    BeHit,

    /// <summary>
    /// Set to 11, so 9 and 10 are skipped; BattleEnd then gets 12, Death 13 and BeforeDeath 20.
    /// </summary>
    [LabelText("层数增加时")]
    LayerAdded = 11,

    [LabelText("战斗结束时")]
    BattleEnd,

    [LabelText("死亡时")]
    Death,

    [LabelText("被造成伤害时")]
    BeDamage,

    [LabelText("回合开始前")]
    BeforeRoundStart,

    [LabelText("战斗开始时")]
    BattleStart,

    [LabelText("选取技能后")]
    EquipSkill ,

    [LabelText("骰子检定后")]
    AfterDiceCheck,

    [LabelText("装备武器时")]
    EquipWeapon ,

    /// <summary>
    /// BeforeDeath, Death and AfterDeath form a before, at and after trio by label, yet their
    /// values are 20, 13 and 26.
    /// </summary>
    [LabelText("死亡前")]
    BeforeDeath ,

    [LabelText("计算额外骰后")]
    ExtraDice ,

    /// <summary>
    /// Labeled as coming before the extra dice are counted, but its value (22) is one above
    /// ExtraDice (21).
    /// </summary>
    [LabelText("计算额外骰之前")]
    BeforeExtraDice ,

    [LabelText("San值变换")]
    SanChange ,

    [LabelText("模组结算时")]
    ModuleClear ,

    /// <summary>
    /// 获取最终在roll点技能检定的时候使用的技能
    /// </summary>
    [LabelText("获取战斗骰子结果")]
    GetBattleDice,

    [LabelText("死亡后")]
    AfterDeath ,

    [LabelText("规则模组消耗行动力时")]
    OnActionCostInRuleModule ,

    /// <summary>
    /// Labeled for a layer decrease; LayerChanged, next, is labeled for any change in layers,
    /// alongside LayerAdded at 11.
    /// </summary>
    [LabelText("层数减少时")]
    LayerRemoved ,

    [LabelText("层数变化时")]
    LayerChanged ,

    /// <summary>
    /// This and QuitTeam are labeled for allies; EnemyQuitTeamInBattle is the enemy-side
    /// counterpart.
    /// </summary>
    [LabelText("队伍变化时(友方用)")]
    ChangeTeammate ,

    [LabelText("退出队伍时(友方用)")]
    QuitTeam ,

    [LabelText("血量变化时")]
    HpChange ,

    [LabelText("受到治疗时")]
    Healed ,

    [LabelText("指定触发(通过option触发)")]
    SpecificTrigger ,

    [LabelText("免疫死亡效果触发时")]
    ImmuDeath ,

    [LabelText("进入房间时")]
    EnterRoom ,

    [LabelText("精神状态变化时")]
    SanStateChange ,

    [LabelText("自身buff变化时")]
    BuffChanged ,

    [LabelText("执行战斗行为后")]
    AfterBattleAction ,

    [LabelText("线索变化时")]
    ClueChanged ,
    [LabelText("进入战斗时")]
    EnterBattle,

    [LabelText("被偷窃后")]
    BeStealed,

    [LabelText("拿取储存箱物品时")]
    GetStorageItem,

    [LabelText("探索中进行行动后")]
    ExploreActionEnd,

    [LabelText("AI选取技能结束后")]
    AIAfterEquipSkill,

    [LabelText("特质状态变化时")]
    TraitStateChanged,

    [LabelText("触发信念效果时")]
    TriggerConceptTrait,

    [LabelText("战斗中敌方被消灭时")]
    EnemyDeathInBattle,

    [LabelText("反击开始时")]
    StrickBackStart ,

    [LabelText("反击结束时")]
    StrickBackFinish ,
    [LabelText("投掷开始时")]
    ThrowItemStart ,

    [LabelText("投掷结束时")]
    ThrowItemFinish ,
    [LabelText("疯狂特质激活后")]
    AfterCrazyTraitWake ,

    [LabelText("受击伤害计算开始前")]
    BeforeDamageCalculation ,

    [LabelText("技能或效果成功清理敌人行动")]
    ClearEnemyActionSuccess ,

    [LabelText("自身属性变化时")]
    AttrChange ,

    /// <summary>
    /// 包括自身导致自身属性变化和其他角色
    /// </summary>
    [LabelText("自身导致角色属性变化时")]
    CauseAttrChange,

    [LabelText("自身导致角色增加buff时")]
    CauseAddBuff ,

    [LabelText("第一次进入新房间时")]
    FirstEnterRoom ,

    [LabelText("加工成功后(仅对选择检定的角色生效)")]
    ItemProcessSuccess ,

    [LabelText("探索中与npc进行交互检定后")]
    ExploreNpcInteractCheck ,

    [LabelText("战斗中闪避攻击成功后")]
    AttackDodgeSuccess ,

    [LabelText("战斗中非自身属性变化时")]
    OtherAttrChangeInBattle ,

    [LabelText("战斗中生命状态变化后战斗结果检查前")]
    LifeStateChangeBeforeFIghtOverCheck ,

    [LabelText("战斗中退出队伍时(敌方用)")]
    EnemyQuitTeamInBattle ,

    [LabelText("装备卸下时")]
    UnEquipWeapon,

    [LabelText("战斗行为造成伤害时")]
    BattleBehaviorDamage,

    [LabelText("偷窃前(探索中)")]
    BeforeSteal,

    [LabelText("偷窃后(探索中)")]
    AfterSteal,

    [LabelText("回合结束前")]
    BeforeRoundEnd,
    [LabelText("复活时")]
    Revive,

    [LabelText("召唤物增加时")]
    AddSummonRole,

    [LabelText("召唤物死亡时")]
    SummonRoleDie,

    [LabelText("其它buff层数增加时")]
    OtherBuffLayerAdded,

    [LabelText("燃运重投幸运强化扣除幸运前")]
    LuckCost,

    [LabelText("幸运强化前")]
    LuckAtk,

    [LabelText("燃运重投")]
    AgainLuckRoll,

    [LabelText("移除自身时")]
    RemoveSelf  ,

    /// <summary>
    /// Labeled as earlier than BattleStart, even though it holds the second-highest value.
    /// </summary>
    [LabelText("战斗开始前（比战斗开始时更早）")]
    BeforeBattleStart ,

    [LabelText("被转移道具后")]
    AfterTransferItem ,
}
