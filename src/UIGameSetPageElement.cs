/*
 * One tab button on the settings page, tied to a UIGameSetPanel.EGameSetType. Fresh sets its type,
 * click callback and the same localized name on both its selected and unselected labels. Start
 * wires the button to OnButtonClick. OnButtonClick plays the button sound, tells the
 * UIGameSetPanel singleton about the click, then passes the type to ClickEvent. Pointer entry asks
 * the panel to place the frame, and SetSelect swaps the selected and unselected visuals.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置页面按钮对象
/// </summary>
public class UIGameSetPageElement : MonoBehaviour
{
    /// <summary>
    /// 设置页面类型
    /// </summary>
    public UIGameSetPanel.EGameSetType SetType;
    /// <summary>
    /// 设置页面按钮点击回调
    /// </summary>
    public UnityEngine.Events.UnityAction<UIGameSetPanel.EGameSetType> ClickEvent;
    
    /// <summary>
    /// 虚框物体
    /// </summary>
    public Transform Trans_Frame;
 
    /// <summary>
    /// 未选中状态下的icon
    /// </summary>
    public Transform Trans_UnSelect;
    /// <summary>
    /// 未选中状态下的名字
    /// </summary>
    public Text Text_UnSelectName;
    
    /// <summary>
    /// 已经选中后的icon
    /// </summary>
    public Transform Trans_Select;
    /// <summary>
    /// 已经选中后的名字
    /// </summary>
    public Text Text_SelectName;

    /// <summary>
    /// 按钮
    /// </summary>
    public LimitedButton LimitedButton_Click;

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="clickEvent">点击回调</param>
    /// <param name="setType">设置类型，亮度、声音、什么的</param>
    /// <param name="name">显示的名字</param>
    public void Fresh(UnityEngine.Events.UnityAction<UIGameSetPanel.EGameSetType> clickEvent, UIGameSetPanel.EGameSetType setType, string name)
    {
        ActiveFrame(false);
        SetType = setType;
        ClickEvent = clickEvent;
        GameHelper.SetLocalization(Text_SelectName, name);
        GameHelper.SetLocalization(Text_UnSelectName, name);
    }

    public void Start()
    {
        // Start runs after Awake has found the button. Removing first leaves this as the only
        // click listener.
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() =>
        {
            OnButtonClick();
        });
    }

    /// <summary>
    /// 鼠标点击回调
    /// </summary>
    public void OnButtonClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The panel's OnPageClick runs before ClickEvent, so ClickEvent handlers run after
        // whatever the panel does for this click.
        PrefabSingleton<UIGameSetPanel>.Instance.OnPageClick(this);
        ClickEvent?.Invoke(SetType);
    }
    
    /// <summary>
    /// 鼠标滑过事件
    /// </summary>
    public void OnPointEnter()
    {
        // The frame is not toggled here; the panel is handed this tab and decides which frame to
        // show.
        PrefabSingleton<UIGameSetPanel>.Instance.ActivePageFrame(this);
    }

    /// <summary>
    /// 设置选中状态
    /// </summary>
    /// <param name="select">是否选中</param>
    public void SetSelect(bool select)
    {
        // The two visuals are always set opposite to each other, so exactly one of them is active.
        Trans_UnSelect.gameObject.SetActive(!select);
        Trans_Select.gameObject.SetActive(select);
    }

    /// <summary>
    /// 设置虚框状态
    /// </summary>
    /// <param name="active">状态</param>
    public void ActiveFrame(bool active)
    {
        Trans_Frame.gameObject.SetActive(active);
    }

    public void Awake()
    {
        Trans_Frame = gameObject.transform.Find("Trans_Frame").GetComponent<Transform>();
        Trans_UnSelect = gameObject.transform.Find("Trans_UnSelect").GetComponent<Transform>();
        Text_UnSelectName = gameObject.transform.Find("Trans_UnSelect/Text_UnSelectName").GetComponent<Text>();
        Trans_Select = gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        Text_SelectName = gameObject.transform.Find("Trans_Select/Text_SelectName").GetComponent<Text>();
        LimitedButton_Click = gameObject.transform.Find("LimitedButton_Click").GetComponent<LimitedButton>();
    }
}
