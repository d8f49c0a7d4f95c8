/*
 * Fades a start-tip canvas group in and out, and wires its close button to a callback the caller
 * supplies. Open starts a fade to full alpha. Close fades out, waits for the same duration and
 * then deactivates the content object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Threading.Tasks;
using UnityEngine.Events;

[ResourceConfig("UI/Prefabs/UIGameStartTipPanel/UIGameStartTipPanel")]
public class UIGameStartTipPanel : PrefabSingleton<UIGameStartTipPanel>
{
    public CanvasGroup CanvasGroup_Content;
    public Transform Trans_EnterTip;
    public Button Button_Close;
    public Text Text_CenterTip;
    public Text Text_BaseTip;
    protected override void Initialize()
    {
        // Starting at zero alpha makes the first Open fade in from invisible.
        CanvasGroup_Content.alpha = 0;
    }
    public void SetProgress(string str)
    {
   
    }
    public void FreshNextTip(UnityAction callback)
    {
        // Old listeners are removed first so that only the most recent callback runs on a click.
        Button_Close.onClick.RemoveAllListeners();
        // The callback may be null, and the null-conditional call makes a click do nothing in that
        // case.
        Button_Close.onClick.AddListener(()=>
        {
            callback?.Invoke();
        });
    }
    public void Open(float time)
    {
        CanvasGroup_Content.DOFade(1, time);
        SetProgress("");
    }
    public async Task Close(float time)
    {
        CanvasGroup_Content.DOFade(0, time);
        // The deactivation waits until after the fade duration, so the fade-out can play before
        // the object is switched off.
        await new WaitForSeconds(time);
        CanvasGroup_Content.gameObject.SetActive(false);
    }

    #region FuckYouUnity
    protected override void Awake()
    {
        // These paths must match the prefab. A missing child makes Find return null, and
        // GetComponent then throws.
        CanvasGroup_Content = gameObject.transform.Find ("CanvasGroup_Content").GetComponent <CanvasGroup>();
        Trans_EnterTip = gameObject.transform.Find ("CanvasGroup_Content/Trans_EnterTip").GetComponent <Transform>();
        Button_Close = gameObject.transform.Find ("CanvasGroup_Content/Trans_EnterTip/Button_Close").GetComponent <Button>();
        Text_CenterTip = gameObject.transform.Find ("CanvasGroup_Content/Trans_EnterTip/Text_CenterTip").GetComponent <Text>();
        Text_BaseTip = gameObject.transform.Find ("CanvasGroup_Content/Trans_EnterTip/Text_BaseTip").GetComponent <Text>();
        base.Awake();
    }
    #endregion
}
