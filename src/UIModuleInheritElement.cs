/*
 * One entry in a module-inheritance list that shows a module's name, cover and inheritance state.
 * The first Fresh takes its ScrollRect from UICreateCharacterPanel, shows a fixed state key, and
 * makes the button open UIModuleEndingPanel for the module. The second Fresh takes callbacks, a
 * ScrollRect and a state key from the caller, and makes the button call back through ClickEvent.
 * Both are async void and finish after the cover load, so callers cannot await them.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIModuleInheritElement : MonoBehaviour
{
    #region ComponentAutoGenerate

    public Transform Trans_Info;
    public Image Image_Frame;
    public Image Image_Inherit;
    public Image Image_Module;
    public Text Text_Name;
    public Text Text_State;
    public Button Button_Click;

    #endregion

    /// <summary>
    /// Null marks an empty slot: Fresh then hides Trans_Info and skips the name, cover and button
    /// setup.
    /// </summary>
    public StoryModuleData CurModuleData = null;

    private ScrollRect _scrollRect;
    public UnityAction<StoryModuleData> ClickEvent = null;
    public UnityAction<UIModuleInheritElement> SelectCallBack = null;

    public async void Fresh(StoryModuleData moduleData)
    {
        // This overload always uses the create-character panel's module-inherit scroll view for
        // drag forwarding.
        _scrollRect = PrefabSingleton<UICreateCharacterPanel>.Instance.ScrollView_ModuleInherit;
        Button_Click.gameObject.SetActive(true);
        CurModuleData = moduleData;
        Image_Inherit.gameObject.SetActive(false);
        // The state starts as a fixed key with Image_Inherit hidden; a caller can change it later
        // through SetState.
        SetState(new LocalizationGlobalKeyData()
        {
            TarKey = "未继承",
            InputText = "未继承"
        }, false);

        Trans_Info.gameObject.SetActive(CurModuleData != null);
        // Cleared first so a module without a localized name does not show the previous module's
        // name.
        Text_Name.text = "";
        if (CurModuleData != null)
        {
            Sprite cover = null;
            if (CurModuleData.Config.IntroduceConfig != null)
            {
                if (CurModuleData.Config.IntroduceConfig.Localization_Name != null)
                {
                    GameHelper.SetLocalization(Text_Name, CurModuleData.Config.IntroduceConfig.Localization_Name);
                }

                if (CurModuleData.Config.IntroduceConfig.ModuleCoverReference != null)
                {
                    // The cover arrives through the callback. If it stays null, Image_Module is
                    // disabled instead of showing an empty sprite.
                    await ResourceLibraryHelper.GetResLoad(CurModuleData.Config.IntroduceConfig.ModuleCoverReference,
                        o => { cover = o; });
                }
            }

            Image_Module.enabled = cover != null;
            Image_Module.sprite = cover;

            // Listeners are swapped only after the cover load finishes, so until then any listener
            // from an earlier Fresh stays attached.
            Button_Click.onClick.RemoveAllListeners();
            Button_Click.onClick.AddListener(() =>
            {
                OnClick();
            });
        }
    }
    
    /// <summary>
    /// Same steps as the first overload, but the button calls OnButtonClick, which hands
    /// CurModuleData to the caller's clickEvent.
    /// </summary>
    public async void Fresh(StoryModuleData moduleData, UnityAction<StoryModuleData> clickEvent, UnityAction<UIModuleInheritElement> selectCallBack, ScrollRect scrollRect, LocalizationKeyData keyData)
    {
        SelectCallBack = selectCallBack;
        ClickEvent = clickEvent;
        _scrollRect = scrollRect;
        Button_Click.gameObject.SetActive(true);
        CurModuleData = moduleData;
        Image_Inherit.gameObject.SetActive(false);
        SetState(keyData, false);

        Trans_Info.gameObject.SetActive(CurModuleData != null);
        Text_Name.text = "";
        if (CurModuleData != null)
        {
            Sprite cover = null;
            if (CurModuleData.Config.IntroduceConfig != null)
            {
                if (CurModuleData.Config.IntroduceConfig.Localization_Name != null)
                {
                    GameHelper.SetLocalization(Text_Name, CurModuleData.Config.IntroduceConfig.Localization_Name);
                }

                if (CurModuleData.Config.IntroduceConfig.ModuleCoverReference != null)
                {
                    await ResourceLibraryHelper.GetResLoad(CurModuleData.Config.IntroduceConfig.ModuleCoverReference,
                        o => { cover = o; });
                }
            }

            Image_Module.enabled = cover != null;
            Image_Module.sprite = cover;

            Button_Click.onClick.RemoveAllListeners();
            Button_Click.onClick.AddListener(() =>
            {
                OnButtonClick();
            });
        }
    }
    

    public void OnButtonClick()
    {
        ClickEvent?.Invoke(CurModuleData);
    }

    /// <summary>
    /// Hides the frame, info block and button and removes its listeners, so the slot shows no data
    /// and ignores clicks until the next Fresh.
    /// </summary>
    public void SetEmpty()
    {
        Clear();
        Trans_Info.gameObject.SetActive(false);
        Button_Click.gameObject.SetActive(false);
        Button_Click.onClick.RemoveAllListeners();
    }

    public void OnClick()
    {
        PrefabSingleton<UIModuleEndingPanel>.Instance.Open(CurModuleData, true, false);
    }

    public void OnSelected()
    {
        SelectCallBack?.Invoke(this);
    }

    /// <summary>
    /// active shows or hides Image_Inherit; the state key is localized into Text_State either way.
    /// </summary>
    public void SetState(LocalizationKeyData stateKey, bool active = false)
    {
        Image_Inherit.gameObject.SetActive(active);
        GameHelper.SetLocalization(Text_State, stateKey);
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void Clear()
    {
        ActiveFrame(false);
    }

    /// <summary>
    /// These forwarders pass pointer drag and scroll events to the ScrollRect set by the last
    /// Fresh, so dragging on the button still scrolls the list.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    #region AutoGenerate

    /// <summary>
    /// Child paths start under BG. A missing path makes GetComponent throw on the null result of
    /// Find.
    /// </summary>
    public void Awake()
    {
        Trans_Info = this.gameObject.transform.Find("BG/Trans_Info").GetComponent<Transform>();
        Image_Frame = this.gameObject.transform.Find("BG/Trans_Info/Image_Frame").GetComponent<Image>();
        Image_Inherit = this.gameObject.transform.Find("BG/Trans_Info/Image_Inherit").GetComponent<Image>();
        Image_Module = this.gameObject.transform.Find("BG/Trans_Info/moduleAvatar/Image_Module").GetComponent<Image>();
        Text_Name = this.gameObject.transform.Find("BG/Trans_Info/text/Text_Name").GetComponent<Text>();
        Text_State = this.gameObject.transform.Find("BG/Trans_Info/text/Text_State").GetComponent<Text>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
    }

    #endregion
}
