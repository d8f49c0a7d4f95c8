/*
 * Non-player role kinds; Neutral and Death carry no LabelText, so the editor shows their own
 * names.
 */
using Sirenix.OdinInspector;

public enum ENpcType
{
    None,
    [LabelText("NPC")]
    Npc,
    [LabelText("敌人")]
    Enemey,
    Neutral,
    Death
}
