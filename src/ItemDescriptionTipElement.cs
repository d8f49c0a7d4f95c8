/*
 * Holds one item-description tip entry; Descriptions starts as an empty list, so callers can add
 * lines at once.
 */
using System.Collections.Generic;

public class ItemDescriptionTipElement
{
    public EItemDescriptionType Type;
    public string Title;
    public string TitleAddDesc;
    public int IconIndex;
    public List<string> Descriptions = new List<string>();
}
