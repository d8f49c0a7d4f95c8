/*
 * Patrol styles, circling a point or following a fixed route, with None as default.
 */
using Sirenix.OdinInspector;

public enum EPatrolType
{
    None,
    [LabelText("绕点巡逻")]
    CirclePatrol,
    [LabelText("固定线路巡逻")]
    Fixed
}
