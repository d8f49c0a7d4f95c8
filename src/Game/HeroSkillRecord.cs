using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 英雄的战斗技能记录,主要针对随机目标数量的技能,且扩展类技能只计算第一个的随机目标,保证检索效率
    /// </summary>
    public class HeroSkillRecord
    {
        /// <summary>
        /// 行动类型
        /// </summary>
        public EBattleActionType ActionType;

        /// <summary>
        /// 目标选择
        /// </summary>
        public ETargetSelect TargetSelect;

        /// <summary>
        /// 技能数据
        /// </summary>
        public SkillData.BattleSkillData BattleSkillData;

        /// <summary>
        /// 魔法技能数据
        /// </summary>
        public SkillData.MagicSkillData MagicData;

        /// <summary>
        /// 目标列表
        /// </summary>
        public List<BattleRole> Targets = new List<BattleRole>();
    }
}
