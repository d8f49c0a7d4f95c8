/*
 * Shows a star-sky view in which player names are drawn as text labels over world-space anchor
 * points in the active battle room. Open caches the room's switch animator, star groups and anchor
 * transforms, loads the entries on the first open only, then draws the current inner page and the
 * main names. Close empties the anchor lists and returns every label to its pool. Entries are
 * grouped by InsideIndex, and the first entry's PageIndex picks one of five anchor layouts and
 * star groups. Paging, jump-to-page and name search change NowInsideIndex and PageIndex and
 * restart the switch animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using MOD;

[ResourceConfig("UI/Prefabs/UIStarSkyPanel/UIStarSkyPanel", false)]
[AsyncLoadEnable(false)]
public class UIStarSkyPanel : PrefabSingleton<UIStarSkyPanel>
{
    /// <summary>
    /// Set by Open and cleared by Close; Open returns at once while it is true, so a second Open
    /// does not add anchors or labels twice.
    /// </summary>
    public bool IsOpen;
 
    /// <summary>
    /// Selects one of the five anchor layouts and star groups, 1 to 5, taken from the first entry
    /// of the shown inner page.
    /// </summary>
    public int PageIndex = 1;
    /// <summary>
    /// Current inner page, 1-based; only entries whose InsideIndex matches it are drawn.
    /// </summary>
    public int NowInsideIndex = 1;

    /// <summary>
    /// Upper bound for paging, jump and search: paging wraps at it and jump clamps to it.
    /// </summary>
    public int MaxInsideIndex;


    /// <summary>
    /// Entries drawn on MainPoints whatever the inner page; loaded once, together with AllDatas.
    /// </summary>
    public List<StarSkyData> MainDatas = new List<StarSkyData>();
    /// <summary>
    /// 全部数据
    /// </summary>
    [HideInInspector]
    public List<StarSkyData> AllDatas = new List<StarSkyData>();
    /// <summary>
    /// 每次展示的数据
    /// </summary>
    public List<StarSkyData> ShowDatas = new List<StarSkyData>();

    /// <summary>
    /// Filled from the room's design objects on each Open and emptied by Close; PointsOne to
    /// PointsFive belong to PageIndex 1 to 5.
    /// </summary>
    public List<Transform> MainPoints = new List<Transform>();
    public List<Transform> PointsOne = new List<Transform>();
    public List<Transform> PointsTwo = new List<Transform>();
    public List<Transform> PointsThree = new List<Transform>();
    public List<Transform> PointsFour = new List<Transform>();
    public List<Transform> PointsFive = new List<Transform>();
    /// <summary>
    /// Trans_Content下的FastPool 文字
    /// </summary>
    public List<Text> NameTxts = new List<Text>();
    public List<Text> MainTxts = new List<Text>();

    public Transform StarParentTrs;
    public Animator SwitchAnimator;
    public string TestStr;

    /// <summary>
    /// Animator on Trans_Content that plays ContentSwitch alongside the scene's switch clip.
    /// </summary>
    private Animator _contentAnimator;

    /// <summary>
    /// Limits the data loads to the first Open; later opens reuse AllDatas and MainDatas.
    /// </summary>
    private bool _isLoadData;

    public FastPrefabPool Pool_Text;
    public FastPrefabPool Pool_MainText;
    public Animator Anim_Content;
    public Button Button_Left;
    public Image Image_Left;
    public Button Button_Right;
    public Image Image_Right;
    public Button Button_InputBtn;
    public Image Image_Input;
    public Text Text_PageShow;
    public Button Button_Save;
    public Transform Trans_Content;
    public Transform Trans_MainContent;
    public Button Button_Search;
    public Image Image_Search;

    protected override void Awake()
    {
        // Each path must exist under the panel; a missing child makes Find return null and the
        // GetComponent call then throws.
        Pool_Text = gameObject.transform.Find("Pool_Text").GetComponent<FastPrefabPool>();
        Pool_MainText = gameObject.transform.Find("Pool_MainText").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Button_Left = gameObject.transform.Find("Anim_Content/Button_Left").GetComponent<Button>();
        Image_Left = gameObject.transform.Find("Anim_Content/Button_Left/Image_Left").GetComponent<Image>();
        Button_Right = gameObject.transform.Find("Anim_Content/Button_Right").GetComponent<Button>();
        Image_Right = gameObject.transform.Find("Anim_Content/Button_Right/Image_Right").GetComponent<Image>();
        Button_InputBtn = gameObject.transform.Find("Anim_Content/Button_InputBtn").GetComponent<Button>();
        Image_Input = gameObject.transform.Find("Anim_Content/Button_InputBtn/Image_Input").GetComponent<Image>();
        Text_PageShow = gameObject.transform.Find("Anim_Content/Button_InputBtn/Text_PageShow").GetComponent<Text>();
        Button_Save = gameObject.transform.Find("Anim_Content/Button_Save").GetComponent<Button>();
        Trans_Content = gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        Trans_MainContent = gameObject.transform.Find("Anim_Content/Trans_MainContent").GetComponent<Transform>();
        Button_Search = gameObject.transform.Find("Anim_Content/Button_Search").GetComponent<Button>();
        Image_Search = gameObject.transform.Find("Anim_Content/Button_Search/Image_Search").GetComponent<Image>();
        base.Awake();
    }

    protected override void Initialize()
    {
        base.Initialize();

        // Content stays hidden until Open shows it.
        Anim_Content.gameObject.SetActive(false);

        Button_Left.onClick.AddListener(OnClickLeft);
        Button_Right.onClick.AddListener(OnClickRight);
        Button_Save.onClick.AddListener(OnClickSave);

        Button_InputBtn.onClick.AddListener(OnClickInput);
        Button_Search.onClick.AddListener(OnClickInputID);

        _contentAnimator = Trans_Content.GetComponent<Animator>();
    }


    public void OnKeyDownEscape()
    {
        Close();
        // Escape is passed on so UIPersonRoomPanel also handles it once this panel is closed.
        PrefabSingleton<UIPersonRoomPanel>.Instance.OnKeyDownEscape();
    }

    public void Open()
    {
        if (IsOpen)
        {
            return;
        }

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);

        Anim_Content.gameObject.SetActive(true);
        IsOpen = true;

        PageIndex = 1;
        NowInsideIndex = 1;
        // With no active room the method stops here, leaving IsOpen true and the content shown
        // with no anchors or labels; Close must run before Open can proceed again.
        BattleRoom tarRoom = BattleHelper.WorldContent.CurrentActiveRoom;
        if (tarRoom == null)
        {
            return;
        }
        Transform bgRootTrs = tarRoom.RoomEntity.ArtRoot.transform;
        // The StarSkyScene object must exist; the null check below only covers a missing Animator.
        SwitchAnimator = bgRootTrs.Find("StarSkyScene").GetComponent<Animator>();

        if (SwitchAnimator != null)
        {
            // Adds UIAnimEvents only when absent, so repeated opens do not stack copies.
            if (SwitchAnimator.gameObject.GetComponent<UIAnimEvents>() == null)
            {
                SwitchAnimator.gameObject.AddComponent<UIAnimEvents>();
            }

            SwitchAnimator.gameObject.SetActive(true);
        }

        // Its first five children are the star groups that UpdataStarDisplay toggles.
        StarParentTrs = bgRootTrs.transform.Find("StarSkyScene/starSkyPanel_bg_1/starSkyPanel_bg_2");

        var designRootGo = tarRoom.RoomEntity.DesignRoot.gameObject;

        // GetComponentsInChildren returns the root itself first, then its active descendants
        // depth-first; AddPointToList drops the root, so only the points remain.
        Transform[] mainPointTrs = designRootGo.transform.Find("Common/MainPoint").GetComponentsInChildren<Transform>();
        AddPointToList(MainPoints, mainPointTrs);

        Transform[] pointsOneTrs = designRootGo.transform.Find("Common/RolePoint1").GetComponentsInChildren<Transform>();
        AddPointToList(PointsOne, pointsOneTrs);

        Transform[] pointsTwoTrs = designRootGo.transform.Find("Common/RolePoint2").GetComponentsInChildren<Transform>();
        AddPointToList(PointsTwo, pointsTwoTrs);

        Transform[] pointsThreeTrs = designRootGo.transform.Find("Common/RolePoint3").GetComponentsInChildren<Transform>();
        AddPointToList(PointsThree, pointsThreeTrs);

        Transform[] pointsFourTrs = designRootGo.transform.Find("Common/RolePoint4").GetComponentsInChildren<Transform>();
        AddPointToList(PointsFour, pointsFourTrs);

        Transform[] pointsFiveTrs = designRootGo.transform.Find("Common/RolePoint5").GetComponentsInChildren<Transform>();
        AddPointToList(PointsFive, pointsFiveTrs);

        // The four button images start hidden; the buttons themselves stay clickable.
        ActiveLeft(false);
        ActiveRight(false);
        ActiveInput(false);
        ActiveSearch(false);

        // Makes the left button the selected UI element.
        Button_Left.Select();

        if (!_isLoadData)
        {
            _isLoadData = true;
            AllDatas = MODHelper.LoadModianExcelData();

            MainDatas = MODHelper.LoadModianExcelSpecialData();
        }
        // Order matters: the draws need the anchor lists and StarParentTrs set above and the data
        // loaded.
        UpdateShowDatas();

        UpdateMainStarDisplay();
    }

    public void OnClickLeft()
    {
        // Wraps backwards: with MaxInsideIndex 6, page 1 goes to 6 and page 4 goes to 3.
        if (NowInsideIndex == 1)
        {
            NowInsideIndex = MaxInsideIndex;
        }
        else
        {
            NowInsideIndex--;
        }

        // Normalized time 0 on layer 0 restarts both clips from the start, even if a switch is
        // still playing.
        SwitchAnimator.Play("starSkyPanel_Switch", 0, 0);
        _contentAnimator.Play("ContentSwitch", 0, 0);
    }

    public void OnClickRight()
    {
        // Wraps forwards: with MaxInsideIndex 6, page 6 goes to 1.
        if (NowInsideIndex == MaxInsideIndex)
        {
            NowInsideIndex = 1;
        }
        else
        {
            NowInsideIndex++;
        }

        SwitchAnimator.Play("starSkyPanel_Switch", 0, 0);
        _contentAnimator.Play("ContentSwitch", 0, 0);
    }

    public void OnClickSave()
    {

    }

    public async void OnClickInput()
    {
        // Offers the current page as the default text; OnClickInputEnter receives the entered
        // string.
        await PrefabSingleton<UIInputNumPanel>.Instance.Open("跳转至:", NowInsideIndex.ToString(), OnClickInputEnter, false, true);
    }


    public async void OnClickInputID()
    {
        // Starts with an empty field; OnClickInputIdEnter receives the entered name.
        await PrefabSingleton<UIInputNumPanel>.Instance.Open("请输入检索的ID:", string.Empty, OnClickInputIdEnter, false, true);
    }

    public void OnClickInputEnter(string inputStr)
    {
        int tarIndex = 0;
        // Text that is not an integer is ignored with no change.
        if (int.TryParse(inputStr, out tarIndex))
        {
            // Clamps into 1..MaxInsideIndex: with a maximum of 7, 12 becomes 7, and 0 or -3
            // becomes 1.
            if (tarIndex > MaxInsideIndex)
            {
                tarIndex = MaxInsideIndex;
            }
            else if (tarIndex <= 0)
            {
                tarIndex = 1;
            }

            // Requires at least one entry with this InsideIndex; an empty result makes the [0]
            // access below throw.
            List<StarSkyData> tarDatas = GetTarShowData(tarIndex);

            NowInsideIndex = tarIndex;
            // PageIndex follows the target page's first entry so the matching anchor layout is
            // used.
            PageIndex = tarDatas[0].PageIndex;
            SwitchAnimator.Play("starSkyPanel_Switch", 0, 0);
            _contentAnimator.Play("ContentSwitch", 0, 0);
        }
    }


    public void OnClickInputIdEnter(string searchName)
    {
        // Main names are compared after removing newlines and everything up to and including the
        // first ']', so a bracketed tag, a newline and then a name compares as the name alone.
        List<string> searchMainList = new List<string>();
        MainDatas.ForEach(o => 
        {
            string playerName = o.MsgData.PlayerName.Replace("\n", "");
            var index = playerName.IndexOf("]");
            if (index >= 0)
            {
                playerName = playerName.Remove(0, index + 1);
            }
            searchMainList.Add(playerName);
        });
        if (searchMainList != null && searchMainList.Count > 0)
        {
            // A main name ends the search here with no navigation and no popup, because main names
            // are drawn on MainPoints on every page.
            if (searchMainList.Contains(searchName))
            {
                return;
            }
        }


        // Other entries match exactly and case-sensitively after stripping only CR and LF; bracket
        // prefixes are kept.
        List <StarSkyData> tarDatas = AllDatas.FindAll(o => o.MsgData.PlayerName.Replace("\r\n", "").Replace("\n", string.Empty).Replace("\r", string.Empty).Equals(searchName));
        if (tarDatas != null && tarDatas.Count > 0)
        {
            // With duplicate names only the first match in AllDatas order counts.
            StarSkyData data = tarDatas.First();
            // A special player found here stops silently, like a main-name hit.
            if (data.IsSpecialPlayer)
            {
                return;
            }

            UnityEngine.Debug.Log("检测到检索的ID为" + searchName + ",检测到检索的ID在" + data.InsideIndex.ToString() +"页");
            // An InsideIndex outside the page range is logged but causes no page change and no
            // popup.
            if (data.InsideIndex >= 1 && data.InsideIndex <= MaxInsideIndex)
            {
                List<StarSkyData> showDatas = GetTarShowData(data.InsideIndex);

                NowInsideIndex = data.InsideIndex;
                PageIndex = showDatas[0].PageIndex;
                SwitchAnimator.Play("starSkyPanel_Switch", 0, 0);
                _contentAnimator.Play("ContentSwitch", 0, 0);
            }
        }
        else
        {
            // Only a name with no match at all shows the not-found popup.
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("暂未收录该名调查员",false);
        }
    }


    /// <summary>
    /// 根据传入的数据，分页
    /// </summary>
    /// <param name="loadData"></param>
    public void FirstDistribution(List<StarSkyData> loadData)
    {
        // All three counters are 1-based. For example, with MaxPointCount 3 and seven entries,
        // entries 1-3 get InsideIndex 1, PageIndex 1 and PointIndex 1-3. Entries 4-6 get
        // InsideIndex 2 and PageIndex 2. Entry 7 gets InsideIndex 3, PageIndex 3 and PointIndex 1.
        int insideIndex = 1;
        int pageIndex = 1;
        int pointIndex = 1;
        for (int i = 0; i < loadData.Count; i++)
        {
            StarSkyData starSkyData = loadData[i];

            starSkyData.PageIndex = pageIndex;
            starSkyData.PointIndex = pointIndex;
            starSkyData.InsideIndex = insideIndex;

            pointIndex++;
            // A full page moves on to the next inner page, and PageIndex cycles through the five
            // layouts, so inner page 6 reuses layout 1.
            if (pointIndex > BattleConfig.Instance.MaxPointCount)
            {
                pointIndex = 1;

                insideIndex ++;
                pageIndex++;
                if (pageIndex > 5)
                {
                    pageIndex = 1;
                }
            }
        }
    }

    public void UpdateShowDatas()
    {
        // Refreshes the counter and recycles the previous labels before drawing, so labels do not
        // pile up across switches.
        UpdateInputTipTxt();
        ClearAllText();

        List<StarSkyData> tarShowDatas = GetTarShowData(NowInsideIndex);
        
        // Sorting by PointIndex makes the i-th label go to the i-th anchor; List.Sort is unstable,
        // so entries sharing a PointIndex may swap.
        tarShowDatas.Sort((x, y) =>
        {
            if (x.PointIndex < y.PointIndex)
            {
                return -1;
            }
            else if (x.PointIndex == y.PointIndex)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });

        // The inner page must have at least one entry, or this index throws.
        PageIndex = tarShowDatas[0].PageIndex;
        UpdataStarDisplay(PageIndex);
        List<Transform> showPoints = null;
        // A PageIndex outside 1-5 leaves showPoints null, and the first label then throws.
        switch (PageIndex)
        {
            case 1:
                showPoints = PointsOne;
                break;
            case 2:
                showPoints = PointsTwo;
                break;
            case 3:
                showPoints = PointsThree;
                break;
            case 4:
                showPoints = PointsFour;
                break;
            case 5:
                showPoints = PointsFive;
                break;
        }

        for (int i = 0; i < tarShowDatas.Count; i++)
        {
            StarSkyData data = tarShowDatas[i];
            Text txt = Pool_Text.Alloc<Text>(null);//alloc的同时，设置txt的父物体,不指定父物体用null
            if (string.IsNullOrEmpty(TestStr))
            {
                txt.text = data.MsgData.PlayerName;
            }
            else 
            {
                txt.text = TestStr;
            }

            // The layout needs at least as many anchors as the page has entries; anchors are taken
            // in list order, not by PointIndex value.
            Transform tarTrs = showPoints[i];

            // Camera.main projects the world anchor to the screen, then the UI root camera maps
            // that screen point into Trans_Content's local space.
            Vector3 screenPos = Camera.main.WorldToScreenPoint(tarTrs.position);

            //世界坐标转屏幕坐标： 三维坐标(x, y, z)转换为一个二维坐标(x, y)。Z坐标设为0

            //使用RectTransformUtility.ScreenPointToLocalPointInRectangle( RectTransform, Vector2, Camera, out Vector2 ); 三维坐标(x, y, z)转换为一个二维坐标(x, y)。

            //RectTransformUtility.ScreenPointToLocalPointInRectangle()作用：Transform a screen space point to a local space point in the RectTransform.

            //参数注解

            //RectTransform : The RectTransform to Transform the point into

            //Vector2 : The screen space point to transform screenPoint

            //Camera : The Camera associated with the RectTransform

            //Vector2 : The resulting point 

            //out Vector2 : Vector2 类型 的输出

            //四个参数和返回值，最后一个参数是输出参数

            screenPos.z = 0;
            Vector2 localPoint = Vector2.zero;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(Trans_Content as RectTransform, screenPos, PrefabSingleton<UIRoot>.Instance.CurrentCamera, out localPoint);

            txt.transform.localPosition = localPoint;
            // Naming each label after its anchor ties the pair together in the hierarchy.
            txt.name = tarTrs.name + "_ui";

            Debug.Log("切换前位置: " + tarTrs.position + "切换后位置 ：" + localPoint);


            // Tracked so ClearAllText can return it to Pool_Text.
            NameTxts.Add(txt);
        }
    }

    public void UpdataStarDisplay(int pageIndex)
    {
        // Shows only child pageIndex - 1: pageIndex 3 activates child 2 and hides 0, 1, 3 and 4,
        // and a value outside 1-5 hides all five. StarParentTrs needs at least five children.
        for (int i = 0; i < 5; i++)
        {
            if ((i) == pageIndex - 1)
            {
                StarParentTrs.GetChild(i).gameObject.SetActive(true);
            }
            else 
            {
                StarParentTrs.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void UpdateMainStarDisplay()
    {
        // Sorting by InsideIndex fills MainPoints in that order; MainPoints needs at least as many
        // points as MainDatas has entries.
        MainDatas.Sort((o1, o2) =>
        {
            if (o1.InsideIndex > o2.InsideIndex)
            {
                return 1;
            }
            else if (o1.InsideIndex < o2.InsideIndex)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        });
        for (int i = 0; i < MainDatas.Count; i++)
        {
            StarSkyData data = MainDatas[i];
            Text txt = Pool_MainText.Alloc<Text>(null);//alloc的同时，设置txt的父物体,不指定父物体用null
            txt.text = data.MsgData.PlayerName;

            Transform tarTrs = MainPoints[i];

            Vector3 screenPos = Camera.main.WorldToScreenPoint(tarTrs.position);
            screenPos.z = 0;
            Vector2 localPoint = Vector2.zero;

            // Mapped into Trans_Content's space the same way as the page labels.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Trans_Content as RectTransform, screenPos, PrefabSingleton<UIRoot>.Instance.CurrentCamera, out localPoint);

            txt.transform.localPosition = localPoint;

            // Kept until Close, because main labels do not change with the page.
            MainTxts.Add(txt);
        }

    }

    public void UpdateInputTipTxt()
    {
        // Shows the current page over the maximum, for example 3/7.
        Text_PageShow.text = NowInsideIndex.ToString() + "/" + MaxInsideIndex.ToString();
    }

    public void Close()
    {
        // Clearing the anchor lists lets the next Open rebuild them from whichever room is active
        // then.
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        ClearPoints();
        ClearAllText();
        ClearMainText();

        if (SwitchAnimator != null)
        {
            SwitchAnimator.gameObject.SetActive(false);
        }

        Anim_Content.gameObject.SetActive(false);
        IsOpen = false;
        // Resets only the inner page; the loaded data stays cached, and Open resets both indices
        // anyway.
        NowInsideIndex = 1;
    }

    public void AddPointToList(List<Transform> tarList, Transform[] pointArray)
    {
        // Index 0 is the root returned by GetComponentsInChildren, so a root without active
        // descendants adds nothing.
        if (pointArray.Length <= 1)
        {
            return;
        }

        // Appends without clearing; ClearPoints in Close is what prevents duplicates.
        for (int i = 1; i < pointArray.Length; i++)
        {
            tarList.Add(pointArray[i]);
        }
       
    }

    public List<StarSkyData> GetTarShowData(int showPageIndex)
    {
        // Linear scan that returns a new list in AllDatas order, so callers can sort it without
        // reordering AllDatas; a page with no entries yields an empty list.
        List<StarSkyData> res = new List<StarSkyData>();

        for (int i = 0; i < AllDatas.Count; i++)
        {
            var tar = AllDatas[i];
            if (tar.InsideIndex == showPageIndex)
            {
                res.Add(tar);
            }
        }

        return res;
    }

    public void ClearPoints()
    {
        MainPoints.Clear();
        PointsOne.Clear();
        PointsTwo.Clear();
        PointsThree.Clear();
        PointsFour.Clear();
        PointsFive.Clear();
    }

    public void ClearAllText()
    {
        // Labels go back to Pool_Text before the list is emptied, since clearing first would lose
        // the references.
        for (int i = 0; i < NameTxts.Count; i++)
        {
            Pool_Text.Recycle(NameTxts[i].transform);
        }

        NameTxts.Clear();
    }

    public void ClearMainText()
    {
        // Main labels go back to their own pool, Pool_MainText.
        for (int i = 0; i < MainTxts.Count; i++)
        {
            Pool_MainText.Recycle(MainTxts[i].transform);
        }

        MainTxts.Clear();
    }

    /// <summary>
    /// Toggles only the image on the button; the button keeps receiving clicks.
    /// </summary>
    public void ActiveLeft(bool active)
    {
        Image_Left.gameObject.SetActive(active);
    }

    public void ActiveRight(bool active)
    {
        Image_Right.gameObject.SetActive(active);
    }

    public void ActiveInput(bool active)
    {
        Image_Input.gameObject.SetActive(active);
    }

    public void ActiveSearch(bool active)
    {
        Image_Search.gameObject.SetActive(active);
    }
}
