/*
 * Shows one choice button on the death panel. Fresh sets the localized name and tip, with the tip
 * formatted using the extra parameters. It also stores the click action and picks the image
 * variant from the button type. A click invokes the stored action. Frame highlighting for
 * selection and hover goes through UIDeathPanel, which receives this element and decides which
 * frame to show, so the choice between buttons is made by the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDeathButtonElement : MonoBehaviour
{
    public enum EButtonType
    {
        None = 0,
        GiveUp,
        Continue,
        RestartBattle,
    }

    private UnityEngine.Events.UnityAction _action;

    public UIImageSwitch ImageSwitch_Name;
    public Text Text_Name;
    public Transform Trans_Tip;
    public UIImageSwitch ImageSwitch_Tip;
    public Text Text_Tip;
    public Button Button_Click;
    public Image Image_Frame;

    /// <summary>
    /// Clearing listeners first leaves exactly one click handler, which forwards to OnButtonClick.
    /// </summary>
    void Start()
    {
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => 
        {
            OnButtonClick();
        });
    }

    /// <summary>
    /// GiveUp maps to index 0, Continue to 1 and RestartBattle to 2. None and any unlisted value
    /// stay at 0. The same index is applied to both the name image switch and the tip image switch.
    /// </summary>
    public void Fresh(string name, string tip, UnityAction action, EButtonType buttonType, params object[] param)
    {
        GameHelper.SetLocalization(Text_Name, name);
        GameHelper.SetLocalization(Text_Tip, tip, param);
        _action = action;
        int switchIndex = 0;
        switch (buttonType)
        {
            case EButtonType.GiveUp:
                switchIndex = 0;
                break;
            case EButtonType.Continue:
                switchIndex = 1;
                break;
            case EButtonType.RestartBattle:
                switchIndex = 2;
                break;
        }

        ImageSwitch_Name.SetImage(switchIndex);
        ImageSwitch_Tip.SetImage(switchIndex);
    }

    /// <summary>
    /// The version without parameters does not change this element itself. It asks the panel to
    /// select it, and the panel decides which elements change.
    /// </summary>
    public void SetSelect()
    {
        PrefabSingleton<UIDeathPanel>.Instance.SetElementSelect(this);
    }

    /// <summary>
    /// Selecting shows the tip and asks the panel to activate this element's frame. Deselecting
    /// hides both the tip and the frame directly, without involving the panel.
    /// </summary>
    public void SetSelect(bool selected)
    {
        Trans_Tip.gameObject.SetActive(selected);
        if(!selected)
        {
            ActiveFrame(false);
            return;
        }
        PrefabSingleton<UIDeathPanel>.Instance.ActiveElementFrame(this);
    }


    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }
    /// <summary>
    /// Hovering routes through the panel in the same way as selecting, but it does not show the
    /// tip.
    /// </summary>
    public void OnPointEnter()
    {
        PrefabSingleton<UIDeathPanel>.Instance.ActiveElementFrame(this);
    }


    /// <summary>
    /// With no action stored, for example before Fresh has run, a click does nothing.
    /// </summary>
    public void OnButtonClick()
    {
        _action?.Invoke();
    }

    /// <summary>
    /// References are found by fixed child paths. The text objects are nested under their image
    /// switches.
    /// </summary>
    public void Awake()
    {
        ImageSwitch_Name = transform.Find("ImageSwitch_Name").GetComponent<UIImageSwitch>();
        Text_Name = transform.Find("ImageSwitch_Name/Text_Name").GetComponent<Text>();
        Trans_Tip = transform.Find("Trans_Tip").GetComponent<Transform>();
        ImageSwitch_Tip = transform.Find("Trans_Tip/ImageSwitch_Tip").GetComponent<UIImageSwitch>();
        Text_Tip = transform.Find("Trans_Tip/ImageSwitch_Tip/Text_Tip").GetComponent<Text>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
        Image_Frame = transform.Find("Image_Frame").GetComponent<Image>();
    }
}
