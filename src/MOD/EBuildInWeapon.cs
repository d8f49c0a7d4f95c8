namespace MOD
{
    /// <summary>
    /// Weapon ids a battle skill can force; None (id 0) means the role's own base weapon.
    /// </summary>
    public enum EBuildInWeapon
    {
        None = 0,
    }
}
