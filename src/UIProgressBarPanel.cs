/*
 * A singleton progress popup. Open resets the title, fill bar and progress text and hides the
 * confirm button. Callers then call UpdateValue repeatedly to ease the bar toward cur/max.
 * FinishValue fills the bar, swaps the title, shows the confirm button and waits frame by frame
 * until the panel is closed. IsOpen is the shared flag: it blocks a second Open and ends the wait
 * in FinishValue, and Close clears it. Awake binds every child by a fixed hierarchy path.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹出窗口
/// </summary>
[ResourceConfig("UI/Prefabs/UIProgressBarPanel/UIProgressBarPanel")]
[AsyncLoadEnable(false)]
public class UIProgressBarPanel : PrefabSingleton<UIProgressBarPanel>
{
    /// <summary>
    /// Set by Open and cleared by Close. FinishValue polls it, so whatever closes the panel also
    /// resumes the awaiting caller.
    /// </summary>
    public bool IsOpen = false;
    //主窗体动画
    public Animator Anim_Content;
    //遮罩按钮，防止多次点击
    public Button Button_Mask;
    //正式内容
    public Transform Trans_Content;
    //标题
    public Text Text_Title;
    //内容
    public Image Image_Fill;
    public Text Text_ProgressInfo;
    
    public Button Button_Confire;

    #region BtnEvent

    protected override void Initialize()
    {
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);

        // Removing old listeners first keeps a repeated Initialize from stacking duplicate click
        // handlers.
        Button_Confire.onClick.RemoveAllListeners();
        Button_Confire.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // Closing here clears IsOpen, which is what lets a pending FinishValue return.
            Close();
        });
    }


    /// <summary>
    /// 打开窗口
    /// </summary>
    public void Open(string titleName)
    {
        // A second Open while open is ignored, so the title and bar from the first call stay as
        // they are.
        if (IsOpen)
        {
            return;
        }
        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);
        Text_Title.text = LocalizationHandler.Instance.GetGlobalValue(titleName);
        Image_Fill.fillAmount = 0;
        Text_ProgressInfo.text = "";
        Text_ProgressInfo.gameObject.SetActive(true);
        
        Button_Confire.gameObject.SetActive(false);
    }

    public void UpdateValue(ulong cur, ulong max)
    {
        // Zero for either value leaves the bar and text untouched, which also keeps the division
        // below from dividing by zero.
        if (cur == 0 || max == 0)
        {
            return;
        }
        // Each call moves the fill Time.deltaTime*10 of the way toward cur/max. For example, fill
        // 0, cur 50, max 100 and a 0.02 s frame give 0 + 0.5*0.2 = 0.1, so the bar catches up only
        // over repeated calls.
        Image_Fill.fillAmount = Mathf.Lerp(Image_Fill.fillAmount, (float)cur / max,Time.deltaTime * 10);
        Text_ProgressInfo.text = $"{cur.ToString()}/{max.ToString()}";
    }
    
    public async Task FinishValue()
    {
        Image_Fill.fillAmount = 1.0f;
        Text_Title.text = LocalizationHandler.Instance.GetGlobalValue("上传完毕");
        Button_Confire.gameObject.SetActive(true);
        Text_ProgressInfo.gameObject.SetActive(false);
        // Resumes only after IsOpen goes false, normally when the confirm button runs Close.
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
    }

    public void Close()
    {
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    #endregion

    #region UI设置

    /// <summary>
    /// 设置处理
    /// </summary>
    protected override void Awake()
    {
        // These paths must match the prefab hierarchy, and base.Awake runs only after every field
        // is bound.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Button_Mask = gameObject.transform.Find("Anim_Content/Button_Mask").GetComponent<Button>();
        Trans_Content = gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        Text_Title = gameObject.transform.Find("Anim_Content/Trans_Content/Text_Title").GetComponent<Text>();
        Image_Fill = gameObject.transform.Find("Anim_Content/Trans_Content/Image_Fill").GetComponent<Image>();
        Text_ProgressInfo = gameObject.transform.Find("Anim_Content/Trans_Content/Text_ProgressInfo").GetComponent<Text>();
        Button_Confire = gameObject.transform.Find("Anim_Content/Trans_Content/Button_Confire").GetComponent<Button>();
        
        base.Awake();
    }

    #endregion
}
