/*
 * Links this component to a MOD_Data_BaseUnit at Start, using the assigned one if set, otherwise
 * one on the same object, otherwise one on the parent.
 */
using UnityEngine;
using MOD;
using Sirenix.OdinInspector;

/// <summary>
/// 关联序列帧播放动画
/// </summary>
public class MOD_Extend_Link : MOD_Extend_BaseUnit
{
    #region Node
    public MOD_Data_BaseUnit LinkElement;
    public void Start()
    {
        if (LinkElement == null)
        {
            MOD_Data_BaseUnit tempData = transform.GetComponent<MOD_Data_BaseUnit>();
            LinkElement = tempData;
        }
        if (LinkElement == null)
        {
            MOD_Data_BaseUnit tempData = transform.parent.GetComponent<MOD_Data_BaseUnit>();
            LinkElement = tempData;
        }

        if (LinkElement == null)
        {
            // With no unit found in any of the three places, the component removes itself at once.
            DestroyImmediate(this);
        }
    }
    #endregion

}
