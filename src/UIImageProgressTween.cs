/*
 * Shows progress by resizing a RectTransform along one axis, using the size it has at Awake as the
 * full length. FreshValue clamps progress to 0–1, kills any running tween and tweens sizeDelta to
 * the full length times progress. FreshValueNoTween does the same but sets the size at once. Both
 * record the clamped value that GetCurProgress returns.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通过修改rect大小显示进度的图片，
/// 不好用于按钮上多图的蒙版
/// </summary>
public class UIImageProgressTween : MonoBehaviour
{
    [SerializeField]
    private RectTransform _targetRect; //图片
    [SerializeField]
    private float _moveSpeed; //速度/s
    [SerializeField]
    private MoveDir _curMoveDir; //方向
    [SerializeField]
    private float _defaultProgress; //进度
    private float _curProgress; //进度
    /// <summary>
    /// Full length on the chosen axis, read from sizeDelta in Awake.
    /// </summary>
    private float _maxlenth;
    private Tween _curMoveTween;
    public enum MoveDir
    {
        X,
        Y
    }


    public void Awake()
    {
        if (_targetRect == null)
        {
            _targetRect = gameObject.GetComponent<RectTransform>();
        }

        if (_curMoveDir == MoveDir.X)
        {
            _maxlenth = _targetRect.sizeDelta.x;
        }
        else if (_curMoveDir == MoveDir.Y)
        {
            _maxlenth = _targetRect.sizeDelta.y;
        }
        // _defaultProgress is given in size units: with a full length of 200, a default of 50
        // becomes 0.25 and the rect starts at 50.
        FreshValueNoTween(_defaultProgress/_maxlenth);
    }

    /// <summary>
    /// 进度刷新
    /// </summary>
    /// <param name="progress"></param>
    public void FreshValue(float progress)
    {
        // The comparison happens before clamping, so repeating an out-of-range value such as 1.5
        // still reaches the tween even though 1 is stored.
        if (_curProgress == progress)
        {
            return;
        }

        if (_targetRect == null)
        {
            return;
        }

        progress = Mathf.Clamp01(progress);
        var newSzieDelta = _targetRect.sizeDelta;
        if (_curMoveDir == MoveDir.X)
        {
            newSzieDelta.x = _maxlenth * progress;
        }
        else if (_curMoveDir == MoveDir.Y)
        {
            newSzieDelta.y = _maxlenth * progress;
        }

        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
            _curMoveTween = null;
        }

        _curProgress = progress;
        
        // Duration is the full length divided by speed, whatever the distance: a length of 200 at
        // 100 per second always takes 2 s.
        _curMoveTween = _targetRect.DOSizeDelta(newSzieDelta, _maxlenth/_moveSpeed);
    }

    /// <summary>
    /// 进度刷新
    /// </summary>
    /// <param name="progress"></param>
    public void FreshValueNoTween(float progress)
    {
        if (_targetRect == null)
        {
            return;
        }

        progress = Mathf.Clamp01(progress);
        var newSzieDelta = _targetRect.sizeDelta;
        if (_curMoveDir == MoveDir.X)
        {
            newSzieDelta.x = _maxlenth * progress;
        }
        else if (_curMoveDir == MoveDir.Y)
        {
            newSzieDelta.y = _maxlenth * progress;
        }

        if (_curMoveTween != null)
        {
            _curMoveTween.Kill();
            _curMoveTween = null;
        }

        _curProgress = progress;

        _targetRect.sizeDelta = newSzieDelta;
    }

    public float GetCurProgress()
    {
        return _curProgress;
    }

}
