/*
 * A singleton tip panel that Run waits on until the player dismisses it, either with the close
 * button or, when a KeyboardEventManager exists, with any key. Both routes only set IsClick. Run
 * polls that flag, then plays the button sound, starts the Hide animation and waits 0.8 seconds,
 * so the caller resumes after the panel has animated out.
 */
using System;
using System.Threading.Tasks;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UICareTipPanel/UICareTipPanel", false)]
public class UICareTipPanel : PrefabSingleton<UICareTipPanel>
{
    #region
    public Animator Anim_Content;
    #endregion

    #region
    public Text Text_Title;
    #endregion

    #region
    public Text Text_Content;
    #endregion

    #region

    public Text Text_NextStep;
    #endregion

    #region
    public Button Button_Close;
    #endregion

    public bool IsClick = false;
    protected override void Initialize()
    {
        Button_Close.onClick.RemoveAllListeners();
        // Removing all listeners first keeps repeated initialization from stacking handlers.
        Button_Close.onClick.AddListener(delegate
        {
            IsClick = true;
        });
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();

    }

    public void OnAnyKeyDown()
    {
        IsClick = true;
    }
    
    public async Task Run()
    {
        if (MonoSingleton<KeyboardEventManager>.HasInstance && MonoSingleton<KeyboardEventManager>.Instance != null)
            MonoSingleton<KeyboardEventManager>.Instance.RegisterAnyKeyDownEvent(OnAnyKeyDown);
        
        // Reset after registering, so a click from an earlier run does not end this one at once.
        IsClick = false;
        while (!IsClick)
        {
            await new WaitForEndOfFrame();
        }

        // The handler is removed once the panel is dismissed, so keys pressed later do not touch
        // IsClick.
        if (MonoSingleton<KeyboardEventManager>.HasInstance && MonoSingleton<KeyboardEventManager>.Instance != null)
            MonoSingleton<KeyboardEventManager>.Instance.UnRegisterAnyKeyDownEvent(OnAnyKeyDown);


        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        Anim_Content.Play("Hide");
        await new WaitForSeconds(0.8f);
    }

    protected override void Awake()
    {
        Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Text_Title = base.gameObject.transform.Find("Anim_Content/Text_Title").GetComponent<Text>();
        Text_Content = base.gameObject.transform.Find("Anim_Content/Text_Content").GetComponent<Text>();
        Text_NextStep = base.gameObject.transform.Find("Anim_Content/NextStep/Text_NextStep").GetComponent<Text>();
        Button_Close = base.gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        base.Awake();
    }
}
