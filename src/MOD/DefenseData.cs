/*
 * Holds defense settings: an effect resource path and the role point where it plays, an armor
 * value grouped under the equipment tab, and a sound clip.
 */
using Game;
using Sirenix.OdinInspector;
using LitJson;
using UnityEngine;
namespace MOD
{
    [LabelText("防御数据")]
    public class DefenseData : MOD_ES3Data
    {
        [LabelText("特效")]
        [ResourcePath(null)]
        public string FxPath;
        [LabelText("播放位置")]
        public ERolePointType PointType;
        [TabGroup("装备配置")]
        [LabelText("护甲配置")]
        public int ArmorValue;
        [LabelText("音效")]
        public AudioClipData AudioClip = new AudioClipData();
    }
}
