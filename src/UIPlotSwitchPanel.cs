/*
 * Plays a black-screen transition around a group of gameplay actions. BlackSwitch shows the
 * content, waits part of EnterTime, and runs the actions while the screen is covered. It then
 * hides the content after the rest of EnterTime plus ExitTime. While the panel is open, LateUpdate
 * keeps Rect_Freeze matched to Rect_Content's size, position and rotation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 剧情转场界面
/// </summary>
[ResourceConfig("UI/Prefabs/Common/UIPlotSwitchPanel", false)]
[AsyncLoadEnable(false)]
public class UIPlotSwitchPanel : PrefabSingleton<UIPlotSwitchPanel>
{
    #region 属性

    /// <summary>
    /// 进入转场时间
    /// </summary>
    public float EnterTime = 0.5f;

    /// <summary>
    /// 退出转场时间
    /// </summary>
    public float ExitTime = 0.5f;

    /// <summary>
    /// 打开状态
    /// </summary>
    public bool IsOpen;

    #endregion

    #region 字段

    /// <summary>
    /// 控制动画组件
    /// </summary>
    public Animator Anim_Content;

    /// <summary>
    /// 转场UI物体
    /// </summary>
    public RectTransform Rect_Content;

    /// <summary>
    /// 冻结的物体
    /// </summary>
    public RectTransform Rect_Freeze;

    #endregion

    #region 方法

    protected override void Initialize()
    {
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// 去除下一帧的缩放
    /// </summary>
    public void LateUpdate()
    {
        if (!IsOpen)
        {
            return;
        }

        // Copied every frame while the transition is open, so animation of Rect_Content is
        // mirrored onto Rect_Freeze.
        Rect_Freeze.sizeDelta = new Vector2(Rect_Content.rect.width, Rect_Content.rect.height);
        Rect_Freeze.position = Rect_Content.position;
        Rect_Freeze.rotation = Rect_Content.rotation;
    }

    /// <summary>
    /// 黑屏转场
    /// </summary>
    public async Task BlackSwitch(List<GamePlayEvent.BaseOption> opts, MOD_Entity_BaseUnit element)
    {
        // With plot speed-up on, the actions run straight away with no transition shown.
        if (GamePlayStateManager.Instance.IsPlotSpeedUp)
        {
            await BattleHelper.TriggerOpts(opts, element); //播放初始动作
            return;
        }

        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);
        // 60% of EnterTime, 0.3 s with the default 0.5, passes before the actions start.
        await new WaitForSeconds(EnterTime * 0.6f); //等待开始黑屏的时间

        float startTime = Time.time;

        await BattleHelper.TriggerOpts(opts, element); //播放初始动作

        Anim_Content.SetBool("IsShow", false);
        // The remaining 40% of EnterTime is shortened by however long the actions took, never
        // below zero, and ExitTime is added. With both times at 0.5 and actions taking 0.05 s, the
        // wait is 0.15 + 0.5 = 0.65 s. Actions longer than 0.2 s leave just 0.5 s.
        await new WaitForSeconds(Mathf.Clamp(EnterTime * 0.4f - (Time.time - startTime), 0, EnterTime * 0.4f) +
                                 ExitTime);
        Close();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        Anim_Content.gameObject.SetActive(false);
        IsOpen = false;
    }

    #endregion

    protected override void Awake()
    {
        // Children are found by fixed prefab paths, including the Mask level above Rect_Freeze.
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Rect_Content = this.gameObject.transform.Find("Anim_Content/Rect_Content").GetComponent<RectTransform>();
        Rect_Freeze = this.gameObject.transform.Find("Anim_Content/Rect_Content/Mask/Rect_Freeze")
            .GetComponent<RectTransform>();
        base.Awake();
    }
}
