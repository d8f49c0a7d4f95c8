/*
 * Drives one career entry in character creation, showing its localized name and description. Fresh
 * reports the entry at once through ClickCallBack with false when its Id matches the current
 * career. A click reports it again with true. OnSelect and OnDeselect pass the career to
 * ActiveInfoCallBack with true or false. Drag and scroll events on the entry are passed on to the
 * parent ScrollRect.
 */
using GamePlayEvent;
using UnityEngine;
using MOD;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UICharGenOccupationElement : MonoBehaviour
{
    public CareerData Data;
    /// <summary>
    /// The bool is false when Fresh matches the current career and true on a button click.
    /// </summary>
    public UnityAction<CareerData,bool> ClickCallBack;
    public UnityAction<CareerData, bool> ActiveInfoCallBack;
    public ScrollRect _scrollRect;
    public Image Image_Select;
    public Text Text_SelfName;
    public Text Text_Des;
    public Button Button_Click;
    public Image Image_frame;

    public void Fresh(CareerData data, UnityAction<CareerData, bool> callBack, UnityAction<CareerData, bool> activeInfoCallBack,CareerData curData,ScrollRect scrollRect)
    {
        _scrollRect = scrollRect;
        ActiveInfoCallBack = activeInfoCallBack;
        Data = data;
        ClickCallBack = callBack;
        Text_SelfName.SetLocalization(data.Name);
        Text_Des.SetLocalization(data.Des);
        // Careers are matched by Id, not reference; this callback fires before the button is
        // rebound.
        if (curData != null && data.Id == curData.Id)
        {
            ClickCallBack?.Invoke(Data, false);
        }
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });   
    }

    /// <summary>
    /// Shows or hides the frame image's GameObject.
    /// </summary>
    public void ActiveFrame(bool active)
    {
        Image_frame.gameObject.SetActive(active);
    }

    /// <summary>
    /// OnSelect and OnDeselect only forward this entry's data with true or false.
    /// </summary>
    public void OnSelect()
    {
        ActiveInfoCallBack?.Invoke(Data, true);
    }

    public void OnDeselect()
    {
        ActiveInfoCallBack?.Invoke(Data, false);
    }

    public void OnButtonClick()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        ClickCallBack?.Invoke(Data,true);
    }

    /// <summary>
    /// Requires Fresh to have run, since _scrollRect is set there.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    /// <summary>
    /// Children are found by fixed paths; a missing child makes GetComponent throw.
    /// </summary>
    public void Awake()
    {
        Image_Select = transform.Find("Image_Select").GetComponent<Image>();
        Text_SelfName = transform.Find("Text_SelfName").GetComponent<Text>();
        Text_Des = transform.Find("Text_Des").GetComponent<Text>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
        Image_frame = transform.Find("Image_frame").GetComponent<Image>();
    }
}
