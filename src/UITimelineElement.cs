/*
 * One node on a round timeline of PER_ROUND_COUNT points. SetElement assigns Index and shows
 * either the end-node visuals (Index 1) or the normal node. UpdateElementShow reads the current
 * action points from BattleHelper, maps Index to the value it stands for through
 * _GetActionCostValue, and writes that number. It then picks a state: CurSelect when the value
 * equals the current points, Danger when an untriggered rule timeline trigger sits at that value,
 * otherwise Normal. SwitchElementState turns the state into an image index and a text color. Awake
 * binds the children by fixed paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimelineElement : MonoBehaviour
{
    public enum ETimelineElementState
    {
        Normal,
        CurSelect,
        Danger,
    }

    [SerializeField] Color _normalDeselectColor;
    [SerializeField] Color _specialDeselectColor;
    [SerializeField] Color _selectColor;

    public int          Index;
    public ETimelineElementState State;

    /// <summary>
    /// Points per round; _GetActionCostValue folds the current action points into this many slots.
    /// </summary>
    const int PER_ROUND_COUNT = 20; //回合时间线总点数

    public UIImageSwitch ImageSwitch_NormalNode;
    public Text Text_NormalNodePoint;

    public Transform    Trans_EndPoint;
    public UIImageSwitch ImageSwitch_EndNode;
    public Text Text_EndNodePoint;

    /// <summary>
    /// Only Index 1 is the end node, so after Reset, Index 0 shows as a normal node.
    /// </summary>
    public bool IsEndPoint
    {
        get { return Index == 1; }
    }

    /// <summary>
    /// 重置显示(隐藏起来)
    /// </summary>
    public void Reset()
    {
        // Texts keep their old numbers; only visibility, image 0 and the normal text color are
        // reset.
        Index = 0;
        State = ETimelineElementState.Normal;

        ImageSwitch_NormalNode.gameObject.SetActive(true);
        ImageSwitch_NormalNode.SetImage(0);
        Text_NormalNodePoint.color = _normalDeselectColor;

        Trans_EndPoint.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置时间线元素自己的序号
    /// </summary>
    /// <param name="index"></param>
    public void SetElement(int index)
    {
        // Index 1 shows the end-node group and hides the normal node; any other index does the
        // reverse, and only the visible text gets the number.
        Index = index;

        Trans_EndPoint.gameObject.SetActive(IsEndPoint);
        ImageSwitch_NormalNode.gameObject.SetActive(!IsEndPoint);

        if (IsEndPoint)
        {
            Text_EndNodePoint.text = index.ToString();
        }
        else
        {
            Text_NormalNodePoint.text = index.ToString();
        }
    }

    /// <summary>
    /// 切换元素状态
    /// </summary>
    /// <param name="state"></param>
    public void SwitchElementState(ETimelineElementState state)
    {
        int imageIndex = 0;
        Color color    = _normalDeselectColor;
        State = state;
        switch (state)
        {
            case ETimelineElementState.Normal:
                imageIndex = 0;
                // Every fifth Index, 0 included, gets the special color as a marker. This tests
                // Index, not the action-point value shown.
                if (Index % 5 == 0)
                {
                    color = _specialDeselectColor;
                }
                else
                {
                    color = _normalDeselectColor;
                }

                break;
            case ETimelineElementState.CurSelect:
                imageIndex = 1;
                color      = _selectColor;
                break;
            case ETimelineElementState.Danger:
                imageIndex = 2;
                // Danger shares the special color and differs from a marked Normal node only by
                // image 2.
                color      = _specialDeselectColor;
                break;
        }

        // Only the visible node's image and text are changed.
        if (IsEndPoint)
        {
            ImageSwitch_EndNode.SetImage(imageIndex);
            Text_EndNodePoint.color = color;
        }
        else
        {
            ImageSwitch_NormalNode.SetImage(imageIndex);
            Text_NormalNodePoint.color = color;
        }
    }

    /// <summary>
    /// 更新元素显示状态
    /// </summary>
    public void UpdateElementShow()
    {
        // Without world data or a mesh map, the element keeps its current display.
        if (BattleHelper.WorldContent == null || BattleHelper.WorldContent.GetModuleData() == null ||
            BattleHelper.WorldContent.GetModuleData().MeshMap == null)
        {
            return;
        }

        //获取行动力
        int curActionCost       = BattleHelper.Record.CurActionPoint;
        var timelineTriggerList = BattleHelper.RuleModuleTimelineTriggers;

        int actionCostLeft = 0;
        actionCostLeft = _GetActionCostValue(curActionCost);
        //更新元素自己的值
        if (IsEndPoint)
        {
            Text_EndNodePoint.text = actionCostLeft.ToString();
        }
        else
        {
            Text_NormalNodePoint.text = actionCostLeft.ToString();
        }

        //比较当前行动力
        if (actionCostLeft == curActionCost)
        {
            // With 45 points, the element at Index 5 maps to 45 and becomes CurSelect. At 0 points
            // every element maps to 0, so all of them become CurSelect.
            SwitchElementState(ETimelineElementState.CurSelect);
        }
        else
        {
            //表示有规则时间线时间线事件配置
            if (timelineTriggerList.Count > 0)
            {
                //比较剩余行动力中是否触发过规则
                var executeTask = timelineTriggerList.Find(o =>
                {
                    // A trigger counts only if its BaseKey is not yet in the record's triggered
                    // set and its TriggerActionCost equals this element's value. The first such
                    // trigger makes the node Danger.
                    return !BattleHelper.Record.RuleModuleTriggerredTimelineEvent.Contains(o.BaseKey) &&
                           o.TriggerActionCost == actionCostLeft;
                });
                //还有未触发的规则剩余行动力比较
                if (executeTask != null)
                {
                    SwitchElementState(ETimelineElementState.Danger);
                }
                else
                {
                    SwitchElementState(ETimelineElementState.Normal);
                }
            }
            else
            {
                SwitchElementState(ETimelineElementState.Normal);
            }
        }
    }

    /// <summary>
    /// 获取该元素的应起的新行动力值
    /// </summary>
    /// <param name="actionCostLeft"></param>
    /// <returns></returns>
    private int _GetActionCostValue(int actionCostLeft)
    {
        int value = 0;
        // Splits the points into full rounds and a remainder. Indexes up to the remainder take
        // values from the current partial round, and the rest take values from the round before.
        // With 45 points (2 rounds, remainder 5), Index 3 gives 43 and Index 12 gives 32. With 40
        // points (remainder 0), Index 7 gives 27 and Index 20 gives 40. With 7 points, Index 10
        // gives 10, and zero points give 0.
        int round = actionCostLeft / PER_ROUND_COUNT;
        int addOn = actionCostLeft % PER_ROUND_COUNT;
        if (addOn == 0 && round > 0)
        {
            value = Index + (round - 1) * PER_ROUND_COUNT;
        }
        else if (addOn > 0)
        {
            if (Index <= addOn)
            {
                value = Index + round * PER_ROUND_COUNT;
            }
            else
            {
                value = Index + Mathf.Max(0, round - 1) * PER_ROUND_COUNT;
            }
        }

        return value;
    }

    /// <summary>
    /// Rebinds every child reference by fixed path, overriding values set in the Inspector. If a
    /// child is renamed, Find returns null and the GetComponent call on it throws.
    /// </summary>
    public void Awake()
    {
        ImageSwitch_NormalNode  = transform.Find("ImageSwitch_NormalNode").GetComponent<UIImageSwitch>();
        Text_NormalNodePoint    = transform.Find("ImageSwitch_NormalNode/Text_NormalNodePoint").GetComponent<Text>();
        Trans_EndPoint          = transform.Find("Trans_EndPoint").GetComponent<Transform>();
        ImageSwitch_EndNode     = transform.Find("Trans_EndPoint/ImageSwitch_EndNode").GetComponent<UIImageSwitch>();
        Text_EndNodePoint       = transform.Find("Trans_EndPoint/Text_EndNodePoint").GetComponent<Text>();
    }
}
