/*
 * Plain data record pairing a tip element type with loosely typed parameters.
 */
using UnityEngine;

public class DetailedTipAdditionalElement
{  
    public ETipAddtionalElementType Type;
    public object[] Params;
}
