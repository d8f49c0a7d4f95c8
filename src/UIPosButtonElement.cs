/*
 * Button for one hall position. Fresh turns the performance object's GameObject name into a
 * localization key for the label, binds the click to a transmit request on the hall panel, and
 * picks background and shortcut sprites by index. The content is hidden while it is being filled
 * and shown again at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPosButtonElement : MonoBehaviour
{
    public MOD_Extend_Performance Performance;
    public int ElementIndex;

    public Animator Anim_Content;

    public UIImageSwitch ImageSwitch_BG;
    public UIImageSwitch ImageSwitch_ShortKey;
    public Transform Trans_Select;
    public Text Text_Name;
    public Button Button_Click;

    //填充方法
    public void Fresh(MOD_Extend_Performance performance, int index)
    {
        Anim_Content.gameObject.SetActive(false);
        // Resets the selection highlight, so a refreshed button never starts out highlighted.
        OnPoiterEnterExit(false);
        Performance = performance;
        var temp = "";
        // Matches on the GameObject name. A name not listed here gets no specific label key.
        switch (Performance.gameObject.name)
        {
            case "PS_对话位置":
                temp = "犹格·索托斯对话";
                break;
            case "PS_创建角色":
                temp = "创建调查员";
                break;
            case "PS_选择模组":
                temp = "选择模组";
                break;
            case "PS_幕间模组":
                temp = "幕间故事";
                break;
            case "PS_传送点":
                temp = "穷极之门";
                break;
            case "PS_扭蛋机":
                temp = "查看伙伴";
                break;
            default:
                break;
        }
        GameHelper.SetLocalization(Text_Name, temp);
        // Clearing first keeps a single transmit handler when Fresh is called again on the same
        // button.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            RoleTransmit(Performance);
        });
        ElementIndex = index;
        // One index drives both image switches, so the background and the shortcut-key sprite
        // always come from the same position.
        ImageSwitch_BG.SetImage(index);
        ImageSwitch_ShortKey.SetImage(index);
        Anim_Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// async void: the click handler does not wait for the hall panel's transmit to finish and gets
    /// no result from it.
    /// </summary>
    public async void RoleTransmit(MOD_Extend_Performance performance)
    {
        await PrefabSingleton<UIHallPanel>.Instance.RoleTransmit(performance);
    }

    /// <summary>
    /// Shows or hides the selection highlight. Fresh calls it with false.
    /// </summary>
    public void OnPoiterEnterExit(bool acitve)
    {
        Trans_Select.gameObject.SetActive(acitve);
    }

    public void Awake()
    {
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        ImageSwitch_BG = transform.Find("Anim_Content/ImageSwitch_BG").GetComponent<global::UIImageSwitch>();
        ImageSwitch_ShortKey = transform.Find("Anim_Content/ImageSwitch_BG/ImageSwitch_ShortKey").GetComponent<global::UIImageSwitch>();
        Trans_Select = transform.Find("Anim_Content/Trans_Select").GetComponent<Transform>();
        Text_Name = transform.Find("Anim_Content/Trans_Select/Name/Text_Name").GetComponent<Text>();
        Button_Click = transform.Find("Button_Click").GetComponent<Button>();
    }
}
