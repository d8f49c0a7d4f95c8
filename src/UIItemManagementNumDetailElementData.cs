/*
 * Plain data for one row of an item-number detail view: a type tag, three attribute enums, start,
 * end and change values with max and ratio variants, and dice fields.
 */
using GamePlayEvent;


public class UIItemManagementNumDetailElementData
{
    public EUIItemManagementNumDetailElementDataType eElementDataType;

    public EExploreSkill eExploreSkill;

    public EHeroAttribute eHeroAttribute;

    public ERoleExtraAttribute eRoleExtraAttribute;

    public string name;

    public int startValue;

    public int endValue;

    public int changeValue;

    public bool isRatio;

    public float changeValueRatio;

    public bool isMax;

    public int startMaxValue;

    public int endMaxValue;

    public int changeMaxValue;

    public float changeMaxValueRate;

    public int diceCount;

    public bool isReduceDice;
}
