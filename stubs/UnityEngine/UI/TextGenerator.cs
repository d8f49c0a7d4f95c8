// Stand-in for the Unity engine (UnityEngine.TextGenerator, TextGenerationSettings, TextAnchor, wrap modes, UIVertex, UILineInfo): estimates text layout; no glyphs.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public struct UIVertex { public Vector3 position; }
    public struct UILineInfo { public int startCharIdx; }

    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public Vector2 generationExtents;
        public bool resizeTextForBestFit;
    }

    // Lays text out with an estimated advance: a full-width glyph per CJK character, half of the size for the others.
    public class TextGenerator
    {
        static readonly Regex s_Tags = new Regex("<[^<>]*>");
        readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
        float m_Width;

        public int lineCount => m_Lines.Count;
        public int characterCountVisible { get; private set; }
        /// <summary>
        /// Vertices are never produced, so this list stays empty; Unity fills it with a quad per
        /// visible glyph.
        /// </summary>
        public IList<UIVertex> verts { get; } = new UIVertex[0];
        public UILineInfo[] GetLinesArray() => m_Lines.ToArray();

        public float GetPreferredWidth(string str, TextGenerationSettings settings) { Populate(str, settings); return m_Width; }
        public float GetPreferredHeight(string str, TextGenerationSettings settings) { Populate(str, settings); return m_Lines.Count * LineHeight(settings); }
        /// <summary>
        /// This always returns true and ignores context, while Unity reports whether generation
        /// succeeded.
        /// </summary>
        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context) { Populate(str, settings); return true; }

        static float LineHeight(TextGenerationSettings s) => s.fontSize * (s.lineSpacing == 0f ? 1f : s.lineSpacing);

        void Populate(string str, TextGenerationSettings settings)
        {
            str ??= "";
            if (settings.richText) str = s_Tags.Replace(str, "");
            m_Lines.Clear();
            m_Width = 0f;
            float limit = settings.horizontalOverflow == HorizontalWrapMode.Wrap && settings.generationExtents.x > 0f ? settings.generationExtents.x : float.MaxValue;
            float w = 0f;
            m_Lines.Add(new UILineInfo { startCharIdx = 0 });
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '\n') { m_Lines.Add(new UILineInfo { startCharIdx = i + 1 }); w = 0f; continue; }
                // Each advance is estimated rather than read from the font's glyph metrics as in
                // Unity: at fontSize 20, 'A' takes 10 and a character at or above U+2E80 takes 20.
                float advance = settings.fontSize * (str[i] < 0x2E80 ? 0.5f : 1f);
                if (w > 0f && w + advance > limit) { m_Lines.Add(new UILineInfo { startCharIdx = i }); w = 0f; }
                w += advance;
                m_Width = Math.Max(m_Width, w);
            }
            if (str.Length == 0) m_Lines.Clear();
            int fits = settings.verticalOverflow == VerticalWrapMode.Truncate && settings.generationExtents.y > 0f
                ? (int)(settings.generationExtents.y / LineHeight(settings)) : int.MaxValue;
            characterCountVisible = fits >= m_Lines.Count ? str.Length : fits <= 0 ? 0 : m_Lines[fits].startCharIdx;
        }
    }
}
