/*
 * Player control states (moving, acting or moving automatically) with None as 0.
 */
using System;

public enum EPlayerState
{
    None,
    Move,
    Action,
    AutoMove
}
