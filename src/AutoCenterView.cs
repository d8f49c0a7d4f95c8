/*
 * Snaps a ScrollRect's content so that one row sits on a fixed stop position, moved by page
 * buttons, by keyboard or controller navigation, and by drag release. Install counts rows, reads
 * spacing from the content's layout group, hooks each linked LimitedButton's navigation callback,
 * and records one stop per row in ChildrenPos. Update reruns Install whenever the child count
 * changes. TurnPage, _TurnPage and the drag handlers each set _curCenterElementIndex and
 * _targetPos and raise _isCentering; Update then lerps the content toward that target every frame.
 * Init runs on each enable and resets the index and scroll position to the start.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// *** 滚动窗口中心值 
/// </summary>
public class AutoCenterView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Input action whose positive and negative buttons OnElementSelect reads to tell the direction
    /// of navigation.
    /// </summary>
    [ValueDropdown("@UIHelper.EditorConfigCharacterList")]
    public int ActionId = -1;

    /// <summary>
    /// Number of rows treated as visible at once; it sets which row triggers a page turn and
    /// whether the page buttons show.
    /// </summary>
    [LabelText("最大显示个数")]
    public int DisplayNum;

    private Transform _content;
    private ScrollRect _scrollRect;
    private LayoutGroup _lLayoutGroup;
    private bool _isVertical;
    /// <summary>
    /// Row size along the scroll axis; added to the layout spacing, it gives the distance between
    /// stops.
    /// </summary>
    public float ItemSize;
    private List<LimitedButton> _elements;
    public bool IsMiddle;
    /// <summary>
    /// Child count seen by the last Install. Awake sets it to 0, so the first Update that finds
    /// children runs Install.
    /// </summary>
    private int _CurrentNum;

    [LabelText("前按钮")]
    public Button Button_Forward;

    [LabelText("后按钮")]
    public Button Button_Backward;

    /// <summary>
    /// Elements per row. Element index divided by this gives the row, and Install takes a modulo by
    /// it, so zero throws.
    /// </summary>
    [LabelText("列数")]
    public int RowCount = 1;

    private int _curRowCount;

    [SerializeField]
    public List<float> ChildrenPos = new List<float>();

    /// <summary>
    /// Lerp factor per second; higher values snap faster.
    /// </summary>
    public float Speed = 20.0f;
    /// <summary>
    /// Row index of the stop that is currently targeted or was last found nearest.
    /// </summary>
    private int _curCenterElementIndex;
    private float _targetPos;
    private bool _isCentering;

    private void Awake()
    {
        // Expects the content as the first child of the first child, as in a ScrollRect
        // viewport/content hierarchy.
        _content = transform.GetChild(0).GetChild(0);
        _scrollRect = GetComponent<ScrollRect>();
        _lLayoutGroup = _content.GetComponent<LayoutGroup>();
        _CurrentNum = 0;

        // The forward button steps the center index back one row and the backward button steps it
        // forward, matching the visibility checks in Update.
        if (Button_Forward != null)
        {
            Button_Forward.onClick.RemoveAllListeners();
            Button_Forward.onClick.AddListener(() =>
            {
                TurnPage(false);
            });
        }
        if (Button_Backward != null)
        {
            Button_Backward.onClick.RemoveAllListeners();
            Button_Backward.onClick.AddListener(() =>
            {
                TurnPage(true);
            });
        }
    }

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        _isCentering = false;
        _curCenterElementIndex = 0;

        // In ScrollRect, vertical 1 is the top and horizontal 0 is the left edge, so both axes
        // start at the beginning.
        _scrollRect.verticalNormalizedPosition = 1f;
        _scrollRect.horizontalNormalizedPosition = 0f;
    }

    public void Install()
    {
        if (_scrollRect == null)
        {
            return;
        }
        // Row count is child count divided by RowCount, rounded up. For example, 7 children with
        // RowCount 3 give remainder 1, then (7-1)/3 = 2, plus 1 = 3 rows.
        var remainder = _content.childCount % RowCount;
        _curRowCount = (_content.childCount - remainder) / RowCount;
        if (remainder != 0)
        {
            _curRowCount += 1;
        }
        var spcaceing = 0f;
        // Spacing comes from the layout type. Vertical and horizontal groups also fix the axis.
        if (_lLayoutGroup is VerticalLayoutGroup)
        {
            _isVertical = true;
            spcaceing = (_lLayoutGroup as VerticalLayoutGroup).spacing;
        }
        else if (_lLayoutGroup is HorizontalLayoutGroup)
        {
            _isVertical = false;
            spcaceing = (_lLayoutGroup as HorizontalLayoutGroup).spacing;
        }
        else
        {
            // Any other layout is cast to GridLayoutGroup, and the axis follows
            // ScrollRect.vertical, taking x or y spacing to match.
            _isVertical = _scrollRect.vertical;
            var _gLayoutGroup = (_lLayoutGroup as GridLayoutGroup);
            if (_isVertical == false)
            {
                spcaceing = _gLayoutGroup.spacing.x;
            }
            else
            {
                spcaceing = _gLayoutGroup.spacing.y;
            }
        }

        _elements = new List<LimitedButton>();
        // Children without a UISelectableLink, or whose link target has no LimitedButton, are
        // skipped, so _elements can be shorter than the child count.
        for (int i = 0; i < _content.childCount; i++)
        {
            var link = _content.GetChild(i).GetComponent<UISelectableLink>();
            if (link != null)
            {
                var element = link.Linktable.GetComponent<LimitedButton>();
                if (element != null)
                {
                    element.SelfNavigateEvent = OnElementSelect;
                    _elements.Add(element);
                }
            }
        }

        if (IsMiddle)
        {
            var rotTrans = _content.GetComponent<RectTransform>();
            // With more rows than fit, the pivot goes to the leading edge: left for horizontal,
            // top for vertical. Otherwise the content is centered.
            if (_curRowCount > DisplayNum)
            {
                if (_isVertical == false)
                {
                    rotTrans.pivot = new Vector2(0, 0.5f);
                }
                else
                {
                    rotTrans.pivot = new Vector2(0.5f, 1f);
                }
            }
            else
            {
                rotTrans.pivot = new Vector2(0.5f, 0.5f);
            }
        }

        var currentPos = 0f;
        if (_isVertical == false)
        {
            currentPos = _content.localPosition.x;
        }
        else
        {
            currentPos = _content.localPosition.y;
        }

        ChildrenPos = new List<float>();
        // The first stop is the content's current position, rounded to two decimals.
        var currentPoint = (float)System.Math.Round((double)currentPos, 2);
        ChildrenPos.Add(currentPoint);
        // Each later row steps by ItemSize plus spacing: negative x for horizontal, positive y for
        // vertical. Starting at 0 with ItemSize 100, spacing 10 and 3 rows, a horizontal layout
        // gives stops 0, -110 and -220.
        for (int i = 0; i < _curRowCount - 1; i++)
        {
            if (_isVertical == false)
            {
                currentPos -= ItemSize + spcaceing;
            }
            else
            {
                currentPos += ItemSize + spcaceing;
            }
            var temp = (float)System.Math.Round((double)currentPos, 2);
            ChildrenPos.Add(temp);
        }
        _CurrentNum = _content.childCount;
    }

    /// <summary>
    /// Called when navigation lands on an element. The page turns only when the element's row is
    /// the edge row for the pressed direction. For example, with center 2 and DisplayNum 4,
    /// pressing positive on a horizontal list onto row 6 advances one row. A negative press onto
    /// row 1 goes back one row.
    /// </summary>
    public void OnElementSelect(GameObject element)
    {
        var Player = MonoSingleton<KeyboardEventManager>.Instance.CurPlayer;
        // Returns -1 for an element not in the list; the row checks below then never match.
        var elementIndex = _elements.FindIndex(e => e.gameObject == element);

        if (Player == null)
        {
            return;
        }

        if (_isVertical == false)
        {
            if (Player.GetButton(ActionId))
            {
                var forwardIndex = Mathf.Clamp(_curCenterElementIndex + DisplayNum, 0, ChildrenPos.Count - 1);
                if (elementIndex >= 0 && elementIndex / RowCount == forwardIndex)
                {
                    _TurnPage(true);
                }
            }
            if (Player.GetNegativeButton(ActionId))
            {
                var backwarIndex = Mathf.Clamp(_curCenterElementIndex - 1, 0, ChildrenPos.Count - 1);
                if (elementIndex >= 0 && elementIndex / RowCount == backwarIndex)
                {
                    _TurnPage(false);
                }
            }
        }
        else
        {   
            // Vertical mirrors the horizontal case: the positive button checks the row above and
            // goes back, and the negative button checks the row past the visible range and goes
            // forward.
            if (Player.GetButton(ActionId))
            {
                var forwardIndex = Mathf.Clamp(_curCenterElementIndex - 1, 0, ChildrenPos.Count - 1);
                if (elementIndex >= 0 && elementIndex / RowCount == forwardIndex)
                {
                    _TurnPage(false);
                }
            }
            if (Player.GetNegativeButton(ActionId))
            {
                var backwarIndex = Mathf.Clamp(_curCenterElementIndex + DisplayNum, 0, ChildrenPos.Count - 1);
                if (elementIndex >= 0 && elementIndex / RowCount == backwarIndex)
                {
                    _TurnPage(true);
                }
            }
        }
    }

    //自选窗中心值点
    private float _FindClosestPos(float currentPos)
    {
        // Picks the stop nearest the given position and stores its row as the center index. Ties
        // keep the earlier row because the comparison is strict. An empty ChildrenPos returns 0
        // with index 0.
        int index = 0;
        float closest = 0;
        _curCenterElementIndex = -1;

        float distance = float.PositiveInfinity;

        for (int i = 0; i < ChildrenPos.Count; i++)
        {
            float childPos = ChildrenPos[i];
            float childDistance = Mathf.Abs(childPos - currentPos);

            if (childDistance < distance)
            {
                distance = childDistance;
                closest = childPos;
                index = i;
            }
        }

        _curCenterElementIndex = index;
        return closest;
    }

    /// <summary>
    /// Returns the first element of the row before the center index, clamped to row 0. For example,
    /// center 3 with RowCount 2 gives row 2, which is element 4. It returns null before setup or
    /// when the index is outside the row count.
    /// </summary>
    public LimitedButton CurCerterElement
    {
        get
        {
            LimitedButton element = null;
            if (_content != null && _curCenterElementIndex >= 0 && _curCenterElementIndex < _curRowCount)
            {
                var currentRow = Mathf.Clamp(_curCenterElementIndex - 1, 0, _curRowCount - 1);
                element = _elements[currentRow * RowCount];
            }
            return element;
        }
    }

    /// <summary>
    /// Clamped step with no end check and no Select call. The navigation callback uses it, since
    /// selection has already moved there.
    /// </summary>
    private void _TurnPage(bool forward)
    {
        if (forward == false)
        {
            _curCenterElementIndex = Mathf.Clamp(_curCenterElementIndex - 1, 0, ChildrenPos.Count - 1);
        }
        else
        {
            _curCenterElementIndex = Mathf.Clamp(_curCenterElementIndex + 1, 0, ChildrenPos.Count - 1);
        }
        _targetPos = ChildrenPos[_curCenterElementIndex];
        _isCentering = true;
    }

    /// <summary>
    /// Public step that does nothing at either end. Otherwise it moves one row, sets the target and
    /// selects that row's first element. For example, index 2 with RowCount 3 selects element 6.
    /// </summary>
    public void TurnPage(bool forward)
    {
        if (forward == false)
        {
            if (_curCenterElementIndex == 0)
            {
                return;
            }
            _curCenterElementIndex = Mathf.Clamp(_curCenterElementIndex - 1, 0, ChildrenPos.Count - 1);
        }
        else
        {
            if (_curCenterElementIndex == ChildrenPos.Count - 1)
            {
                return;
            }
            _curCenterElementIndex = Mathf.Clamp(_curCenterElementIndex + 1, 0, ChildrenPos.Count - 1);
        }
        _targetPos = ChildrenPos[_curCenterElementIndex];
        _isCentering = true;
        _elements[_curCenterElementIndex * RowCount].Select();
    }

    private void Update()
    {
        // Page buttons show only when the child count exceeds DisplayNum, and each hides when the
        // index reaches its end value.
        if (Button_Forward != null)
        {
            Button_Forward.gameObject.SetActive(_CurrentNum > DisplayNum && _curCenterElementIndex != 0);
        }
        if (Button_Backward != null)
        {
            Button_Backward.gameObject.SetActive(_CurrentNum > DisplayNum && _curCenterElementIndex != _CurrentNum - 1);
        }

        // Any change in child count rebuilds rows, elements and stops.
        if (_content != null && _CurrentNum != _content.childCount)
        {
            Install();
        }
        if (_isCentering)
        {
            var newPos = _content.localPosition;
            if (_isVertical == false)
            {
                // Each frame moves Speed*deltaTime of the remaining distance. At Speed 20 and
                // 0.016 s, that is 32% per frame, so the content approaches the target without
                // overshoot. _isCentering stays set, so the content keeps being pulled there.
                newPos.x = Mathf.Lerp(_content.localPosition.x, _targetPos, Speed * Time.deltaTime);
            }
            else
            {
                newPos.y = Mathf.Lerp(_content.localPosition.y, _targetPos, Speed * Time.deltaTime);
            }
            _content.localPosition = newPos;
        }
    }

    /// <summary>
    /// Stops centering so the lerp does not fight the drag, and records the nearest stop for the
    /// drag's start.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        _isCentering = false;

        float currentPos = 0;
        if (_isVertical == false)
        {
            currentPos = _content.localPosition.x;
        }
        else
        {
            currentPos = _content.localPosition.y;
        }

        _targetPos = _FindClosestPos(currentPos);
    }

    /// <summary>
    /// On release, snaps to whichever stop is nearest to where the drag ended.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        float currentPos = 0;
        if (_isVertical == false)
        {
            currentPos = _content.localPosition.x;
        }
        else
        {
            currentPos = _content.localPosition.y;
        }
        _targetPos = _FindClosestPos(currentPos);

        _isCentering = true;
    }
}
