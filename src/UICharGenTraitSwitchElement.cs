/*
 * One selectable row in a trait dropdown list. Fresh stores the trait id, the callbacks and the
 * parent ScrollRect, shows or hides the separator line, hides the selection marker, writes the
 * trait's localized name and rewires the button. A click reports Id through OnValueChange. Pointer
 * enter/exit and select/deselect report (Id, true/false) through ActiveInfoCallBack. Drag and
 * scroll events are passed on to the ScrollRect, so the list scrolls from over a row.
 */
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UICharGenTraitSwitchElement : MonoBehaviour {

    public int Id;
    public UnityAction<int> OnValueChange;
    public UnityAction<int, bool> ActiveInfoCallBack;
    public ScrollRect _scrollRect;

    public Transform Trans_Select;
    public Text Text_Name;
    public Transform Trans_Line;
    public Button Button_Click;

    public void Fresh(int traitId, UnityAction<int> changeCallBack, UnityAction<int, bool> activeInfoCallBack, bool activeLine, ScrollRect scrollRect) {
        _scrollRect = scrollRect;
        ActiveInfoCallBack = activeInfoCallBack;
        Trans_Line.gameObject.SetActive(activeLine);
        Trans_Select.gameObject.SetActive(false);
        Id = traitId;
        
        // When there is no config for traitId, the row shows a fixed placeholder key instead of a
        // trait name.
        var cfg = ResManager.Instance.Data.TraitFactory.GetConfig(traitId);
        if(cfg != null){
            GameHelper.SetLocalization(Text_Name, cfg.Localization_Name);
        }
        else{
            GameHelper.SetLocalization(Text_Name, new LocalizationGlobalKeyData{
                TarKey = "未选择",
                InputText = "未选择"
            });
        }
        
        OnValueChange = changeCallBack;

        // Rows are pooled and refreshed again, so old listeners are cleared to keep one click from
        // firing several callbacks.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => {
            OnButtonClick();
        });
    }

    public void OnButtonClick(){
        OnValueChange?.Invoke(Id);
    }

    public void OnPointEnter(){
        ActiveInfoCallBack?.Invoke(Id, true);
    }

    public void OnPointExit(){
        ActiveInfoCallBack?.Invoke(Id, false);
    }

    /// <summary>
    /// Selection works like hover, so keyboard or gamepad navigation shows trait info in the same
    /// way as the pointer does.
    /// </summary>
    public void OnSelected(){
        ActiveInfoCallBack?.Invoke(Id, true);
    }

    public void OnDeselected(){
        ActiveInfoCallBack?.Invoke(Id, false);
    }

    /// <summary>
    /// The "as" cast passes null for any event that is not a pointer event.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData) {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData) {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData) {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData) {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }
    
    

    public void Awake() {
        Transform tempV;
        tempV = gameObject.transform.Find("Trans_Select");
        Trans_Select = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Text_Name");
        Text_Name = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Trans_Line");
        Trans_Line = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Button_Click");
        Button_Click = tempV.GetComponent<Button>();
    }
}
