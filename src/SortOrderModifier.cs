/*
 * Pins a Canvas's sortingOrder to the value stored in SortOrder, which is captured in Awake and
 * restored in LateUpdate whenever anything else changes it.
 */
using UnityEngine;

/// <summary>
/// 永远锁死Sort Value，用于解决SortValue被更新的问题
/// </summary>
[RequireComponent(typeof(Canvas))]
public class SortOrderModifier : MonoBehaviour
{
    /// <summary>
    /// Public, so assigning it moves the locked value; the canvas follows at the next LateUpdate.
    /// </summary>
    public int SortOrder;

    private Canvas _canvas;

    public Canvas Canvas
    {
        get
        {
            if (_canvas == null)
            {
                _canvas = gameObject.GetComponent<Canvas>();
            }

            return _canvas;
        }
    }

    void Awake()
    {
        SortOrder = Canvas.sortingOrder;
    }

    private void LateUpdate()
    {
        // LateUpdate runs after the frame's Update calls, so changes made there are undone before
        // rendering.
        if (Canvas != null)
            if (Canvas.sortingOrder != SortOrder)
            {
                Canvas.sortingOrder = SortOrder;
            }
    }
}
