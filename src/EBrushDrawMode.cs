/// <summary>
/// Selects whether a brush draws sprites, lights or paths; Nnoe is the zero value.
/// </summary>
public enum EBrushDrawMode
{
    Nnoe,

    Sprite,

    Light,

    Path,
}
