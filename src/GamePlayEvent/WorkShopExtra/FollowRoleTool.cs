using UnityEngine;

namespace GamePlayEvent.WorkShopExtra
{
    /// <summary>
    /// Keeps a node on a followed target each frame after movement: at the given offset when the
    /// offset is fixed, else at the offset it had when following started. Z is kept.
    /// </summary>
    public class FollowRoleTool : MonoBehaviour
    {
        private Transform _target;
        private Vector2 _offset;

        public void StartFollow(Transform target, bool useFixedOffset, Vector2 offset)
        {
            _target = target;
            _offset = useFixedOffset || target == null ? offset : (Vector2)(transform.position - target.position);
        }

        public void StopFollow()
        {
            _target = null;
        }

        public void LateUpdate()
        {
            if (_target == null)
            {
                return;
            }
            Vector3 position = transform.position;
            position.x = _target.position.x + _offset.x;
            position.y = _target.position.y + _offset.y;
            transform.position = position;
        }
    }
}
