/*
 * Eases this object toward a point that keeps its current offset from Target but is placed
 * relative to Anchor, following MoveCurve instead of snapping. Whenever that computed point
 * changes, the lerp restarts from the current position with the elapsed time reset to zero.
 */
using UnityEngine;


/// <summary>
/// 控制UI跟随
/// 但有轻微延迟 不是同步跟随
/// </summary>
public class UIFollowWithCurve : MonoBehaviour
{
    /// <summary>
    /// 移动速度
    /// </summary>
    public float Speed = 1f;
    /// <summary>
    /// 移动曲线
    /// </summary>
    public AnimationCurve MoveCurve =
        AnimationCurve.Linear(0, 0, 1, 1);

    /// <summary>
    /// 跟随锚点位置
    /// </summary>
    public Transform Anchor;
    /// <summary>
    /// 移动目标
    /// </summary>
    public Transform Target;

    private Vector3 _selfPosition;
    private Vector3 _targetPosition;
    private float _startTime;//开始时间

    public Vector3 GetTargetPos()
    {
        var offset = transform.position - Target.position;
        return Anchor.position + offset;
    }

    private void LateUpdate()
    {
        if (Target == null)
        {
            return;
        }

        var targetPosition = GetTargetPos();

        if (_targetPosition != targetPosition)
        {
            _targetPosition = targetPosition;
            _selfPosition = transform.position;
            _startTime = 0;
        }

        _startTime += Time.deltaTime;
        // Elapsed time multiplied by Speed is the curve input; with Speed 2 and the linear default
        // curve, 0.25 s gives 0.5, which is halfway.
        var curveTime = MoveCurve.Evaluate(_startTime * Speed);
        transform.position = Vector3.Lerp(_selfPosition, _targetPosition, curveTime);
    }
}
