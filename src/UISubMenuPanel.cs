/*
 * Shows a pop-up list of selectable entries near a given position, keeps it inside the panel's own
 * rect and tears it down on close. Open fills _selectionElements from the pool, places the content
 * through FreshPos, selects the first entry, registers OnTouchDown and raises SubMenuOpen. Close
 * reverses each of these steps and then runs the stored callback. FreshPos aligns the content and
 * uses CheckPosCanDisplay and GetDisplayOffset to shift it back inside the bounds. Awake resolves
 * the child references by fixed paths before base.Awake runs.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

[ResourceConfig("UI/Prefabs/UISubMenuPanel/UISubMenuPanel", false)]
[AsyncLoadEnable(false)]
public class UISubMenuPanel : PrefabSingleton<UISubMenuPanel>
{

    /// <summary>
    /// Guards reopening: Open returns early while this is true, and Close returns early while it is
    /// false.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Callback from Open; Close nulls it before invoking it, so it runs at most once per opening.
    /// </summary>
    private UnityAction _closeAction;

    private bool _isClosing;

    #region Prefab Obj

    public FastPrefabPool Pool_SelectionElement;

    public Animator Anim_Content;

    public Transform Trans_Content;

    public Transform Trans_ElementRoot;

    #endregion

    protected override void Initialize()
    {
        // Keeps any existing list; the field initializer at the end of the class normally supplies
        // it already.
        if (_selectionElements == null)
        {
            _selectionElements = new();
        }
    }

    public void OnTouchDown()
    {
        var hoverObjects = InputListenerManager.Instance.GetCurSelectObject();
        // Matches only the element root object itself by reference; any touch while open that does
        // not report it closes the menu.
        var hoverSelf = hoverObjects.Find(o =>
        {
            return o == Trans_ElementRoot.gameObject;
        });

        if (IsOpen && hoverSelf == null)
        {
            Close();
        }
    }

    protected override void Uninitialize()
    {
        _ClearSelectionElements();
    }

    private void _ClearSelectionElements()
    {
        // Each element is reset before it goes back to the pool, so a reused instance carries no
        // old state; the list is then emptied so later calls see no stale entries.
        if (_selectionElements != null && _selectionElements.Count > 0)
        {
            _selectionElements.ForEach(o => {
                o.Reset();
                Pool_SelectionElement.Recycle(o.transform);
            });
            _selectionElements.Clear();          
        }
    }

    public void OnKeyDownEscape()
    {
        Close();
    }

    public void Open(List<SubMenuSelectionViewData> elements, Vector3 offset, ETipAlignmentType alignmentType = ETipAlignmentType.RightBottom, bool select = true, UnityAction close = null)
    {
        // A null list is ignored; an empty list still opens, with no entries and nothing selected.
        if(IsOpen || elements == null)
        {
            return;
        }

        // Returns anything still allocated to the pool first, so entries never pile up across
        // openings.
        _ClearSelectionElements();

        UIRoot.Instance.AddOpenPanel(gameObject);

        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);

        for (int i = 0;i < elements.Count; i++)
        {
            // One pooled element per view data in list order, so index 0 is always the first entry
            // given.
            var element = Pool_SelectionElement.Alloc<UISubMenuSelectionElement>(null);
            element.SetElement(elements[i]);
            _selectionElements.Add(element);
        }

        // Runs after the elements are added, so the forced layout rebuild measures the filled
        // list.
        FreshPos(offset, alignmentType);

        if (select && _selectionElements.Count > 0)
        {
            _selectionElements[0].SetButtonSelect();
        }

        _closeAction = close;

        // Paired with the UnRegisterTouchDownEvent call in Close.
        InputListenerManager.RegisterTouchDownEvent(OnTouchDown);
        GameEventManager.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.SubMenuOpen);
    }

    public async void Close()
    {
        if (!IsOpen || _isClosing)
        {
            return;
        }

        // Closing waits to the end of the frame, so IsOpen stays true for the rest of this frame;
        // a second Close while one is pending is ignored.
        _isClosing = true;
        await new WaitForEndOfFrame();
        _isClosing = false;

        IsOpen = false;

        UIRoot.Instance.RemoveClosePanel(gameObject);

        Anim_Content.gameObject.SetActive(false);
        _ClearSelectionElements();

        InputListenerManager.UnRegisterTouchDownEvent(OnTouchDown);
        GameEventManager.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.SubMenuClose);

        var closeAction = _closeAction;
        _closeAction = null;
        closeAction?.Invoke();
    }

    /// <summary>
    /// Sets the world position, rebuilds layout to get the current element root size, shifts by
    /// half that size toward the alignment side, then clamps the result into the panel rect.
    /// </summary>
    public void FreshPos(Vector3 pos, ETipAlignmentType alignmentType)
    {
        Trans_Content.position = pos;

        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_Content as RectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_ElementRoot.GetComponent<RectTransform>());

        Vector2 imageSize = Trans_ElementRoot.GetComponent<RectTransform>().sizeDelta;
        Vector2 offset = Vector2.zero;
        // Example: a 200x100 element root with RightBottom gives offset (100, -50), so the content
        // moves 100 right and 50 down from the requested point.
        switch (alignmentType)
        {
            case ETipAlignmentType.LeftCenter:
                offset.x = imageSize.x * 0.5f * -1;
                break;
            case ETipAlignmentType.LeftTop:
                offset.x = imageSize.x * 0.5f * -1;
                offset.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.LeftBottom:
                offset.x = imageSize.x * 0.5f * -1;
                offset.y = imageSize.y * 0.5f * -1;
                break;
            case ETipAlignmentType.RightCenter:
                offset.x = imageSize.x * 0.5f;
                break;
            case ETipAlignmentType.RightTop:
                offset.x = imageSize.x * 0.5f;
                offset.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.RightBottom:
                offset.x = imageSize.x * 0.5f;
                offset.y = imageSize.y * 0.5f * -1;
                break;
            case ETipAlignmentType.TopCenter:
                offset.y = imageSize.y * 0.5f;
                break;
            case ETipAlignmentType.BottomCenter:
                offset.y = imageSize.y * 0.5f * -1;
                break;
            case ETipAlignmentType.Center:
            default:
                break;
        }

        //rule
        Vector3 neededPos = Trans_Content.localPosition + new Vector3(offset.x, offset.y, Trans_Content.localPosition.z * -1);
        // Bounds use the element root size, while the content transform is the one that moves.
        bool canDisplay = CheckPosCanDisplay(imageSize, neededPos, alignmentType);

        if (canDisplay)
        {
            Trans_Content.localPosition = neededPos;
        }
        else
        {
            Vector3 displayPosOffset = GetDisplayOffset(imageSize, neededPos, alignmentType);
            Trans_Content.localPosition = neededPos + displayPosOffset;
        }
    }

    /// <summary>
    /// Treats this panel's sizeDelta as the screen, centred on the origin. Example: 1920x1080 gives
    /// x bounds of ±960; a 200-wide box at x = 900 has its right edge at 1000, so the result is
    /// false.
    /// </summary>
    public bool CheckPosCanDisplay(Vector2 imageSize, Vector3 localPos, ETipAlignmentType alignmentType)
    {
        Vector2 screenResolution = (this.transform as RectTransform).sizeDelta;

        float left = screenResolution.x * 0.5f * -1;
        float right = screenResolution.x * 0.5f;
        float top = screenResolution.y * 0.5f;
        float bottom = screenResolution.y * 0.5f * -1;

        float imageLeft = localPos.x - imageSize.x * 0.5f;
        float imageRight = localPos.x + imageSize.x * 0.5f;
        float imageTop = localPos.y + imageSize.y * 0.5f;
        float imageBottom = localPos.y - imageSize.y * 0.5f;

        if (imageLeft < left)
        {
            return false;
        }

        if (imageRight > right)
        {
            return false;
        }

        if (imageTop > top)
        {
            return false;
        }

        if (imageBottom < bottom)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gives a per-axis shift that puts the overflowing edge exactly on the bound. Continuing the
    /// example, the right edge at 1000 gives x = -40. A box wider than the panel only gets its left
    /// edge fixed, because the left check runs first.
    /// </summary>
    public Vector3 GetDisplayOffset(Vector2 imageSize, Vector3 localPos, ETipAlignmentType alignmentType)
    {

        Vector2 screenResolution = (this.transform as RectTransform).sizeDelta;

        float left = screenResolution.x * 0.5f * -1;
        float right = screenResolution.x * 0.5f;
        float top = screenResolution.y * 0.5f;
        float bottom = screenResolution.y * 0.5f * -1;

        float imageLeft = localPos.x - imageSize.x * 0.5f;
        float imageRight = localPos.x + imageSize.x * 0.5f;
        float imageTop = localPos.y + imageSize.y * 0.5f;
        float imageBottom = localPos.y - imageSize.y * 0.5f;

        Vector3 result = Vector3.zero;

        if (imageLeft < left)
        {
            result.x = Mathf.Abs(imageLeft - left);
        }
        else if (imageRight > right)
        {
            result.x = -Mathf.Abs(imageRight - right);
        }

        if (imageTop > top)
        {
            result.y = -Mathf.Abs(imageTop - top);
        }
        else if (imageBottom < bottom)
        {
            result.y = Mathf.Abs(imageBottom - bottom);
        }

        return result;
    }

    /// <summary>
    /// Plays the selected animation on the matching element and the unselected one on every other;
    /// an element not in the list leaves all of them unselected.
    /// </summary>
    public void OnSelectElement(UISubMenuSelectionElement element)
    {
        for (int i = 0; i < _selectionElements.Count; i++)
        {
            _selectionElements[i].PlaySelectAnim(_selectionElements[i] == element);
        }
    }

    protected override void Awake()
    {
    	// Child paths are fixed; a missing child makes Find return null and the GetComponent call
    	// throw.
    	Pool_SelectionElement = gameObject.transform.Find("Pool_SelectionElement").GetComponent<FastPrefabPool>();
    	Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
    	Trans_Content = gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
    	Trans_ElementRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ElementRoot").GetComponent<Transform>();
        base.Awake();
    }
    /// <summary>
    /// Pooled elements currently shown, in display order.
    /// </summary>
    private List<UISubMenuSelectionElement> _selectionElements = new();
}
