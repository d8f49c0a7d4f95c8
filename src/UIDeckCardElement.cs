/*
 * Binds the card's child UI components by fixed hierarchy paths in Awake, then FreshData stores a
 * skill and writes its name and localized normal description into the bound texts. FreshData
 * relies on Text_Name and Text_Des, which Awake assigns, so Awake must run first.
 */
using Game.SkillData;
using UnityEngine;
using UnityEngine.UI;

public class UIDeckCardElement : MonoBehaviour
{
    /// <summary>
    /// Holds the skill last passed to FreshData; null until then.
    /// </summary>
    public BattleSkillData Data;     
    public Animator Anim_Content;
    public Canvas Canvas_Content;
    public Image Image_Icon;
    public Text Text_Name;
    public Text Text_Cost;
    public UIImageSwitch ImageSwitch_TypeIcon;
    public Text Text_Des;
    public Text Text_Type;
    public Transform Trans_Damage;
    public Text Text_Damage;
    public Transform Trans_Block;
    public Text Text_Block;
    public Image Image_CheckSelect;

    public void FreshData(BattleSkillData data)
    {
        Data = data;
        
        Text_Name.text = data.Name;
        // Reads the description from Data, which is the same object as data after the assignment
        // above.
        GameHelper.SetLocalization(Text_Des, Data.NormalDesc);
    }
    
    public void Awake()
    {
        // Paths are relative to this object and overwrite any Inspector assignments; if a child is
        // renamed or moved, Find returns null and the GetComponent call throws.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Canvas_Content = gameObject.transform.Find("Anim_Content/Canvas_Content").GetComponent<Canvas>();
        Image_Icon = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Image_Icon").GetComponent<Image>();
        Text_Name = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/BG/Text_Name").GetComponent<Text>();
        Text_Cost = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/BG/Text_Cost").GetComponent<Text>();
        ImageSwitch_TypeIcon = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Image/ImageSwitch_TypeIcon").GetComponent<UIImageSwitch>();
        Text_Des = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Image/Text_Des").GetComponent<Text>();
        Text_Type = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Image/Text_Type").GetComponent<Text>();
        // GetComponent<Transform> returns the found transform itself.
        Trans_Damage = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Trans_Damage").GetComponent<Transform>();
        Text_Damage = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Trans_Damage/Text_Damage").GetComponent<Text>();
        Trans_Block = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Trans_Block").GetComponent<Transform>();
        Text_Block = gameObject.transform.Find("Anim_Content/Canvas_Content/Frame/Trans_Block/Text_Block").GetComponent<Text>();
        Image_CheckSelect = gameObject.transform.Find("Anim_Content/Canvas_Content/Image_CheckSelect").GetComponent<Image>();
    }
}
