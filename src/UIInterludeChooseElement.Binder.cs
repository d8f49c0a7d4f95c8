/*
 * Fills the element's UI fields in Awake by finding fixed child paths under its transform. This
 * lets the other half of the partial class use those fields from Start onward.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIInterludeChooseElement : MonoBehaviour
{
#pragma warning disable 0649
    public UnityEngine.CanvasGroup CanvasGroup_Self;
    public UIImageSwitch ImageSwitch_bg;
    public UnityEngine.UI.Text Text_Name;
    public UnityEngine.UI.Text Text_Num;
    public UnityEngine.UI.Button Button_Click;
    public UnityEngine.UI.Image Image_Frame;
#pragma warning restore 0649

    public void Awake()
    {
        // Find returns null when a path is missing, so GetComponent would throw; child names must
        // match the prefab hierarchy.
        CanvasGroup_Self = transform.Find("CanvasGroup_Self").GetComponent<UnityEngine.CanvasGroup>();
        ImageSwitch_bg = transform.Find("CanvasGroup_Self/ImageSwitch_bg").GetComponent<UIImageSwitch>();
        Text_Name = transform.Find("CanvasGroup_Self/Text_Name").GetComponent<UnityEngine.UI.Text>();
        Text_Num = transform.Find("CanvasGroup_Self/Text_Num").GetComponent<UnityEngine.UI.Text>();
        Button_Click = transform.Find("CanvasGroup_Self/Button_Click").GetComponent<UnityEngine.UI.Button>();
        Image_Frame = transform.Find("CanvasGroup_Self/Image_Frame").GetComponent<UnityEngine.UI.Image>();
    }
}
