/*
 * A singleton panel with two input modes. The full mode takes a typed integer and enables Confirm
 * only for values within an inclusive range; the small mode shows a number between two callback
 * buttons. Open and OpenSmallInput each register the panel with UIRoot and set IsOpen, and Close
 * unregisters it and hides the highlight frames. The input listener keeps _inputResult current,
 * and OnConfirmClick passes it to the caller before closing. Clicks are ignored while the
 * relation-select, dice or narrator panel is open.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UICommonInputPanel/UICommonInputPanel", false)]
[AsyncLoadEnable(false)]
public class UICommonInputPanel : PrefabSingleton<UICommonInputPanel>
{
    /// <summary>
    /// Guards re-entry: both open methods return early while it is set, and Close returns early
    /// while it is not.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Inclusive bounds from Open; _UpdateButtonOnInputValueChanged checks typed values against
    /// them.
    /// </summary>
    private int _min;
    private int _max;
    /// <summary>
    /// Holds the last in-range value and is 0 otherwise. It is reset on every open and every edit,
    /// so calling OnConfirmClick with no valid input passes 0.
    /// </summary>
    private int _inputResult;
    /// <summary>
    /// Set only by Open; OpenSmallInput leaves it unchanged.
    /// </summary>
    private UnityAction<int> _clickCallback;

    /// <summary>
    /// These references are reassigned in Awake by child path, so inspector values are replaced at
    /// startup.
    /// </summary>
    public Animator Anim_Content;
    public Transform Trans_Content;
    public Transform Trans_Root;
    public Text Text_Title;
    public Text Text_Description;
    public InputField InputField_Input;
    public Image Image_InputFrame;
    public Button Button_Confirm;
    public Text Text_Confirm;
    public Transform Trans_ButtonMask;
    public Image Image_ConfirmFrame;
    public Transform Trans_SmallContent;
    public UIImageSwitch ImageSwitch_BgSwitch;
    public Text Text_SmallInputTxt;
    public InputField InputField_SmallInput;
    public Button Button_LeftBtn;
    public Text Text_LeftConfirm;
    public Transform Trans_LeftButtonMask;
    public Image Image_LeftFrame;
    public Button Button_RightBtn;
    public Text Text_RightConfirm;
    public Transform Trans_RightButtonMask;
    public Image Image_RightFrame;
    
    protected override void Initialize()
    {
        base.Initialize();
        // Starts with the small mode hidden; each open method then chooses which content is shown.
        Trans_SmallContent.gameObject.SetActive(false);
    }

    public void OnConfirmClick()
    {
        // Ignored while another modal panel is open, so neither the sound nor the callback runs.
        if (_isDice) return;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The callback runs before Close, so it still sees IsOpen as true. If it closes the panel
        // itself, the IsOpen check below stops a second Close.
        _clickCallback?.Invoke(_inputResult);
        if (IsOpen)
        {
            Close();
        }
    }

    public void Open(string title, string desc, int min, int max, Vector3 pos, UnityAction<int> clickCallback,
        UnityAction<string> inputCallback = null, ETipAlignmentType alignmentType = ETipAlignmentType.RightCenter)
    {
        // A second Open while either mode is showing is dropped, and its callbacks are discarded.
        if(IsOpen) return;
        _inputResult = 0;
        IsOpen = true;
        _clickCallback = clickCallback;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        Trans_Content.gameObject.SetActive(true);
        Trans_SmallContent.gameObject.SetActive(false);
        Trans_ButtonMask.gameObject.SetActive(true);
        
        // Listeners are cleared before adding so repeated opens do not stack handlers. Confirm
        // starts disabled until a valid value is typed.
        Button_Confirm.onClick.RemoveAllListeners();
        Button_Confirm.onClick.AddListener(() => OnConfirmClick());
        Button_Confirm.interactable = false;
        InputField_Input.onValueChanged.RemoveAllListeners();
        // Forwards the raw text to the optional inputCallback first, then revalidates.
        InputField_Input.onValueChanged.AddListener((string o) =>
        {
            inputCallback?.Invoke(o);
            _UpdateButtonOnInputValueChanged(o);
        });

        // The listener is already attached, so clearing a previous non-empty text fires it once
        // with "". That path returns before reading _min and _max, so assigning them afterwards is
        // still safe.
        InputField_Input.text = "";
        _min = min;
        _max = max;
        // Title and description are hidden when null or empty.
        Text_Title.gameObject.SetActive(!string.IsNullOrEmpty(title));
        Text_Title.text = title;
        Text_Description.gameObject.SetActive(!string.IsNullOrEmpty(desc));
        Text_Description.text = desc;
        Text_Confirm.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("确定");

        // Positioning runs after the texts are set, so the layout rebuild measures the final size.
        FreshPos(pos, alignmentType);
    }

    public void OpenSmallInput(string title, string leftKey, string rightKey, int number,
         bool inputEnable, bool showLeftMask, UnityAction leftCallBack, UnityAction rightCallBack)
    {
        // Unlike Open, this never touches _clickCallback, InputField_Input or the Confirm mask.
        if(IsOpen) return;
        
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        _inputResult = 0;
        IsOpen = true;
        Trans_Content.gameObject.SetActive(false);
        Trans_SmallContent.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);

        // Both setters do nothing while IsOpen is false, which is why IsOpen is set above before
        // these calls.
        SetSmallLeftMask(showLeftMask);
        InputField_SmallInput.interactable = inputEnable;
        SetSmallInputText(number.ToString());
        GameHelper.SetLocalization(Text_SmallInputTxt, title);
        GameHelper.SetLocalization(Text_LeftConfirm, leftKey);
        GameHelper.SetLocalization(Text_RightConfirm, rightKey);

        Button_LeftBtn.onClick.RemoveAllListeners();
        // Handlers are replaced on each open, and _isDice is read at click time, not at open time.
        Button_LeftBtn.onClick.AddListener(() =>
        {
            if (_isDice) return;
            leftCallBack?.Invoke();
        });
        Button_RightBtn.onClick.RemoveAllListeners();
        Button_RightBtn.onClick.AddListener(() =>
        {
            if (_isDice) return;
            rightCallBack?.Invoke();
        });
    }

    /// <summary>
    /// True while any of the three listed panels reports IsOpen.
    /// </summary>
    private bool _isDice
    {
        get
        {
            if (PrefabSingleton<UIRelationSelectPanel>.Instance.IsOpen ||
                PrefabSingleton<UIDicePanel>.Instance.IsOpen ||
                PrefabSingleton<UINarratorPanel>.Instance.IsOpen) return true;
            
            return false;
        }
    }
    
    public void Close()
    {
        // Only Anim_Content is hidden. The active states of Trans_Content and Trans_SmallContent
        // are left for the next open to set.
        if (!IsOpen) return;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
        ActiveInputFrame(false);
        ActiveConfirmFrame(false);
        ActiveLeftFrame(false);
        ActiveRightFrame(false);
        IsOpen = false;
    }
    

    public void OnKeyDownEscape()
    {
        Close();
    }

    public void FreshPos(Vector3 pos, ETipAlignmentType alignmentType)
    {
        // Layouts are rebuilt after moving so that Trans_Root's sizeDelta reflects the current
        // text before it is used.
        Trans_Content.position = pos;
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_Content as RectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_Root.GetComponent<RectTransform>());
        Vector2 rectvect = Trans_Root.GetComponent<RectTransform>().sizeDelta;
        Vector2 addvect = Vector2.zero;
        // Shifts the content by half the root's size toward the chosen side. For example, a
        // sizeDelta of (400, 200) with RightTop gives an offset of (200, 100), and LeftBottom
        // gives (-200, -100). Center and any unlisted value give no shift.
        switch (alignmentType)
        {
            case ETipAlignmentType.LeftCenter:
                addvect.x = rectvect.x * 0.5f * -1;
                break;
            case ETipAlignmentType.LeftTop:
                addvect.x = rectvect.x * 0.5f * -1;
                addvect.y = rectvect.y * 0.5f;
                break;
            case ETipAlignmentType.LeftBottom:
                addvect.x = rectvect.x * 0.5f * -1;
                addvect.y = rectvect.y * 0.5f * -1;
                break;
            case ETipAlignmentType.RightCenter:
                addvect.x = rectvect.x * 0.5f;
                break;
            case ETipAlignmentType.RightTop:
                addvect.x = rectvect.x * 0.5f;
                addvect.y = rectvect.y * 0.5f;
                break;
            case ETipAlignmentType.RightBottom:
                addvect.x = rectvect.x * 0.5f;
                addvect.y = rectvect.y * 0.5f * -1;
                break;
            case ETipAlignmentType.TopCenter:
                addvect.y = rectvect.y * 0.5f;
                break;
            case ETipAlignmentType.BottomCenter:
                addvect.y = rectvect.y * 0.5f * -1;
                break;
            case ETipAlignmentType.Center:
                break;
        }

        // Adding the negated z to z sets the local z to 0 while x and y receive the offset.
        Trans_Content.localPosition = Trans_Content.localPosition + new Vector3(addvect.x, addvect.y, Trans_Content.localPosition.z * -1);
    }

    /// <summary>
    /// Worked case with min 1 and max 10: "5" enables Confirm and stores 5; "12", "abc", "" and an
    /// overflowing "99999999999" (TryParse fails) all leave it disabled with the result at 0. The
    /// mask is shown exactly when the button is disabled.
    /// </summary>
    private void _UpdateButtonOnInputValueChanged(string input)
    {
        _inputResult = 0;
        if (string.IsNullOrEmpty(input))
        {
            Trans_ButtonMask.gameObject.SetActive(true);
            Button_Confirm.interactable = false;
            return;
        }

        if (int.TryParse(input, out int result))
        {
            if (result >= _min && result <= _max)
            {
                _inputResult = result;
                Button_Confirm.interactable = true;
                Trans_ButtonMask.gameObject.SetActive(false);
            }
            else
            {
                Button_Confirm.interactable = false;
                Trans_ButtonMask.gameObject.SetActive(true);
            }
        }
        else
        {
            Button_Confirm.interactable = false;
            Trans_ButtonMask.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Open clears the text, so call this afterwards. The value passes through onValueChanged, so
    /// it is validated and reported to inputCallback if it differs.
    /// </summary>
    public void SetDefaultText(string text)
    {
        InputField_Input.text = text;
    }

    /// <summary>
    /// Open overwrites the description, so this takes effect only when called after it.
    /// </summary>
    public void SetDescText(string text)
    {
        Text_Description.text = text;
    }

    /// <summary>
    /// Open resets this to the localized global value, so override it after opening.
    /// </summary>
    public void SetConfirmButtonText(string text)
    {
        Text_Confirm.text = text;
    }

    public void SetSmallInputText(string text)
    {
        // Ignored while closed, so call this only after OpenSmallInput.
        if (!IsOpen) return;
        InputField_SmallInput.text = text;
    }

    public void SetSmallLeftMask(bool showLeftMask)
    {
        if (!IsOpen) return;
        Trans_LeftButtonMask.gameObject.SetActive(showLeftMask);
    }

    /// <summary>
    /// Moves UI selection to Confirm, for example once typing finishes.
    /// </summary>
    public void OnInputCompletely()
    {
        Button_Confirm.Select();
    }

    /// <summary>
    /// The frame is shown only through calls like this; Close hides all four frames.
    /// </summary>
    public void ActiveInputFrame(bool active)
    {
        Image_InputFrame.gameObject.SetActive(active);
    }
    
    public void ActiveConfirmFrame(bool active)
    {
        Image_ConfirmFrame.gameObject.SetActive(active);
    }

    public void ActiveLeftFrame(bool active)
    {
        Image_LeftFrame.gameObject.SetActive(active);
    }

    public void ActiveRightFrame(bool active)
    {
        Image_RightFrame.gameObject.SetActive(active);
    }

    protected override void Awake()
    {
        // Each path must match the prefab hierarchy, because a missing child makes Find return
        // null and GetComponent then throws. base.Awake runs only after every reference is set.
        Transform root = gameObject.transform;
        Anim_Content = root.Find("Anim_Content").GetComponent<Animator>();
        Trans_Content = root.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        Trans_Root = root.Find("Anim_Content/Trans_Content/Trans_Root").GetComponent<Transform>();
        Text_Title = root.Find("Anim_Content/Trans_Content/Trans_Root/Text_Title").GetComponent<Text>();
        Text_Description = root.Find("Anim_Content/Trans_Content/Trans_Root/Text_Description").GetComponent<Text>();
        InputField_Input = root.Find("Anim_Content/Trans_Content/Trans_Root/InputField_Input").GetComponent<InputField>();
        Image_InputFrame = root.Find("Anim_Content/Trans_Content/Trans_Root/InputField_Input/Image_InputFrame").GetComponent<Image>();
        Button_Confirm = root.Find("Anim_Content/Trans_Content/Trans_Root/Button_Confirm").GetComponent<Button>();
        Text_Confirm = root.Find("Anim_Content/Trans_Content/Trans_Root/Button_Confirm/Text_Confirm").GetComponent<Text>();
        Trans_ButtonMask = root.Find("Anim_Content/Trans_Content/Trans_Root/Button_Confirm/Trans_ButtonMask").GetComponent<Transform>();
        Image_ConfirmFrame = root.Find("Anim_Content/Trans_Content/Trans_Root/Button_Confirm/Image_ConfirmFrame").GetComponent<Image>();
        Trans_SmallContent = root.Find("Anim_Content/Trans_SmallContent").GetComponent<Transform>();
        ImageSwitch_BgSwitch = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch").GetComponent<UIImageSwitch>();
        Text_SmallInputTxt = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Text_SmallInputTxt").GetComponent<Text>();
        InputField_SmallInput = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/InputField_SmallInput").GetComponent<InputField>();
        Button_LeftBtn = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_LeftBtn").GetComponent<Button>();
        Text_LeftConfirm = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_LeftBtn/Text_LeftConfirm").GetComponent<Text>();
        Trans_LeftButtonMask = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_LeftBtn/Trans_LeftButtonMask").GetComponent<Transform>();
        Image_LeftFrame = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_LeftBtn/Image_LeftFrame").GetComponent<Image>();
        Button_RightBtn = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_RightBtn").GetComponent<Button>();
        Text_RightConfirm = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_RightBtn/Text_RightConfirm").GetComponent<Text>();
        Trans_RightButtonMask = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_RightBtn/Trans_RightButtonMask").GetComponent<Transform>();
        Image_RightFrame = root.Find("Anim_Content/Trans_SmallContent/ImageSwitch_BgSwitch/Button_RightBtn/Image_RightFrame").GetComponent<Image>();
        base.Awake();
    }
}
