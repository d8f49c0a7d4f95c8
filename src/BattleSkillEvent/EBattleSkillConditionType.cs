namespace BattleSkillEvent
{
    /// <summary>
    /// Kind of a battle skill's use condition shown on its button (BattleSkillConditionData); the
    /// limits carry their weapon, token or attribute in the data's Param.
    /// </summary>
    public enum EBattleSkillConditionType
    {
        HumanRole,
        CanSpeakRole,
        HaveWeaponLimit,
        HaveTokenLimit,
        HaveAttrLimit,
        CanEscapeBattle,
    }
}
