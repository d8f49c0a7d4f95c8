/*
 * Shows a modal message panel in one of three layouts and lets callers await the user's answer.
 * Show displays text that the user dismisses by clicking the mask. ShowOpt offers Yes and No
 * buttons and runs the matching callback. ShowExplain shows a large text block with a single Enter
 * button. Each show method turns the panel on, registers it with UIRoot, and then polls once per
 * frame until a click sets a flag or State, or until Anim_Content is switched off. It then calls
 * Close, which reverses the registration and hides the panel.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIMsgConfirmPanel/UIMsgConfirmPanel")]

public class UIMsgConfirmPanel: PrefabSingleton<UIMsgConfirmPanel>
{
    /// <summary>
    /// None means no answer yet. The Y and N listeners, the Enter button and Escape set Yes or No,
    /// and the polling loops watch for that change.
    /// </summary>
    public enum EState
    {
        None,
        Yes,
        No
    }

    /// <summary>
    /// Set true by each show method and false by Close.
    /// </summary>
    public bool IsOpen = false;
    public EState State = EState.None;
    /// <summary>
    /// When false, OnKeyDownEscape does nothing. ShowOpt sets it from its enableKeyboard argument,
    /// and the other show methods set it to true.
    /// </summary>
    public bool EnableKeyboard = false;
    /// <summary>
    /// Only the mask click sets this, and only Show's wait loop reads it.
    /// </summary>
    private bool _isClick = false;

    public Animator Anim_Content;
    public Button Button_Mask;
    public Transform Trans_MaskInput;
    public Transform Trans_Content;
    public Image Image_Pin;
    public Text Text_Title;
    public Text Text_Content;
    public LimitedButton LimitedButton_N;
    public Image Image_FrameN;
    public Text Text_No;
    public LimitedButton LimitedButton_Y;
    public Image Image_FrameY;
    public Text Text_Yes;
    public Transform Trans_BigContent;
    public Image Image_BigPin;
    public Text Text_BigContent;
    public Button Button_Enter;
    public Text Text_Enter;

    /// <summary>
    /// Existing listeners are removed before new ones are added, so running this again does not
    /// stack duplicate handlers. Each handler only records State and plays a sound, and the waiting
    /// show method reacts on the next frame.
    /// </summary>
    protected override void Initialize()
    {
        // The panel starts hidden. The show loops poll this object's activeSelf, so switching it
        // off also ends any wait.
        Anim_Content.gameObject.SetActive(false);

        LimitedButton_Y.onClick.RemoveAllListeners();
        LimitedButton_Y.onClick.AddListener(() =>
        {
            State = EState.Yes;
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        });
        LimitedButton_N.onClick.RemoveAllListeners();
        LimitedButton_N.onClick.AddListener(() =>
        {
            State = EState.No;
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        });
        Button_Enter.onClick.RemoveAllListeners();
        Button_Enter.onClick.AddListener(OnClickEnterBtn);

        EnableKeyboard = true;
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// With the keyboard enabled this acts like pressing No. ShowOpt and ShowExplain both end their
    /// wait on any State other than None.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (EnableKeyboard)
        {
            State = EState.No;
        }
    }

    public async Task Show(string str)
    {
        await Show(new LocalizationGlobalKeyData()
        {
            InputText = str
        });
    }

    /// <summary>
    /// Hides both choice buttons, so the text is dismissed only by the mask click or by the panel
    /// being switched off.
    /// </summary>
    public async Task Show(LocalizationKeyData str)
    {
        Trans_MaskInput.gameObject.SetActive(true);
        _isClick = false;
        _RegisterButtonEven();
        State = EState.None;
        IsOpen = true;
        EnableKeyboard = true;
        LimitedButton_N.gameObject.SetActive(false);
        LimitedButton_Y.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(true);
        UIRoot.Instance.AddOpenPanel(gameObject);

        Trans_Content.gameObject.SetActive(true);
        Trans_BigContent.gameObject.SetActive(false);

        Text_Content.text = str.GetValue();
        // The listener is replaced on each call and removed after the wait, so a click on a later
        // dialog cannot set the flag for an earlier one.
        Button_Mask.onClick.RemoveAllListeners();
        Button_Mask.onClick.AddListener(() =>
        {
            OnMaskButtonClick();
        });
        // This loop checks only the click flag and the active state, not State, so Escape setting
        // No does not end it.
        while (Anim_Content.gameObject.activeSelf)
        {
            await new WaitForEndOfFrame();
            if (_isClick)
                break;
        }
        Button_Mask.onClick.RemoveAllListeners();
        Close();
    }

    public void OnMaskButtonClick()
    {
        _isClick = true;
    }

    /// <summary>
    /// Wraps each string key in LocalizationGlobalKeyData and forwards every other argument
    /// unchanged.
    /// </summary>
    public async Task ShowOpt(string contentKey, string yesButtonKey = "确定", string noButtonKey = "取消", System.Action confirmCallbak = null, System.Action cancelCallback = null, bool isReset = true, bool activeCancel = true, bool enableKeyboard = true, string titleKey = "")
    {
        await ShowOpt(new LocalizationGlobalKeyData()
        {
            InputText = contentKey
        }, new LocalizationGlobalKeyData()
        {
            InputText = yesButtonKey
        }, new LocalizationGlobalKeyData()
        {
            InputText = noButtonKey
        }, confirmCallbak, cancelCallback, isReset, activeCancel, enableKeyboard, titleKey);
    }

    public async Task ShowOpt(LocalizationKeyData contentKey, LocalizationKeyData yesButtonKey, LocalizationKeyData noButtonKey, System.Action confirmCallbak, System.Action cancelCallback, bool isReset = true, bool activeCancel = true, bool enableKeyboard = true, string titleKey = "")
    {
        // Clears hover highlights left over from a previous dialog; OnPointEnter sets them again
        // when the pointer moves over a button.
        ActiveButtonYFrame(false);
        ActiveButtonNFrame(false);

        _RegisterButtonEven();
        State = EState.None;
        IsOpen = true;
        EnableKeyboard = enableKeyboard;
        LimitedButton_N.gameObject.SetActive(true);
        LimitedButton_Y.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);
        UIRoot.Instance.AddOpenPanel(gameObject);

        Trans_Content.gameObject.SetActive(true);
        Trans_BigContent.gameObject.SetActive(false);

        // A null or empty titleKey hides the title instead of showing empty text.
        Text_Title.gameObject.SetActive(!string.IsNullOrEmpty(titleKey));
        if (!string.IsNullOrEmpty(titleKey))
        {
            GameHelper.SetLocalization(Text_Title, titleKey);
        }

        GameHelper.SetLocalization(Text_Content, contentKey);
        GameHelper.SetLocalization(Text_Yes, yesButtonKey);
        GameHelper.SetLocalization(Text_No, noButtonKey);

        // With activeCancel false only Yes is visible. Escape can still set No if the keyboard is
        // enabled, and cancelCallback then runs.
        LimitedButton_N.gameObject.SetActive(activeCancel);

        // For example, clicking Y sets State to Yes. After the next end of frame the loop breaks,
        // the panel closes and confirmCallbak is invoked.
        while (Anim_Content.gameObject.activeSelf)
        {
            await new WaitForEndOfFrame();
            if (State != EState.None)
                break;
        }
        // Hides the buttons and clears the text before closing, so the next Show starts from a
        // blank content area.
        LimitedButton_N.gameObject.SetActive(false);
        LimitedButton_Y.gameObject.SetActive(false);

        Text_Content.text = "";
        Close();
        // The panel is closed before the callback runs, so a dialog the callback opens stays open.
        // A None state here means the loop ended because the panel was hidden, so no callback is
        // invoked.
        switch (State)
        {
            case EState.Yes:
                confirmCallbak?.Invoke();
                break;
            case EState.No:
                cancelCallback?.Invoke();
                break;
        }
    }

    /// <summary>
    /// Switches to the big-content layout, whose Button_Enter handler sets State to Yes.
    /// </summary>
    public async Task ShowExplain(string contentKey, string yesButtonKey)
    {
        State = EState.None;
        IsOpen = true;
        EnableKeyboard = true;
        Anim_Content.gameObject.SetActive(true);
        UIRoot.Instance.AddOpenPanel(gameObject);

        Trans_Content.gameObject.SetActive(false);
        Trans_BigContent.gameObject.SetActive(true);

        // A null or empty yesButtonKey falls back to a fixed default key for the Enter label.
        if (string.IsNullOrEmpty(yesButtonKey))
        {
            GameHelper.SetLocalization(Text_Enter, "确认");
        }
        else
        {
            GameHelper.SetLocalization(Text_Enter, yesButtonKey);
        }

        GameHelper.SetLocalization(Text_BigContent, contentKey);

        while (Anim_Content.gameObject.activeSelf)
        {
            await new WaitForEndOfFrame();
            if (State != EState.None)
                break;
        }
        // Resets State so the Yes set by Enter does not remain visible to readers after the method
        // returns.
        State = EState.None;
        Close();
    }

    /// <summary>
    /// The HasInstance check lets this run when no AudioManager exists. In that case it skips the
    /// sound and still records Yes.
    /// </summary>
    public void OnClickEnterBtn()
    {
        if (AudioManager.HasInstance)
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        State = EState.Yes;
    }

    public void ActiveButtonNFrame(bool active)
    {
        Image_FrameN.gameObject.SetActive(active);
    }

    public void ActiveButtonYFrame(bool active)
    {
        Image_FrameY.gameObject.SetActive(active);
    }

    /// <summary>
    /// Any button other than LimitedButton_Y, including null, highlights the No frame.
    /// </summary>
    public void OnPointEnter(LimitedButton button)
    {
        if (button == LimitedButton_Y)
        {
            ActiveButtonYFrame(true);
            ActiveButtonNFrame(false);
        }
        else
        {
            ActiveButtonYFrame(false);
            ActiveButtonNFrame(true);
        }
    }

    /// <summary>
    /// Makes the same UIRoot registration call that the show methods then repeat directly.
    /// </summary>
    private void _RegisterButtonEven()
    {
        UIRoot.Instance.AddOpenPanel(gameObject);
    }

    /// <summary>
    /// Switching off Anim_Content also ends any show method still polling, and that method then
    /// calls Close itself.
    /// </summary>
    public void Close()
    {
        Trans_MaskInput.gameObject.SetActive(false);
        UIRoot.Instance.RemoveClosePanel(gameObject);
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills every field from fixed child paths under this object. If a path is renamed, Find
    /// returns null and the GetComponent call throws. The fields are set before base.Awake runs, so
    /// anything the base class does during Awake already sees them.
    /// </summary>
    protected override void Awake()
    {
        this.Anim_Content = (this.gameObject.transform.Find("Anim_Content")).GetComponent<Animator>();
        this.Button_Mask = (this.gameObject.transform.Find("Anim_Content/Button_Mask")).GetComponent<Button>();
        this.Trans_MaskInput = (this.gameObject.transform.Find("Anim_Content/Button_Mask/Trans_MaskInput")).GetComponent<Transform>();
        this.Trans_Content = (this.gameObject.transform.Find("Anim_Content/Trans_Content")).GetComponent<Transform>();
        this.Image_Pin = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Image/Image_Pin")).GetComponent<Image>();
        this.Text_Title = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Image/Text_Title")).GetComponent<Text>();
        this.Text_Content = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Image/Text_Content")).GetComponent<Text>();
        this.LimitedButton_N = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_N")).GetComponent<LimitedButton>();
        this.Image_FrameN = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_N/Image_FrameN")).GetComponent<Image>();
        this.Text_No = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_N/Text_No")).GetComponent<Text>();
        this.LimitedButton_Y = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_Y")).GetComponent<LimitedButton>();
        this.Image_FrameY = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_Y/Image_FrameY")).GetComponent<Image>();
        this.Text_Yes = (this.gameObject.transform.Find("Anim_Content/Trans_Content/Buttons/LimitedButton_Y/Text_Yes")).GetComponent<Text>();
        this.Trans_BigContent = (this.gameObject.transform.Find("Anim_Content/Trans_BigContent")).GetComponent<Transform>();
        this.Image_BigPin = (this.gameObject.transform.Find("Anim_Content/Trans_BigContent/Image_BigPin")).GetComponent<Image>();
        this.Text_BigContent = (this.gameObject.transform.Find("Anim_Content/Trans_BigContent/Text_BigContent")).GetComponent<Text>();
        this.Button_Enter = (this.gameObject.transform.Find("Anim_Content/Trans_BigContent/Buttons/Button_Enter")).GetComponent<Button>();
        this.Text_Enter = (this.gameObject.transform.Find("Anim_Content/Trans_BigContent/Buttons/Button_Enter/Text_Enter")).GetComponent<Text>();
        base.Awake();
    }
}
