/*
 * Represents one entry in a save row's popup menu and is allocated from that row's pool. Fresh
 * binds a label key, an action and the owning UISaveDataElement. A click hides the owner's button
 * panel before running the action, so a confirm dialog opens with the menu already closed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class UISaveMenuElement : MonoBehaviour
{
    public Transform Trans_SelectFrame;
    public Transform Trans_UnSelect;
    public Text Text_UnSelect;
    public Transform Trans_Select;
    public Text Text_Select;
    public LimitedButton LimitedButton_Click;
    private UnityAction _action;
    private UISaveDataElement _parentELement;
    public void Fresh(string name, UnityAction action,UISaveDataElement element)
    {
        _action = action;
        _parentELement = element;
        ActiveSelect(false);
        // The selected and unselected labels get the same localized text, so the entry reads the
        // same while its highlight changes.
        GameHelper.SetLocalization(Text_Select,name);
        GameHelper.SetLocalization(Text_UnSelect,name);
        // Pooled entries are reused across menus, and without this removal one click would run the
        // bound action more than once.
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(()=>OnButtonClick());
    }

    public void ActiveSelect(bool active)
    {
        Trans_UnSelect.gameObject.SetActive(!active);
        Trans_Select.gameObject.SetActive(active);
    }

    public void OnButtonClick()
    {
        _parentELement.ActiveButtonContent(false);
        _action?.Invoke();
    }
    #region Odin自动序列化
    public void Awake()
    {
        Trans_SelectFrame = gameObject.transform.Find("Trans_SelectFrame").GetComponent<Transform>();
        Trans_UnSelect = gameObject.transform.Find("Trans_UnSelect").GetComponent<Transform>();
        Text_UnSelect = gameObject.transform.Find("Trans_UnSelect/Text_UnSelect").GetComponent<Text>();
        Trans_Select = gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        Text_Select = gameObject.transform.Find("Trans_Select/Text_Select").GetComponent<Text>();
        LimitedButton_Click = gameObject.transform.Find("LimitedButton_Click").GetComponent<LimitedButton>();
    }
    #endregion
}
