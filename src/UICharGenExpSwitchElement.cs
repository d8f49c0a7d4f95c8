/*
 * One selectable entry in a list of module endings. Fresh binds it to an ending (or to none) and
 * to the owner's callbacks, and a click reports the ending through ValueChangeCallBack. Hover and
 * selection ask the owner to show the ending's info through ActiveInfoCallBack, and a click hides
 * that info again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharGenExpSwitchElement : MonoBehaviour
{
    public Transform Trans_Select;
    public Text Text_Ending;
    public Image Image_line;
    public Button Button_Click;

    public ModuleEndingData Data;
    public UnityAction<ModuleEndingData> ValueChangeCallBack;
    public UnityAction<ModuleEndingData,bool> ActiveInfoCallBack;

    /// <summary>
    /// A null data value shows a fixed localization key (which is also its fallback text) in place
    /// of an ending name; the selection marker is hidden on every rebind.
    /// </summary>
    public void Fresh(ModuleEndingData data, UnityAction<ModuleEndingData> changeCallBack,UnityAction<ModuleEndingData,bool> activeInfoCallBack, bool activeLine)
    {
        ActiveInfoCallBack = activeInfoCallBack;
        Data = data;
        Image_line.gameObject.SetActive(activeLine);
        if (Data != null)
        {
            GameHelper.SetLocalization(Text_Ending, Data.NameKeyData);
        }
        else
        {
            GameHelper.SetLocalization(Text_Ending, new LocalizationGlobalKeyData()
                { TarKey = "未继承", InputText = "未继承" });
        }

        Trans_Select.gameObject.SetActive(false);
        ValueChangeCallBack = changeCallBack;

        // Clearing first keeps repeated Fresh calls from adding duplicate click handlers.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });
    }

    public void OnButtonClick()
    {
        ValueChangeCallBack?.Invoke(Data);
        // Passes a new empty record with false, so the info is hidden after the choice; Data
        // itself may be null at this point.
        ActiveInfoCallBack?.Invoke(new ModuleEndingData(),false);
    }
    
    public void OnPointEnter()
    {
        ActiveInfoCallBack?.Invoke(Data,true);
    }

    public void OnSelect()
    {
        ActiveInfoCallBack?.Invoke(Data,true);
    }

    public void OnDeselect()
    {
    }

    public void Awake()
    {
        Trans_Select = gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        Text_Ending = gameObject.transform.Find("Text_Ending").GetComponent<Text>();
        Image_line = gameObject.transform.Find("Image_line").GetComponent<Image>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
    }
}
