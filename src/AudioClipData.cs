/*
 * Holds one audio clip's settings for the inspector: a hidden raw string, a resource reference, a
 * volume and a fade time, kept expanded.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[LabelText("音频数据")]
[OnStateUpdate("@$property.State.Expanded = true")] // 展开
public class AudioClipData : MOD_ES3Data
{
    [ShowIf("@false", true)] // 隐藏
    public string AudioRes;

    [LabelText("音频资源索引")]
    public AudioResourceReference AudioReference = new AudioResourceReference();   //音源资源索引

    [LabelText("音量大小")]
    public float Volume = 1;   //音量

    [LabelText("过渡时间")]
    public float FadeTime = 1; //切换音效时渐变时间
}
