/*
 * Shows one decimal digit in Text_Num, with up and down buttons that step CurNumber between 0 and
 * 9. Each click plays the button sound, updates the text and button states, then invokes the
 * callback given to SetCallBack. BitNumber holds a power of ten set by SetBitNumber, and Init
 * resets it to 1. Awake binds the child components; Init must then be called to attach the click
 * handlers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISwitchNumElement : MonoBehaviour
{
    public Text Text_Num;
    public Button Button_Upper;
    public Image Image_UpperMask;
    public Button Button_Lower;
    public Image Image_LowerMask;
    
    /// <summary>
    /// CurNumber stays in 0..9 because SetCurNumber rejects other values and each button is
    /// disabled at its end of the range.
    /// </summary>
    public int CurNumber;
    public int BitNumber;

    /// <summary>
    /// The callback carries no value, so a listener has to read CurNumber or BitNumber from this
    /// element.
    /// </summary>
    private UnityAction NumChangeCallBack;

    /// <summary>
    /// Removing listeners before adding keeps repeated Init calls from stacking handlers. Init
    /// itself does not fire the callback.
    /// </summary>
    public void Init()
    {
        Button_Upper.onClick.RemoveAllListeners();
        Button_Upper.onClick.AddListener(OnClickIncreaseButton);
        Button_Lower.onClick.RemoveAllListeners();
        Button_Lower.onClick.AddListener(OnClickDecreaseButton);
        CurNumber = 0;
        Text_Num.text = "0";
        BitNumber = 1;
        UpdateButtonSelectableState();
    }

    public void SetCallBack(UnityAction callback)
    {
        NumChangeCallBack = callback;
    }

    public void SetCurNumber(int num)
    {
        // Values such as 10 or -1 are ignored, leaving the previous digit; this path never invokes
        // the callback.
        if (num < 0 || num > 9)
        {
            return;
        }

        CurNumber = num;
        Text_Num.text = num.ToString();
        UpdateButtonSelectableState();
    }

    public void SetBitNumber(int bitCount)
    {
        if (bitCount < 0)
        {
            return;
        }
        // Builds "1" followed by bitCount zeros and parses it, so 0 gives 1 and 2 gives "100",
        // that is 100. A negative count leaves BitNumber unchanged.
        var bitNumStr = "1";
        for (int i = 0; i < bitCount; i++)
        {
            bitNumStr += "0";
        }
        BitNumber = int.Parse(bitNumStr);
    }

    public void UpdateButtonSelectableState()
    {
        // At 9 only the down button works, at 0 only the up button, and at 5 both do.
        SetUpperButtonInteractable(CurNumber<9);
        SetLowerButtonInteractable(CurNumber>0);
    }

    public void OnClickIncreaseButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // There is no bound check here; the up button is disabled at 9 by
        // UpdateButtonSelectableState.
        CurNumber++;
        Text_Num.text = CurNumber.ToString();
        UpdateButtonSelectableState();
        NumChangeCallBack?.Invoke();
    }

    public void OnClickDecreaseButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        CurNumber--;
        Text_Num.text = CurNumber.ToString();
        UpdateButtonSelectableState();
        NumChangeCallBack?.Invoke();
    }

    public void SetUpperButtonInteractable(bool select)
    {
        // The mask is shown exactly when the button is not interactable.
        Image_UpperMask.gameObject.SetActive(!select);
        Button_Upper.interactable = select;
    }

    public void SetLowerButtonInteractable(bool select)
    {
        Image_LowerMask.gameObject.SetActive(!select);
        Button_Lower.interactable = select;
    }
    
    public void Awake()
    {
        this.Text_Num = this.gameObject.transform.Find("Text_Num").GetComponent<UnityEngine.UI.Text>();
        this.Button_Upper = this.gameObject.transform.Find("Button_Upper").GetComponent<UnityEngine.UI.Button>();
        this.Image_UpperMask = this.gameObject.transform.Find("Button_Upper/Image_UpperMask")
            .GetComponent<UnityEngine.UI.Image>();
        this.Button_Lower = this.gameObject.transform.Find("Button_Lower")
            .GetComponent<UnityEngine.UI.Button>();
        this.Image_LowerMask = this.gameObject.transform.Find("Button_Lower/Image_LowerMask")
            .GetComponent<UnityEngine.UI.Image>();
    }

}
