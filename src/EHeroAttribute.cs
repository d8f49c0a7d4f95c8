/*
 * Hero attributes STR to POW take 1 to 4, while CON is pinned at 6.
 */
using Sirenix.OdinInspector;

public enum EHeroAttribute
{
    None ,

    [LabelText("力量")]
    STR ,

    [LabelText("敏捷")]
    DEX ,

    [LabelText("智力")]
    INT , 

    [LabelText("意志")]
    POW , 

    [LabelText("体质")]
    CON = 6,  
}
