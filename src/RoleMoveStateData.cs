/*
 * Movement-state settings for a role, edited in the inspector through Odin attributes.
 */
using Sirenix.OdinInspector;

[LabelText("移动数据")]
public class RoleMoveStateData : MOD_ES3Data
{
    /// <summary>
    /// The condition is always false, so Anim is always hidden in the inspector.
    /// </summary>
    [ShowIf("@false")]
    public string Anim;
    [LabelText("移动类型")]
    public ERoleMoveType MoveType = ERoleMoveType.Walk;
    public SoundPlayData MoveSound = new SoundPlayData();
}
