/*
 * Scene button modes (talk, mythical item or module) with None as 0.
 */
using UnityEngine;

public enum ESceneButtonState
{
    None,
    Talk,
    MythicalItem,
    Module
}
