/*
 * Shows a modal input dialog and awaits the player's entry. It accepts free text, clamped integers
 * or numbers of up to nine characters, depending on the Open overload. Each Open overload returns
 * at once if IsOpen is set. Otherwise it installs its own onValueChanged handler, moves
 * Trans_Input to one of three anchor transforms, shows Anim_Content and registers with UIRoot. It
 * then polls each frame until _inputOver is set by a button, the end-edit hook or Escape. It
 * delivers the result to its callback and calls Close, which clears the shared flags.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Rewired;

[ResourceConfig("UI/Prefabs/UIInputNumPanel/UIInputNumPanel", false)]
[AsyncLoadEnable(false)]
public class UIInputNumPanel : PrefabSingleton<UIInputNumPanel>
{
    /// <summary>
    /// Only enforced while _isLimtInputCount is on, which the third Open overload sets.
    /// </summary>
    private int _maxInputCount = 9;
    /// <summary>
    /// Guards against a second Open while one is still waiting; set by each Open, cleared by Close.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Set by the background button and OnKeyDownEscape; cleared at the start of each Open and in
    /// Close.
    /// </summary>
    public bool IsCancelInput;

    /// <summary>
    /// Signature of _action, which ActionRun awaits with the parsed positive number.
    /// </summary>
    public delegate Task delegateSelf(int a);

    private delegateSelf _action;
    private bool _isLimtInputCount;
    private int _min;
    private int _max;
    private int _inputResult;
    private UnityAction<int> _clickCallback;
    /// <summary>
    /// The flag every Open loop polls; only Open resets it to false, Close leaves it as it is.
    /// </summary>
    private bool _inputOver;
    /// <summary>
    /// True when the last edit parsed as an int; the integer Open fires its callback only while
    /// this holds.
    /// </summary>
    private bool _isConfirm;

    public Animator Anim_Content;

    public Image Image_BlackMask;

    public Button Button_BgBtn;

    public Transform Trans_Input;

    public Text Text_Title;

    public InputField InputField_Num;

    public Text Text_Num;

    public Transform Trans_InputFrame;

    public Transform Trans_VirtulPos;

    public Transform Trans_StarSkyPos;

    public Transform Trans_OtherPos;

    /// <summary>
    /// Listeners are removed before adding so repeated initialization cannot stack duplicate
    /// handlers.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        Anim_Content.gameObject.SetActive(false);
        Button_BgBtn.onClick.RemoveAllListeners();
        // Tapping the background ends the wait as a cancel. The second and third Open overloads check
        // IsCancelInput; the first still hands back the current text.
        Button_BgBtn.onClick.AddListener(() => { _inputOver = true; IsCancelInput = true; });

        InputField_Num.onEndEdit.RemoveAllListeners();
        // Finishing an edit confirms only when no mouse button is held, so ending the edit with a
        // mouse click does not reach OnDetermineClick.
        InputField_Num.onEndEdit.AddListener((o) =>
        {
            var mouse = ReInput.controllers.Mouse;
            if (mouse.GetAnyButton())
                return;
            OnDetermineClick();
        });
        Image_BlackMask.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// Free-text variant: Standard content type, background button optional, and keyboardOpen picks
    /// Trans_VirtulPos over Trans_OtherPos.
    /// </summary>
    public async Task Open(string title, string defaultText, UnityAction<string> self, bool showBgBtn = false, bool keyboardOpen = false)
    {
        if (IsOpen)
            return;

        await new WaitForEndOfFrame();

        _inputOver = false;
        IsCancelInput = false;
        // Drops any clamping handler left by the integer overload, keeping only the length check
        // (inactive here since Close cleared _isLimtInputCount).
        InputField_Num.onValueChanged.RemoveAllListeners();
        InputField_Num.onValueChanged.AddListener(OnValueChangeInput);
        InputField_Num.text = "";
        Button_BgBtn.gameObject.SetActive(showBgBtn);
        if (!keyboardOpen)
        {
            Trans_Input.transform.position = Trans_OtherPos.position;
        }
        else
        {
            Trans_Input.transform.position = Trans_VirtulPos.position;
        }
        Text_Title.SetLocalization(title);
        IsOpen = true;
        UIRoot.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        InputField_Num.contentType = InputField.ContentType.Standard;
        // Keyboard focus is given only when no joystick is in use.
        if (!MonoSingleton<KeyboardEventManager>.Instance.IsJoyStickAccess)
        {
            InputField_Num.Select();
        }

        // The default text is written after the field is shown and selected.
        InputField_Num.text = defaultText;
        // The task completes only after something sets _inputOver; the panel stays open until
        // then.
        while (!_inputOver)
        {
            await new WaitForEndOfFrame();
        }

        self(InputField_Num.text);
        Close();
    }

    /// <summary>
    /// Integer variant: the callback receives a value clamped to [min, max], and only when the
    /// final text parsed and the dialog was not cancelled.
    /// </summary>
    public async Task Open(int min, int max, string title, UnityAction<int> clickCallback)
    {
        if (IsOpen)
            return;

        await new WaitForEndOfFrame();

        Trans_Input.transform.position = Trans_VirtulPos.position;
        _inputOver = false;
        IsCancelInput = false;
        _inputResult = 0;
        IsOpen = true;
        _clickCallback = clickCallback;

        Text_Title.SetLocalization(title);

        UIRoot.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);

        InputField_Num.onValueChanged.RemoveAllListeners();
        InputField_Num.onValueChanged.AddListener((string o) =>
        {
            OnValueChangeInput(o);
            _UpdateButtonOnInputValueChanged(o);
        });
        // Bounds are stored before the text is cleared below, so the clamping handler sees this
        // call's range.
        _min = min;
        _max = max;
        if (!MonoSingleton<KeyboardEventManager>.Instance.IsJoyStickAccess)
        {
            InputField_Num.Select();
        }

        InputField_Num.text = "";
        while (!_inputOver)
        {
            await new WaitForEndOfFrame();
        }

        // E.g. min 1, max 10, typed "15": _inputResult becomes 10, so clickCallback(10) runs
        // unless cancelled.
        if (_isConfirm && !IsCancelInput)
        {
            clickCallback?.Invoke(_inputResult);
        }

        Close();
    }

    /// <summary>
    /// Empty or unparsable text (letters, or digits beyond int range such as "99999999999") clears
    /// _isConfirm and keeps the previous _inputResult.
    /// </summary>
    private void _UpdateButtonOnInputValueChanged(string input)
    {

        if (string.IsNullOrEmpty(input))
        {
            _isConfirm = false;
            return;
        }
        int number;
        if (int.TryParse(input, out number))
        {
            if (number >= _min && number <= _max)
            {
                _inputResult = number;
            }
            else
            {
                // Out-of-range input is rewritten to the nearest bound in the field itself, e.g.
                // "0" with min 1 becomes "1".
                if (number < _min)
                {
                    _inputResult = _min;
                    InputField_Num.text = _inputResult.ToString();
                }
                if (number > _max)
                {
                    _inputResult = _max;
                    InputField_Num.text = _inputResult.ToString();
                }
            }

            _isConfirm = true;
        }
        else
        {
            _isConfirm = false;
        }
    }

    /// <summary>
    /// Numeric variant: DecimalNumber content at Trans_StarSkyPos, background cancel always shown
    /// and a nine-character limit.
    /// </summary>
    public async Task Open(string title, string defaultText, UnityAction<string> self)
    {
        if (IsOpen)
            return;

        _inputOver = false;
        IsCancelInput = false;
        InputField_Num.onValueChanged.RemoveAllListeners();
        InputField_Num.onValueChanged.AddListener(OnValueChangeInput);
        InputField_Num.text = "";
        Button_BgBtn.gameObject.SetActive(true);

        Trans_Input.transform.position = Trans_StarSkyPos.position;
        Text_Title.SetLocalization(title);
        IsOpen = true;
        _isLimtInputCount = true;
        UIRoot.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        InputField_Num.contentType = InputField.ContentType.DecimalNumber;
        if (!MonoSingleton<KeyboardEventManager>.Instance.IsJoyStickAccess)
        {
            InputField_Num.Select();
        }

        InputField_Num.text = defaultText;
        while (!_inputOver)
        {
            await new WaitForEndOfFrame();
        }

        // Cancel, empty text or a null callback all skip delivery; Close still runs.
        if (!IsCancelInput && !string.IsNullOrEmpty(InputField_Num.text) && self != null)
        {
            self(InputField_Num.text);
        }

        Close();
    }

    /// <summary>
    /// Ignored while the field has focus; it only raises the flag, and the waiting Open does the
    /// delivery and closing.
    /// </summary>
    public void OnDetermineClick()
    {
        if (InputField_Num.isFocused)
        {
            return;
        }

        _inputOver = true;
    }

    /// <summary>
    /// Unlike OnDetermineClick, finishes regardless of focus.
    /// </summary>
    public void OnCompletelyClick()
    {
        _inputOver = true;
    }

    public void OnValueChangeInput(string changeTxt)
    {
        // Trims one character, e.g. "1234567890" becomes "123456789".
        if (_isLimtInputCount && changeTxt.Length > _maxInputCount)
        {
            InputField_Num.text = changeTxt.Substring(0, changeTxt.Length - 1);
        }
    }

    /// <summary>
    /// Resets shared state so the next Open starts clean; _inputOver is reset by Open instead.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        IsCancelInput = false;
        _isLimtInputCount = false;
        Button_BgBtn.gameObject.SetActive(false);
        UIRoot.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    public void OnKeyDownEscape()
    {
        _inputOver = true;
        Close();
        // Set after Close because Close clears IsCancelInput; the waiting Open then sees the
        // cancel on its next frame and closes again.
        IsCancelInput = true;
    }

    /// <summary>
    /// Closes first, then parses; int.Parse throws FormatException for text that is not an integer,
    /// such as "1.5".
    /// </summary>
    public async Task ActionRun()
    {
        Close();
        int result = 0;
        if (!string.IsNullOrEmpty(InputField_Num.text))
        {
            result = int.Parse(InputField_Num.text);
        }

        // Zero or negative results reset the field to "0" and skip _action.
        if (result <= 0)
        {
            InputField_Num.text = 0.ToString();
        }
        else if (_action != null)
        {
            await _action(result);
        }
    }

    public void ActiveInputFrame(bool active)
    {
        Trans_InputFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Transform.Find returns null for a path that does not exist, so renaming a child in the
    /// prefab makes the GetComponent call on that line throw NullReferenceException.
    /// </summary>
    protected override void Awake()
    {
        Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BlackMask = base.gameObject.transform.Find("Anim_Content/Image_BlackMask").GetComponent<Image>();
        Button_BgBtn = base.gameObject.transform.Find("Anim_Content/Button_BgBtn").GetComponent<Button>();
        Trans_Input = base.gameObject.transform.Find("Anim_Content/Trans_Input").GetComponent<Transform>();
        Text_Title = base.gameObject.transform.Find("Anim_Content/Trans_Input/Text_Title").GetComponent<Text>();
        InputField_Num = base.gameObject.transform.Find("Anim_Content/Trans_Input/InputField_Num").GetComponent<InputField>();
        Text_Num = base.gameObject.transform.Find("Anim_Content/Trans_Input/InputField_Num/Text_Num").GetComponent<Text>();
        Trans_InputFrame = base.gameObject.transform.Find("Anim_Content/Trans_Input/InputField_Num/Trans_InputFrame").GetComponent<Transform>();
        Trans_VirtulPos = base.gameObject.transform.Find("Anim_Content/Trans_VirtulPos").GetComponent<Transform>();
        Trans_StarSkyPos = base.gameObject.transform.Find("Anim_Content/Trans_StarSkyPos").GetComponent<Transform>();
        Trans_OtherPos = base.gameObject.transform.Find("Anim_Content/Trans_OtherPos").GetComponent<Transform>();
        base.Awake();
    }
}
