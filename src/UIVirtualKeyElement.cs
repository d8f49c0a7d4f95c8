/*
 * Shows one virtual keyboard key. A Fresh overload stores either a no-argument action or an action
 * that receives the key's string, sets the label and width, and wires the button to OnClick. Clear
 * removes both actions and hides the frame.
 */
using MOD;
using UnityEngine;
using UnityEngine.UI;
using UnityWeld.Binding;

[Binding]
public class UIVirtualKeyElement : MonoBehaviour
{
    public string Str;
    public UnityEngine.Events.UnityAction SpecialEvent;
    public UnityEngine.Events.UnityAction<string> NormalAction;
    public LayoutElement Layout;
    [Binding]
    public Text Text_Name;
    [Binding]
    public Button Button_Click;
    [Binding]
    public Image Image_Frame;

    public void Fresh(UnityEngine.Events.UnityAction acion , string str)
    {
        SpecialEvent = acion;
        _Fresh(str);
    }
    public void Fresh(UnityEngine.Events.UnityAction<string> acion, string str)
    {
        NormalAction = acion;
        _Fresh(str);
    }
    /// <summary>
    /// "Space" and "Enter" get a minimum width of 56. Every other string gets 28, so those two keys
    /// come out twice as wide.
    /// </summary>
    public void _Fresh(string str )
    {
        Str = str;
        if(Str == "Space" || Str =="Enter")
        {
            Layout.minWidth = 56;
        }
        else
        {
            Layout.minWidth = 28;
        }
        
        Text_Name.text = str;
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnClick(); });
    }

    /// <summary>
    /// Both actions can be set at once. The no-argument action runs first, then the string action
    /// with Str.
    /// </summary>
    public void OnClick()
    {
        
        SpecialEvent?.Invoke();
        NormalAction?.Invoke(Str);
    }

    public void Clear()
    {
        // The label text is not reset here. It is replaced on the next SetStr or Fresh call.
        Str ="";
        SpecialEvent = null;
        NormalAction = null;
        ActiveFrame(false);
    }

    public void SetStr(string str)
    {
        Str = str;
        Text_Name.text = Str;
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    public void Select()
    {
        Button_Click.Select();
    }

    public void Awake()
    {
        Text_Name = gameObject.transform.Find("Text_Name").GetComponent<Text>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
    }
}
