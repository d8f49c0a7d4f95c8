/*
 * Drives one list entry for a magic skill: its name, type icon, lock state, selection and hover
 * look, and its click and select notifications. SetElement fills the entry from skill data and
 * resets it to unselected. The owner then toggles SetSelect and ActiveFrame, and may replace the
 * click handler through SetButtonClickEvent. Drag and scroll handlers pass input on to the owning
 * ScrollRect, and the Select flag decides whether hovering may change the look.
 */
using System;
using Game;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIMagicInfoButtonElement : MonoBehaviour
{
    public Game.SkillData.MagicSkillData Data;   //魔法数据
    /// <summary>
    /// Read by the hover handlers: while it is true, the pointer entering or leaving does not
    /// change the highlight.
    /// </summary>
    public bool Select;   //是否被选中
    public bool Locked = false; //是否是锁定状态
    /// <summary>
    /// Click target set by SetElement. Each setup clears the button's code-added listeners, so
    /// whichever of SetElement or SetButtonClickEvent ran last decides what a click calls.
    /// </summary>
    private UnityAction<UIMagicInfoButtonElement> _callBack;
    private ScrollRect _scroll;
    private UnityAction<UIMagicInfoButtonElement> _buttonClickCallBack;   //按钮点击回调
    private UnityAction<UIMagicInfoButtonElement> _selectCallBack;    //选中时触发的事件

    public Image Image_BG_Locked;   //锁定背景
    public Image Image_MagicType;   //魔法类型
    public Image Image_MagicType_Locked;    //锁定的魔法类型
    public Image Image_Lock;    //锁定
    public Text Text_Lock;  //锁定文本
    public Text Text_MagicName; //魔法名称
    public Transform Trans_Select;  //选中（包括+字形和箭头）
    public Image Image_SelecFrame;  //选中框图片
    public Image Image_Arrow;   //箭头图片
    
    public LimitedButton LimitedButton_Click;   //可点击按钮
    public void SetElement(Game.SkillData.MagicSkillData data,UnityAction<UIMagicInfoButtonElement> callback, UnityAction<UIMagicInfoButtonElement> selectCallBack, ScrollRect scroll, bool isLocked = false)
    {
        // A null skill leaves the entry exactly as it was, including its earlier callbacks.
        if (data == null)
        {
            return;
        }
        
        this.Data = data;
        Locked = isLocked;
        _callBack = callback;
        _scroll = scroll;
        // Clears any earlier SetButtonClickEvent handler; the listener it adds is removed again on
        // the next line, so after SetElement a click calls only callback.
        SetButtonClickEvent(null);
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() =>
        {
            _callBack?.Invoke(this);
        });
        _selectCallBack = selectCallBack;
        GameHelper.SetLocalization(Text_MagicName,data.NameKey);

        // 调整魔法背景Image
        UIImageSwitch imageSwitch = Image_MagicType.GetComponent<UIImageSwitch>();
        UIImageSwitch imageSwitch_Locked = Image_MagicType_Locked.GetComponent<UIImageSwitch>();
        if (imageSwitch != null && imageSwitch_Locked != null)
        {
            // Icon index by magic type: Attack 0, Defence 1, Gain 2, Effect 3, set on both the
            // normal and the locked icon. Other types, or a missing switch on either image, leave
            // the icons unchanged.
            switch (data.Config.Type)
            {
                case MOD.EMagicType.Attack:
                    imageSwitch.SetImage(0);
                    imageSwitch_Locked.SetImage(0);
                    break;
                case MOD.EMagicType.Defence:
                    imageSwitch.SetImage(1);
                    imageSwitch_Locked.SetImage(1);
                    break;
                case MOD.EMagicType.Gain:
                    imageSwitch.SetImage(2);
                    imageSwitch_Locked.SetImage(2);
                    break;
                case MOD.EMagicType.Effect:
                    imageSwitch.SetImage(3);
                    imageSwitch_Locked.SetImage(3);
                    break;
                default:
                    break;
            }
        }

        //该魔法解锁状态
        Image_BG_Locked.gameObject.SetActive(isLocked);
        // Both lock layers follow isLocked on every call, so a reused entry loses its lock overlay
        // when isLocked is false.
        Image_MagicType_Locked.gameObject.SetActive(isLocked);
        if (isLocked)
        {
            LocalizationGlobalKeyData content = new LocalizationGlobalKeyData()
            {
                TarKey = "解锁:神秘学{0}",
                InputText = "解锁:神秘学{0}",
            };
            // The {0} in the localized template receives the skill's unlock level.
            Text_Lock.text = string.Format(content.GetValue(), Data.UnlockLevel);
        }

        // Resets the highlight and frame so an entry reused from an earlier selection starts
        // unselected.
        SetSelect(false);
        ActiveFrame(false);
    }

    //设置按钮点击事件
    public void SetButtonClickEvent(UnityAction<UIMagicInfoButtonElement> selectCallBack)
    {
        _buttonClickCallBack = selectCallBack;
        LimitedButton_Click.onClick.RemoveAllListeners();
        LimitedButton_Click.onClick.AddListener(() =>
        {
            _buttonClickCallBack?.Invoke(this);
        });
    }

    public void SetSelect(bool active)
    {
        Select = active;
        var btnImage = GetComponent<UIImageSwitch>();
        var image = Image_BG_Locked.GetComponent<UIImageSwitch>();
        if (btnImage != null && image != null)
        {
            // Index 1 is the highlighted look and 0 the normal one; both switches are set so the
            // look matches whether or not the entry is locked.
            btnImage.SetImage(active ? 1 : 0);
            image.SetImage(active ? 1 : 0);
        }

        // The name colour changes even when an image switch is missing, unlike in the hover
        // handlers.
        if (active)
        {
            Text_MagicName.color = Color.black;
        }
        else
        {
            Text_MagicName.color = Color.white;
        }
    }

    //设置箭头与十字形出现与否
    public void ActiveFrame(bool active)
    {
        Trans_Select.gameObject.SetActive(active);
    }

    public void OnPointerEnter(BaseEventData data)
    {
        // Hover previews the highlight only on unselected entries, and OnPointerExit undoes it
        // under the same check, so a selected entry keeps its highlight.
        if (!Select)
        {
            var btnImage = GetComponent<UIImageSwitch>();
            var image = Image_BG_Locked.GetComponent<UIImageSwitch>();
            if (btnImage != null && image != null)
            {
                btnImage.SetImage(1);
                image.SetImage(1);
                Text_MagicName.color = Color.black;
            }
        }
    }

    public void OnPointerExit(BaseEventData data)
    {
        if (!Select)
        {
            var btnImage = GetComponent<UIImageSwitch>();
            var image = Image_BG_Locked.GetComponent<UIImageSwitch>();
            if (btnImage != null && image != null)
            {
                btnImage.SetImage(0);
                image.SetImage(0);
                Text_MagicName.color = Color.white;
            }
        }
    }

    public void OnBeginDrag(BaseEventData data)
    {
        // Passes the drag to the ScrollRect so that a drag starting on this entry still scrolls
        // the list. Event data that is not a PointerEventData arrives as null after the cast.
        if (_scroll != null)
        {
            _scroll.OnBeginDrag(data as PointerEventData);
        }
    }

    public void OnDrag(BaseEventData data)
    {
        if (_scroll != null)
        {
            _scroll.OnDrag(data as PointerEventData);
        }
    }

    public void OnEndDrag(BaseEventData data)
    {
        if (_scroll != null)
        {
            _scroll.OnEndDrag(data as PointerEventData);
        }
    }

    public void OnScroll(BaseEventData data)
    {
        if (_scroll != null)
        {
            _scroll.OnScroll(data as PointerEventData);
        }
    }

    public void OnSelect(BaseEventData data)
    {
        // Selection is reported apart from clicks, through the selectCallBack given to SetElement.
        _selectCallBack?.Invoke(this);
    }
    
    public void Awake()
    {
        // References are found by fixed child paths, and SetElement and the other methods need
        // them filled first; a renamed child makes GetComponent throw here.
        this.Image_BG_Locked = this.gameObject.transform.Find("Image_BG_Locked").GetComponent<Image>();
        this.Image_MagicType = this.gameObject.transform.Find("Image_MagicType").GetComponent<Image>();
        this.Image_MagicType_Locked = this.gameObject.transform.Find("Image_MagicType_Locked").GetComponent<Image>();
        this.Image_Lock = this.gameObject.transform.Find("Image_MagicType_Locked/Image_Lock").GetComponent<Image>();
        this.Text_Lock = this.gameObject.transform.Find("Image_MagicType_Locked/Text_Lock").GetComponent<Text>();
        this.Text_MagicName = this.gameObject.transform.Find("Text_MagicName").GetComponent<Text>();
        this.Trans_Select = this.gameObject.transform.Find("Trans_Select").GetComponent<Transform>();
        this.Image_SelecFrame = this.gameObject.transform.Find("Trans_Select/Image_SelecFrame").GetComponent<Image>();
        this.Image_Arrow = this.gameObject.transform.Find("Trans_Select/Image_Arrow").GetComponent<Image>();
        this.LimitedButton_Click = this.gameObject.transform.Find("LimitedButton_Click").GetComponent<LimitedButton>();
    }
}
