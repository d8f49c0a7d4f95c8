/*
 * On each LateUpdate, sets the sign of local scale.x so that this UI cancels a mirrored parent's
 * world scale.x, and optionally zeroes world rotation.
 */
using UnityEngine;


/// <summary>
/// 保持UI的scale.x与父物体朝向一致
/// 可选固定旋转
/// </summary>
public class UIFrozenRotation : MonoBehaviour
{
    /// <summary>
    /// 是否固定朝向
    /// </summary>
    public bool IsFrozenRotation = false;

    
    private void LateUpdate()
    {
        //控制scale.x
        var scale = transform.localScale;
        scale.x =  transform.parent.lossyScale.x > 0 ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x);
        transform.localScale = scale;

        if (IsFrozenRotation)
        {
            transform.eulerAngles = Vector3.zero;
        }
    }
}
