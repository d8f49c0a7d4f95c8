namespace Game
{
    /// <summary>
    /// Outcome of a fight; None while it is still undecided. Stored in records and achievement
    /// configs by number.
    /// </summary>
    public enum EFightResult
    {
        None = 0,
        HeroWin = 1,
        EnemeyWin = 2,

        /// <summary>
        /// The older name of None: the fight is not decided yet.
        /// </summary>
        Unknown = None,

        /// <summary>
        /// The older name of HeroWin.
        /// </summary>
        Victory = HeroWin,
    }
}
