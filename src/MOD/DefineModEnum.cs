/*
 * Collects enums used as configuration choices: value change and calculation modes, item and buff
 * add, remove and layer modes, buff polarity and kind, battle scene, comparison operators, career
 * letter unlock kinds, trigger moments for career traits, battle skills, belief traits and madness
 * traits, and the damage value mode. Many members carry Odin Inspector labels for editor display.
 * Many of these enums reserve zero for None, so a field left unset reads as None rather than as a
 * real choice.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    #region 数值修改

    /// <summary>
    /// 计算/操作类型定义
    /// </summary>
    public enum EActionType
    {
        /// <summary>
        /// Add is zero, so an unset action field defaults to Add, unlike the enums here that
        /// reserve zero for None.
        /// </summary>
        [LabelText("增加")] Add = 0,

        [LabelText("移除")] Remove = 1,

        [LabelText("修改")] Modify = 2,
    }

    /// <summary>
    /// 计算/操作类型定义
    /// </summary>
    public enum ECalculationType
    {
        /// <summary>
        /// An unset field reads as None rather than any of the three operations numbered 1 to 3.
        /// </summary>
        None = 0,

        [LabelText("赋值")] Assignment = 1,

        [LabelText("增加")] Increase = 2,

        [LabelText("减少")] Reduce = 3,
    }

    /// <summary>
    /// 物品/buff的添加、移除、改层数定义
    /// </summary>
    public enum EAddChangeMode
    {
        /// <summary>
        /// None at zero keeps an unset mode distinct from Add; values run 0 to 3 without gaps.
        /// </summary>
        [LabelText("无")] None = 0,
        [LabelText("添加")] Add = 1,
        [LabelText("移除")] Remove = 2,
        [LabelText("改变层数(仅对buff生效)")] SetLayer = 3,
    }
    #endregion

    #region buff与战斗场景枚举
    /// <summary>
    /// buff效果类型，正面 or 负面
    /// </summary>
    public enum EBuffEffectType
    {
        /// <summary>
        /// None is zero and separate from Neutral, which is 3, so an unset field reads as None, not
        /// as Neutral.
        /// </summary>
        None = 0,

        //正面buff
        [LabelText("正面buff")] Positive = 1,

        //负面buff
        [LabelText("负面buff")] Negative = 2,

        //中性buff
        [LabelText("中性buff")] Neutral = 3,
    }

    /// <summary>
    /// buff种类类型
    /// </summary>
    public enum EBuffType
    {
        /// <summary>
        /// Kinds run 1 to 4, with None at zero as the unset value.
        /// </summary>
        None = 0,

        //基础状态buff
        [LabelText("基础buff")] Basic = 1,

        //心理buff
        [LabelText("心理buff")] Psychologic = 2,

        //物品导致的buff
        [LabelText("物品buff")] Item = 3,

        //其他种类buff
        [LabelText("其他种类buff")] Other = 4,
    }

    /// <summary>
    /// 战斗场景类型定义
    /// </summary>
    public enum EBattleSceneType
    {
        /// <summary>
        /// Scene values 1 to 6 follow declaration order; None at zero marks an unset scene.
        /// </summary>
        None = 0,

        //教堂
        [LabelText("教堂")] Church = 1,

        //宅邸
        [LabelText("宅邸")] House = 2,

        //花园
        [LabelText("花园")] Garden = 3,

        //野外
        [LabelText("野外")] Field = 4,

        //下水道
        [LabelText("下水道")] Sewer = 5,

        //时间裂缝
        [LabelText("时间裂缝")] TimeLeak = 6,
    }
    #endregion

    #region 数据比较

    /// <summary>
    /// 小于、小于等于、等于、大于、大于等于比较类型枚举
    /// </summary>
    public enum ECompareType
    {
        /// <summary>
        /// There is no None member, so Less, being zero, becomes the value of any comparison field
        /// left unset; the five operators run 0 to 4.
        /// </summary>
        [LabelText("小于")] Less = 0,

        [LabelText("小于等于")] LessEqual = 1,

        [LabelText("等于")] Equal = 2,

        [LabelText("大于")] Greater = 3,

        [LabelText("大于等于")] GreaterEqual = 4,
    }
    #endregion

    #region 生涯信件

    /// <summary>
    /// 生涯信件解锁类型
    /// </summary>
    public enum ECareerUnlockType
    {
        /// <summary>
        /// Unlike most enums here, these members carry no LabelText; FocusSkill1 and FocusSkill2
        /// are 3 and 4.
        /// </summary>
        None = 0,

        //身份物品解锁
        CareerItem = 1,

        //战斗技能解锁
        BattleSkill = 2,

        //专精1解锁
        FocusSkill1 = 3,

        //专精2解锁
        FocusSkill2 = 4,
    }
    #endregion

    #region 生涯特性触发枚举
    /// <summary>
    /// 生涯特性触发时机枚举
    /// </summary>
    public enum ECareerEffectTrigger
    {
        /// <summary>
        /// Values 1 to 14 run without gaps in declaration order, with None at zero for unset.
        /// </summary>
        None = 0,

        //进入模组时
        [LabelText("进入模组时")] EnterModule = 1,

        //获得线索时
        [LabelText("获得线索时")] GetClue = 2,

        //选择信念选项时
        [LabelText("选择信念选项时")] ChooseConceptOption = 3,

        //解锁限定选项时
        [LabelText("解锁人格限制选项时")] UnlockLockedOption = 4,

        //进行探索主动行动时
        [LabelText("进行探索主动行动时（排除等待一回合）")] UseExploreSkillExceptWait = 5,

        //骰子检定后
        [LabelText("骰子检定后")] AfterDiceCheck = 6,

        //战斗胜利后(非逃跑)
        [LabelText("战斗胜利后（非逃跑，与npc发起的战斗除外）")] BattleSuccess = 7,

        //自身属性发生变化
        [LabelText("自身属性变化时")] SelfAttrChange = 8,

        //战斗中非自身属性发生变化
        [LabelText("战斗中非自身属性变化时")] OtherAttrChangeInBattle = 9,

        //自己造成伤害
        [LabelText("造成伤害时")] Damage = 10,

        //行动开始时
        [LabelText("行动开始时")] OnActionBegin = 11,

        //自身buff发生变化
        [LabelText("自身buff变化时")] SelfBuffChanged = 12,

        //战斗中非自身buff发生变化
        [LabelText("战斗中非自身buff变化时")] OtherBuffChangedInBattle = 13,

        //使用道具时
        [LabelText("使用道具时")] UseItem = 14,
    }
    #endregion

    #region 战斗技能触发枚举
    /// <summary>
    /// 战斗技能触发时机枚举
    /// </summary>
    public enum EBattleSkillTrigger
    {
        /// <summary>
        /// Numeric order does not follow timing: BeforeDiceCheck is 4 and DiceSuccess 5, yet
        /// DiceDiffSuccess is 14 and BeforeTrigger 15, so comparing values cannot order trigger
        /// moments.
        /// </summary>
        None = 0,

        //选定技能时
        [LabelText("选定技能时")] EquipSkill = 1,

        //行动开始时
        [LabelText("行动开始时")] ActionStart = 2,

        //行动结束时
        [LabelText("行动结束时")] ActionEnd = 3,

        //开始检定前
        [LabelText("开始检定前")] BeforeDiceCheck = 4,

        //检定成功时
        [LabelText("检定成功时(或无需检定直接生效时)")] DiceSuccess = 5,

        //检定大成功时
        [LabelText("检定大成功时")] DiceGreatSuccess = 6,

        //检定失败时
        [LabelText("检定失败时")] DiceFail = 7,

        //检定大失败时
        [LabelText("检定大失败时")] DiceGreatFail = 8,

        //回合开始时
        [LabelText("回合开始时")] RoundStart = 9,

        //回合结束时
        [LabelText("回合结束时")] RoundEnd = 10,

        //攻击时
        [LabelText("攻击时")] Attack = 11,

        //攻击成功时
        [LabelText("攻击成功时")] AttackSuccess = 12,

        //法术吟唱时
        [LabelText("法术吟唱时")] MagicChant = 13,

        //检定困难成功时
        [LabelText("检定困难成功时")] DiceDiffSuccess = 14,

        //技能触发前
        [LabelText("技能触发前")] BeforeTrigger = 15,
    }
    #endregion

    #region 信念特质枚举
    /// <summary>
    /// 信念特质触发的情况枚举
    /// </summary>
    public enum EConceptTraitTrigger
    {
        /// <summary>
        /// Values 1 to 10 run without gaps; None at zero is the unset value.
        /// </summary>
        None = 0,

        //清空储物箱
        [LabelText("清空储物箱")] ClearStorage = 1,

        //消耗金钱
        [LabelText("消耗金钱")] CostMoney = 2,

        //探索中使用技能成功
        [LabelText("探索中使用技能成功")] UseSkillSuccessInExplore = 3,

        //战斗中使用技能成功
        [LabelText("战斗中使用技能成功(暂无用)")] UseSkillSuccessInBattle = 4,

        //战斗中消灭人类
        [LabelText("战斗中消灭人类")] DefeateHumanInBattle = 5,

        //战斗中成功治疗他人
        [LabelText("战斗中成功治疗他人")] HealOtherInBattle = 6,

        //战斗中消灭怪物
        [LabelText("战斗中消灭怪物或神话生物")] DefeateMonsterInBattle = 7,

        //战斗中搜身成功
        [LabelText("战斗中成功搜身")] SearchBodyInBattle = 8,

        //战斗中威吓人类并逃跑
        [LabelText("战斗中威吓人类逃跑")] ScareHumanInBattle = 9,

        //战斗中魅惑成功
        [LabelText("战斗中成功魅惑")] CharmSuccessInBattle = 10,
    }
    /// <summary>
    /// 疯狂特质触发的情况枚举
    /// </summary>
    public enum ECrazyTraitTrigger
    {
        /// <summary>
        /// CustomTrigger at 6 sits among the interlude and battle cases, so numbers do not group by
        /// setting: interlude values are 1, 2, 3, 7 and 8.
        /// </summary>
        None = 0,

        //幕间提升技能
        [LabelText("幕间提升本职技能")] SkillGrowInInterlude = 1,

        //幕间获得生命值
        [LabelText("幕间恢复生命值")] HpRecoverInInterlude = 2,

        //幕间获得精神值
        [LabelText("幕间恢复精神值")] SanRecoverInInterlude = 3,

        //战斗中杀死友方
        [LabelText("战斗中杀死友方")] KillAllyInBattle = 4,

        //战斗中成功逃跑
        [LabelText("战斗中成功逃跑")] EscapeInBattle = 5,

        //自定义触发
        [LabelText("自定义触发")] CustomTrigger = 6,

        //幕间进行度假项目
        [LabelText("幕间进行度假项目")] VacationModeInInterlude = 7,

        //幕间进行研习项目
        [LabelText("幕间进行研习项目")] StudyModeInInterlude = 8,
    }
    #endregion

    #region 数值类型

    /// <summary>
    /// 随机在0-伤害区间还是取满伤害
    /// </summary>
    public enum EDamageValueType
    {
        /// <summary>
        /// An unset field reads as None, which is distinct from both Random and Max.
        /// </summary>
        None = 0,

        [LabelText("随机伤害")] Random = 1,

        [LabelText("满值伤害")] Max = 2,
    }
    #endregion
}
