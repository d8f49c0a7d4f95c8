/*
 * Keeps the focused item of a ScrollRect in view by tweening its normalizedPosition. LimitedButton
 * and LimitedToggle controls call Navigate through their ScrollNavigateEvent, which this class
 * sets. Init runs from Awake: it caches the ScrollRect, viewport and content, then collects
 * UISelectableLink children from LinkContents or, when that list is empty, from the content
 * itself. Each Update compares the current child count with the count stored at the last scan and
 * rescans on any change. Navigate either centres the item or scrolls just enough to show it,
 * NextPage and PreviousPage step through Links by index, and OnDisable detaches every event.
 */
using DG.Tweening;
using Rewired;
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewNevigation : MonoBehaviour
{

    /// <summary>
    /// When this list is non-empty, its children are scanned for links instead of the ScrollRect
    /// content's children.
    /// </summary>
    [LabelText("关联节点")]
    public List<Transform> LinkContents = new List<Transform>();

    /// <summary>
    /// Filled by FindElements or AddLink; its order is the order NextPage and PreviousPage step
    /// through.
    /// </summary>
    public List<UISelectableLink> Links = new List<UISelectableLink>();

    /// <summary>
    /// Duration of the DOTween that moves normalizedPosition.
    /// </summary>
    public float NevigationTime;

    private ScrollRect scrollRect;

    private RectTransform viewport;

    private RectTransform content;

    /// <summary>
    /// Child count seen at the last scan, counting children with or without a UISelectableLink;
    /// ChildCheck compares against it.
    /// </summary>
    private int _curNum = 0;

    // 当前选中的索引
    private int _curContentIndex = 0;

    /// <summary>
    /// When false, FindElements does nothing, so Links stays as built by AddLink.
    /// </summary>
    public bool IsAuto = true;

    /// <summary>
    /// When true, Navigate still scrolls while a mouse button is held.
    /// </summary>
    public bool IsAlways = false;
    [LabelText("始终处于中间位置")]
    public bool IsCenter = false;

    /// <summary>
    /// Content position captured in Init and restored on every enable.
    /// </summary>
    private Vector3 _startPos;

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so _startPos is already set here.
    /// </summary>
    private void OnEnable()
    {
        content.localPosition = _startPos;
    }

    /// <summary>
    /// Unhooks Navigate from every linked control so nothing still points at this component after
    /// it is disabled.
    /// </summary>
    private void OnDisable()
    {
        // 清理所有链接中的LimitedButton组件引用
        for (int i = 0; i < Links.Count; i++)
        {
            UISelectableLink link = Links[i];
            if (link != null && link.Linktable != null)
            {
                LimitedButton linkButton = link.Linktable.GetComponent<LimitedButton>();
                if (linkButton != null)
                {
                    // 清空事件引用，确保对象池回收的对象没有多余引用
                    linkButton.ScrollNavigateEvent = null;
                }

                LimitedToggle linkToggle = link.Linktable.GetComponent<LimitedToggle>();
                if (linkToggle != null)
                {
                    // 清空事件引用，确保对象池回收的对象没有多余引用
                    linkToggle.ScrollNavigateEvent = null;
                }
            }
        }

        // 清空链接引用列表
        Links.Clear();
        // Zeroing the count makes ChildCheck fail on the next Update after re-enabling (unless
        // there are no children), which forces a fresh scan.
        _curNum = 0;
    }

    /// <summary>
    /// Returns false when the total child count differs from _curNum. Only counts are compared, so
    /// swapping one child for another leaves it true.
    /// </summary>
    public bool ChildCheck()
    {
        int newChildNum = 0;
        if (LinkContents.Count != 0)
        {
            for (int i = 0; i < LinkContents.Count; i++)
            {
                newChildNum += LinkContents[i].childCount;
            }
        }
        else
        {
            newChildNum = content.transform.childCount;
        }

        if (newChildNum != _curNum)
        {
            return false;
        }
        return true;
    }

    private void Update()
    {

        // Any mouse press stops inertial scrolling; Navigate refuses to run while velocity is
        // non-zero.
        if (ReInput.controllers.Mouse.GetAnyButtonDown() && scrollRect != null)
        {
            if (scrollRect.velocity != Vector2.zero)
                scrollRect.velocity = Vector2.zero;
        }

        if (content != null)
        {
            if (!ChildCheck())
            {
                FindElements();
            }
        }

    }

    /// <summary>
    /// Rebuilds Links into a new list and points each link's button or toggle at Navigate. _curNum
    /// counts every child, including ones without a UISelectableLink, so adding a plain child also
    /// triggers a rescan.
    /// </summary>
    public void FindElements()
    {
        if (IsAuto)
        {
            _curNum = 0;
            Links = new List<UISelectableLink>();
            if (LinkContents.Count != 0)
            {
                for (int i = 0; i < LinkContents.Count; i++)
                {
                    Transform theCont = LinkContents[i];
                    for (int j = 0; j < theCont.childCount; j++)
                    {
                        _curNum++;

                        UISelectableLink link = theCont.GetChild(j).GetComponent<UISelectableLink>();
                        if (link != null)
                        {
                            Links.Add(link);
                        }
                    }
                }
            }
            else
            {
                _curNum = content.transform.childCount;
                for (int i = 0; i < content.transform.childCount; i++)
                {
                    UISelectableLink link = content.transform.GetChild(i).GetComponent<UISelectableLink>();
                    if (link != null)
                    {
                        Links.Add(link);
                    }
                }
            }
            // A Linktable can carry a button, a toggle or both; each one found gets the handler.
            for (int i = 0; i < Links.Count; i++)
            {
                UISelectableLink link = Links[i];
                if (link != null && link.Linktable != null)
                {
                    LimitedButton linkButton = link.Linktable.GetComponent<LimitedButton>();
                    if (linkButton != null)
                    {
                        linkButton.ScrollNavigateEvent = Navigate;
                    }

                    LimitedToggle linkToggle = link.Linktable.GetComponent<LimitedToggle>();
                    if (linkToggle != null)
                    {
                        linkToggle.ScrollNavigateEvent = Navigate;
                    }
                }
            }


        }
    }

    /// <summary>
    /// Requires a ScrollRect on this object with a content assigned, since content.localPosition is
    /// read unconditionally.
    /// </summary>
    public void Init()
    {
        if (scrollRect == null)
        {
            scrollRect = GetComponent<ScrollRect>();
        }
        if (viewport == null && scrollRect != null)
        {
            viewport = scrollRect.viewport;
        }
        if (content == null && scrollRect != null)
        {
            content = scrollRect.content;
        }

        _startPos = content.localPosition;

        FindElements();

        _curContentIndex = 0;
    }


    /// <summary>
    /// Returns early while the view is still moving or a mouse button is held (unless IsAlways), so
    /// mouse dragging is not overridden. Before measuring, it rebuilds the layout and awaits a
    /// WaitForEndOfFrame.
    /// </summary>
    public async void Navigate(RectTransform item, bool isBtnClick = false)
    {
        if (scrollRect.velocity != Vector2.zero)
        {
            return;
        }

        if (!IsAlways && ReInput.controllers.Mouse.GetAnyButton())
        {
            return;
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(content);
        await new WaitForEndOfFrame();

        if (IsCenter)
        {
            // Both centres are expressed in the ScrollRect's local space; their difference is how
            // far the viewport centre sits from the item centre.
            Vector3 gridSpacePos = scrollRect.GetComponent<RectTransform>().InverseTransformVector(ConvertLocalPosToWorldPos(item));
            Vector3 viewportRalativeToGrid = scrollRect.GetComponent<RectTransform>().InverseTransformVector(ConvertLocalPosToWorldPos(viewport)) - gridSpacePos;
            viewportRalativeToGrid.z = 0f;

            Vector2 pivot = new Vector2();
            if (!scrollRect.horizontal)
            {
                // Divides the offset by the scrollable length. For example, content 1000 high and
                // viewport 400 high leave 600 of travel; a viewport centre 120 above the item
                // gives 0.2.
                pivot = new Vector2(0f,
                viewportRalativeToGrid.y / (content.GetComponent<RectTransform>().rect.height
                - viewport.rect.height));
            }
            else
            {
                pivot = new Vector2(viewportRalativeToGrid.x / (content.GetComponent<RectTransform>().rect.width
                    - viewport.rect.width), 0f);
            }

            // Continuing the example, a current y of 0.5 becomes 0.3, moving toward the bottom
            // where the item is; clamping keeps the result inside the scroll range.
            pivot = scrollRect.GetComponent<ScrollRect>().normalizedPosition - pivot;
            pivot.x = Mathf.Clamp01(pivot.x);
            pivot.y = Mathf.Clamp01(pivot.y);
            DOTween.To(() => scrollRect.GetComponent<ScrollRect>().normalizedPosition, x => scrollRect.GetComponent<ScrollRect>().normalizedPosition = x, pivot, NevigationTime);

        }
        else
        {
            // In this mode, items already fully inside the viewport cause no scroll at all.
            if (IsItemVisible(item))
            {
                return;
            }

            // get world point corners of the current item and viewport
            Vector3[] itemWorldCorners = new Vector3[4];
            // GetWorldCorners orders corners bottom-left, top-left, top-right, bottom-right, so
            // index 0 is the lower-left and index 2 the upper-right corner.
            item.GetWorldCorners(itemWorldCorners);
            Vector3[] viewCorners = new Vector3[4];
            viewport.GetWorldCorners(viewCorners);

            // All four corners are mapped into content-local space with a null camera, so item and
            // viewport edges can be compared directly.
            Vector2 buttonPosTopLeft;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                content, itemWorldCorners[0], null, out buttonPosTopLeft
            );
            Vector2 buttonPosBotRight;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                content, itemWorldCorners[2], null, out buttonPosBotRight
            );
            Vector2 viewportPosTopLeft;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                content, viewCorners[0], null, out viewportPosTopLeft
            );
            Vector2 viewportPosBotRight;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                content, viewCorners[2], null, out viewportPosBotRight
            );

            Vector2 _contentSize = content.rect.size;
            Vector2 _viewportSize = viewport.rect.size;

            // The layout spacing is added as a margin so the gap next to the item also comes into
            // view; a grid uses its larger axis, and no layout group means 0.
            float _contendSpacing = 0;
            HorizontalLayoutGroup horizontalLayoutGroup = content.GetComponent<HorizontalLayoutGroup>();
            if (horizontalLayoutGroup != null)
            {
                _contendSpacing = horizontalLayoutGroup.spacing;
            }
            else
            {
                VerticalLayoutGroup verticalLayoutGroup = content.GetComponent<VerticalLayoutGroup>();
                if (verticalLayoutGroup != null)
                {
                    _contendSpacing = verticalLayoutGroup.spacing;
                }
                else
                {
                    GridLayoutGroup gridLayoutGroup = content.GetComponent<GridLayoutGroup>();
                    if (gridLayoutGroup != null)
                    {
                        _contendSpacing = Mathf.Max(gridLayoutGroup.spacing.x, gridLayoutGroup.spacing.y);
                    }
                }
            }

            Vector2 posMove = scrollRect.normalizedPosition;
            // Vertical is checked first, so a ScrollRect with both axes enabled only scrolls
            // vertically here.
            if (scrollRect.vertical)
            {
                // The item's top is above the viewport top, so y rises toward the top. For
                // example, 30 over plus spacing 10 across 800 of travel gives 0.05.
                if (buttonPosBotRight.y + _contendSpacing > viewportPosBotRight.y)
                {
                    float delta = (buttonPosBotRight.y + _contendSpacing - viewportPosBotRight.y) / (_contentSize.y - _viewportSize.y);
                    posMove.y = posMove.y + delta;
                }
                else if (buttonPosTopLeft.y - _contendSpacing < viewportPosTopLeft.y)
                {
                    // The item's bottom is below the viewport bottom, so y falls by the overshoot
                    // plus spacing.
                    float delta = (viewportPosTopLeft.y - buttonPosTopLeft.y + _contendSpacing) / (_contentSize.y - _viewportSize.y);
                    posMove.y = posMove.y - delta;
                }
            }
            else if (scrollRect.horizontal)
            {
                // The same rule on x: past the right edge raises x, past the left edge lowers it.
                if (buttonPosBotRight.x + _contendSpacing > viewportPosBotRight.x)
                {
                    float delta = (buttonPosBotRight.x + _contendSpacing - viewportPosBotRight.x) / (_contentSize.x - _viewportSize.x);
                    posMove.x = posMove.x + delta;
                }
                else if (buttonPosTopLeft.x - _contendSpacing < viewportPosTopLeft.x)
                {
                    float delta = (viewportPosTopLeft.x - buttonPosTopLeft.x + _contendSpacing) / (_contentSize.x - _viewportSize.x);
                    posMove.x = posMove.x - delta;
                }
            }

            // Clamped so the tween never targets a position outside the scroll range.
            posMove.x = Mathf.Clamp01(posMove.x);
            posMove.y = Mathf.Clamp01(posMove.y);

            DOTween.To(() => scrollRect.normalizedPosition, x => scrollRect.normalizedPosition = x, posMove, NevigationTime);
        }
    }

    private Vector3 ConvertLocalPosToWorldPos(RectTransform rectTransform)
    {
        // World position of the rect's centre rather than its pivot.
        return rectTransform.TransformPoint(rectTransform.rect.center);
    }

    private bool IsItemVisible(RectTransform item)
    {
        Vector3[] itemWorldCorners = new Vector3[4];
        item.GetWorldCorners(itemWorldCorners);

        Vector3[] viewWorldCorners = new Vector3[4];
        viewport.GetWorldCorners(viewWorldCorners);

        // True only when the item lies completely inside the viewport on both axes; a partly
        // clipped item counts as hidden.
        return (
            itemWorldCorners[0].y >= viewWorldCorners[0].y &&
            itemWorldCorners[1].y <= viewWorldCorners[1].y &&
            itemWorldCorners[0].x >= viewWorldCorners[0].x &&
            itemWorldCorners[2].x <= viewWorldCorners[2].x
        );
    }

    public void AddContent(Transform transform)
    {
        LinkContents.Add(transform);
    }

    public void Clear()
    {
        // With LinkContents empty, the next ChildCheck counts the content's own children instead.
        LinkContents.Clear();
    }

    public void ClearLink()
    {
        // Controls already hooked keep Navigate as their ScrollNavigateEvent.
        Links = new List<UISelectableLink>();
    }

    /// <summary>
    /// Hooks and appends a single link without touching _curNum, so an IsAuto rescan can replace
    /// the list later.
    /// </summary>
    public void AddLink(GameObject gameObject)
    {
        UISelectableLink link = gameObject.GetComponent<UISelectableLink>();
        if (link != null)
        {
            if (link != null && link.Linktable != null)
            {
                LimitedButton linkButton = link.Linktable.GetComponent<LimitedButton>();
                if (linkButton != null)
                {
                    linkButton.ScrollNavigateEvent = Navigate;
                }

                LimitedToggle linkToggle = link.Linktable.GetComponent<LimitedToggle>();
                if (linkToggle != null)
                {
                    linkToggle.ScrollNavigateEvent = Navigate;
                }
            }

            Links.Add(link);
        }
    }


    /// <summary>
    /// 导航到下一个链接
    /// </summary>
    public void NextPage()
    {
        if (Links.Count == 0)
        {
            return;
        }
        // Stops at the last link. With 3 links and index 2, nextIndex stays 2 and the same item is
        // navigated to again.
        int nextIndex = Mathf.Min(_curContentIndex + 1, Links.Count - 1);
        UISelectableLink link = Links[nextIndex];
        if (link != null && link.Linktable != null)
        {
            Navigate(link.Linktable.GetComponent<RectTransform>(), true);
            _curContentIndex = nextIndex;
        }
    }

    /// <summary>
    /// 导航到上一个链接
    /// </summary>
    public void PreviousPage()
    {
        if (Links.Count == 0)
        {
            return;
        }
        // Stops at the first link. The index only changes when the target link and its Linktable
        // exist.
        int prevIndex = Mathf.Clamp(_curContentIndex - 1, 0, Links.Count - 1);
        UISelectableLink link = Links[prevIndex];
        if (link != null && link.Linktable != null)
        {
            Navigate(link.Linktable.GetComponent<RectTransform>(), true);
            _curContentIndex = prevIndex;
        }
    }
}
