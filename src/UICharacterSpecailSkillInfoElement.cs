/*
 * Shows one special battle skill as a card with name, short description, effect description and
 * icon, or as an empty placeholder. Fresh switches to the data view and fills it, SetEmpty
 * switches to the no-data view, and Clear only drops the stored data. The owning panel awaits
 * Fresh before it keeps the element, so the icon step finishes first.
 */
using System.Threading.Tasks;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class UICharacterSpecailSkillInfoElement : MonoBehaviour
{
    /// <summary>
    /// Holds the skill being shown; it is null after SetEmpty or Clear.
    /// </summary>
    public Game.SkillData.BattleSkillData Data;

    public async Task Fresh(Game.SkillData.BattleSkillData data)
    {
        Trans_Data.gameObject.SetActive(true);
        Trans_NoData.gameObject.SetActive(false);
        Data = data;
        Text_Name.text = Data.Name;

        Text_Des.text = Data.NormalDesc.GetValue();
        Text_Des_Detail.text = Data.EffectDesc.GetValue();
        // The sprite is set inside the callback passed to GetIcon, and awaiting it lets the caller
        // proceed only after the icon step completes.
        await Data.GetIcon(o => { Image_Icon.sprite = o; });
    }

    /// <summary>
    /// Shows the no-data child in place of the data child.
    /// </summary>
    public void SetEmpty()
    {
        Data = null;
        Trans_Data.gameObject.SetActive(false);
        Trans_NoData.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only the reference is dropped; which child is visible stays as it was.
    /// </summary>
    public void Clear()
    {
        Data = null;
    }

    #region 自动生成
    public Image Image_Frame;
    public Transform Trans_Root;
    public Transform Trans_NoData;
    public Image Image_BG_NoData;
    public Transform Trans_Data;
    public Button Button_Select;
    public Image Image_BG;
    public Image Image_Icon;
    public Text Text_Name;
    public Text Text_Des;
    public Text Text_Des_Detail;

    /// <summary>
    /// Binds each part by a fixed path under Trans_Root.
    /// </summary>
    public void Awake()
    {
        Image_Frame = transform.Find("Image_Frame").GetComponent<Image>();
        Trans_Root = transform.Find("Trans_Root").GetComponent<Transform>();
        Trans_NoData = transform.Find("Trans_Root/Trans_NoData").GetComponent<Transform>();
        Image_BG_NoData = transform.Find("Trans_Root/Trans_NoData/Image_BG_NoData").GetComponent<Image>();
        Trans_Data = transform.Find("Trans_Root/Trans_Data").GetComponent<Transform>();
        Button_Select = transform.Find("Trans_Root/Trans_Data/Button_Select").GetComponent<Button>();
        Image_BG = transform.Find("Trans_Root/Trans_Data/Image_BG").GetComponent<Image>();
        Image_Icon = transform.Find("Trans_Root/Trans_Data/Image_Icon").GetComponent<Image>();
        Text_Name = transform.Find("Trans_Root/Trans_Data/Text_Name").GetComponent<Text>();
        Text_Des = transform.Find("Trans_Root/Trans_Data/Text_Des").GetComponent<Text>();
        Text_Des_Detail = transform.Find("Trans_Root/Trans_Data/Text_Des_Detail").GetComponent<Text>();
    }
	#endregion
}
