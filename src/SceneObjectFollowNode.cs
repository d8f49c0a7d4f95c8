/*
 * Each LateUpdate copies Target's world x and/or y onto this object, keeping its own z. All (value
 * 0) and X|Y copy both axes. Nothing changes while Target is null.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

public class SceneObjectFollowNode : MOD_MonoBehaviour
{
    [System.Flags]
    public enum FollowType
    {
        All,
        X,
        Y
    }

    public FollowType CurrentType;
    public Transform Target;

    public void LateUpdate()
    {
        if (Target != null)
        {
            var position = gameObject.transform.position;
            if (CurrentType.HasFlag(FollowType.X) || CurrentType == FollowType.All)
            {
                position.x = Target.position.x;
            }
            if (CurrentType.HasFlag(FollowType.Y) || CurrentType == FollowType.All)
            {
                position.y = Target.position.y;
            }
            gameObject.transform.position = position;
        }
    }
}
