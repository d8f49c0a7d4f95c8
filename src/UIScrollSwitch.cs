/*
 * Scrolls a window of ShowNum display rows through a longer list of option objects, one step at a
 * time. Options are added with AddOpts. Index is the first option shown, and its setter toggles
 * the up and down arrows. SwitchOpt moves the window by one, refreshes the display element at the
 * edge it moved toward with the option now there, and selects its button. The _isMove flag lets
 * only one step run at a time. Keys in Update, the scroll wheel and TurnPageUp/TurnPageDown all
 * lead to SwitchOpt. Key steps run only while CurPage equals 1 for moving back or ShowNum for
 * moving forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using System.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine.EventSystems;

/// <summary>
/// 滑动竖向/触发连续的切换组件  前提是自己得写好Prefab
/// 在PanelView的基础上做修改
/// </summary>
public class UIScrollSwitch : MonoBehaviour
{

    /// <summary>
    /// 竖向最大的显示个数
    /// </summary>
    [LabelText("最大显示个数")] public int ShowNum;

    // 时间间隔  单位：s
    [LabelText("时间间隔")] public float MoveTime;

    /// <summary>
    /// 是否正在移动
    /// </summary>
    private bool _isMove;

    /// <summary>
    /// 完成次数
    /// </summary>
    private int _completeCount;
    private List<Vector3> _posList;

    /// <summary>
    /// Backing field for Index; set it through Index so the arrows stay in step.
    /// </summary>
    private int _index;
    
    public UnityAction EndCallBack;

    public GameObject UpArrow;
    public GameObject DownArrow;
    
    public List<UIElementMove> AllElements = new List<UIElementMove>();
    public List<UIElementMove> DisplayElements = new List<UIElementMove>();
    private List<object> _opts = new List<object>();

    public int CurPage;

    public void SetPage(int index)
    {
        CurPage = index;
    }

    public int Index
    {
        get => _index;
        set
        {
            _index = value;
            UpArrow.SetActive(_index != 0);
            // Example: 5 options and ShowNum 3; at Index 2 the window ends at the last option
            // (2+3=5), so the down arrow hides.
            DownArrow.SetActive(_index + ShowNum != _opts.Count);
        }
    }

    /// <summary>
    /// 当前是竖向还是横向
    /// </summary>
    public bool IsVertical = true;

    public async Task SwitchOpt(bool isAdd)
    {
        if (_isMove) return;
        // No scrolling happens while there are fewer display elements than ShowNum.
        if (DisplayElements.Count < ShowNum) return;
        if (!isAdd)
        {
            if (Index == 0)  return;
        }
        else
        {
            if (Index + ShowNum == _opts.Count) return;
        }

        // _isMove is set before the frame wait and cleared after EndCallBack, so steps requested
        // in between return at the first check.
        _isMove = true;
        if (!isAdd)
            Index--;
        else
            Index++;
        // The index is taken after the move. Going down it points at the new last row of the window.
        int index = isAdd ? Index + ShowNum - 1 : Index;
        // Example: ShowNum 3, moving forward from Index 1 to 2 gives index 4, so the last row
        // shows the fifth option.
        UIElementMove moved = null;
        if (!isAdd)
        {
            moved = DisplayElements[0];
        }
        else
        {
            moved = DisplayElements[^1];
        }
        moved.FreshData(_opts[index],true);
        moved.Button_Click.Select();
        // Waits until the end of the frame before EndCallBack runs and the flag is cleared.
        await new WaitForEndOfFrame();
        EndCallBack?.Invoke();
        _isMove = false;
    }

    void _MoveCompleteCensus()
    {
        _completeCount++;
    }

    public void AddOpts(object obj)
    {
        _opts.Add(obj);
    }

    public void Clear()
    {
        // The Index setter runs here before _opts is replaced, so the down arrow is set against
        // the old option count.
        Index = 0;
        AllElements = new List<UIElementMove>();
        DisplayElements = new List<UIElementMove>();
        _opts = new List<object>();
        CurPage = 0;
    }

    public async Task TurnPageUp(KeyCode key)
    {
        if (CurPage != 1) return;
        await SwitchOpt(false);
    }

    public async Task TurnPageDown(KeyCode key)
    {
        if(CurPage!=ShowNum) return;
        await SwitchOpt(true);
    }
    
    /// <summary>
    /// 翻页
    /// </summary>
    public void TurnPage()
    {
        //W S按键的切换  竖向时,横向时其他按键的使用  UI元素不是手柄按键可以当作第一个参数进行传值
        if (IsVertical)
        {
            if (Input.GetKeyDown(KeyCode.W)  || Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (CurPage != 1) return;
                // The returned task is not awaited; _isMove still blocks steps that overlap.
                SwitchOpt(false);
            }
            
            if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) )
            {
                if (CurPage != ShowNum) return;
                SwitchOpt(true);
            }
        }

        else
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (CurPage != 1) return;
                SwitchOpt(false);
                
            }
            
            if (Input.GetKeyDown(KeyCode.D)  || Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (CurPage != ShowNum) return;
                SwitchOpt(true);
            }
        }
        
    }

    public void OnScroll(BaseEventData eventData)
    {
        if (eventData == null) return;

        // A positive vertical scroll (wheel up) moves back; any other value, including zero, moves
        // forward.
        if ((eventData as PointerEventData).scrollDelta.y > 0)
        {
            SwitchOpt(false);
            return;
        }
        
        SwitchOpt(true);
    }
    
    // Update is called once per frame
    void Update()
    {
        TurnPage();
    }
}
