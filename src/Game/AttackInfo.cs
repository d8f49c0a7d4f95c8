namespace Game
{
    /// <summary>
    /// An attack as the attacker's AttackModifiers see it: the damage dealt and the target.
    /// </summary>
    public struct AttackInfo
    {
        public int AttackPoint;
        public BattleRole target;
    }
}
