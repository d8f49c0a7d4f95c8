/*
 * Renders one role slot card in one of three states: an empty marker, an add prompt with an
 * optional localized state line, or the role's icon, name and career. Fresh picks the state from
 * whether data is null and from the isEmpty and isLeader flags, and hides the other states'
 * visuals each time. The filled state finishes asynchronously in FreshMessageInfo, so the icon
 * appears after Fresh returns. Awake resolves every child by path first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRoleSelectedCardElement : MonoBehaviour
{
    public RoleLibraryData Data;

    public Image Image_Add_NotFirst;
    public Image Image_Add_First;
    public Image Image_Empty;
    public Transform Trans_BGs;
    public Transform Trans_Info;
    public Text Text_CareerName;
    public Text Text_RoleName;
    public Image Image_Icon;
    public Image Image_Leader_Mark;
    public Text Text_State;
    
    public Button Button_Click;
    public Animator Anim_Select;
    public Image Image_Frame;
    
    /// <summary>
    /// Only drops the data reference and leaves the visuals as they are. Unity also calls a method
    /// with this name in the editor when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        Data = null;
    }

    public void Fresh(RoleLibraryData data, bool isLeader=false, bool isEmpty = false,string state = null)
    {
        // Hidden up front so a state line from an earlier Fresh does not linger; only the
        // add-prompt branch turns it back on.
        Text_State.gameObject.SetActive(false);
        Data = data;
        if (Data == null)
        {
            // isEmpty takes priority over isLeader, so Fresh(null, true, true) still shows only
            // the empty marker.
            if (isEmpty)
            {
                Image_Add_First.gameObject.SetActive(false);
                Image_Add_NotFirst.gameObject.SetActive(false);
                Trans_BGs.gameObject.SetActive(false);
                Image_Empty.gameObject.SetActive(true);
            }
            else
            {
                // For a null role, isLeader picks which add image shows; for example, isLeader
                // true shows Image_Add_First.
                Image_Add_First.gameObject.SetActive(isLeader);
                Image_Add_NotFirst.gameObject.SetActive(!isLeader);
                Trans_BGs.gameObject.SetActive(false);
                Image_Empty.gameObject.SetActive(false);
                if (!string.IsNullOrEmpty(state))
                {
                    Text_State.gameObject.SetActive(true);
                    GameHelper.SetLocalization(Text_State,state);
                }    
            }
        }
        else
        {
            Image_Add_First.gameObject.SetActive(false);
            Image_Add_NotFirst.gameObject.SetActive(false);
            Trans_BGs.gameObject.SetActive(true);
            Image_Leader_Mark.gameObject.SetActive(isLeader);
            Image_Empty.gameObject.SetActive(false);
            FreshMessageInfo(Data);
        }
    }

    /// <summary>
    /// Because this is async void, callers cannot await it. It waits for the head icon to load
    /// before setting the name and career.
    /// </summary>
    public async void FreshMessageInfo(RoleLibraryData role)
    {
        HeroRoleData data = role.BaseData;

        //1.头像
        Sprite loadSpr = null;
        // loadSpr stays null if the callback is never invoked, which clears the icon instead of
        // keeping an old sprite.
        await ResourceLibraryHelper.GetResLoad(data.HeadIcon, (Sprite o)=>loadSpr = o);
        Image_Icon.sprite = loadSpr;
        Image_Icon.SetNativeSize();

        //名字
        GameHelper.SetLocalization(Text_RoleName, data.Name);
        ////职业
        GameHelper.SetLocalization(Text_CareerName,data.ProfessionName);
        // The career label is hidden when the profession's InputText is empty, even though
        // localization was already applied to it.
        Text_CareerName.gameObject.SetActive(!string.IsNullOrEmpty(data.ProfessionName.InputText));
    }
    public void Awake()
    {
        Image_Add_NotFirst = gameObject.transform.Find("Image_Add_NotFirst").GetComponent<Image>();
        Image_Add_First = gameObject.transform.Find("Image_Add_First").GetComponent<Image>();
        Image_Empty = gameObject.transform.Find("Image_Empty").GetComponent<Image>();
        Trans_BGs = gameObject.transform.Find("Trans_BGs").GetComponent<Transform>();
        Trans_Info = gameObject.transform.Find("Trans_BGs/BG/Trans_Info").GetComponent<Transform>();
        Text_CareerName = gameObject.transform.Find("Trans_BGs/BG/Trans_Info/Viewport/Text_CareerName").GetComponent<Text>();
        Text_RoleName = gameObject.transform.Find("Trans_BGs/BG/Trans_Info/Viewport/Text_RoleName").GetComponent<Text>();
        Image_Icon = gameObject.transform.Find("Trans_BGs/BG/Trans_Info/Viewport/Image_Icon").GetComponent<Image>();
        Image_Leader_Mark = gameObject.transform.Find("Trans_BGs/BG/Image_Leader_Mark").GetComponent<Image>();
        Text_State = gameObject.transform.Find("Text_State").GetComponent<Text>();
        Button_Click = gameObject.transform.Find("Button/Button_Click").GetComponent<Button>();
        Anim_Select = gameObject.transform.Find("Button/Anim_Select").GetComponent<Animator>();
        Image_Frame = gameObject.transform.Find("Button/Anim_Select/Image_Frame").GetComponent<Image>();
    }
    
}
