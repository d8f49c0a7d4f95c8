/*
 * Lists the tutorial records from HallWorld as pooled rows, shows the selected tutorial's title,
 * subtitle and numbered points, and starts its module on Enter. Open registers the panel with
 * UIRoot and calls Fresh, which rebuilds the rows and selects the first one. OnSelectElement
 * stores that record in _curData, which OnEnterClick reads. Close and Escape drop _curData, and
 * Escape also leaves the person room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UITutorialContentPanel/UITutorialContentPanel", false)]
[AsyncLoadEnable(false)]
public class UITutorialContentPanel : PrefabSingleton<UITutorialContentPanel>
{
    public bool IsOpen;
    public FastPrefabPool Pool_Content;
    public FastPrefabPool Pool_Point;

    public Animator Anim_Content;
    public Button Button_Close;
    public Transform Trans_Info;
    public Text Text_Title;
    public Text Text_Subtitle;
    public Button Button_Enter;
    public Image Image_BtnFrame;
    public Text Text_Enter;

    public List<UITutorialContentElement> Elements = new List<UITutorialContentElement>();
    public List<UITutorialPointElement> Points = new List<UITutorialPointElement>();

    private Dynamic_TutorialData _curData;

    protected override void Awake()
    {
        Pool_Content = transform.Find("Pool_Content").GetComponent<FastPrefabPool>();
        Pool_Point = transform.Find("Pool_Point").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Button_Close = transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Trans_Info = transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        Text_Title = transform.Find("Anim_Content/Trans_Info/Right/UP/Text_Title").GetComponent<Text>();
        Text_Subtitle = transform.Find("Anim_Content/Trans_Info/Right/Center/Text_Subtitle").GetComponent<Text>();
        Button_Enter = transform.Find("Anim_Content/Trans_Info/Right/Button_Enter").GetComponent<Button>();
        Image_BtnFrame = transform.Find("Anim_Content/Trans_Info/Right/Button_Enter/Image_BtnFrame").GetComponent<Image>();
        Text_Enter = transform.Find("Anim_Content/Trans_Info/Right/Button_Enter/Text_Enter").GetComponent<Text>();
        base.Awake();
    }

    /// <summary>
    /// Listeners are cleared before adding, so repeated initialization leaves one handler per
    /// button. The close button goes through the Escape path, so it also leaves the room.
    /// </summary>
    protected override void Initialize()
    {
        Button_Enter.onClick.RemoveAllListeners();
        Button_Enter.onClick.AddListener(() => { OnEnterClick(); });
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() => { OnKeyDownEscape(); });
    }

    protected override void Uninitialize()
    {
        
    }

    public void OnKeyDownEscape()
    {
        Close();
        PrefabSingleton<UIPersonRoomPanel>.Instance.LeaveRoom(true);
    }
    
    public void Open()
    {
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        // Enter is made interactable before Fresh, because OnSelectElement may turn it off again
        // for a record that has no Config or no RoomKey.
        Button_Enter.interactable = true;
        Fresh();
        Anim_Content.gameObject.SetActive(true);
        Image_BtnFrame.gameObject.SetActive(false);
        IsOpen = true;
    }

    /// <summary>
    /// Rows stay allocated after closing; the Clear at the start of the next Fresh recycles them.
    /// Clearing _curData makes a late Enter click do nothing.
    /// </summary>
    public void Close()
    {
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        _curData = null;
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    public void Clear()
    {
        Elements.ForEach(o =>
        {
            Pool_Content.Recycle(o.transform);
        });
        Elements.Clear();
        _ClearPointElement();
    }

    private void _ClearPointElement()
    {
        Points.ForEach(o =>
        {
            Pool_Point.Recycle(o.transform);
        });
        Points.Clear();
    }
    
    public void Fresh()
    {
        Clear();
        var contents = new List<Dynamic_TutorialData>();
        // Records are copied into a new list, so the rows follow the order HallWorld returns.
        contents.AddRange(Singleton<HallWorld>.Instance.GetTutorialRecords()); 
        for (int i = 0; i < contents.Count; i++)
        {
            var content = contents[i];
            var element = Pool_Content.Alloc<UITutorialContentElement>();
            element.Fresh(content, OnSelectElement);
            Elements.Add(element);
        }
        // 默认选择第一个教程
        if (Elements.Count > 0)
        {
            OnSelectElement(Elements[0]);
        }
    }

    public void OnSelectElement(UITutorialContentElement targetElement)
    {
        if (targetElement == null)
        {
            return;
        }
        _curData = targetElement.Data;
        var data = targetElement.Data.Config;
        // A record without Config only disables Enter. The title, subtitle, points and row
        // highlights from the previous selection stay on screen.
        if (data == null)
        {
            Button_Enter.interactable = false;
            return;
        }

        // 选中状态
        for (int i = 0; i < Elements.Count; i++)
        {
            var element = Elements[i];
            if (element != targetElement)
            {
                element.SetBG(0);
            }
            else
            {
                element.SetBG(1);
            }
        }
        
        // An empty or null RoomKey marks a tutorial with no room: the button shows the
        // in-development label and cannot be clicked.
        string btnStrName = string.IsNullOrEmpty(_curData.Config.RoomKey)? "正在开发中" : "进入教程";
        Text_Enter.SetLocalization(btnStrName);
        Button_Enter.interactable = !string.IsNullOrEmpty(_curData.Config.RoomKey);
        
        Text_Title.SetLocalization(data.Title);
        Text_Subtitle.SetLocalization(data.Des);

        // 教程编号
        _ClearPointElement();
        // Point rows are rebuilt on each selection, one per entry in Config.Points, after the
        // previous ones are recycled.
        for (int i = 0; i < data.Points.Count; i++)
        {
            var point = data.Points[i];
            var pointElement = Pool_Point.Alloc<UITutorialPointElement>();
            pointElement.Fresh(point);
            Points.Add(pointElement);
        }
    }
    
    public void OnEnterClick()
    {
        if (_curData == null)
        {
            return;
        }
        // Enter is disabled before EnterModule runs, so a second click cannot start the module
        // again. The panel closes afterwards.
        Button_Enter.interactable = false;
        // 进入对应章节
        Singleton<HallWorld>.Instance.EnterModule(true, "教程模组",_curData.Config.RoomKey, null);
        Close();
    }
}
