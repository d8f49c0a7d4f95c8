using Sirenix.OdinInspector;

/// <summary>
/// Kind of audio resource in the resource library. The number is the resource's content type id
/// (audio ids stay below 1001); None must stay the first member, at 0.
/// </summary>
public enum EAudioReferenceType
{
    None = 0,
    [LabelText("背景音乐")]
    Bgm = 1,
    [LabelText("音效")]
    Sound = 2,
}
