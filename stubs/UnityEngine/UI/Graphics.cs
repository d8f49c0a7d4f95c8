// Stand-in for the Unity engine (UnityEngine.UI Graphic, MaskableGraphic, Text, Image, RawImage, VertexHelper): hold what they show; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get; set; } = true;
        public virtual Material material { get => m_Material; set => m_Material = value; }
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual void SetNativeSize() { }
        /// <summary>
        /// The point comes back unchanged here, whereas Unity snaps it to whole pixels when the
        /// canvas is pixel perfect.
        /// </summary>
        public Vector2 PixelAdjustPoint(Vector2 point) => point;
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
    }

    public abstract class MaskableGraphic : Graphic
    {
        [Serializable] public class CullStateChangedEvent : Events.UnityEvent<bool> { }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        protected bool m_DisableFontTextureRebuiltCallback;
        TextGenerator m_TextCache;

        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public bool resizeTextForBestFit { get; set; }
        public bool supportRichText { get; set; } = true;
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        /// <summary>
        /// This is fixed at 1 here, whereas Unity derives it from the canvas scale factor or from
        /// the font's size.
        /// </summary>
        public float pixelsPerUnit => 1f;
        public TextGenerator cachedTextGenerator => m_TextCache ??= new TextGenerator();

        public virtual float preferredWidth => new TextGenerator().GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero));
        public virtual float preferredHeight
            => new TextGenerator().GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(rectTransform != null ? rectTransform.rect.width : 0f, 0f)));

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
            => new TextGenerationSettings { font = font, fontSize = fontSize, lineSpacing = lineSpacing, richText = supportRichText, scaleFactor = 1f,
                horizontalOverflow = horizontalOverflow, verticalOverflow = verticalOverflow, generationExtents = extents, resizeTextForBestFit = resizeTextForBestFit };
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public override void SetNativeSize()
        {
            // Unity also divides by the image's pixels per unit and sets anchorMax to anchorMin,
            // but this stub copies only the sprite rect's size.
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public override void SetNativeSize()
        {
            if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    // Collects the quads a graphic would draw.
    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        public void Clear() => m_Verts.Clear();
        public void AddUIVertexQuad(UIVertex[] verts) => m_Verts.AddRange(verts);
    }
}
