/// <summary>
/// How a buff's effect plays: Stable is labeled as continuous playback, while Effective has no
/// label.
/// </summary>
public enum EBuffFXPlayType
{
    None,

    [Sirenix.OdinInspector.LabelText("持续播放")]
    Stable,

    Effective
}
