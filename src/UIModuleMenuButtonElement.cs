/*
 * Configures one menu button for a given panel type. SetElement maps the type to an image index
 * and a localization key, picks the upper or lower label by comparing the enum's integer value
 * with the panel singleton's TopRowButtonsCount, and hooks up the click. ActiveButton toggles
 * interactability and applies the enabled or disabled color through SetColor, which tints the same
 * label that SetElement made visible. Clicks are ignored while the panel reports it is opening
 * panels; otherwise they are handed to the panel along with this element. Awake finds the child
 * widgets by path under Trans_Info.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityWeld.Binding;

public class UIModuleMenuButtonElement : MonoBehaviour
{
    /// <summary>
    /// Set by SetElement; its integer value decides which label row is used here and in SetColor.
    /// </summary>
    [HideInInspector] public UIModuleMenuPanel.EInfoPanelType BtnType;

    public Color EnabledColor;   //按钮启用时颜色
    public Color UnEnabledColor; //按钮不启用时颜色

    //操作区的基本按钮
    public Transform Trans_Info;
    public Image Image_Frame;
    public UIImageSwitch ImageSwitch_UnChoose;
    public UIImageSwitch ImageSwitch_Choose;
    public Text Text_NameDown;          //竖排按钮的名称
    public Transform Trans_Tip;         //提示横幅
    public LimitedButton LimitedButton_PanelBtn;
    public Text Text_NameUp;            //横排按钮的名称

    /// <summary>
    /// 给菜单按钮设置为不同的按钮类型
    /// </summary>
    public void SetElement(UIModuleMenuPanel.EInfoPanelType infoPanelType, bool activeButton = true, bool activeTip = false)
    {
        var text = "";
        BtnType = infoPanelType;
        // Image index shared by both image switches; a type not listed below keeps index 0 and an
        // empty label text.
        int type = 0;
        switch (BtnType)
        {
            case UIModuleMenuPanel.EInfoPanelType.NewCharacterInfo:
                type = 0;
                text = "菜单查看角色";
                break;
            case UIModuleMenuPanel.EInfoPanelType.ItemInfo:
                type = 1;
                text = "菜单查看背包";
                break;
            //加工道具
            case UIModuleMenuPanel.EInfoPanelType.ItemMachining:
                type = 2;
                text = "菜单道具加工";
                break;
            case UIModuleMenuPanel.EInfoPanelType.Magic:
                type = 3;
                text = "菜单查阅魔法";
                break;
            //组队
            case UIModuleMenuPanel.EInfoPanelType.Team:
                type = 4;
                text = "组队";
                break;
            //主动探索技能界面
            case UIModuleMenuPanel.EInfoPanelType.ExploreSkill:
                type = 5;
                text = "主动技能";
                break;
            //回顾线索界面
            case UIModuleMenuPanel.EInfoPanelType.Clue:
                type = 6;
                text = "菜单回顾线索";
                break;
            case UIModuleMenuPanel.EInfoPanelType.HistoryRecords:
                type = 7;
                text = "历史记录";
                break;
            case UIModuleMenuPanel.EInfoPanelType.Record:
                type = 8;
                text = "存档";
                break;
        }

        ImageSwitch_UnChoose.SetImage(type);
        ImageSwitch_Choose.SetImage(type);

        // Runs after BtnType is assigned, because SetColor reads it to choose which label to tint.
        ActiveButton(activeButton);

        //不同的按钮排列有不同的样式
        Text_NameUp.gameObject.SetActive((int)BtnType >= PrefabSingleton<UIModuleMenuPanel>.Instance.TopRowButtonsCount + 1);
        Text_NameDown.gameObject.SetActive((int)BtnType < PrefabSingleton<UIModuleMenuPanel>.Instance.TopRowButtonsCount + 1);

        if ((int)BtnType < PrefabSingleton<UIModuleMenuPanel>.Instance.TopRowButtonsCount + 1)
        {
            GameHelper.SetLocalization(Text_NameDown, text);
        }
        else
        {
            GameHelper.SetLocalization(Text_NameUp, text);
        }

        // Clearing first stops repeated SetElement calls from adding duplicate click handlers.
        LimitedButton_PanelBtn.onClick.RemoveAllListeners();
        LimitedButton_PanelBtn.onClick.AddListener(OnClickPanelBtn);
    }

    /// <summary>
    /// 当选择菜单栏选项时
    /// </summary>
    public async void OnClickPanelBtn()
    {
        // A click that arrives while panels are opening is dropped, not queued.
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpenningPanels)
        {
            return;
        }

        await PrefabSingleton<UIModuleMenuPanel>.Instance.OnClickButtonElement(this);
    }

    public void ActiveButton(bool active)
    {
        // Keeps interactability and color in step, since the color alone does not block clicks.
        LimitedButton_PanelBtn.interactable = active;
        SetColor(active);
    }

    public void SetColor(bool active)
    {
        var colot = UnEnabledColor;
        if (active)
        {
            colot = EnabledColor;
        }

        // The same TopRowButtonsCount rule that SetElement uses to pick the visible label.
        if ((int)BtnType < PrefabSingleton<UIModuleMenuPanel>.Instance.TopRowButtonsCount + 1)
        {
            Text_NameDown.color = colot;
        }
        else
        {
            Text_NameUp.color = colot;
        }

        // Only the unselected image is tinted here; the selected image's color is not touched.
        ImageSwitch_UnChoose.TargetImage.color = colot;
    }

    public void Awake()
    {
        // Paths resolve under this object's transform, so the child names in the prefab must match
        // exactly or the lookups throw.
        this.Trans_Info = gameObject.transform.Find("Trans_Info").GetComponent<Transform>();
        this.Image_Frame = gameObject.transform.Find("Trans_Info/Image_Frame").GetComponent<Image>();
        this.ImageSwitch_UnChoose = gameObject.transform.Find("Trans_Info/ImageSwitch_UnChoose").GetComponent<UIImageSwitch>();
        this.ImageSwitch_Choose = gameObject.transform.Find("Trans_Info/ImageSwitch_Choose").GetComponent<UIImageSwitch>();
        this.Text_NameDown = gameObject.transform.Find("Trans_Info/Text_NameDown").GetComponent<Text>();
        this.Trans_Tip = gameObject.transform.Find("Trans_Info/Trans_Tip").GetComponent<Transform>();
        this.LimitedButton_PanelBtn = gameObject.transform.Find("Trans_Info/LimitedButton_PanelBtn").GetComponent<LimitedButton>();
        this.Text_NameUp = gameObject.transform.Find("Trans_Info/Text_NameUp").GetComponent<Text>();
    }
}
