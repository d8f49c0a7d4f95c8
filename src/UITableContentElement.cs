/*
 * Displays one VE_BaseWrapper as a table row with a preview icon, name and Des text, and Editor
 * and Delete buttons that call the wrapper. Awake finds the widgets as direct children, and Fresh
 * fills them and rewires the buttons. Fresh takes no creator mode or callback, so both buttons
 * keep their current interactable state and Delete notifies no caller.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITableContentElement : MonoBehaviour
{
    public VE_BaseWrapper Wrapper;
    
    public Image Image_Preview;
    public Text Text_Name;
    public Text Text_Des;
    public Button Button_Editor;
    public Button Button_Delete;
    public void Fresh(VE_BaseWrapper wrapper)
    {
        Wrapper = wrapper;
        // The icon is assigned first, then AdjustImage fits it to a 45 by 45 target.
        Image_Preview.sprite = wrapper.Icon;
        GameHelper.AdjustImage(Image_Preview, new Vector2(45, 45));
        Text_Name.text = wrapper.Name;
        Text_Des.text = wrapper.Des;
        
        // Clearing listeners first keeps one handler per button when the row is refreshed again.
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        Button_Delete.onClick.RemoveAllListeners();
        Button_Delete.onClick.AddListener(() => OnClickRemove());
    }

    async void OnClickEditor()
    {
        Wrapper.Editor();
    }
    
    async void OnClickRemove()
    {
        Wrapper.Delete();

    }

    #region 通知UI生成代码

    public void Awake()
    {
        this.Image_Preview = this.gameObject.transform.Find("Image_Preview").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<Text>();
        this.Text_Des = this.gameObject.transform.Find("Text_Des").GetComponent<Text>();
        this.Button_Editor = this.gameObject.transform.Find("Button_Editor").GetComponent<Button>();
        this.Button_Delete = this.gameObject.transform.Find("Button_Delete").GetComponent<Button>();
    }

    #endregion
}
