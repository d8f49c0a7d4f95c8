using Sirenix.OdinInspector;

/// <summary>
/// What a moving role may set off: with MoveTrigger its moves advance game time and fire the
/// triggers they pass; with OnlyMove it only moves.
/// </summary>
public enum ETriggerAuthority
{
    [LabelText("移动并触发")]
    MoveTrigger,
    [LabelText("仅移动")]
    OnlyMove,
}
