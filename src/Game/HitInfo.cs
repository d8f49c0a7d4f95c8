namespace Game
{
    /// <summary>
    /// A hit as the target's HitModifiers see it: the damage taken and who dealt it.
    /// </summary>
    public struct HitInfo
    {
        public int Damage;
        public BattleRole Attacker;
    }
}
