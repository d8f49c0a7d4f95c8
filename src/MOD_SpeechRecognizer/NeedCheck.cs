/*
 * Plain records for the inspector: NeedCheck pairs an audio clip with its dubbing config entry and
 * path awaiting recognition, while ErrorCheck keeps a clip's config text, recognized audio text,
 * their similarity score and path.
 */
using Sirenix.OdinInspector;
using UnityEngine;
namespace MOD_SpeechRecognizer
{
    public class NeedCheck
    {
        [LabelText("语音文件")]
        public AudioClip Audio;
        [LabelText("配置内容")]
        public DubbingElementData Config;
        [LabelText("路径")]
        public string Path;
    }

    public class ErrorCheck
    {
        [LabelText("语音文件")]
        public AudioClip Audio;
        [LabelText("配置内文本")]
        public string ConfigContent;
        [LabelText("音频内文本")]
        public string AudioContent;
        [LabelText("相似度")]
        public double Similarity;
        [LabelText("路径")]
        public string Path;
    }
}
