using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    public enum EDataType
    {
        /// <summary>
        /// None is the zero default, so a field that was never set reads as None; the other kinds
        /// start at 1 and keep explicit numbers, so adding a kind should take a new number rather
        /// than renumber the existing ones.
        /// </summary>
        None = 0,
        
        /// <summary> 道具 </summary>
        [LabelText("道具")]
        Item = 1,
        /// <summary> buff </summary>
        [LabelText("buff")]
        Buff = 2,
        /// <summary> 特质 </summary>
        [LabelText("特质")]
        Trait = 3,
        /// <summary> 战斗技能 </summary>
        [LabelText("战斗技能")]
        BattleSkill = 4,
        /// <summary> 法术 </summary>
        [LabelText("法术")]
        Magic = 5,
    }

    /// <summary>
    /// 检定形式
    /// </summary>
    [LabelText("检定形式")]
    public enum EDiceCheckType
    {
        /// <summary>
        /// Zero is kept for an unset check form; OneByOne and AllTogether are the only real
        /// choices.
        /// </summary>
        None = 0,

        /// <summary> 逐个检定 </summary>
        [LabelText("逐个检定")]
        OneByOne = 1,
        /// <summary> 所有同时检定 </summary>
        [LabelText("所有同时检定")]
        AllTogether = 2,
    }

    /// <summary>
    /// 检定通过类型
    /// </summary>
    [LabelText("检定通过类型")]
    public enum EDiceResultCheckType
    {
        /// <summary>
        /// Any passes when one roll meets the condition, All only when every roll does; with a
        /// single roll the two give the same result.
        /// </summary>
        None = 0,

        /// <summary> 任一检定结果满足条件 </summary>
        [LabelText("任一检定结果满足条件即可生效")]
        Any = 1,
        /// <summary> 所有检定结果满足条件 </summary>
        [LabelText("所有检定结果满足条件才生效")]
        All = 2,
    }

    /// <summary>
    /// 骰子类型
    /// </summary>
    [LabelText("骰子类型")]
    public enum EDiceType
    {
        /// <summary>
        /// Normal is a plain check and CompareDice an opposed one; zero stays as unset.
        /// </summary>
        None = 0,

        /// <summary> 通常检定 </summary>
        [LabelText("通常检定")]
        Normal = 1,
        /// <summary> 对抗检定 </summary>
        [LabelText("对抗检定")]
        CompareDice = 2,
    }


    /// <summary>
    /// 进入模组时的队友类型
    /// </summary>
    public enum EEnterModuleTeammateType
    {
        /// <summary>
        /// RTETest is a test-only entry, listed after the two real teammate kinds.
        /// </summary>
        None = 0,
        /// <summary> 侦探 </summary>
        Investigator = 1,
        /// <summary> 伙伴 </summary>
        Partner = 2,
        /// <summary> 测试用 </summary>
        RTETest = 3,
    }
    
    /// <summary>
    /// 装备类型（含特效）
    /// </summary>
    public enum EEquipType
    {
        /// <summary>
        /// Zero means no equipment kind; Book and Cloth carry the labels shown in the editor.
        /// </summary>
        None = 0,
        [LabelText("书籍")]
        Book = 1,
        [LabelText("衣物")]
        Cloth = 2,
    }
    
    /// <summary>
    /// This enum has no None member, so its zero value is Exit. A field that was never set reads as
    /// an existence test, not as "no comparison".
    /// </summary>
    public enum EExitAndCompareType
    {
        /// <summary>
        /// Only the first member has an explicit number. Every later member takes the previous
        /// value plus one, so inserting or reordering members shifts the numbers of all members
        /// below it.
        /// </summary>
        [LabelText("存在")]
        Exit = 0,
        /// <summary>
        /// NoExit is 1, Less 2, LessEqual 3, Equal 4, Greater 5 and GreaterEqual 6, all by implicit
        /// numbering.
        /// </summary>
        [LabelText("不存在")]
        NoExit,
        /// <summary> 小于 </summary>
        [LabelText("小于")]
        Less,
        /// <summary> 小于等于 </summary>
        [LabelText("小于等于")]
        LessEqual,
        /// <summary> 等于 </summary>
        [LabelText("等于")]
        Equal,
        /// <summary> 大于 </summary>
        [LabelText("大于")]
        Greater,
        /// <summary> 大于等于 </summary>
        [LabelText("大于等于")]
        GreaterEqual
    }

    /// <summary>
    /// 成就类型
    /// </summary>
    public enum EGameAchievementType
    {
        None = 0,
        /// <summary> 战斗 </summary>
        [LabelText("战斗")]
        Battle = 1,
        /// <summary> 剧情 </summary>
        [LabelText("剧情")]
        Story = 2,
        /// <summary> 探索 </summary>
        [LabelText("探索")]
        Explore = 3,
        /// <summary> 收集 </summary>
        [LabelText("收集")]
        Collection = 4,
    }

    /// <summary>
    /// id所属
    /// </summary>
    public enum EIdBelongsTo
    {
        /// <summary>
        /// None stays at zero as the unset owner; the three owners have fixed numbers 1 to 3.
        /// </summary>
        None = 0,
        Battle = 1,
        Explorer = 2,
        Technology = 3,
    }

    public enum EInteractionType
    {
        /// <summary>
        /// Zero is the unset value; DamageAttr and Buff name what an interaction adds.
        /// </summary>
        None = 0,

        /// <summary> 额外伤害属性 </summary>
        [LabelText("额外伤害属性")]
        DamageAttr = 1,

        /// <summary> buff </summary>
        [LabelText("Buff")]
        Buff = 2,
    }
    
    /// <summary>
    /// 道具处理类型
    /// </summary>
    public enum EItemProcessType
    {
        /// <summary> NONE </summary>
        [LabelText("none")]
        None = 0,
        /// <summary> 新道具 </summary>
        [LabelText("新道具")]
        NewItem = 1,
        /// <summary> 修复 </summary>
        [LabelText("修复")]
        Repair = 2,
    }
    
    /// <summary>
    /// 道具结果类型判断类型
    /// </summary>
    public enum EItemResultType
    {
        /// <summary>
        /// All is labelled "Any" with a warning in the editor not to pick it by hand, so editors
        /// should leave it unselected.
        /// </summary>
        None = 0,

        /// <summary> 所有 </summary>
        [LabelText("Any(不要手动选择此项！！)")]
        All = 1,
        
        /// <summary> 武器 </summary>
        [LabelText("武器")]
        Weapon = 2,
        
        /// <summary> 装备 </summary>
        [LabelText("装备")]
        Equipe = 3,
        
        /// <summary> 药品 </summary>
        [LabelText("药品")]
        Drug = 4,
        
        /// <summary> 魔法 </summary>
        [LabelText("魔法")]
        Magic = 5,
        
        /// <summary> 其它 </summary>
        [LabelText("其它")]
        Other = 6,
    }

    /// <summary>
    /// 道具子类型
    /// </summary>
    public enum EItemType
    {
        /// <summary>
        /// Only Item is marked as needing processing in its summary; Weapon and Equipe are marked
        /// as not needing it.
        /// </summary>
        None = 0,
        
        /// <summary> 道具(需要处理) </summary>
        [LabelText("道具")]
        Item = 1,

        /// <summary> 武器(不需要处理) </summary>
        [LabelText("武器")]
        Weapon = 2,
        
        /// <summary> 装备(不需要处理) </summary>
        [LabelText("装备")]
        Equipe = 3 ,
    }

    public enum EItemUpState
    {
        /// <summary>
        /// No member has an explicit number, so None is 0, SkillRandom 1 and ExaAttrRandom 2;
        /// reordering them changes those numbers.
        /// </summary>
        None,
        
        /// <summary> 随机技能 </summary>
        SkillRandom,
        
        /// <summary> 随机额外属性 </summary>
        ExaAttrRandom,
    }

    
    /// <summary>
    /// 道具使用标签类型
    /// </summary>
    public enum EItemUseTag
    {
        /// <summary>
        /// The use tags start at 1001, not 1, so numbers stored for them must stay in the 1000
        /// range.
        /// </summary>
        None = 0,
        
        /// <summary> 食用 </summary>
        [LabelText("食用")]
        Eat = 1001,
        
        /// <summary> 使用 </summary>
        [LabelText("使用")]
        Use = 1002,
        
    }

    public enum ELuckAtkResultType
    {
        /// <summary>
        /// Members are numbered implicitly from None at 0 to Result3 at 3.
        /// </summary>
        None,
        Result1,
        Result2,
        Result3,
    }

    /// <summary>
    /// 魔法消耗状态
    /// </summary>
    public enum EMagicCostType
    {
        /// <summary>
        /// Once takes the cost a single time; PerRound takes it on every chant round.
        /// </summary>
        None = 0,
        
        /// <summary> 一次性消耗 </summary>
        [LabelText("一次性消耗")]
        Once = 1,
        
        /// <summary> 每吟唱轮消耗 </summary>
        [LabelText("每吟唱轮消耗")]
        PerRound = 2,
    }

    /// <summary>
    /// 魔法获取类型
    /// </summary>
    public enum EMagicGetType
    {
        None = 0,
        
        /// <summary> 基础类法术 </summary>
        [LabelText("基础类法术")]
        Basic = 1,

        /// <summary> 收集类法术 </summary>
        [LabelText("收集类法术")]
        Collect = 2,
    }

    /// <summary>
    /// 魔法类型
    /// </summary>
    public enum EMagicType
    {
        None = 0,

        /// <summary> 攻击 </summary>
        [LabelText("攻击")]
        Attack = 1,
        /// <summary> 防御 </summary>
        [LabelText("防御")]
        Defence = 2,
        /// <summary> 增益 </summary>
        [LabelText("增益")]
        Gain = 3,
        /// <summary> 功能型 </summary>
        [LabelText("功能")]
        Effect = 4,
    }

    /// <summary>
    /// 模组进度事件状态
    /// </summary>
    public enum EModuleProgressEventState
    {
        /// <summary>
        /// Routine is labelled "not yet triggered", On "triggered" and Off "timing passed"; the
        /// names themselves do not match those meanings.
        /// </summary>
        None = 0,
        /// <summary> 未触发 </summary>
        [LabelText("未触发")]
        Routine = 1,
        /// <summary> 已触发 </summary>
        [LabelText("已触发")]
        On = 2,
        /// <summary> 已过时机 </summary>
        [LabelText("已过时机")]
        Off = 3,
    }

    /// <summary>
    /// 节点的方位类型
    /// </summary>
    public enum ENodeElementPointType
    {
        /// <summary>
        /// Eight directions numbered 1 to 8: the four straight ones first, then the diagonals. None
        /// is zero.
        /// </summary>
        None = 0,
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4,
        UpLeft = 5,
        UpRight = 6,
        DownLeft = 7,
        DownRight = 8,
    }

    /// <summary>
    /// Zero is labelled "no record", as opposed to Active or UnActive.
    /// </summary>
    public enum ERecord
    {
        [LabelText("无记录")]
        None = 0,
        /// <summary> 激活 </summary>
        [LabelText("激活")]
        Active = 1,
        /// <summary> 关闭 </summary>
        [LabelText("关闭")]
        UnActive = 2
    }
    
    /// <summary>
    /// 检测处理类型
    /// </summary>
    public enum ERecordState
    {
        /// <summary>
        /// Exit and NoExit here are numbered 0 and 1, the same as the first two members of
        /// EExitAndCompareType; ResultSame and ResultNoSame follow at 2 and 3.
        /// </summary>
        Exit = 0,
        NoExit = 1,
        ResultSame = 2,
        ResultNoSame = 3,
    }

    /// <summary>
    /// 角色状态变更类型
    /// </summary>
    public enum ERoleDataChangeType
    {
        /// <summary>
        /// Zero is labelled "none". Each other value names which part of a role a change touches.
        /// </summary>
        [LabelText("无")]
        None = 0,
        /// <summary> 属性 </summary>
        [LabelText("属性")]
        Attr = 1,
        /// <summary> 额外属性 </summary>
        [LabelText("额外属性")]
        Extra = 2,
        /// <summary> 技能 </summary>
        [LabelText("技能")]
        Skill = 3,
        /// <summary> 道具 </summary>
        [LabelText("道具")]
        Item = 4,
        /// <summary> 特质 </summary>
        [LabelText("特质")]
        Spec = 5,
        /// <summary> 系统属性 </summary>
        [LabelText("系统属性")]
        SystemAttr = 6,
    }

    /// <summary>
    /// excel表格类型
    /// </summary>
    public enum ESheetType
    {
        /// <summary>
        /// Each sheet kind has a fixed number. Trait_Reward and Trait_Limit are separate numbers
        /// from Trait, so a trait sheet is matched by its exact kind.
        /// </summary>
        None = 0,

        /// <summary> 职业 </summary>
        [LabelText("职业")]
        Career = 1,

        /// <summary> 特质 </summary>
        [LabelText("特质")]
        Trait = 2,
        
        /// <summary> 特质-奖励类 </summary>
        [LabelText("特质-奖励类")]
        Trait_Reward = 3,
        
        /// <summary> 特质-限制类 </summary>
        [LabelText("特质-限制类")]
        Trait_Limit = 4,
        
        /// <summary> buff </summary>
        [LabelText("Buff")]
        Buff = 5,
        
        /// <summary> 魔法 </summary>
        [LabelText("魔法")]
        Magic = 6,
        
        /// <summary> 道具 </summary>
        [LabelText("道具")]
        Item = 7,
        
        /// <summary> 角色技能 </summary>
        [LabelText("角色技能")]
        RoleSkill = 8,
        
        /// <summary> 怪物技能 </summary>
        [LabelText("怪物技能")]
        MonsterSkill = 9,

        /// <summary> 角色 </summary>
        [LabelText("角色")]
        Charator = 10,
        
        /// <summary> 角色关系技能表 </summary>
        [LabelText("通用交互技能")]
        RelationSkillData = 11,

        /// <summary> 成就表 </summary>
        [LabelText("成就")]
        GameAchievementTableData = 12,
        /// <summary> 神话物品表 </summary>
        [LabelText("神话物品")]
        MythicalItem = 13,

        /// <summary> 角色描述 </summary>
        [LabelText("Speaker")]
        Speaker = 14,

        /// <summary> 场景模板 </summary>
        [LabelText("场景模板")]
        SceneTempate = 15,

        /// <summary> 探索主动技能 </summary>
        [LabelText("探索主动技能")]
        ExploreInitiativeSkill = 16,

        /// <summary> 额外动画 </summary>
        [LabelText("额外动画")]
        ExtraAnim = 17,
        
        /// <summary> 伙伴表 </summary>
        [LabelText("伙伴")]
        Partner = 18,
        
        /// <summary> 通用战斗表现效果 </summary>
        [LabelText("通用战斗表现效果")]
        CommonBattleEffectShow = 19,
    }

    /// <summary>
    /// Buff生效触发类型
    /// </summary>
    public enum ESourceType
    {
        /// <summary>
        /// All sources are numbered explicitly from 0 to 13. Three San states, three check kinds
        /// and LuckAtk sit between BattleSkill and Other.
        /// </summary>
        None = 0,
        Buff = 1,
        Equip = 2,
        Trait = 3,
        BattleSkill = 4,
        SanFull = 5,
        SanWeak = 6,
        SanCollapse = 7,
        AppropriateCheck = 8,
        InappropriateCheck = 9,
        UniteSkillCheck = 10,
        LuckAtk=11,
        CareerFocusSkill =12,
        Other=13,
        SelectExtraDiceValue = 14,
        SelectExtraPunishValue = 15,
    }

    public enum ETaskChainStatus
    {
        /// <summary>
        /// Untriggered is 4, after Completed, even though its label means "not started". Ordering
        /// statuses by number does not follow the order in which they happen.
        /// </summary>
        None = 0,
        /// <summary> 开始 </summary>
        [LabelText("已开始")]
        Started = 1,
        /// <summary> 关闭 </summary>
        [LabelText("已关闭")]
        Closed = 2,
        /// <summary> 完成 </summary>
        [LabelText("已完成")]
        Completed = 3,
        /// <summary> 未开始 </summary>
        [LabelText("未开始")]
        Untriggered=4,
    }
    
    /// <summary>
    /// 特质类型
    /// </summary>
    public enum ETraitType
    {
        /// <summary>
        /// Zero is unset; the six trait kinds are 1 to 6.
        /// </summary>
        None = 0,
        
        /// <summary> 遭遇 </summary>
        [LabelText("遭遇")]
        Encounter = 1,
        
        /// <summary> 人格 </summary>
        [LabelText("人格")]
        Personality = 2,
        
        /// <summary> 信念 </summary>
        [LabelText("信念")]
        Concept = 3,
        
        /// <summary> 经历 </summary>
        [LabelText("经历")]
        Experience = 4,
        
        /// <summary> 机遇 </summary>
        [LabelText("机遇")]
        Opportunity= 5,
        
        /// <summary> 疯狂 </summary>
        [LabelText("疯狂")]
        Crazy = 6,
    }

    /// <summary>
    /// 技能/道具/buff的页签类型
    /// </summary>
    public enum EUseTriggerType
    {
        /// <summary>
        /// Trigger moments are numbered 1 to 29 in the order they were added, not by game phase.
        /// For example, BeDamage is 23 while BeHit is 3, so a new moment should take the next free
        /// number.
        /// </summary>
        None = 0,
        
        /// <summary> 技能检定后 </summary>
        [LabelText("技能检定后(所有技能)")]
        UseSkill = 1,
        
        /// <summary> 装备时 </summary>
        [LabelText("装备时")]
        Equipe = 2,
        
        /// <summary> 被击时 </summary>
        [LabelText("被击时(受到非直接的物理伤害)")]
        BeHit = 3,
        
        /// <summary> 攻击时 </summary>
        [LabelText("攻击时")]
        Attack = 4,
        
        /// <summary> 造成伤害时 </summary>
        [LabelText("造成伤害时")]
        Damage = 5,
        
        /// <summary> 攻击大失败时 </summary>
        [LabelText("攻击检定大失败时")]
        AttackGreatFail = 6,

        /// <summary> 卸下时 </summary>
        [LabelText("卸下时")]
        Unequip = 7,

        /// <summary> 攻击检定前 </summary>
        [LabelText("攻击检定前")]
        BeforeAttackDiceCheck = 8,

        /// <summary> 首次燃运 </summary>
        [LabelText("首次燃运时")]
        FirstAgainLuck = 9,
        
        /// <summary> 获得物品 </summary>
        [LabelText("获得物品时")]
        GetItem = 10,
        
        /// <summary> 战斗回合开始 </summary>
        [LabelText("战斗回合开始时")]
        RoundStart = 11,

        /// <summary> 战斗回合结束 </summary>
        [LabelText("战斗回合结束时")]
        RoundEnd = 12,

        /// <summary> 攻击检定失败 </summary>
        [LabelText("攻击检定失败")]
        AttackFail = 13,

        /// <summary> 攻击检定成功 </summary>
        [LabelText("攻击检定成功")]
        AttackSuccesss = 14,

        /// <summary> 攻击检定困难成功 </summary>
        [LabelText("攻击检定困难成功")]
        AttackDifficultSuccesss = 15,

        /// <summary> 攻击检定大成功 </summary>
        [LabelText("攻击检定大成功")]
        AttackGreatSuccesss = 16,

        /// <summary> 探索roll点计算结果成功 </summary>
        [LabelText("探索roll点计算结果为成功时")]
        ExploreCalcSuc = 17,

        /// <summary> 探索roll点确认结果成功 </summary>
        [LabelText("探索roll点确认结果为成功时")]
        ExploreEnterSuc = 18,

        /// <summary> 线索获得 </summary>
        [LabelText("线索获得时")]
        ClueGet = 19,
        
        /// <summary> 战斗开始时 </summary>
        [LabelText("战斗开始时")]
        BattleStart = 20,
        
        /// <summary> 探索回合变化时 </summary>
        [LabelText("探索回合变化")]
        ExploreRoundChange = 21,
        
        /// <summary> 武器攻击后 </summary>
        [LabelText("当前武器攻击后")]
        WeaponAttackFinish = 22,


        
        /// <summary> 受到伤害时 </summary>
        [LabelText("受到伤害时")]
        BeDamage = 23,

        /// <summary> 结束roll </summary>
        [LabelText("探索roll点完成时")]
        ExploreRollComplete = 24,

        /// <summary> 燃运掷骰 </summary>
        [LabelText("燃运重骰时")]
        AgainLuckRoll= 25,
        
        /// <summary> 幸运强化生效时 </summary>
        [LabelText("幸运强化生效时")]
        UseLuckAtk = 26,

        /// <summary> 探索roll点完成时失败 </summary>
        [LabelText("探索roll点计算结果为失败时")]
        ExploreCalFail = 27,

        /// <summary> 目标死亡时 </summary>
        [LabelText("目标死亡时")]
        EnemyDie = 28,
        
        /// <summary> 装备充能减少 </summary>
        [LabelText("装备充能减少时")]
        EquipChargeReduce = 29,
    }

    /// <summary>
    /// 武器类型
    /// </summary>
    public enum EWeaponType
    {
        /// <summary> 普通 </summary>
        [LabelText("普通")]
        None = 0,
        
        /// <summary>
        /// None, labelled "normal", is the zero default weapon type rather than an unset marker.
        /// </summary>
        [LabelText("力量型")]
        Power = 1,
        
        [LabelText("灵活型")]
        Dexterity = 2,
        
        [LabelText("技巧型")]
        Skill = 3,
        
        [LabelText("盾牌型")]
        Shield = 4,
        
        [LabelText("枪械")]
        Gun = 5
    }

    /// <summary>
    /// A modifier is awaited as a Task and takes no arguments.
    /// </summary>
    public delegate Task EventModifier();
}
