/*
 * Runs a panel whose name list scrolls upward on its own until the list reaches the bottom, the
 * player touches the screen, or a manual scroll is requested. Open records whether the panel was
 * opened from the login flow, and that flag decides whether the room backdrop and music appear and
 * where the return button leads after Close. A move counter ties each scrolling loop to one
 * opening, so Close or a later Open stops any older loop. The panel also turns the rows of the
 * PlayerMessage localization sheet into a run of readable pages with next and leave options, and
 * hands them to BattleHelper.Action.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIDevListPanel/UIDevListPanel", false)]
[AsyncLoadEnable(false)]
public class UIDevListPanel : PrefabSingleton<UIDevListPanel>
{
    #region 字段
    /// <summary>
    /// Guards Open and Close so that a repeated call in the same state does nothing.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Set by any touch or manual scroll. While true, MoveContent's loop ends. Open resets it to
    /// false.
    /// </summary>
    public bool IsStopPlay;
    /// <summary>
    /// Upward distance, in world units per second, that MoveContent moves the name list.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Remembered from Open. It picks where OnKeyDownEscape goes after the panel closes.
    /// </summary>
    bool _isLogin;
    /// <summary>
    /// Generation counter. MoveContent captures a fresh value, and Close increments it, so a loop
    /// whose captured value no longer matches stops.
    /// </summary>
    int _moveId;
    public AudioClipData Bgm;
    #endregion
    #region 组件
    public Animator Anim_Content;
    public Transform Trans_Room;
    public Transform Trans_Top;
    public Button Button_Return;
    public Animator Anim_Bratavan;
    public Animator Anim_Privirix;
    public Text Text_1;
    public Text Text_2;
    public Text Text_3;
    public Text Text_4;
    public Text Text_5;
    public Text Text_6;
    public Text Text_7;
    public Text Text_8;
    public Text Text_9;
    public ScrollRect ScrollView_List;
    public Transform Trans_NameList;
    public Transform Trans_Message;
    public Text Text_ListTitile;
    public Transform Trans_DesignContent;
    public Text Text_Design;
    public Button Button_Jallera;
    public Button Button_Privirix;
    public Transform Trans_PublishContent;
    public Text Text_Publish;
    public Transform Trans_ProgrammerContent;
    public Text Text_Programmer;
    public Transform Trans_ArtContent;
    public Text Text_Art;
    public Transform Trans_Translate;
    public Text Text_Translate;
    public Transform Trans_Charactervoice;
    public Text Text_Charactervoice;
    public Transform Trans_UsingContent;
    public Text Text_Using;
    public Transform Trans_ThanksContent;
    public Text Text_Thanks;
    public Button Button_BackBtn;
    #endregion
    #region 方法
    protected override void Awake()
    {
        // Every child is found by its hierarchy path, so renaming or moving a node in the prefab
        // makes Find return null and the GetComponent call after it fail. The lookups run before
        // base.Awake.
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Room = transform.Find("Anim_Content/Trans_Room").GetComponent<Transform>();
        Trans_Top = transform.Find("Anim_Content/Trans_Top").GetComponent<Transform>();
        Button_Return = transform.Find("Anim_Content/Trans_Top/Button_Return").GetComponent<Button>();
        Anim_Bratavan = transform.Find("Anim_Content/Avatar/Anim_Bratavan").GetComponent<Animator>();
        Anim_Privirix = transform.Find("Anim_Content/Avatar/Anim_Privirix").GetComponent<Animator>();
        Text_1 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_1").GetComponent<Text>();
        Text_2 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_2").GetComponent<Text>();
        Text_3 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_3").GetComponent<Text>();
        Text_4 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_4").GetComponent<Text>();
        Text_5 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_5").GetComponent<Text>();
        Text_6 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_6").GetComponent<Text>();
        Text_7 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_7").GetComponent<Text>();
        Text_8 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_8").GetComponent<Text>();
        Text_9 = transform.Find("Anim_Content/Avatar/Anim_Privirix/Text_9").GetComponent<Text>();
        ScrollView_List = transform.Find("Anim_Content/ScrollView_List").GetComponent<ScrollRect>();
        Trans_NameList = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList").GetComponent<Transform>();
        Trans_Message = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message").GetComponent<Transform>();
        Text_ListTitile = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Text_ListTitile").GetComponent<Text>();
        Trans_DesignContent = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_DesignContent").GetComponent<Transform>();
        Text_Design = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_DesignContent/Text_Design").GetComponent<Text>();
        Button_Jallera = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_DesignContent/Text_Design/Button_Jallera").GetComponent<Button>();
        Button_Privirix = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_DesignContent/Text_Design/Button_Privirix").GetComponent<Button>();
        Trans_PublishContent = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_PublishContent").GetComponent<Transform>();
        Text_Publish = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_PublishContent/Text_Publish").GetComponent<Text>();
        Trans_ProgrammerContent = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_ProgrammerContent").GetComponent<Transform>();
        Text_Programmer = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_ProgrammerContent/Text_Programmer").GetComponent<Text>();
        Trans_ArtContent = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_ArtContent").GetComponent<Transform>();
        Text_Art = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_ArtContent/Text_Art").GetComponent<Text>();
        Trans_Translate = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_Translate").GetComponent<Transform>();
        Text_Translate = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_Translate/Text_Translate").GetComponent<Text>();
        Trans_Charactervoice = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_Charactervoice").GetComponent<Transform>();
        Text_Charactervoice = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_Charactervoice/Text_Charactervoice").GetComponent<Text>();
        Trans_UsingContent = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_UsingContent").GetComponent<Transform>();
        Text_Using = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_UsingContent/Text_Using").GetComponent<Text>();
        Trans_ThanksContent = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_ThanksContent").GetComponent<Transform>();
        Text_Thanks = transform.Find("Anim_Content/ScrollView_List/Viewport/Trans_NameList/Trans_Message/Trans_ThanksContent/Text_Thanks").GetComponent<Text>();
        Button_BackBtn = transform.Find("Anim_Content/Button_BackBtn").GetComponent<Button>();
        base.Awake();
    }
    protected override void Initialize()
    {
        // Listeners are cleared before being added, so running Initialize again does not stack
        // duplicate handlers on the same button.
        Button_BackBtn.onClick.RemoveAllListeners();
        Button_BackBtn.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Close();
        });
        Button_Jallera.onClick.RemoveAllListeners();
        Button_Jallera.onClick.AddListener(() =>
        {
            if (!Anim_Bratavan.gameObject.activeSelf)
            {
                Anim_Bratavan.gameObject.SetActive(true);
            }
            else
            {
                // When the avatar is already shown, it is turned off and on again. Re-enabling the
                // GameObject restarts its Animator from the default state, so each click replays
                // the animation.
                Anim_Bratavan.gameObject.SetActive(false);
                Anim_Bratavan.gameObject.SetActive(true);
            }
        });
        Button_Privirix.onClick.RemoveAllListeners();
        Button_Privirix.onClick.AddListener(() =>
        {
            if (!Anim_Privirix.gameObject.activeSelf)
            {
                Anim_Privirix.gameObject.SetActive(true);
            }
            else
            {
                Anim_Privirix.gameObject.SetActive(false);
                Anim_Privirix.gameObject.SetActive(true);
            }
        });
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() =>
        {
            OnKeyDownEscape();
        });
        // The content starts hidden. The touch handler stays registered until Uninitialize removes
        // it, so a touch sets IsStopPlay even while the panel is closed. Open resets that flag.
        Anim_Content.gameObject.SetActive(false);
        InputListenerManager.RegisterTouchDownEvent(_Click);
    }
    protected override void Uninitialize()
    {
        InputListenerManager.UnRegisterTouchDownEvent(_Click);
    }
    void _Click()
    {
        IsStopPlay = true;
    }
    public async void OnKeyDownEscape()
    {
        // Close runs first, so the panel is already hidden before the next screen is shown.
        Close();
        if (!_isLogin)
        {
            PrefabSingleton<UIPersonRoomPanel>.Instance.LeaveRoom(true);
        }
        else
        {
            // The panel was opened from login, so the return goes back to the login panel rather
            // than leaving the room.
            await PrefabSingleton<UILoginPanel>.Instance.Open();
        }
    }
    /// <summary>
    /// 打开UI面板
    /// </summary>
    public void Open(bool isLogin = false)
    {
        if (IsOpen)
        {
            return;
        }
        // The room backdrop appears only for the login path. For that path the music fades in over
        // one second and the login panel is closed.
        Trans_Room.gameObject.SetActive(isLogin);
        if (isLogin)
        {
            PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(Bgm, 1f);
            PrefabSingleton<UILoginPanel>.Instance.Close();
        }
        _isLogin = isLogin;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        IsOpen = true;
        // Clearing the stop flag and putting the list back at the top (normalized position 1) lets
        // the auto-scroll run from the beginning on every opening.
        IsStopPlay = false;
        ScrollView_List.verticalNormalizedPosition = 1;
        Anim_Content.gameObject.SetActive(true);
        // The task is not awaited, so Open returns at once while the list keeps scrolling over the
        // following frames.
        MoveContent();
    }
    /// <summary>
    /// 关闭UI面板
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }
        Trans_Room.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        IsOpen = false;
        // Bumping the counter makes any running MoveContent loop see a mismatched id on its next
        // check and stop.
        _moveId++;
        _ActiveAnim(false);
        Anim_Content.gameObject.SetActive(false);
    }

    void _ActiveAnim(bool active)
    {
        Anim_Bratavan.gameObject.SetActive(active);
        Anim_Privirix.gameObject.SetActive(active);
    }

    public async Task MoveContent()
    {
        // Each call takes a new id, so starting a new loop makes every earlier loop end at its
        // next check.
        int id = ++_moveId;
        // The loop ends when the scroll view reaches the bottom (normalized position 0), when a
        // touch or manual scroll sets IsStopPlay, or when Close or a newer call changes _moveId.
        while(ScrollView_List.verticalNormalizedPosition>0 && !IsStopPlay && id == _moveId)
        {
            // Example: with Speed 50 and deltaTime 0.02, the list rises by 1 world unit on each
            // step.
            Trans_NameList.position = new Vector3(Trans_NameList.position.x, Trans_NameList.position.y + Speed * Time.deltaTime, Trans_NameList.position.z);
            await new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Builds one page per message in the slice from index to index plus count. Each page is screen
    /// text that waits for a click, with a close-up image, the message as its body, and a localized
    /// title numbered by position. The whole sequence is then awaited through BattleHelper.Action
    /// on element. An empty slice still calls the action, with no contents.
    /// </summary>
    public async Task AcitvePlayerMessage(int index,int count,MOD_Entity_BaseUnit element)
    {
        var acts = _GetPlayerMessages(index, count);
        var actionData = new GamePlayEvent.BranchContent();
        actionData.SceneSprite = "UI/Textures/Icon/Backdrop/dialogue_god_common_bg";
        for (int i = 0; i < acts.Count; i++)
        {
            GamePlayEvent.ShowContent tempShowContent = new GamePlayEvent.ShowContent()
        {

            IsScreenTextShow = true,
            IsCloseScreenWaitClick = true
        };

        // 设置 UI 跟踪组件
        tempShowContent.TrackReference = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.CloseUp,
            Key = "closeUp_book_2"
        };

        // 设置描述组件
        tempShowContent.Localization_ShowDesList.Add(new LocalizationGlobalKeyData()
        { InputText = acts[i].Information });

        // The title format receives i, the zero-based position within the slice, not the sheet row
        // number. Example: with index 5, the first page gets 0.
        tempShowContent.OverrideTitle = new LocalizationGlobalKeyData { InputText = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("留言名册标题", ""), i) };

        // 选项
        GamePlayEvent.OptionData exitOption = new GamePlayEvent.OptionData() { };
        GamePlayEvent.OptionData anotherOption = new GamePlayEvent.OptionData();

        anotherOption.Localization_Description = new LocalizationGlobalKeyData { InputText = "查看下一本名册" };
        exitOption.Localization_Description = new LocalizationGlobalKeyData { InputText = "离开书架" };

        // The leave option ends the event through LeaveEventOption. The other option carries a
        // CallbackOption.
        exitOption.ConfigFuncs.Add(new GamePlayEvent.LeaveEventOption { });
        anotherOption.ConfigFuncs.Add(new GamePlayEvent.CallbackOption
        {
            Callback = () =>
            {

            }
        });


        // Options are assigned by index, so Options must already hold at least two entries. Every
        // page except the last offers the next-book option first and leave second. The last page
        // puts leave in both slots.
        if (i != acts.Count - 1)
        {
            tempShowContent.Options[0] = anotherOption;
            tempShowContent.Options[1] = exitOption;
        }
        else
        {
            // 设置选项
            tempShowContent.Options[0] = exitOption;
            tempShowContent.Options[1] = exitOption;
        }

        actionData.Contents.Add(tempShowContent);
        }

        await BattleHelper.Action(actionData, element);
    }

    List<PlayerMessage> _GetPlayerMessages(int index,int Count)
    {
        List<PlayerMessage> messages = new List<PlayerMessage>();
        // Every row of the sheet is read and converted before the slice is taken. Information
        // takes the text for the current language, and PlayerName is set to an empty string.
        var sheds = Singleton<LocalizationHandler>.Instance.GetSheetValues("PlayerMessage");

        for (int i = 0; i < sheds.Count; i++)
        {
            var localsheet =  sheds[i];

            PlayerMessage temp = new PlayerMessage();
            temp.PlayerName = "";
            temp.Information = localsheet.GetValue(Singleton<LocalizationHandler>.Instance.CurrentLanguage);
               
            messages.Add(temp);
        }

        List<PlayerMessage> playerMessages = new List<PlayerMessage>();

        // Keeps rows i where index is at most i and i is below index plus Count. Example: with 10
        // rows, index 3 and Count 4 give rows 3 to 6, while index 8 and Count 4 give only rows 8
        // and 9. A Count of zero or less, or an index at or past the end, returns an empty list.
        for (int i = index; i < messages.Count; i++)
        {
            if (i < index + Count)
                playerMessages.Add(messages[i]);
        }

        return playerMessages;
    }
    /// <summary>
    /// 上滑
    /// </summary>
    public void ScrollUp()
    {
        _OnScrollMove(true);
    }
    /// <summary>
    /// 下滑
    /// </summary>
    public void ScrollDown()
    {
        _OnScrollMove(false);
    }
    private void _OnScrollMove(bool up)
    {
        // A manual scroll stops the auto-scroll for the rest of this opening. Only the next Open
        // clears the flag.
        if (!IsStopPlay)
        {
            IsStopPlay = true;
        }
        // The step passed to UIHelper.OnScrollRectMove is plus 0.1 for up and minus 0.1 for down.
        float speed = up ? 0.1f : -0.1f;
        UIHelper.OnScrollRectMove(ScrollView_List, speed);
    }

    #endregion
}
