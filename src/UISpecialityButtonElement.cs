/*
 * A selectable speciality button. SetButtonElement binds an id, a localized label and a callback
 * that receives the id. SetButtonState swaps the select and deselect images and the label color.
 * Reset clears the listeners, shows the deselected state and sets the id to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpecialityButtonElement : MonoBehaviour
{
    public int SpecialityId;
    public Image Image_Deselect;
    public Image Image_Select;
    public Text Text_SpecialityName;
    public Button Button_SelectSpeciality;

    /// <summary>
    /// Label colors given as 0-255 channel values divided by 255, fully opaque.
    /// </summary>
    private Color _defaultSelectColor = new(246f / 255.0f, 236f / 255.0f, 219f / 255.0f, 255.0f / 255.0f);
    private Color _defaultDeselectColor = new(46f / 255.0f, 44f / 255.0f, 45f / 255.0f, 255.0f / 255.0f);
    
    public void Reset()
    {
        Button_SelectSpeciality.onClick.RemoveAllListeners();
        SetButtonState(false);
        SpecialityId = -1;
    }
    public void SetButtonElement(int specialityId, string key, UnityEngine.Events.UnityAction<int> onClickCallBack)
    {
        this.SpecialityId = specialityId;
        // Clearing first keeps one listener per button, so a reused element does not fire an
        // earlier callback.
        Button_SelectSpeciality.onClick.RemoveAllListeners();
        // The lambda reads the SpecialityId field at click time rather than the argument, so a
        // later Reset makes it pass -1.
        Button_SelectSpeciality.onClick.AddListener(() => { onClickCallBack?.Invoke(SpecialityId); });
        string valueStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue(key, "");
        Text_SpecialityName.text = valueStr;
    }

    public void SetButtonState(bool select)
    {
        Image_Select.gameObject.SetActive(select);
        Image_Deselect.gameObject.SetActive(!select);
        // The label color follows the same flag as the images, so text and background stay in
        // step.
        Text_SpecialityName.color = select ? _defaultSelectColor : _defaultDeselectColor;
    }

    public void Awake()
    {
        this.Image_Deselect = ((Component) this.gameObject.transform.Find("Image_Deselect")).GetComponent<Image>();
        this.Image_Select = ((Component) this.gameObject.transform.Find("Image_Select")).GetComponent<Image>();
        this.Text_SpecialityName = ((Component) this.gameObject.transform.Find("Text_SpecialityName")).GetComponent<Text>();
        this.Button_SelectSpeciality = ((Component) this.gameObject.transform.Find("Button_SelectSpeciality")).GetComponent<Button>();
    }

}
