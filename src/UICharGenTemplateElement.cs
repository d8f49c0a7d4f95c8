/*
 * Fills one entry in a scrollable list of character templates. Fresh stores the template, the
 * click callback and the parent ScrollRect, writes the localized name and description, and rewires
 * the button. A null template shows a fixed localization key in both texts, and a click on it
 * still hands null to the callback. Drag and scroll events that reach the button are passed on to
 * the parent ScrollRect, so the list still scrolls while the pointer is over an entry.
 */
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UICharGenTemplateElement : MonoBehaviour {

    private UnityAction<CharacterTemplateData> _clickCallBack;
    public CharacterTemplateData Data;
    private ScrollRect _scrollRect;

    public Text Text_Name;
    public Text Text_Des;
    public Button Button_Click;

    public void Fresh(CharacterTemplateData data, UnityAction<CharacterTemplateData> clickCallBack, ScrollRect scrollRect) {
        _scrollRect = scrollRect;
        Data = data;
        _clickCallBack = clickCallBack;
        // A null template marks the custom entry. Both texts then get the same fixed key in place
        // of template data.
        if (data != null) {
            GameHelper.SetLocalization(Text_Name, data.Name);
            GameHelper.SetLocalization(Text_Des, data.Des);
        }
        else {
            GameHelper.SetLocalization(Text_Name, new LocalizationGlobalKeyData{
                TarKey = "自定义",
                InputText = "自定义",
            });
            GameHelper.SetLocalization(Text_Des, new LocalizationGlobalKeyData {
                TarKey = "自定义",
                InputText = "自定义",
            });
        }

        // Entries can be refreshed again. Without clearing, every Fresh would add one more
        // listener, and one click would fire the callback once per refresh.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => {
            OnButtonClick();
        });
    }

    public void OnButtonClick() {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Data may be null for the custom entry, so the callback has to accept null.
        _clickCallBack?.Invoke(Data);
    }

    /// <summary>
    /// The "as" cast gives null for any event that is not a PointerEventData, and that null is
    /// passed on unchanged.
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


    /// <summary>
    /// Looks up the child widgets by their object names. This overwrites any references assigned in
    /// the inspector.
    /// </summary>
    public void Awake() {
        Transform tempV;
        tempV = gameObject.transform.Find("Text_Name");
        Text_Name = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Text_Des");
        Text_Des = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Button_Click");
        Button_Click = tempV.GetComponent<Button>();
    }
}
