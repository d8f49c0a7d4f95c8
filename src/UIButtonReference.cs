using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
///  如果一个按钮可能需要传进去不同的列表，就暴露，
///  然后每个按钮预制体上挂载一个脚本，调用。
///  发事件由各UI去监听
/// </summary>
public class UIButtonReference : Sirenix.OdinInspector.SerializedMonoBehaviour
{
    /// <summary>
    /// 响应的按钮
    /// </summary>
    [Sirenix.OdinInspector.LabelText("响应的按钮")]
    public Button ClickBtn;

    /// <summary>
    /// 响应的列表
    /// </summary>
    [Sirenix.OdinInspector.LabelText("响应列表")]
    public List<GamePlayEvent.IOptionFunction> Opts = new List<GamePlayEvent.IOptionFunction>();

    [Sirenix.OdinInspector.LabelText("是否响应一次")]
    public bool IsOnce;

    public async void Run()
    {
        // async void: errors raised inside TriggerOpts are not seen by the button that called Run.
        if (IsOnce && ClickBtn != null)
        {
            ClickBtn.onClick.RemoveAllListeners();
        }
        await BattleHelper.TriggerOpts(Opts, BattleHelper.MapHero);

        // A one-shot button stops listening before the options run, and destroys itself only
        // after every option has finished.
        if (IsOnce)
        {
            ClickBtn.onClick.RemoveAllListeners();
            this.gameObject.SetActive(false);
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        if (ClickBtn != null)
        {
            // Listeners are added only in Start, so a button that is never started does nothing.
            ClickBtn.onClick.AddListener(Run);
        }
    }
}
