/*
 * Holds a pool of grid cell markers and tracks them in two lists, one for move tips and one for
 * outlines. ClearMoveTip returns only the move-tip markers to the pool. ClearAll returns the
 * outline markers and then the move-tip ones. Awake finds the pool child by name.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[ResourceConfig("Effect/Prefabs/FXMapGridTip")]
public class FXMapGridTip : MonoBehaviour
{
    public FastPrefabPool Pool_Grid;

    /// <summary>
    /// Outline draws an orange outline, Move shows the green movement tip, and Alert shows the red
    /// alert range.
    /// </summary>
    public enum ETipType
    {
        Outline,       //橙色轮廓描述
        Move,        //移动提示
        Alert       //警戒范围
    }

    public List<FXMapGridElement> _cacheGridElements = new List<FXMapGridElement>();
    public List<FXMapGridElement> _cacheGridOutlineElements = new List<FXMapGridElement>();

    public void ClearMoveTip()
    {
        // The lists are emptied after recycling, so a second call does nothing.
        this._cacheGridElements.ForEach(o =>
        {
            Pool_Grid.Recycle(o.transform);
        });

        _cacheGridElements.Clear();
    }

    public void ClearAll()
    {
        this._cacheGridOutlineElements.ForEach(o =>
        {
            Pool_Grid.Recycle(o.transform);
        });

        _cacheGridOutlineElements.Clear();

        // Move elements are recycled by ClearMoveTip.
        ClearMoveTip();
    }

    public void Create(Vector3 pos, ETipType type)
    {
    }

    public void Awake()
    {
        this.Pool_Grid = ((Transform)this.gameObject.transform.Find("Pool_Grid")).GetComponent<FastPrefabPool>();
    }
}
