/// <summary>
/// Kind of die shown by the dice panel: an ordinary die, a reward (bonus) die or a punishment die.
/// </summary>
public enum RewardDiceType
{
    Ordinary,
    Reward,
    Punishment,
}
