using Sirenix.OdinInspector;

namespace Game
{
    /// <summary>
    /// A victory or defeat condition of a battle (BattleOverCheckData); stored in battle configs.
    /// </summary>
    public enum EBattleOverCheck
    {
        [LabelText("无")]
        None,
        [LabelText("主角死亡")]
        HeroDead,
        [LabelText("全部死亡")]
        AllDead,
        [LabelText("全部昏迷")]
        AllComa,
        [LabelText("全部濒死（剧情）")]
        AllNearDeathForStory,
        [LabelText("回合数")]
        Rounds,
        [LabelText("指定角色重伤")]
        SpecRoleSevereWound,
    }
}
