/*
 * Shifts scene objects away from their starting local positions in response to the mouse's world
 * offset from the screen center, for a parallax-like swing. Start runs only when elements exist.
 * It records the center point, replaces a zero trigger distance, fills in missing
 * opposite-direction configs, and captures each Root's InitPos. Each Update then picks a
 * horizontal and a vertical direction from the sign of the offset, reversed if _reverse is set. It
 * computes each axis from InitPos using the matching config, capped by MaxMoveDistance.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// 场景物件摆动管理器
/// 反映到编辑器，将这个脚本挂在场景上
/// 然后将场景中需要摆动的物件都放到 _swingElements
/// </summary>
public class SceneObjectSwingManager : MonoBehaviour
{
    public enum SwingDirection
    {
        Up,
        Down,
        Left,
        Right,
    }

    [System.Serializable]
    public class SceneObjectSwingElement
    {
        /// <summary>
        /// 场景物件节点的Root
        /// </summary>
        public GameObject Root;

        /// <summary>
        /// 记录初始的本地坐标
        /// </summary>
        [HideInInspector] public Vector3 InitPos;

        /// <summary>
        /// 每一个物件都要配至少一个SwingConfig
        /// </summary>
        public List<SwingConfig> SwingConfigElements;
    }

    /// <summary>
    /// ChangeRate scales how far an object moves per trigger-distance unit of mouse offset.
    /// MaxMoveDistance caps the shift from InitPos in that direction.
    /// </summary>
    [System.Serializable]
    public class SwingConfig
    {
        [LabelText("偏移方向")]
        public SwingDirection Direction;

        [LabelText("偏移单位距离")]
        [Range(0, 1f)]
        public float ChangeRate;

        [LabelText("最大移动距离")]
        public float MaxMoveDistance;
    }

    [UnityEngine.SerializeField]
    private List<SceneObjectSwingElement> _swingElements;

    /// <summary>
    /// World-space mouse offset that counts as one unit of movement. Start replaces zero with 0.1,
    /// so the division below never uses zero.
    /// </summary>
    [LabelText("鼠标移动距离基准")]
    [UnityEngine.SerializeField]
    private float _moveTriggerDistance;

    /// <summary>
    /// When set, the object moves opposite to the mouse offset.
    /// </summary>
    [LabelText("鼠标移动方向与物体移动方向相反")]
    [UnityEngine.SerializeField]
    private bool _reverse;

    /// <summary>
    /// Set only by Start when there are elements; otherwise Update does nothing.
    /// </summary>
    private bool _enabled;

    private Vector3 _centerPoint;
    private Vector3 _currentPoint;

    private const float DEFAULT_MOVE_TRIGGER_DISTANCE = 0.1f;

    private void Start()
    {
        if (_swingElements != null && _swingElements.Count > 0)
        {
            _enabled = true;
            // World position of the screen center at Start. Offsets are measured from it and it is
            // not recomputed later.
            _centerPoint = Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0));
            _currentPoint = _centerPoint;

            if (Mathf.Approximately(_moveTriggerDistance, 0))
            {
                _moveTriggerDistance = DEFAULT_MOVE_TRIGGER_DISTANCE;
            }

            //如果没有方向相反的SwingConfig 则补充一个方向相反的 但数据一样的
            for (int i = 0; i < _swingElements.Count; i++)
            {
                // Runs once per element before InitPos is captured. Added configs stay in the list
                // for the session.
                _AutoFillSwingElements(_swingElements[i]);
            }

            _swingElements.ForEach(o =>
            {
                // Every later position is computed from this captured localPosition, so outside
                // changes to Root's position are overwritten next frame.
                o.InitPos = o.Root.transform.localPosition;
            });
        }
    }

    private void Update()
    {
        if (_enabled == false)
        {
            return;
        }

        _UpdateSceneObjectByMousePosition();
    }

    private void _AutoFillSwingElements(SceneObjectSwingElement element)
    {
        // An element whose list is null or empty gets no fill.
        if (element.SwingConfigElements != null && element.SwingConfigElements.Count > 0)
        {
            var hasUp = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Up) != null;
            var hasDown = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Down) != null;

            var hasLeft = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Left) != null;
            var hasRight = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Right) != null;
            // Missing opposites copy the first config found in the present direction, so each axis
            // then has both signs.
            if (hasUp && hasDown == false)
            {
                var upConfig = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Up);

                var downConfig = new SwingConfig()
                {
                    Direction = SwingDirection.Down,
                    ChangeRate = upConfig.ChangeRate,
                    MaxMoveDistance = upConfig.MaxMoveDistance
                };
                element.SwingConfigElements.Add(downConfig);
            }

            if (hasUp == false && hasDown)
            {
                var downConfig = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Down);

                var upConfig = new SwingConfig()
                {
                    Direction = SwingDirection.Up,
                    ChangeRate = downConfig.ChangeRate,
                    MaxMoveDistance = downConfig.MaxMoveDistance
                };
                element.SwingConfigElements.Add(upConfig);
            }

            if (hasLeft && hasRight == false)
            {
                var leftConfig = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Left);

                var rightConfig = new SwingConfig()
                {
                    Direction = SwingDirection.Right,
                    ChangeRate = leftConfig.ChangeRate,
                    MaxMoveDistance = leftConfig.MaxMoveDistance
                };
                element.SwingConfigElements.Add(rightConfig);
            }

            if (hasLeft == false && hasRight)
            {
                var rightConfig = element.SwingConfigElements.Find(o => o.Direction == SwingDirection.Right);

                var leftConfig = new SwingConfig()
                {
                    Direction = SwingDirection.Left,
                    ChangeRate = rightConfig.ChangeRate,
                    MaxMoveDistance = rightConfig.MaxMoveDistance
                };
                element.SwingConfigElements.Add(leftConfig);
            }
        }
    }

    private void _UpdateSceneObjectByMousePosition()
    {
        if (Camera.main == null)
        {
            return;
        }

        // The mouse's world position this frame. The offsets below are taken against the stored
        // screen center.
        Vector3 _mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        float offsetX = _mousePos.x - _centerPoint.x;
        float offsetY = _mousePos.y - _centerPoint.y;

        for (int i = 0; i < _swingElements.Count; i++)
        {
            var element = _swingElements[i];

            SwingDirection dirX = default;
            // A zero x offset counts as right, and a zero y offset counts as down, before _reverse
            // is applied.
            if (offsetX < 0)
            {
                dirX = _reverse ? SwingDirection.Right : SwingDirection.Left;
            }
            else
            {
                dirX = _reverse ? SwingDirection.Left : SwingDirection.Right;
            }

            SwingDirection dirY = default;
            if (offsetY > 0)
            {
                dirY = _reverse ? SwingDirection.Down : SwingDirection.Up;
            }
            else
            {
                dirY = _reverse ? SwingDirection.Up : SwingDirection.Down;
            }
            
            // The position is rebuilt from InitPos every frame rather than accumulated, so
            // returning the mouse to center restores the start.
            element.Root.transform.localPosition = _GetFinalOffsetPos(element, dirX, dirY, offsetX, offsetY);
        }

        _currentPoint = _mousePos;
    }

    private Vector3 _GetFinalOffsetPos(SceneObjectSwingElement element,
        SwingDirection dirX, SwingDirection dirY, float offsetX, float offsetY)
    {
        var posx = element.InitPos.x;
        var posy = element.InitPos.y;
        

        // An axis with no config for its chosen direction stays at InitPos.
        var config = element.SwingConfigElements.Find(o => o.Direction == dirX);
        if (config != null)
        {
            // For an offset of 0.5, trigger 0.1 and ChangeRate 0.2, the move is |0.5/0.1|*0.2 =
            // 1.0 before the cap.
            var moveDistance = Mathf.Abs(offsetX / _moveTriggerDistance) * config.ChangeRate;
            posx = _GetPosResult(element, config, dirX, moveDistance);
        }

        config = element.SwingConfigElements.Find(o => o.Direction == dirY);
        if (config != null)
        {
            var moveDistance = Mathf.Abs(offsetY / _moveTriggerDistance) * config.ChangeRate;
            posy = _GetPosResult(element, config, dirY, moveDistance);
        }

        return new Vector3(posx, posy, element.InitPos.z);
    }

    /// <summary>
    /// Applies the move in the given direction from InitPos and caps it at MaxMoveDistance. For
    /// example, a move of 1.0 left with a max of 0.6 gives InitPos.x - 0.6.
    /// </summary>
    private float _GetPosResult(SceneObjectSwingElement element, SwingConfig config, SwingDirection dir, float offsetValue)
    {
        var result = 0f;

        switch (dir)
        {
            case SwingDirection.Up:
                {
                    var maxOffset = element.InitPos.y + config.MaxMoveDistance;
                    result = element.InitPos.y + offsetValue > maxOffset ? maxOffset : element.InitPos.y + offsetValue;
                }
                break;
            case SwingDirection.Down:
                {
                    var maxOffset = element.InitPos.y - config.MaxMoveDistance;
                    result = element.InitPos.y - offsetValue < maxOffset ? maxOffset : element.InitPos.y - offsetValue;
                }
                break;
            case SwingDirection.Left:
                {
                    var maxOffset = element.InitPos.x - config.MaxMoveDistance;
                    result = element.InitPos.x - offsetValue < maxOffset ? maxOffset : element.InitPos.x - offsetValue;
                }
                break;
            case SwingDirection.Right:
                {
                    var maxOffset = element.InitPos.x + config.MaxMoveDistance;
                    result = element.InitPos.x + offsetValue > maxOffset ? maxOffset : element.InitPos.x + offsetValue;
                }
                break;
        }

        return result;
    }
}
