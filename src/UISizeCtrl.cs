/*
 * Keeps a RectTransform within a maximum size. SetValue stores the limits and, when the rect is
 * smaller than both, stretches it to fill its parent, then blocks Update until the end of the
 * frame. Update shrinks the rect to exactly MaxWidth by MaxHeight, centred, once both its height
 * and its width exceed the limits.
 */
using UnityEngine;

public class UISizeCtrl : MonoBehaviour
{
    public int MaxHeight;
    public int MaxWidth;

    /// <summary>
    /// UI本身的RectTransform
    /// </summary>
    public RectTransform Self;

    public RectTransform ParentRect;
    bool isSetting;

    void Awake()
    {
        Self = gameObject.GetComponent<RectTransform>();
        ParentRect = transform.parent.GetComponent<RectTransform>();
    }

    public async void SetValue(int height, int width)
    {
        isSetting = true;
        MaxHeight = height;
        MaxWidth = width;
        if (Self.rect.height < MaxHeight && Self.rect.width < MaxWidth)
        {
            Self.anchorMin = new Vector2(0, 0);
            Self.anchorMax = new Vector2(1, 1);
            Self.sizeDelta = new Vector2(0, 0);
        }

        // Waiting here lets the stretched rect settle before Update compares it against the limits
        // again.
        await new WaitForEndOfFrame();
        isSetting = false;
    }

    void Update()
    {
        if (!isSetting)
        {
            // For example, with limits of 800 wide and 600 high, a 1000 by 700 rect exceeds both
            // and becomes 800 by 600, while a 1000 by 500 rect is left alone.
            if (Self.rect.height > MaxHeight)
            {
                if (Self.rect.width > MaxWidth)
                {
                    SetRectTransformSize(new Vector2(MaxWidth, MaxHeight));
                }
            }
        }
    }

    /// <summary>
    /// Centre anchors make the next two calls set an absolute width and height around the centre,
    /// instead of offsets relative to the parent.
    /// </summary>
    public void SetRectTransformSize(Vector2 size)
    {
        Self.anchorMin = new Vector2(0.5f, 0.5f);
        Self.anchorMax = new Vector2(0.5f, 0.5f);
        Self.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, size.x);
        Self.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, size.y);
    }
}
