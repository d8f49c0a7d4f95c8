/*
 * Drives one attribute row that shows an icon, a localized attribute name and a value string, with
 * a frame used as a highlight. FreshExtraAttributeData loads the icon for the given attribute type
 * and fills in the texts. Pointer and selection events go to the callbacks set by
 * SetPointerEventCallBack, so the owner decides what highlighting means.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityAction = UnityEngine.Events.UnityAction;

public class UICharacterBaseInfoAssetElement : MonoBehaviour
{
    private UnityAction _onLeftClick;
    private UnityAction _onRightClick;
    private UnityAction _onPointerEnter;
    private UnityAction _onPointerExit;
    public Animator Anim_Content;
    public Image Image_Frame;
    public Transform Trans_BaseAttr;
    public Image Image_BG;
    public Image Image_Icon;
    public Text Text_AttrName;
    public Text Text_AttrNum;
    public Button Button_Select;
    
    public void SetClickEventCallback(UnityAction leftClickCallback, UnityAction rightClickCallback)
    {
        _onLeftClick = leftClickCallback;
        _onRightClick = rightClickCallback;
    }
    
    public void SetPointerEventCallBack(UnityAction enterCallback, UnityAction exitCallback)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
    }
    
    public void OnPointEnter()
    {
        _onPointerEnter?.Invoke();
    }

    public void OnPointExit()
    {
        _onPointerExit?.Invoke();
    }
    
    /// <summary>
    /// Selection and deselection reuse the hover callbacks, so selecting the row acts like pointing
    /// at it.
    /// </summary>
    public void OnSelected()
    {
        _onPointerEnter?.Invoke();
    }

    public void DeSelected()
    {
        _onPointerExit?.Invoke();
    }

    public void ActiveFrame(bool isActive)
    {
        Image_Frame.gameObject.SetActive(isActive);
    }

    private ERoleExtraAttribute __extraAttr;

    /// <summary>
    /// Reads None while a refresh is loading, and becomes the new type only after the icon and
    /// texts are set.
    /// </summary>
    public ERoleExtraAttribute ExtraAttr
    {
        get => __extraAttr;
        set => __extraAttr = value;
    }

    /// <summary>
    /// This is async void, so the call returns at the first await, and the icon and texts appear
    /// after loading finishes.
    /// </summary>
    public async void FreshExtraAttributeData(ERoleExtraAttribute extraAttrType, string show)
    {
        // None only hides the frame; the icon, the texts and ExtraAttr keep their previous values.
        if (extraAttrType == ERoleExtraAttribute.None)
        {
            Clear();
            return;
        }

        __extraAttr = ERoleExtraAttribute.None;
        var roleAttrData = BattleHelper.GetExtraAttrIcon(extraAttrType);
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(roleAttrData.IconPathReference, (Sprite o)=>
        {
            loadSpr = o;
        });
        // The sprite is applied after the await rather than inside the callback, so the icon and
        // the texts change in the same step.
        Image_Icon.sprite = loadSpr;
        GameHelper.SetLocalization(Text_AttrName, BattleHelper.GetLocalizationKeyData(extraAttrType));
        Text_AttrNum.text = show;
        
        __extraAttr = extraAttrType;
    }
    
     public void Clear()
     {
         ActiveFrame(false);
     }

    public void Awake()
    {
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_Frame = this.gameObject.transform.Find("Anim_Content/Image_Frame").GetComponent<Image>();
        Trans_BaseAttr = this.gameObject.transform.Find("Anim_Content/Trans_BaseAttr").GetComponent<Transform>();
        Image_BG = this.gameObject.transform.Find("Anim_Content/Trans_BaseAttr/Image_BG").GetComponent<Image>();
        Image_Icon = this.gameObject.transform.Find("Anim_Content/Trans_BaseAttr/Image_Icon").GetComponent<Image>();
        Text_AttrName = this.gameObject.transform.Find("Anim_Content/Trans_BaseAttr/Text_AttrName").GetComponent<Text>();
        Text_AttrNum = this.gameObject.transform.Find("Anim_Content/Trans_BaseAttr/Text_AttrNum").GetComponent<Text>();
        Button_Select = this.gameObject.transform.Find("Anim_Content/Button_Select").GetComponent<Button>();
    }
}
