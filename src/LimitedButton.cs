/*
 * Button with custom navigation and selection callbacks. Unless its navigation mode is Explicit,
 * each direction's neighbour comes from UIHelper.FindNextSelectable. Selecting it reports its
 * Index, object, RectTransform and itself to whichever callbacks are set, and shows SelectFrame.
 * Deselecting, disabling and Awake hide the frame again. Pointer enter is dropped while the cursor
 * is hidden.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//重写button响应方式
public class LimitedButton : Button
{
    /// <summary>
    /// 记录当前按钮在传入的集合中的下标序列
    /// </summary>
    [HideInInspector]
    public int Index;
    /// <summary>
    /// 自身切换事件
    /// </summary>
    public UnityAction<int> SelfSwitchEvent;

    /// <summary>
    /// 自身UI的导航事件
    /// </summary>
    public UnityAction<GameObject> SelfNavigateEvent;

    /// <summary>
    /// 列表的滚动事件
    /// </summary>
    public UnityAction<RectTransform, bool> ScrollNavigateEvent;

    public UnityAction<Selectable> DeterminePosEvent;

    public GameObject SelectFrame;

    public override Selectable FindSelectableOnLeft()
    {
        // Explicit keeps the links set on the component; every other mode, None included, goes to
        // UIHelper with a direction vector.
        if (navigation.mode == Navigation.Mode.Explicit)
        {
            return base.FindSelectableOnLeft();
        }
        else
        {
            return UIHelper.FindNextSelectable(this, transform, Vector3.left);
        }
    }

    public override Selectable FindSelectableOnRight()
    {
        if (navigation.mode == Navigation.Mode.Explicit)
        {
            return base.FindSelectableOnRight();
        }
        else
        {
            return UIHelper.FindNextSelectable(this, transform, Vector3.right);
        }
    }

    public override Selectable FindSelectableOnUp()
    {
        if (navigation.mode == Navigation.Mode.Explicit)
        {
            return base.FindSelectableOnUp();
        }
        else
        {
            return UIHelper.FindNextSelectable(this, transform, Vector3.up);
        }
    }

    public override Selectable FindSelectableOnDown()
    {
        if (navigation.mode == Navigation.Mode.Explicit)
        {
            return base.FindSelectableOnDown();
        }
        else
        {
            return UIHelper.FindNextSelectable(this, transform, Vector3.down);
        }
    }
    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // Clicking also reports Index. A click on an already selected button, where OnSelect does
        // not run again, therefore still notifies.
        SelfSwitchEvent?.Invoke(Index);
    }

    public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnSelect(eventData);
        SelfSwitchEvent?.Invoke(Index);
        SelfNavigateEvent?.Invoke(gameObject);
        ScrollNavigateEvent?.Invoke(GetComponent<RectTransform>(),false);
        DeterminePosEvent?.Invoke(this);
        if (SelectFrame != null)
        {
            SelectFrame.gameObject.SetActive(true);
        }
    }

    public override void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        if (SelectFrame != null)
        {
            SelectFrame.gameObject.SetActive(false);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (SelectFrame != null)
        {
            SelectFrame.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Starts with the frame hidden, so only a later OnSelect shows it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (SelectFrame != null)
        {
            SelectFrame.gameObject.SetActive(false);
        }
    }

    public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // With the cursor hidden, the hover transition and enter handling are skipped, while
        // clicks still go through.
        if (!Cursor.visible)
        {
            return;
        }

        base.OnPointerEnter(eventData);
    }
}
