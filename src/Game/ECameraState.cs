namespace Game
{
    /// <summary>
    /// What the explore room's cameras look at; HeroSkillSelect looks at the hero choosing a skill.
    /// </summary>
    public enum ECameraState
    {
        HeroSkillSelect,
    }
}
