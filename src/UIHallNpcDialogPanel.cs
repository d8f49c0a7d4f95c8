/*
 * Runs a hall NPC dialog box that types text out line by line, plus an AI chat input that sends
 * the player's text to a chat bot and plays the reply back in that box. Talk clears the input,
 * shows a "……" wait box and awaits the bot. Its reply callback passes the reply through
 * Run(string) into TalkDisplay, which reveals each line and then waits for a screen tap or a fixed
 * time. Taps arrive through CheckClickScreen, which Initialize registers as a touch-up listener.
 * The shared flags _isBreak, _isTalk and _isRuning, with the _optTalkKey counter, coordinate these
 * async paths: CloseChat sets the break flag and bumps the counter so that running display and
 * pending replies stop.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIHallNpcDialogPanel/UIHallNpcDialogPanel")]
[AsyncLoadEnable(false)]
public class UIHallNpcDialogPanel : PrefabSingleton<UIHallNpcDialogPanel>
{
    public Transform Trans_Content;

    public Text Text_Dialog;
    public Transform Trans_NextStepTip;

    public Transform Trans_ChatInput;

    public Button Button_CloseChatInput;
    public InputField InputField_Chat;
    public Text       Text_Chat;
    public Button     Button_SendChat;

    public UISingleOptionSwitch OptionSwitch_Chat;

    public bool IsChatInputOpen;

    public string CurrentChatKey;

    /// <summary>
    /// Taken from Trans_Content in Initialize and used to play its "Show" and "Hide" states.
    /// </summary>
    private Animator _dialogBoxAnimtor;
    /// <summary>
    /// Set by any touch-up or key press; TalkDisplay reads and clears it to skip typing or advance
    /// to the next line.
    /// </summary>
    private bool     _isClickScreen;

    /// <summary>
    /// Generation counter: CloseChat increments it and Talk captures it, so a reply that arrives
    /// after the chat was closed is not displayed.
    /// </summary>
    private int _optTalkKey;
    /// <summary>
    /// True while Talk awaits a bot reply; it blocks a second send.
    /// </summary>
    private bool _isRuning;

    /// <summary>
    /// Request to abort the current TalkDisplay; CloseChat sets it, while ShowChat and TalkDisplay
    /// clear it.
    /// </summary>
    public  bool _isBreak;
    /// <summary>
    /// Guard so only one TalkDisplay runs; an overlapping call returns immediately and shows
    /// nothing.
    /// </summary>
    private bool _isTalk;

    protected override void Awake()
    {
        // Each field is bound by child path, so renaming a child makes Find return null and
        // GetComponent throw NullReferenceException.
        Trans_Content = transform.Find("Trans_Content").GetComponent<Transform>();
        Text_Dialog = transform.Find("Trans_Content/Text_Dialog").GetComponent<Text>();
        Trans_NextStepTip = transform.Find("Trans_Content/Trans_NextStepTip").GetComponent<Transform>();
        Trans_ChatInput = transform.Find("Trans_ChatInput").GetComponent<Transform>();
        Button_CloseChatInput = transform.Find("Trans_ChatInput/Button_CloseChatInput").GetComponent<Button>();
        InputField_Chat = transform.Find("Trans_ChatInput/LayoutGroup/InputField_Chat").GetComponent<InputField>();
        Text_Chat = transform.Find("Trans_ChatInput/LayoutGroup/InputField_Chat/Text_Chat").GetComponent<Text>();
        Button_SendChat = transform.Find("Trans_ChatInput/LayoutGroup/Button_SendChat").GetComponent<Button>();
        OptionSwitch_Chat = transform.Find("Trans_ChatInput/LayoutGroup/OptionSwitch_Chat").GetComponent<UISingleOptionSwitch>();
        base.Awake();
    }

    protected override void Initialize()
    {
        this._dialogBoxAnimtor = this.Trans_Content.GetComponent<Animator>();
        this.Trans_Content.gameObject.SetActive(false);
        // Paired with the unregister in Uninitialize, so the panel stops receiving taps once it is
        // torn down.
        InputListenerManager.RegisterTouchUpEvent(this.CheckClickScreen);

        // Clearing listeners first keeps a repeated Initialize from stacking duplicate send
        // handlers.
        this.Button_SendChat.onClick.RemoveAllListeners();
        this.Button_SendChat.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            Talk(InputField_Chat.text);
        });
                
        InputField_Chat.onSubmit.RemoveAllListeners();
        InputField_Chat.onSubmit.AddListener((o) =>
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            Talk(InputField_Chat.text);
        });

        Button_CloseChatInput.onClick.RemoveAllListeners();
        Button_CloseChatInput.onClick.AddListener(CloseChat);

        // The chat data keys become the switch options; for keys ["a","b"], picking option 1 sets
        // CurrentChatKey to "b". With no keys, CurrentChatKey is left unchanged.
        var chatList = Singleton<ResManager>.Instance.AllChatDatas.Select(o => o.Key).ToList();
        OptionSwitch_Chat.Fresh(0, chatList.Count, (o) =>
        {
            CurrentChatKey = chatList[o];
        }, chatList);
        if(chatList.Count > 0)
        {
            CurrentChatKey = chatList[0];
        }

        Trans_ChatInput.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
        InputListenerManager.UnRegisterTouchUpEvent(this.CheckClickScreen);
    }

    public void ShowChat()
    {
        _SetOtherPanelActive(false);

        Trans_ChatInput.gameObject.SetActive(true);
        IsChatInputOpen = true;
        _isBreak = false;

        // GetInt returns 0 for a missing key, so the notice shows on the first open only and then
        // 1 is stored.
        if(PlayerPrefs.GetInt("AI聊天问题说明") == 0)
        {
            PrefabSingleton<UIMsgConfirmPanel>.Instance.Show("AI聊天问题说明");
            PlayerPrefs.SetInt("AI聊天问题说明", 1);
        }
    }

    public void CloseChat()
    {
        _SetOtherPanelActive(true);

        Trans_ChatInput.gameObject.SetActive(false);
        IsChatInputOpen = false;
        _isBreak = true;
        this.CloseDialog();
        // Invalidates the key captured by any Talk still in flight.
        _optTalkKey++;
    }

    public async void Talk(string str)
    {
        // Empty input is ignored, and so is any send while a reply is pending.
        if (string.IsNullOrEmpty(str) || _isRuning)
        {
            return;
        }
        _isRuning = true;

        InputField_Chat.text = "";
        this.Trans_ChatInput.gameObject.SetActive(false);
        this.ShowWait();
        // Captured before awaiting, so it can be compared with _optTalkKey once the reply comes
        // back.
        int tmpCachKey = _optTalkKey;

        try
        {
            await Singleton<OpenAIChatBot>.Instance.SendChatMeggess(CurrentChatKey, str, async (o) =>
            {
                // If the chat was closed while waiting, the reply is dropped and the input is not
                // reopened.
                if (_isBreak || !IsChatInputOpen)
                {
                    _isRuning = false;
                    return;
                }

                this.CloseDialog();
                // An empty or stale reply skips display, but the input box is still reopened
                // below.
                if (!string.IsNullOrEmpty(o) && tmpCachKey == _optTalkKey)
                {
                    await Run(o);
                    if (_isBreak || !IsChatInputOpen)
                    {
                        _isRuning = false;
                        return;
                    }
                }
                Trans_ChatInput.gameObject.SetActive(true);
            });

            _isRuning = false;
        }
        catch (System.Exception ex)
        {
            // On failure, a popup is shown, then CloseChat and the flag resets leave Talk usable
            // again.
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("An error occurred: " + ex.Message);

            CloseChat();
            _isTalk = false;
            _isRuning = false;
        }
    }

    public void CheckClickScreen()
    {
        _isClickScreen = true;
    }

    public void OnKeyDown()
    {
        this.CheckClickScreen();
    }

    public async Task Run(string str)
    {
        // The reply passes through GameHelper.ChatSection before TalkDisplay splits it on
        // newlines.
        str = GameHelper.ChatSection(str);
        await this.TalkDisplay(str);
    }

    public async Task Run(GamePlayEvent.Hall.FirstPersonDialogData data)
    {
        if (data is null)
        {
            return;
        }

        await this.TalkDisplay(data);
    }

    public async Task Run(string tarKey, float time = 0)
    {
        // The key is resolved to localized text before display.
        string str = Singleton<LocalizationHandler>.Instance.GetGlobalValue(tarKey);
        await this.TalkDisplay(str, time);
    }

    public async Task TalkDisplay(GamePlayEvent.Hall.FirstPersonDialogData data)
    {
        var str = data.Localization_DesKey.GetValue();
        await this.TalkDisplay(str, data.Time);
    }

    public bool IsTalk => this._isTalk;

    public void BreakChat(bool isBreak)
    {
        _isBreak = isBreak;
    }

    public void ShowWait()
    {
        this.Trans_NextStepTip.gameObject.SetActive(false);
        this.Trans_Content.gameObject.SetActive(true);
        this._dialogBoxAnimtor.Play("Show", 0, 0f);
        this.Text_Dialog.text = "……";
    }
    public void CloseDialog()
    {
        this.Trans_Content.gameObject.SetActive(false);
        this.Text_Dialog.text = "";
        this.Trans_NextStepTip.gameObject.SetActive(false);
    }

    public async Task TalkDisplay(string str, float time = 0.0f)
    {
        if (this._isTalk)
        {
            return;
        }
        // Clearing here means a break requested before display starts is discarded; only breaks
        // raised during display take effect.
        _isBreak = false;
        this._isTalk = true;

        this.Trans_Content.gameObject.SetActive(false);
        // Each newline starts a new page, so "Hi\nBye" is shown as two taps' worth of text.
        string[] list = str.Split('\n');
        this.Text_Dialog.text = "";
        this.Trans_NextStepTip.gameObject.SetActive(false);
        this.Trans_Content.gameObject.SetActive(true);
        this._dialogBoxAnimtor.Play("Show", 0, 0f);
        if (!_isBreak)
        {
            await new WaitForSeconds(0.3f);
        }

        for (int i = 0; i < list.Length; ++i)
        {
            this.Trans_NextStepTip.gameObject.SetActive(false);
            if (_isBreak)
            {
                break;
            }
            this._isClickScreen = false;
            string text = list[i];
            // A line with no CJK ideograph and no ASCII letter, such as "..." or "123", is not
            // typed out but still waits for a tap or the time below.
            if (!string.IsNullOrEmpty(text) && this._CheckTxtCanShow(text))
            {
                // j runs from 0 to len inclusive, so "Hi" takes three steps and the last one
                // passes the full length. Each step waits for the TextSpeed setting.
                for (int j = 0, len = text.Length; j <= len && !_isBreak; j++)
                {
                    string tmpText = GameHelper.AddAlphaTags(text, j);
                    this.Text_Dialog.text = tmpText;
                    await new WaitForSeconds(PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed);
                    // A tap while typing shows the full line and consumes that tap, so a second
                    // tap is needed to advance.
                    if (this._isClickScreen)
                    {
                        this.Text_Dialog.text = text;
                        this._isClickScreen = false;
                        break;

                    }
                }
            }

            // The tip is hidden only when a tap, or ActiveDialog(false), is already pending; in
            // that case the wait below exits at once.
            if (!this._isClickScreen)
            {
                this.Trans_NextStepTip.gameObject.SetActive(true);
            }
            // A nonzero time advances automatically after that many seconds, ignoring taps. Zero
            // polls each frame until a tap or a break.
            if (time != 0)
            {
                await new WaitForSeconds(time);
            }
            else
            {
                while (!this._isClickScreen && !_isBreak)
                {
                    await new WaitForEndOfFrame();
                }
            }
        }

        // Hide plays for 0.3s before deactivation, and an extra 0.3s pause follows only when not
        // broken.
        this._dialogBoxAnimtor.Play("Hide", 0, 0f);

        await new WaitForSeconds(0.3f);
        this.Trans_Content.gameObject.SetActive(false);
        if (!_isBreak)
        {
            await new WaitForSeconds(0.3f);
        }
        _isBreak = false;
        Trans_Content.gameObject.SetActive(false);
        // Cleared last so that a new TalkDisplay can only start after the box is fully hidden.
        this._isTalk = false;
    }

    /// <summary>
    /// ActiveDialog(false) marks a pending click, so the current wait advances; ActiveDialog(true)
    /// clears it.
    /// </summary>
    public void ActiveDialog(bool acitve)
    {
        this._isClickScreen = !acitve;
    }

    /// <summary>
    /// Opening chat (false) closes the option panel and hides the blind and room contents. Closing
    /// (true) re-shows those contents but does not reopen the option panel.
    /// </summary>
    private void _SetOtherPanelActive(bool active)
    {
        if (PrefabSingleton<UIOptionOperationPanel>.HasInstance)
        {
            if (PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
            {
                Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
            }
        }

        if (PrefabSingleton<UISceneBlindPanel>.HasInstance)
        {
            if (PrefabSingleton<UISceneBlindPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UISceneBlindPanel>.Instance.Anim_Content.gameObject.SetActive(active);
            }
        }

        if (PrefabSingleton<UIPersonRoomPanel>.HasInstance)
        {
            if (PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIPersonRoomPanel>.Instance.Anim_Content.gameObject.SetActive(active);
            }
        }
    }

    private bool _CheckTxtCanShow(string tarStr)
    {
        for (int i = 0; i < tarStr.Length; i++)
        {
            // Each character is tested against the CJK Unified Ideographs range, then against
            // ASCII upper and lower case letters; the first match returns true.
            if (Regex.IsMatch(tarStr[i].ToString(), "[\u4e00-\u9fbb]+"))
            {
                return true;
            }
            else if (tarStr[i] >= 'A' && tarStr[i] <= 'Z')
            {
                return true;
            }
            else if (tarStr[i] >= 'a' && tarStr[i] <= 'z')
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Same as CloseChat, so closing also aborts display and invalidates pending replies.
    /// </summary>
    public void Close()
    {
        CloseChat();
    }

}
