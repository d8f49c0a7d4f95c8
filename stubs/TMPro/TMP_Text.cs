// Stand-in for TextMeshPro (TMPro.TMP_Text, TextMeshProUGUI and the TMP assets): text graphics that hold their text, font and size.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        public virtual string text { get => m_text; set => m_text = value ?? string.Empty; }
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public abstract class TMP_Asset : ScriptableObject { }

    public class TMP_FontAsset : TMP_Asset
    {
        /// <summary>The font the asset was made from (none without the asset's data).</summary>
        public Font sourceFontFile;
    }

    public class TMP_SpriteAsset : TMP_Asset { }
    public class TMP_ColorGradient : ScriptableObject { }
    public class TMP_StyleSheet : ScriptableObject { }

    [Serializable] public struct FontAssetCreationSettings { }
    [Serializable] public struct VertexGradient { }
}
