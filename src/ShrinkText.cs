/*
 * Text whose mesh comes from its own best-fit search instead of the built-in one. When best fit is
 * on, it tries font sizes from the maximum downward and keeps the first size at which every
 * visible character fits. The resulting vertices are then scaled, pixel-snapped and emitted as
 * quads. After each rebuild, VisibleLines holds the generator's line count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShrinkText : Text
{
    // 使用_tmpVerts在UpdateGeometry中，大大减少GCAlloc
    readonly UIVertex[] _tmpVerts = new UIVertex[4];

    public int VisibleLines { get; private set; }

    //仅仅复制代码，无其他操作
    private void _UseFitSettings()
    {
        // The built-in best fit is switched off so the loop below alone picks the size.
        TextGenerationSettings settingsForLayout = GetGenerationSettings(rectTransform.rect.size);
        settingsForLayout.resizeTextForBestFit = false;

        if (!resizeTextForBestFit)
        {
            cachedTextGenerator.PopulateWithErrors(text, settingsForLayout, gameObject);
            return;
        }

        int min = resizeTextMinSize;
        int max = resizeTextMaxSize;
        int targetLength = text.Length;
        // With rich text, markup makes text.Length larger than what can be shown, so the target is
        // the visible count at maximum size with nothing clipped.
        if (supportRichText)
        {
            // Markup tags are never visible, so count what shows when nothing is clipped.
            TextGenerationSettings settingsForCount = settingsForLayout;
            settingsForCount.horizontalOverflow = HorizontalWrapMode.Overflow;
            settingsForCount.verticalOverflow = VerticalWrapMode.Overflow;
            settingsForCount.fontSize = max;
            cachedTextGenerator.PopulateWithErrors(text, settingsForCount, gameObject);
            targetLength = cachedTextGenerator.characterCountVisible;
        }

        // 二分查找代价略大，改为线性自高向下查找
        for (int i = max; i >= min; --i)
        {
            settingsForLayout.fontSize = i;
            cachedTextGenerator.PopulateWithErrors(text, settingsForLayout, gameObject);
            if (cachedTextGenerator.characterCountVisible == targetLength)
            {
                break;
            }
        }
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        if (null == font)
        {
            return;
        }

        // We don't care if we the font Texture changes while we are doing our Update.
        // The end result of cachedTextGenerator will be valid for this instance.
        // Otherwise a font texture rebuild during this call can break the mesh.
        m_DisableFontTextureRebuiltCallback = true;

        _UseFitSettings();

        IList<UIVertex> verts = cachedTextGenerator.verts;
        // Generator output is in pixels; multiplying by this converts it to the rect's units.
        float unitsPerPixel = 1 / pixelsPerUnit;
        int vertCount = verts.Count;
        if (vertCount <= 0)
        {
            toFill.Clear();
            return;
        }

        // The first vertex is snapped to the pixel grid and the same shift is applied to all
        // vertices, so glyphs stay aligned with each other.
        Vector2 roundingOffset = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
        roundingOffset = PixelAdjustPoint(roundingOffset) - roundingOffset;
        toFill.Clear();

        if (roundingOffset != Vector2.zero)
        {
            for (int i = 0; i < vertCount; ++i)
            {
                // Vertices come in groups of four per glyph quad; i & 3 is the slot within the
                // current quad. For example, indices 0–7 yield quads at i = 3 and i = 7.
                int tempVertsIndex = i & 3;
                _tmpVerts[tempVertsIndex] = verts[i];
                _tmpVerts[tempVertsIndex].position *= unitsPerPixel;
                _tmpVerts[tempVertsIndex].position.x += roundingOffset.x;
                _tmpVerts[tempVertsIndex].position.y += roundingOffset.y;
                if (tempVertsIndex == 3)
                {
                    toFill.AddUIVertexQuad(_tmpVerts);
                }
            }
        }
        else
        {
            for (int i = 0; i < vertCount; ++i)
            {
                int tempVertsIndex = i & 3;
                _tmpVerts[tempVertsIndex] = verts[i];
                _tmpVerts[tempVertsIndex].position *= unitsPerPixel;
                if (tempVertsIndex == 3)
                {
                    toFill.AddUIVertexQuad(_tmpVerts);
                }
            }
        }

        m_DisableFontTextureRebuiltCallback = false;

        VisibleLines = cachedTextGenerator.lineCount;
    }
}
