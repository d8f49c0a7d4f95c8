/*
 * Looks up the magic card's type icon, name, picture, description texts, cost rows and buttons by
 * fixed child paths when Unity calls Awake, so Fresh can fill them in later. The paths mirror the
 * prefab's hierarchy, and a mismatch makes that lookup throw.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIMagicEditorElement
{
    public Image Image_MagicType;
    public Text Text_MagicName;
    public Image Image_CardSprite;
    public Image Image_NormalDesc;
    public Text Text_NormalDesc;
    public Image Image_EffectDesc;
    public Text Text_EffectDesc;
    /// <summary>
    /// Groups the optional round and cost rows; Fresh shows or hides each row on its own.
    /// </summary>
    public Transform Trans_AttrCustomGroup;
    /// <summary>
    /// Each cost entry is a container Transform plus the Text inside it, so a whole row can be
    /// hidden while its text stays reachable.
    /// </summary>
    public Transform Trans_Round;
    public Text Text_Round;
    public Transform Trans_MPCost;
    public Text Text_MPCost;
    public Transform Trans_HPCost;
    public Text Text_HPCost;
    public Transform Trans_SanCost;
    public Text Text_SanCost;
    public Button Button_Editor;
    public Button Button_Del;
    public Button Button_Import;

    public void Awake()
    {
        Image_MagicType = gameObject.transform.Find("Image_MagicType").GetComponent<Image>();
        Text_MagicName = gameObject.transform.Find("Text_MagicName").GetComponent<Text>();
        Image_CardSprite = gameObject.transform.Find("Image_CardSprite").GetComponent<Image>();
        Image_NormalDesc = gameObject.transform.Find("Image_NormalDesc").GetComponent<Image>();
        // Each description text sits under its background image, so it is found through the
        // image's path.
        Text_NormalDesc = gameObject.transform.Find("Image_NormalDesc/Text_NormalDesc").GetComponent<Text>();
        Image_EffectDesc = gameObject.transform.Find("Image_EffectDesc").GetComponent<Image>();
        Text_EffectDesc = gameObject.transform.Find("Image_EffectDesc/Text_EffectDesc").GetComponent<Text>();
        // The round and the MP, HP and San costs each sit one level under this group, with their
        // Text one level further down.
        Trans_AttrCustomGroup = gameObject.transform.Find("Trans_AttrCustomGroup").GetComponent<Transform>();
        Trans_Round = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_Round").GetComponent<Transform>();
        Text_Round = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_Round/Text_Round").GetComponent<Text>();
        Trans_MPCost = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_MPCost").GetComponent<Transform>();
        Text_MPCost = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_MPCost/Text_MPCost").GetComponent<Text>();
        Trans_HPCost = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_HPCost").GetComponent<Transform>();
        Text_HPCost = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_HPCost/Text_HPCost").GetComponent<Text>();
        Trans_SanCost = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_SanCost").GetComponent<Transform>();
        Text_SanCost = gameObject.transform.Find("Trans_AttrCustomGroup/Trans_SanCost/Text_SanCost").GetComponent<Text>();
        // All three action buttons sit under ButtonContent, not directly under the root.
        Button_Editor = gameObject.transform.Find("ButtonContent/Button_Editor").GetComponent<Button>();
        Button_Del = gameObject.transform.Find("ButtonContent/Button_Del").GetComponent<Button>();
        Button_Import = gameObject.transform.Find("ButtonContent/Button_Import").GetComponent<Button>();
    }
}
