/*
 * Shows one tutorial entry: its localized title, a completion mark, and a background image chosen
 * by index. Fresh resets the selection frame and background and wires the button to the stored
 * callback. SetBG lets the owner change the background afterwards, for example to mark the entry
 * as chosen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导内容元素
/// </summary>
public class UITutorialContentElement : MonoBehaviour
{
    public Dynamic_TutorialData Data;
    public UnityEngine.Events.UnityAction<UITutorialContentElement> ClickCallBack;

    public Image Image_SelectFrame;
    public UIImageSwitch ImageSwitch_BG;

    public Image Image_Complete;
    public Text Text_Name;
    public Button Button_Click;

    /// <summary>
    /// Fresh turns the selection frame off and sets the background to index 0, so a reused element
    /// starts unselected.
    /// </summary>
    public void Fresh(Dynamic_TutorialData data, UnityEngine.Events.UnityAction<UITutorialContentElement> clickBack)
    {
        Image_SelectFrame.gameObject.SetActive(false);
        ImageSwitch_BG.SetImage(0);

        Data = data;
        ClickCallBack = clickBack;

        Image_Complete.gameObject.SetActive(data.IsComplete);

        GameHelper.SetLocalization(Text_Name, data.Config.Title);

        Button_Click.onClick.RemoveAllListeners();
        // The lambda reads ClickCallBack when clicked, so a later assignment to the field replaces
        // the callback without rewiring.
        Button_Click.onClick.AddListener(() => { ClickCallBack?.Invoke(this); });
    }

    public void SetBG(int index)
    {
        ImageSwitch_BG.SetImage(index);
    }

    public void Awake()
    {
        Image_SelectFrame = gameObject.transform.Find("Image_SelectFrame").GetComponent<Image>();
        ImageSwitch_BG = gameObject.transform.Find("ImageSwitch_BG").GetComponent<UIImageSwitch>();
        Image_Complete = gameObject.transform.Find("Image_Complete").GetComponent<Image>();
        Text_Name = gameObject.transform.Find("Text_Name").GetComponent<Text>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
    }
}
