using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    /// <summary>
    /// 探索技能技检卡增加类型枚举
    /// </summary>
    public enum EExploreSkill
    {
        /// <summary>
        /// Values encode a category in the hundreds digit (1 combat, 2 stealth, 3 observation, 4
        /// social, 5 knowledge, 6 craft) and an index in the rest, e.g. Persuade 403 is social,
        /// item 3.
        /// </summary>
        None = 0,

        //战斗类
        //斗殴
        [LabelText("斗殴")] Combat = 101,
        //远程攻击
        [LabelText("远程攻击")] LongRange = 102,

        //潜行类
        //运动
        [LabelText("运动")] Motion = 201,
        //隐匿
        [LabelText("隐匿")] Stealth = 203,

        //观察类
        //感知
        [LabelText("感知")] Listen = 301,
        //侦察
        [LabelText("侦察")] Scout = 302,

        //交际类
        //交涉
        [LabelText("交涉")] Persuade = 403,       
        //心理学
        [LabelText("心理学")] Psychology = 405,

        //知识类
        //博学
        [LabelText("博学")] Erudite = 501,
        //神秘学
        [LabelText("神秘学")] Occultism = 502, 

        //技巧类
        //巧手
        [LabelText("能工巧匠")] SleightOfHand = 601,  
        //医疗
        [LabelText("医疗")] Medicine = 603,     
    }
}
