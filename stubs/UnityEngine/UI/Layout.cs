// Stand-in for the Unity engine (UnityEngine.UI layout groups, LayoutElement, LayoutRebuilder, LayoutUtility, Mask, Shadow, Outline, CanvasScaler, GraphicRaycaster): settings as values; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// The body is empty, so nothing is laid out, whereas Unity recalculates the sizes and
        /// positions of the layout under layoutRoot at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public static class LayoutUtility
    {
        // A LayoutElement's own preferred height wins; else the Text's; else 0, as for an empty rect.
        public static float GetPreferredHeight(RectTransform rect)
        {
            var le = rect.GetComponent<LayoutElement>();
            if (le != null && le.enabled && le.preferredHeight >= 0f) return le.preferredHeight;
            var text = rect.GetComponent<Text>();
            return text != null && text.enabled ? text.preferredHeight : 0f;
        }
    }

    public class Mask : UIBehaviour { }
    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect { }
    public class Outline : Shadow { }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public ScreenMatchMode screenMatchMode { get; set; }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster { }
}
