/*
 * One row in a spell slot's drop-down list. Fresh shows the spell's name and type icon for its id
 * and stores the click and info callbacks. Clicks report the id to the owning slot, while hover
 * and focus send (id, true/false) so that mouse and controller drive the same info display. Drag
 * and scroll events are passed to the parent ScrollRect so that the list can still be scrolled
 * when the gesture starts on a row's button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MOD;

public class UICharGenSpellSwitchElement : MonoBehaviour
{
    public int Id;

    public UnityAction<int> ClickCallBack;

    public UnityAction<int, bool> ActiveInfoCallBack;

    public ScrollRect _scrollRect;

    public Transform Trans_Select;

    public UIImageSwitch ImageSwitch_Icon;

    public Text Text_Name;

    public Button Button_Click;

    public UnityEngine.UI.Image Image_Line;

    public void Fresh(int id, UnityAction<int> clickCallBack, UnityAction<int, bool> activeInfoCallBack, bool activeLine,
        ScrollRect scrollRect)
    {
        // The select marker is hidden on every refresh, since pooled rows can be reused for a
        // different id.
        Trans_Select.gameObject.SetActive(false);
        Id = id;
        ClickCallBack = clickCallBack;
        ActiveInfoCallBack = activeInfoCallBack;
        _scrollRect = scrollRect;
        // The icon index stays 0 unless the id is found; the type mapping matches the one the slot
        // header uses.
        int index = 0;
        var data = Singleton<ResManager>.Instance.Data.MagicSkillData.Find(id);
        if (data != null)
        {
            GameHelper.SetLocalization(Text_Name, data.Name);
            switch (data.Type)
            {
                case EMagicType.None:
                    index = 0;
                    break;
                case EMagicType.Attack:
                    index = 1;
                    break;
                case EMagicType.Defence:
                    index = 2;
                    break;
                case EMagicType.Gain:
                    index = 3;
                    break;
                case EMagicType.Effect:
                    index = 4;
                    break;
            }
        }
        else
        {
            LocalizationGlobalKeyData tempKeyData = new LocalizationGlobalKeyData()
            {
                TarKey = "无选择", InputText = "无选择"
            };
            GameHelper.SetLocalization(Text_Name, tempKeyData);
        }

        // Controls the divider below this row; the owner passes false for the last row.
        Image_Line.gameObject.SetActive(activeLine);
        ImageSwitch_Icon.SetImage(index);
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });
    }

    public void OnButtonClick()
    {
        ClickCallBack?.Invoke(Id);
    }

    public void OnPointEnter()
    {
        ActiveInfoCallBack?.Invoke(Id, true);
    }

    public void OnPointExit()
    {
        ActiveInfoCallBack?.Invoke(Id, false);
    }

    public void OnSelect()
    {
        ActiveInfoCallBack?.Invoke(Id, true);
    }

    public void OnDeselect()
    {
        ActiveInfoCallBack?.Invoke(Id, false);
    }

    /// <summary>
    /// These handlers take BaseEventData, so they suit event-trigger wiring; the cast gives null
    /// when the event is not pointer data.
    /// </summary>
    public void OnButtonBeginDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(UnityEngine.EventSystems.BaseEventData eventData)
    {
        _scrollRect.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    public void Awake()
    {
        Trans_Select = this.gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        ImageSwitch_Icon = this.gameObject.transform.Find("ImageSwitch_Icon").GetComponent<UIImageSwitch>();
        Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<UnityEngine.UI.Text>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<UnityEngine.UI.Button>();
        Image_Line = this.gameObject.transform.Find("Image_Line").GetComponent<UnityEngine.UI.Image>();
    }
}
