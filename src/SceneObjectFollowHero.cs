/*
 * Each LateUpdate copies a chosen anchor point of a role onto this object's world x and/or y,
 * leaving z unchanged. The role is resolved from Target_Role relative to the map hero and cached.
 * Nothing moves unless the creator project, if present, is in Run state and a battle world exists.
 * LateUpdate runs after Update, so the role's position for the frame is already set.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

public class SceneObjectFollowHero : MOD_MonoBehaviour
{
    [System.Flags]
    public enum FollowType
    {
        /// <summary>
        /// With no explicit values, All is 0, X is 1 and Y is 2. All is matched by equality,
        /// because HasFlag on 0 is always true.
        /// </summary>
        All,
        X,
        Y
    }

    public FollowType CurrentType;

    [LabelText("目标角色")]
    public GamePlayEvent.TargetData Target_Role = new GamePlayEvent.TargetData()
    {
        ShowType = GamePlayEvent.TargetData.EShowType.Npc,
    };

    public ERolePointType Type = ERolePointType.Base;
    private MOD_Entity_Role _targetRole = null;
    public void LateUpdate()
    {
        if (MonoSingleton<CreatorProjectManager>.HasInstance && MonoSingleton<CreatorProjectManager>.Instance.RuntimeState != CreatorProjectManager.ERuntimeState.Run)
        {
            return;
        }

        if (BattleHelper.World == null)
        {
            return;
        }

        // Resolved only while the cache is null, so one lookup is reused on later frames.
        if (_targetRole == null)
        {
            // Null target data falls back to the map hero itself.
            if (Target_Role == null)
            {
                _targetRole = BattleHelper.MapHero;
            }
            else
            {
                _targetRole = Target_Role.GetTargetRole(BattleHelper.MapHero);
            }
        }
       
        if (_targetRole != null)
        {
            Vector3 position;
            position = gameObject.transform.position;
            // X is copied for All, X, or X|Y. Y uses the same test below.
            if (CurrentType.HasFlag(FollowType.X) || CurrentType == FollowType.All)
            {
                switch (Type)
                {
                    // None uses the same center point as Center.
                    case ERolePointType.None:
                    case ERolePointType.Center:
                        position.x = _targetRole.Model.CenterPos.x;
                        break;
                    case ERolePointType.Head:
                        position.x = _targetRole.Model.HeadPos.x;
                        break;
                    case ERolePointType.Base:
                        position.x = _targetRole.Model.transform.position.x;
                        break;
                    case ERolePointType.Front:
                        position.x = _targetRole.Model.Trans_Front.position.x;
                        break;
                    case ERolePointType.Back:
                        position.x = _targetRole.Model.Trans_Back.position.x;
                        break;
                }
            }
            if (CurrentType.HasFlag(FollowType.Y) || CurrentType == FollowType.All)
            {
                switch (Type)
                {
                    case ERolePointType.None:
                    case ERolePointType.Center:
                        position.y = _targetRole.Model.CenterPos.y;
                        break;
                    case ERolePointType.Head:
                        position.y = _targetRole.Model.HeadPos.y;
                        break;
                    case ERolePointType.Base:
                        position.y = _targetRole.Model.transform.position.y;
                        break;
                    case ERolePointType.Front:
                        position.y = _targetRole.Model.Trans_Front.position.y;
                        break;
                    case ERolePointType.Back:
                        position.y = _targetRole.Model.Trans_Back.position.y;
                        break;
                }
            }
            gameObject.transform.position = position;
        }
    }
}
