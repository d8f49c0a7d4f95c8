/*
 * Runs an in-editor brush panel with three modes: placing sprite art, creating and listing 2D
 * lights, and editing a grid pathfinding map and its colliders. Awake binds the UI by child paths
 * and Start wires the buttons and fields. The first activation hooks pointer enter, exit and click
 * on the scene window, and every activation while closed calls ActiveView, which sorts library
 * textures into categories, finds the template config and room, and opens Sprite mode. Mode
 * buttons set CurBrushMode and call OpenBrushEditorPanel, which recycles all pooled list elements
 * and rebuilds the panel for that mode. Shared fields drive the rest: isOpen gates all scene
 * input, and isEditorRoom decides whether new objects get ExposeToEditor and how lights are found.
 */
using System.Collections.Generic;
using System;
using Battlehub.RTEditor;
using UnityEngine;
using UnityEngine.UI;
using Battlehub.RTEditor.Views;
using Battlehub.RTCommon;
using Battlehub.RTHandles;
using Pathfinding;
using DG.Tweening;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.Rendering.Universal;

[ResourceConfig("RTE/Views/BrushDrawView", false)]
public class BrushDrawView : View
{
    /// <summary>
    /// Set by ActiveView and cleared by CloseView; each scene window pointer handler and Update
    /// return early while it is false, so a closed panel ignores the scene entirely.
    /// </summary>
    public bool isOpen = false;//插件是否开启
    /// <summary>
    /// Becomes true only when no exposed template config is found in the scene and
    /// CreatorProjectManager supplies one; then new art and colliders get no ExposeToEditor, new
    /// lights lose theirs, and light lists read the template's LightRoot children instead of
    /// scanning exposed objects.
    /// </summary>
    public bool isEditorRoom = false;//是否在编辑器关卡内
    /// <summary>
    /// True while the art panel lists already placed sprites in place of the thumbnail grid;
    /// OnClickCopy checks it to append a clone to that list, and the Sprite branch resets it to
    /// false.
    /// </summary>
    public bool isShowArtList = false;//是否显示美术素材列表
    private bool isCategory = false;
    /// <summary>
    /// Holds the reference of the last clicked thumbnail; ClickCreatSceneObj copies its
    /// ReferenceType and Key into each placed object's config.
    /// </summary>
    public TextureResourceReference BrushSpr = new TextureResourceReference() { ReferenceType = ETextureReferenceType.SceneTexture };
    /// <summary>
    /// Each of these lists records the elements allocated from its matching pool so the Clear
    /// methods can hand exactly those back before the list is rebuilt.
    /// </summary>
    private List<UIBrushImageElement> _brushImageEle = new List<UIBrushImageElement>();//笔刷场景图片列表
    private List<UISceneTexTagElement> _tagTexts = new List<UISceneTexTagElement>();//场景资源分类Tag列表
    private List<UIBrushTipElement> _lightTipEles = new List<UIBrushTipElement>();//灯光标记
    private List<UIBrushTipElement> _pathColTipEles = new List<UIBrushTipElement>();//地图碰撞
    private List<UIBrushTipElement> _artTipEles = new List<UIBrushTipElement>();//美术素材
    /// <summary>
    /// Rebuilt by SceneSprFilter on each ActiveView; a category is appended when its first texture
    /// is met, so tag order follows the order of the resource library.
    /// </summary>
    public List<TexCategoryData> AllBrushTexDatas = new List<TexCategoryData>();//场景资源分类数据

    /// <summary>
    /// Drives which branch OpenBrushEditorPanel and SwitchToolbarMode take, whether ExitBrushMode
    /// re-enables selection, and whether UpdataPathCols does anything.
    /// </summary>
    public EBrushDrawMode CurBrushMode = EBrushDrawMode.Nnoe;//当前的绘制模式
    /// <summary>
    /// Used both for the page count and for the start offset of a page; with 30, page 2 starts at
    /// item index 30.
    /// </summary>
    public int PageMaxNum = 30;//每页最大数量
    /// <summary>
    /// Button tint for the active mode or light type; UnSelectColor greys the rest.
    /// </summary>
    private Color32 SelectColor = Color.white;
    private Color32 UnSelectColor = new Color32(128, 128, 128, 255);
    /// <summary>
    /// Acts as a guard: each light type handler returns right after recolouring the buttons when
    /// this already equals its type, so the list is only rebuilt on a real change.
    /// </summary>
    public Light2D.LightType CurSelectLightType;//当前选择灯光类型
    /// <summary>
    /// Assigned from the template's PathRoot in OnClickPathMode and in the Path branch;
    /// UpdateMapGird, UpdataPathCols and AsyncPathInfoToUI do nothing while it is null.
    /// </summary>
    public AstarPath CurAstartPath;//当前的tmpMap
    /// <summary>
    /// Pages are counted from 1; MaxPageCount is 0 only for an empty category.
    /// </summary>
    public int MaxPageCount = 0;//最大页数
    public int CurPageIndex = 0;//当前页数
    public TexCategoryData CurCateData;//当前的资源类型
    /// <summary>
    /// Found among exposed scene objects first, else taken from CreatorProjectManager; ActiveView
    /// leaves the previous value in place when neither source has one.
    /// </summary>
    public RTESceneTemplateConfig CurSceneTemp = null;//当前场景模板配置
    public MOD_Data_Room CurEditorRoom = null;//当前编辑器关卡
    public CustomDropdownControl DropdownCtrl;//后期效果下拉

    #region 特殊添加的

    /// <summary>
    /// Becomes true only after RegisterSceneEvent finds the editor and the scene window, so a
    /// failed lookup is tried again on the next activation.
    /// </summary>
    private bool isGetSceneInfo = false;//是否已经获取到了场景的相关信息
    /// <summary>
    /// Sprite loaded for the current brush; null means no brush is chosen, and entering the scene
    /// window then does nothing.
    /// </summary>
    private Sprite tmpStartSpr = null;
    /// <summary>
    /// Translucent ghost sprite that follows the mouse in Update and whose position and sprite each
    /// click copies.
    /// </summary>
    private SpriteRenderer followSprObj = null;
    /// <summary>
    /// True while the ghost follows the mouse; a left click then places art and a right click
    /// leaves brush mode instead of opening the context menu.
    /// </summary>
    private bool IsFollowModel = false;//是否可以跟随
    private RuntimeWindow tarSceneWindow = null;//"场景窗口"
    private RuntimeSceneComponent tarSceneComponent = null;//指定场景
    private RuntimeSceneInput tarSceneInput = null;
    /// <summary>
    /// Found under the scene window in RegisterSceneEvent; it shows the mode toolbar, light markers
    /// and the right-click menu.
    /// </summary>
    UISceneWindowBrushTool toolBar = null;
    /// <summary>
    /// Empty means placed art goes on the BG sorting layer; OnClickSetCreatLayer sets it.
    /// </summary>
    private string CurCreatSortLayerName = string.Empty;//创建美术素材的层级名称

    #endregion
    /// <summary>
    /// A template config wins over the room even when its ArtRoot is null; only without a template
    /// is the room's ArtRoot used, and null comes back when neither exists.
    /// </summary>
    public Transform CreatArtRoot//当前美术图片素材的根节点
    {
        get
        {
            if (CurSceneTemp != null)
            { return CurSceneTemp.ArtRoot; }
            else
            {
                if (CurEditorRoom != null && CurEditorRoom.ArtRoot != null)
                { return CurEditorRoom.ArtRoot.transform; }
            }
            return null;
        }
    }

    /// <summary>
    /// Same precedence as CreatArtRoot, but when the room has no LightRoot reference it falls back
    /// to a direct child named LightRoot.
    /// </summary>
    public Transform CreatLightRoot//当前灯光创建的节点
    {
        get
        {
            if (CurSceneTemp != null)
            { return CurSceneTemp.LightRoot; }
            else
            {
                if (CurEditorRoom != null)
                {
                    if (CurEditorRoom.LightRoot == null)
                    { return CurEditorRoom.transform.Find("LightRoot"); }
                    else
                    {
                        return CurEditorRoom.LightRoot.transform;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Same precedence, with a fallback to the room's direct child named PathFindRoot when its
    /// PathRoot reference is empty.
    /// </summary>
    public Transform PathRoot //寻路根节点
    {
        get
        {
            if (CurSceneTemp != null)
            { return CurSceneTemp.PathRoot; }
            else
            {
                if (CurEditorRoom != null)
                {
                    if (CurEditorRoom.PathRoot == null)
                    { return CurEditorRoom.transform.Find("PathFindRoot"); }
                    else
                    {
                        return CurEditorRoom.PathRoot.transform;
                    }
                }
            }
            return null;
        }
    }

    #region 基础设定

    public Transform Trans_NameRoot;
    public TMP_InputField InputField_NameInput;

    public Button Button_Texture;
    public Button Button_Light;
    public Button Button_AIPath;

    #endregion

    #region 图片模式

    public Transform Trans_TextureContent;
    public ScrollRect ScrollView_ImageView;
    public Transform Trans_SpriteContent;
    public Transform Trans_PagetRoot;
    public Transform Trans_PageHor;
    public Image Image_PageBg;
    public Button Button_LeftBtn;
    public Button Button_RightBtn;
    public Text Text_PageInfo;
    public ScrollRect ScrollView_TagView;

    public ScrollRect ScrollView_ArtView;
    public Transform Trans_ArtEditorBtns;
    public Button Button_ShowEditorArt;
    public Text Text_ShowEditorTxt;
    public Button Button_ShowArtList;
    public Text Text_ShowArtListTxt;

    #endregion

    #region 灯光模式

    public Transform Trans_LightContent;
    public Image Image_CopyUse;

    public Transform Trans_LightTip;
    public Image Image_Line;
    public Text Text_Switch;

    public Transform Trans_LightMod;
    public Button Button_GlobalLight;
    public Button Button_PointLight;
    public Button Button_SprLight;
    public Button Button_ShapLight;
    public ScrollRect ScrollView_LightView;

    public Button Button_CreatLight;
    public Text Text_CreatLight;

    #endregion

    #region 寻路模式

    public Transform Trans_PathContent;
    public Transform Trans_BaseMapSet;
    public Transform Trans_BaseLengthRoot;
    public TMP_InputField InputField_BaseLength;
    public Transform Trans_BaseWidthRoot;
    public TMP_InputField InputField_BaseWidth;
    public Transform Trans_BaseCenterRoot;
    public TMP_InputField InputField_BaseCenterX;
    public TMP_InputField InputField_BaseCenterY;

    public Transform Trans_ShowHighMap;
    public Toggle Toggle_ShowHighMap;
    public Transform Trans_HighMapSet;
    public Transform Trans_HighLengthRoot;
    public TMP_InputField InputField_HighLength;
    public Transform Trans_HighWidthRoot;
    public TMP_InputField InputField_HighWidth;
    public Transform Trans_HighCenterRoot;
    public TMP_InputField InputField_HighCenterX;
    public TMP_InputField InputField_HighCenterY;

    public Transform Trans_PathColTip;
    public Text Text_PathColAdd;
    public ScrollRect ScrollView_PathColView;
    public Image Image_PathEmptyImg;

    public Transform Trans_AddColButtons;
    public Button Button_CreatPathCol;
    public Text Text_CreatPathCol;
    public Button Button_AddShapCol;
    public Text Text_AddShapCol;

    public Button Button_ScanBtn;
    public Text Text_ShowMapTxt;

    #endregion

    #region 预设保存

    public Button Button_SaveBtn;
    public Text Text_SaveText;
    #endregion

    /// <summary>
    /// Filled in Awake from same-named children of this view; each pool backs one of the element
    /// lists declared above.
    /// </summary>
    public FastPrefabPool Pool_TextureItems;
    public FastPrefabPool Pool_TextTagEles;
    public FastPrefabPool Pool_LightEles;
    public FastPrefabPool Pool_PathColEles;
    public FastPrefabPool Pool_ArtEles;

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void Start()
    {
        base.Start();

        // Each control first drops listeners set elsewhere, such as in the prefab, so a click
        // triggers only the handler wired here.
        Button_SaveBtn.onClick.RemoveAllListeners();
        Button_SaveBtn.onClick.AddListener(OnClickSaveConfig);

        Button_Texture.onClick.RemoveAllListeners();
        Button_Texture.onClick.AddListener(OnClickSpriteMode);

        Button_ShowEditorArt.onClick.RemoveAllListeners();
        Button_ShowEditorArt.onClick.AddListener(OnClickShowEditorArt);

        Button_ShowArtList.onClick.RemoveAllListeners();
        Button_ShowArtList.onClick.AddListener(OnClickShowArtList);

        Button_Light.onClick.RemoveAllListeners();
        Button_Light.onClick.AddListener(OnClickLightMode);

        Button_AIPath.onClick.RemoveAllListeners();
        Button_AIPath.onClick.AddListener(OnClickPathMode);

        Button_GlobalLight.onClick.RemoveAllListeners();
        Button_GlobalLight.onClick.AddListener(OnClickGlobalLight);

        Button_PointLight.onClick.RemoveAllListeners();
        Button_PointLight.onClick.AddListener(OnClickPointLight);

        Button_SprLight.onClick.RemoveAllListeners();
        Button_SprLight.onClick.AddListener(OnClickSprLight);

        Button_ShapLight.onClick.RemoveAllListeners();
        Button_ShapLight.onClick.AddListener(OnClickShapLight);

        Button_LeftBtn.onClick.RemoveAllListeners();
        Button_LeftBtn.onClick.AddListener(OnClickLeftPageBtn);

        Button_RightBtn.onClick.RemoveAllListeners();
        Button_RightBtn.onClick.AddListener(OnClickRightPageBtn);

        Button_CreatLight.onClick.RemoveAllListeners();
        Button_CreatLight.onClick.AddListener(OnClickCreatLight);

        Button_CreatPathCol.onClick.RemoveAllListeners();
        Button_CreatPathCol.onClick.AddListener(OnClickCreatBox2DCol);

        Button_AddShapCol.onClick.RemoveAllListeners();
        Button_AddShapCol.onClick.AddListener(OnClickCreatShap2DCol);

        Button_ScanBtn.onClick.RemoveAllListeners();
        Button_ScanBtn.onClick.AddListener(OnClickScan);

        // Fires on every keystroke, so the template name follows the field as it is typed.
        InputField_NameInput.onValueChanged.RemoveAllListeners();
        InputField_NameInput.onValueChanged.AddListener(OnChangeTemplateName);

        // The Length field goes to the Height handler, mode 2, which edits grid depth; this
        // matches AsyncPathInfoToUI, which writes Depth into the Length field.
        InputField_BaseLength.onSubmit.RemoveAllListeners();
        InputField_BaseLength.onSubmit.AddListener(OnSubmitBaseHeight);
        InputField_BaseWidth.onSubmit.RemoveAllListeners();
        InputField_BaseWidth.onSubmit.AddListener(OnSubmitBaseWidth);
        InputField_BaseCenterX.onSubmit.RemoveAllListeners();
        InputField_BaseCenterX.onSubmit.AddListener(OnSubmitBaseCenterX);
        InputField_BaseCenterY.onSubmit.RemoveAllListeners();
        InputField_BaseCenterY.onSubmit.AddListener(OnSubmitBaseCenterY);

        // Deselect applies the same change as Submit, so leaving a field also commits its value;
        // an unchanged value causes no rescan.
        InputField_BaseLength.onDeselect.RemoveAllListeners();
        InputField_BaseLength.onDeselect.AddListener(OnDeselectBaseHeight);
        InputField_BaseWidth.onDeselect.RemoveAllListeners();
        InputField_BaseWidth.onDeselect.AddListener(OnDeselectBaseWidth);
        InputField_BaseCenterX.onDeselect.RemoveAllListeners();
        InputField_BaseCenterX.onDeselect.AddListener(OnDeselectBaseCenterX);
        InputField_BaseCenterY.onDeselect.AddListener(OnDeselectBaseCenterY);

        // The dropdown asks GetBindData for its options and reports the chosen name to
        // OnBindValueChange.
        DropdownCtrl.TarBindFunc += new CustomDropdownControl.BindDataEvent(GetBindData);
        DropdownCtrl.SelectFunc = new UnityEngine.Events.UnityAction<string>(OnBindValueChange);
        // The delete key is routed to OnClickDeleteKey only if CreatorProjectManager exists when
        // Start runs.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            MonoSingleton<CreatorProjectManager>.Instance.KeyDeleteCallBack.AddListener(OnClickDeleteKey);
        }
    }

    protected override void OnActivated(object sender, EventArgs e)
    {
        base.OnActivated(sender, e);
        // Scene events and the window change listener are set up until RegisterSceneEvent succeeds
        // once.
        if (!isGetSceneInfo)
        {
            RegisterSceneEvent();
            Editor.ActiveWindowChanged += OnActiveWindowChanged;
        }
        // Reopening after CloseView rebuilds everything through ActiveView, including the texture
        // categories.
        if (!isOpen)
        {
            ActiveView();
        }
    }

    protected override void OnDeactivated(object sender, EventArgs e)
    {
        base.OnDeactivated(sender, e);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The listener is only removed while Window and Editor are still set.
        if (Window != null && Editor != null)
        {
            Editor.ActiveWindowChanged -= OnActiveWindowChanged;
        }
        CloseView();
        if (DropdownCtrl != null)
        {
            DropdownCtrl.TarBindFunc += new CustomDropdownControl.BindDataEvent(GetBindData);
            DropdownCtrl.SelectFunc = new UnityEngine.Events.UnityAction<string>(OnBindValueChange);
        }
        // Leaves the scene able to select GameObjects again, since Light and Path modes turned
        // that off.
        if (tarSceneInput != null)
        {
            tarSceneInput.SelectGoEnable = true;
        }
    }

    protected void OnActiveWindowChanged(RuntimeWindow deactivatedWindow)
    {
        // Activating the Hierarchy window closes the panel's scene state: lists, ghost sprite and
        // toolbar; the next activation of this view reopens it.
        if (Window != null && Editor != null && Editor.ActiveWindow != null)
        {
            if (Editor.ActiveWindow.WindowType == RuntimeWindowType.Hierarchy && isOpen)
            { CloseView(); }
        }
    }

    public async void ActiveView()
    {
        isOpen = true;
        #region 初始化
        // Categories are rebuilt from the current resource library each time the view opens, so
        // library changes show on reopen.
        SceneSprFilter();
        // Reset first so the flag reflects only this opening: it ends true only if the template
        // comes from CreatorProjectManager below.
        isEditorRoom = false;
        List<RTESceneTemplateConfig> tarTemps = GetSceneTarCompent<RTESceneTemplateConfig>();
        if (tarTemps != null && tarTemps.Count > 0)
        {
            CurSceneTemp = tarTemps[0];
            InputField_NameInput.text = CurSceneTemp.Data.TemplateName;
        }
        else
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance && MonoSingleton<CreatorProjectManager>.Instance.SceneTemplateConfig != null)
            {
                isEditorRoom = true;
                CurSceneTemp = MonoSingleton<CreatorProjectManager>.Instance.SceneTemplateConfig;
                InputField_NameInput.text = CurSceneTemp.Data.TemplateName;
            }
        }
        #endregion

        #region 获取当前Data中的配置信息
        // The room is looked up separately; CreatArtRoot, CreatLightRoot and PathRoot fall back to
        // it only when no template was found.
        List<MOD_Data_Room> tarRooms = GetSceneTarCompent<MOD_Data_Room>();
        if (tarRooms != null && tarRooms.Count > 0)
        {
            CurEditorRoom = tarRooms[0];
        }
        #endregion

        // Opening always lands in Sprite mode regardless of the mode used before closing.
        CurBrushMode = EBrushDrawMode.Sprite;
        OpenBrushEditorPanel();
    }

    public void CloseView()
    {
        // Cleared first so pointer handlers and Update stop acting while the rest is torn down.
        isOpen = false;
        ClearAllElements();
        IsFollowModel = false;
        // The ghost is destroyed and follow mode ended so no placement can happen after closing.
        DestorBrushObj();
        if (toolBar != null)
        {
            toolBar.HideToolBar();
        }
    }

    public void ClearAllElements()
    {
        // Each clear recycles a list's elements into its own pool, so the element types never mix
        // between pools.
        ClearBrushImage();
        ClearAllText();
        ClearAllLight();
        ClearAllPathCol();
        ClearAllArtList();
    }

    public void ClearBrushImage()
    {
        for (int i = 0; i < _brushImageEle.Count; i++)
        {
            // Elements go back to the pool for reuse; the list is then emptied so the same element
            // is never recycled twice.
            Pool_TextureItems.Recycle(_brushImageEle[i].transform);
        }
        _brushImageEle.Clear();
    }

    public void ClearAllText()
    {
        for (int i = 0; i < _tagTexts.Count; i++)
        {
            Pool_TextTagEles.Recycle(_tagTexts[i].transform);
        }
        _tagTexts.Clear();
    }

    public void ClearAllLight()
    {
        for (int i = 0; i < _lightTipEles.Count; i++)
        {
            Pool_LightEles.Recycle(_lightTipEles[i].transform);
        }
        _lightTipEles.Clear();
    }

    public void ClearAllPathCol()
    {
        for (int i = 0; i < _pathColTipEles.Count; i++)
        {
            Pool_PathColEles.Recycle(_pathColTipEles[i].transform);
        }
        _pathColTipEles.Clear();
    }

    public void ClearAllArtList()
    {
        for (int i = 0; i < _artTipEles.Count; i++)
        {
            Pool_ArtEles.Recycle(_artTipEles[i].transform);
        }
        _artTipEles.Clear();
    }

    /// <summary>
    /// 动态打开指定笔刷编辑模式
    /// </summary>
    public void OpenBrushEditorPanel()
    {
        // The scene window is activated first so tool and selection changes below apply to it.
        Editor.ActivateWindow(RuntimeWindowType.Scene);
        SwitchToolbarMode();
        // Every mode starts from empty lists; the branch below refills only the ones it shows.
        ClearAllElements();
        switch (CurBrushMode)
        {
            default: break;
            // Nnoe shares the Sprite branch; other enum values only switch windows and clear the
            // lists.
            case EBrushDrawMode.Nnoe:
            case EBrushDrawMode.Sprite:
                #region 图片场景笔刷模式
                // The shape tool belongs to Path mode and is hidden whenever another mode opens.
                if (tarSceneComponent != null && tarSceneComponent.ShapTool != null)
                {
                    tarSceneComponent.ShapTool.gameObject.SetActive(false);
                }
                Editor.Tools.Current = RuntimeTool.Move;
                // Sprite mode lets the user select and move placed art, unlike Light and Path
                // modes.
                if (tarSceneInput != null)
                {
                    tarSceneInput.SelectGoEnable = true;
                }
                isShowArtList = false;
                Trans_TextureContent.gameObject.SetActive(true);
                Trans_LightContent.gameObject.SetActive(false);
                Trans_PathContent.gameObject.SetActive(false);
                ScrollView_ArtView.gameObject.SetActive(false);
                ScrollView_ImageView.gameObject.SetActive(true);
                ScrollView_TagView.gameObject.SetActive(true);
                // One tag element per category, in AllBrushTexDatas order; each tag calls
                // OnClickTexTag when pressed.
                for (int i = 0; i < AllBrushTexDatas.Count; i++)
                {
                    TexCategoryData tmpCateData = AllBrushTexDatas[i];
                    UISceneTexTagElement tmpTagEle = Pool_TextTagEles.Alloc<UISceneTexTagElement>();
                    tmpTagEle.Fresh(tmpCateData, OnClickTexTag);
                    _tagTexts.Add(tmpTagEle);
                }
                // When at least one category exists, clicking the first tag loads page 1 of that
                // category.
                if (_tagTexts.Count > 0)
                {
                    _tagTexts[0].OnClickTag();
                }
                // Tints the three mode buttons so only the active mode is white.
                Button_Texture.GetComponent<Image>().color = SelectColor;
                Button_Light.GetComponent<Image>().color = UnSelectColor;
                Button_AIPath.GetComponent<Image>().color = UnSelectColor;
                #endregion
                break;
            case EBrushDrawMode.Light:
                #region 灯光模式
                if (tarSceneComponent != null && tarSceneComponent.ShapTool != null)
                {
                    tarSceneComponent.ShapTool.gameObject.SetActive(false);
                }
                Editor.Tools.Current = RuntimeTool.Move;
                Trans_TextureContent.gameObject.SetActive(false);
                Trans_LightContent.gameObject.SetActive(true);
                Trans_PathContent.gameObject.SetActive(false);
                // Light mode turns off GameObject picking in the scene; lights are chosen from the
                // list and markers instead.
                if (tarSceneInput != null)
                {
                    tarSceneInput.SelectGoEnable = false;
                }
                // Drops any brush state from Sprite mode so clicks in the scene no longer place
                // art.
                ClearBrushImage();
                IsFollowModel = false;
                DestorBrushObj();
                // Light mode always starts on the global light list. OnClickGlobalLight rebuilds
                // the list only if the current light type is not already Global, so the type is
                // reset first.
                UpdatePostProcessDrop();
                CurSelectLightType = default(Light2D.LightType);
                OnClickGlobalLight();
                Button_Texture.GetComponent<Image>().color = UnSelectColor;
                Button_Light.GetComponent<Image>().color = SelectColor;
                Button_AIPath.GetComponent<Image>().color = UnSelectColor;
                #endregion
                break;
            case EBrushDrawMode.Path:
                #region 路面绘制
                Trans_TextureContent.gameObject.SetActive(false);
                Trans_LightContent.gameObject.SetActive(false);
                Trans_PathContent.gameObject.SetActive(true);
                Button_Texture.GetComponent<Image>().color = UnSelectColor;
                Button_Light.GetComponent<Image>().color = UnSelectColor;
                Button_AIPath.GetComponent<Image>().color = SelectColor;
                if (tarSceneInput != null)
                {
                    tarSceneInput.SelectGoEnable = false;
                }
                // Path editing needs the shape tool, a template config and its path root. Without them the panel
                // shows but the grid is not bound, and CurAstartPath keeps its previous value.
                if (tarSceneComponent != null && tarSceneComponent.ShapTool != null && CurSceneTemp != null && CurSceneTemp.PathRoot != null)
                {
                    // Select the pathfinding object so the shape tool works on its grid, then fill
                    // the size and center fields and list its colliders.
                    CurAstartPath = CurSceneTemp.PathRoot.GetComponent<AstarPath>();
                    Editor.Tools.Current = (RuntimeTool)7;
                    tarSceneComponent.ShapTool.gameObject.SetActive(true);
                    Editor.Selection.activeGameObject = CurAstartPath.gameObject;
                    AsyncPathInfoToUI();
                    UpdataPathCols();
                }
                #endregion
                break;
        }
    }
    #region 场景图片模式

    /// <summary>
    /// 注册场景视图中事件
    /// </summary>
    private void RegisterSceneEvent()
    {
        // Any missing editor or scene window returns before isGetSceneInfo is set, so the next
        // activation tries again.
        RuntimeEditor tmpEditor = MonoSingleton<CreatorProjectManager>.Instance.Editor;
        if (tmpEditor == null)
        { return; }
        RuntimeWindow tarWind = tmpEditor.GetWindow(RuntimeWindowType.Scene);
        if (tarWind == null)
        { return; }
        tarSceneWindow = tarWind;

        // An existing EventTrigger is reused but its entries are replaced, so only the three
        // handlers below remain on the scene window.
        EventTrigger eventTrigger = tarWind.gameObject.GetComponent<EventTrigger>();
        if (eventTrigger == null)
        {
            eventTrigger = tarWind.gameObject.AddComponent<EventTrigger>();
        }
        else
        {
            eventTrigger.triggers.Clear();
        }
        eventTrigger.triggers = new List<EventTrigger.Entry>();
        EventTrigger.Entry entryEnter = new EventTrigger.Entry();
        entryEnter.eventID = EventTriggerType.PointerEnter;
        entryEnter.callback = new EventTrigger.TriggerEvent();
        entryEnter.callback.AddListener(SceneWindowEnterFunc);
        EventTrigger.Entry entryExit = new EventTrigger.Entry();
        entryExit.eventID = EventTriggerType.PointerExit;
        entryExit.callback = new EventTrigger.TriggerEvent();
        entryExit.callback.AddListener(SceneWindowExitFunc);
        EventTrigger.Entry entryClick = new EventTrigger.Entry();
        entryClick.eventID = EventTriggerType.PointerClick;
        entryClick.callback = new EventTrigger.TriggerEvent();
        entryClick.callback.AddListener(SceneWidonClickFunc);

        eventTrigger.triggers.Add(entryEnter);
        eventTrigger.triggers.Add(entryExit);
        eventTrigger.triggers.Add(entryClick);

        // The scene component comes from the window's container and gives access to the shape tool
        // and selection clearing.
        IRuntimeSceneComponent tarComp = tarWind.IOCContainer.Resolve<IRuntimeSceneComponent>();
        if (tarComp != null && tarComp.GameObject != null)
        {
            tarSceneComponent = tarComp.GameObject.GetComponent<RuntimeSceneComponent>();
        }
        isGetSceneInfo = true;
        // The toolbar is found by child name under the scene window and given a back reference to
        // this view.
        toolBar = tarWind.transform.Find("Trans_DrawToolPanel").GetComponent<UISceneWindowBrushTool>();
        toolBar.DrawView = this;
    }

    /// <summary>
    /// 进入场景窗口事件
    /// </summary>
    /// <param name="baseEventData"></param>
    public void SceneWindowEnterFunc(BaseEventData baseEventData)
    {
        if (!isOpen)
        { return; }

        // Nothing happens until BrushOnClick has loaded a sprite, so moving into the scene without
        // choosing a brush keeps normal selection.
        if (tmpStartSpr == null)
        { return; }
        Debug.Log("进入场景视图");
        // Follow mode starts, a ghost is created at the mouse, and the current selection is
        // cleared.
        IsFollowModel = true;
        CreatBrushObj();
        tarSceneComponent.TryToClearSelection();
        if (tarSceneComponent != null && tarSceneInput == null)
        {
            tarSceneInput = tarSceneComponent.GameObject.GetComponent<RuntimeSceneInput>();
        }
        // Picking is switched off so the following click places art rather than selecting an
        // object.
        tarSceneInput.SelectGoEnable = false;
    }

    /// <summary>
    /// 退出场景窗口事件
    /// </summary>
    /// <param name="baseEventData"></param>
    public void SceneWindowExitFunc(BaseEventData baseEventData)
    {
        if (!isOpen)
        {
            return;
        }
        Debug.Log("退出场景视图");
        // Leaving the window ends the brush and clears the loaded sprite, so the user must pick a
        // thumbnail again before placing more.
        ExitBrushMode();
    }

    /// <summary>
    /// 点击场景窗口
    /// </summary>
    /// <param name="baseEventData"></param>
    public void SceneWidonClickFunc(BaseEventData baseEventData)
    {
        if (!isOpen)
        {
            return;
        }
        // A right click opens the copy and delete menu when no brush is active, and ends the brush
        // when one is.
        PointerEventData tarPointer = baseEventData as PointerEventData;
        if (tarPointer != null)
        {
            if (tarPointer.button == PointerEventData.InputButton.Right)
            {
                if (!IsFollowModel)
                {
                    OnClickOpenRightMenu();
                }
                else
                {
                    //笔刷模式时右键可以退出编辑
                    ExitBrushMode();
                }
                return;
            }
        }

        // Other buttons place art only while a brush is active; follow mode stays on, so each
        // click adds another copy.
        if (!IsFollowModel)
        { return; }

        if (followSprObj == null)
        { return; }

        ClickCreatSceneObj();
    }

    /// <summary>
    /// 点击笔刷显示
    /// </summary>
    /// <param name="clickSpr"></param>
    public async void BrushOnClick(TextureResourceReference clickSpr)
    {
        Debug.Log("点击笔刷");
        BrushSpr = clickSpr;
        // The sprite is set in the load callback, so tmpStartSpr keeps its previous value until
        // loading completes.
        await ResourceLibraryHelper.GetResLoad(BrushSpr, (o) => { tmpStartSpr = o; });
    }

    void Update()
    {
        if (!IsFollowModel || !isOpen)
        {
            return;
        }
        // Projects the mouse into the scene camera's world space each frame and flattens z to 0 so
        // the ghost stays in the 2D plane.
        Vector3 startV = tarSceneWindow.Camera.ScreenToWorldPoint(Input.mousePosition);
        startV.z = 0;
        followSprObj.transform.position = startV;
    }

    /// <summary>
    /// 创建场景中的跟随物体
    /// </summary>
    public void CreatBrushObj()
    {
        // The old ghost is removed first so at most one follows the mouse.
        DestorBrushObj();
        GameObject tmpObj = new GameObject("BrushFollow");
        Vector3 startV = tarSceneWindow.Camera.ScreenToWorldPoint(Input.mousePosition);
        startV.z = 0;
        tmpObj.transform.position = startV;
        followSprObj = tmpObj.gameObject.AddComponent<SpriteRenderer>();
        followSprObj.sprite = tmpStartSpr;
        // Alpha 130 of 255 marks it as a preview; the Chara layer and order 9999 place it in front
        // of most sprites on that layer.
        followSprObj.color = new Color32(255, 255, 255, 130);
        followSprObj.sortingLayerName = "Chara";
        followSprObj.sortingOrder = 9999;
    }

    /// <summary>
    /// 在场景中点击
    /// </summary>
    public void ClickCreatSceneObj()
    {
        // Every placed object gets the same name; the copy below is positioned at the ghost and
        // parented under CreatArtRoot, or the scene root when that is null.
        GameObject artObj = new GameObject("Art_Scene001");
        Vector3 artPoint = followSprObj.transform.position;
        artObj.transform.position = artPoint;
        artObj.transform.SetParent(CreatArtRoot);
        SpriteRenderer sprRender = artObj.gameObject.AddComponent<SpriteRenderer>();
        sprRender.sprite = followSprObj.sprite;
        sprRender.color = Color.white;
        // Placed art uses the default lit material, unlike the unlit ghost.
        sprRender.material = ConfigureFactory.Instance.DefaultLitMat;
        CustomSpriteRenderEditor tmpSprRend = sprRender.gameObject.AddComponent<CustomSpriteRenderEditor>();
        tmpSprRend.Config = new SpriteRenderConfig();
        // The config keeps the texture type and key instead of the Sprite object, so the image can
        // be loaded again from the resource library.
        tmpSprRend.Config.SpriteTexture = new TextureResourceReference();
        tmpSprRend.Config.SpriteTexture.ReferenceType = this.BrushSpr.ReferenceType;
        tmpSprRend.Config.SpriteTexture.Key = this.BrushSpr.Key;
        // Outside an editor room the object is exposed to the runtime editor, which lets later
        // scene scans and the delete key handling see it.
        if (!isEditorRoom)
        {
            artObj.AddComponent<ExposeToEditor>();
        }
        // The config's SortName and the renderer's sorting layer are kept equal; BG is used until
        // a layer name is chosen.
        if (string.IsNullOrEmpty(CurCreatSortLayerName))
        {
            tmpSprRend.Config.SortName = "BG";
            sprRender.sortingLayerName = "BG";
        }
        else
        {
            tmpSprRend.Config.SortName = CurCreatSortLayerName;
            sprRender.sortingLayerName = CurCreatSortLayerName;
        }
    }

    /// <summary>
    /// 销毁场景上跟随笔刷
    /// </summary>
    public void DestorBrushObj()
    {
        if (followSprObj == null)
        { return; }
        // Destroy runs at the end of the frame; the field itself is not cleared here.
        GameObject.Destroy(followSprObj.gameObject);
    }

    /// <summary>
    /// 退出笔刷模式
    /// </summary>
    public void ExitBrushMode()
    {
        IsFollowModel = false;
        // Clearing the sprite means re-entering the scene window does nothing until a thumbnail is
        // clicked again.
        tmpStartSpr = null;
        DestorBrushObj();
        if (tarSceneComponent != null && tarSceneInput == null)
        {
            tarSceneInput = tarSceneComponent.GameObject.GetComponent<RuntimeSceneInput>();
        }
        // Picking comes back only in Sprite or Nnoe mode; Light and Path modes keep it off as
        // OpenBrushEditorPanel set it.
        if (tarSceneInput != null && CurBrushMode != EBrushDrawMode.Light && CurBrushMode != EBrushDrawMode.Path)
        { tarSceneInput.SelectGoEnable = true; }
    }

    /// <summary>
    /// 改变模板名称
    /// </summary>
    /// <param name="str"></param>
    public void OnChangeTemplateName(string str)
    {
        // An empty field is ignored, so clearing the input keeps the last non-empty template name.
        if (string.IsNullOrEmpty(str) || CurSceneTemp == null || CurSceneTemp.Data == null)
        {
            return;
        }
        CurSceneTemp.Data.TemplateName = str;
    }

    /// <summary>
    /// 点击图片模式
    /// </summary>
    public void OnClickSpriteMode()
    {
        CurBrushMode = EBrushDrawMode.Sprite;
        OpenBrushEditorPanel();
    }

    /// <summary>
    /// 点击灯光模式
    /// </summary>
    public void OnClickLightMode()
    {
        CurBrushMode = EBrushDrawMode.Light;
        OpenBrushEditorPanel();
    }

    /// <summary>
    /// 点击路径模式
    /// </summary>
    public void OnClickPathMode()
    {
        // A template PathRoot without an AstarPath shows a tip and leaves the mode unchanged; with
        // no template or PathRoot the mode still switches.
        if (CurSceneTemp != null && CurSceneTemp.PathRoot != null)
        {
            CurAstartPath = CurSceneTemp.PathRoot.GetComponent<AstarPath>();
            if (CurAstartPath == null)
            {
                CreatorHelper.ShowTip("无地图组件，无法进行编辑");
                return;
            }
        }
        CurBrushMode = EBrushDrawMode.Path;
        OpenBrushEditorPanel();
    }

    /// <summary>
    /// 点击展示编辑器美术素材
    /// </summary>
    public void OnClickShowEditorArt()
    {
        // Works only while the art list is shown; it swaps back to the thumbnail grid and tag
        // list.
        if (!isShowArtList)
        { return; }
        isShowArtList = false;
        ClearAllArtList();
        ScrollView_ArtView.gameObject.SetActive(false);
        ScrollView_ImageView.gameObject.SetActive(true);
        ScrollView_TagView.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击展示已经存在的美术素材
    /// </summary>
    public void OnClickShowArtList()
    {
        // Behaves as a toggle: when the list is already shown, or the template has no ArtRoot, it
        // falls back to the thumbnail view.
        if (isShowArtList || CurSceneTemp == null || CurSceneTemp.ArtRoot == null)
        {
            OnClickShowEditorArt();
            return;
        }
        ClearAllArtList();
        isShowArtList = true;
        ScrollView_ArtView.gameObject.SetActive(true);
        ScrollView_ImageView.gameObject.SetActive(false);
        ScrollView_TagView.gameObject.SetActive(false);
        // Lists every SpriteRenderer under the template's ArtRoot, nested ones included; each
        // entry selects its object when clicked.
        SpriteRenderer[] childArts = CurSceneTemp.ArtRoot.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < childArts.Length; i++)
        {
            UIBrushTipElement tipElement = Pool_ArtEles.Alloc<UIBrushTipElement>();
            SceneTipData tarData = new SceneTipData();
            tarData.TarTipObj = childArts[i].gameObject;
            tarData.TipName = childArts[i].gameObject.name;
            tarData.CallBack = OnClickSceneArtEle;
            tipElement.Fresh(tarData);
            _artTipEles.Add(tipElement);
        }
    }

    /// <summary>
    /// 点击设置创建层名称
    /// </summary>
    public void OnClickSetCreatLayer(string tarLayerName)
    {
        // Empty names are ignored, so once a layer is set this method cannot return placement to
        // the BG default.
        if (string.IsNullOrEmpty(tarLayerName))
        { return; }
        CurCreatSortLayerName = tarLayerName;
    }

    #endregion

    /// <summary>
    /// 点击右键打开二级菜单分次
    /// </summary>
    public void OnClickOpenRightMenu()
    {
        // The menu only opens when an object is selected, since both entries act on the selection.
        if (Editor == null || Editor.Selection == null)
        { return; }

        if (Editor.Selection.activeGameObject == null)
        { return; }

        // Two entries, copy and delete; their labels are passed as localization keys.
        List<SubMenuSelectionViewData> subButtonDatas = new List<SubMenuSelectionViewData>();

        SubMenuSelectionViewData copyObj = new SubMenuSelectionViewData();
        copyObj.ButtonLocKey = "复制资源";
        copyObj.Callback += OnClickCopy;
        SubMenuSelectionViewData deletObj = new SubMenuSelectionViewData();
        deletObj.ButtonLocKey = "删除资源";
        deletObj.Callback += OnClickDeleteKey;
        subButtonDatas.Add(copyObj);
        subButtonDatas.Add(deletObj);

        // Without a toolbar the menu data is built but not shown.
        if (toolBar == null)
        { return; }
        toolBar.OpenRightClickMenu(subButtonDatas, Input.mousePosition);
    }

    /// <summary>
    /// 点击复制键
    /// </summary>
    public void OnClickCopy()
    {
        Debug.Log("点击复制按钮");
        if (Editor == null || Editor.Selection == null)
        { return; }

        GameObject tmpObj = Editor.Selection.activeGameObject;
        if (tmpObj == null)
        { return; }
        // The clone gets the same parent and position, a name ending in _Clone, such as
        // Art_Scene001_Clone, and becomes the new selection.
        GameObject cloneObj = GameObject.Instantiate(tmpObj, tmpObj.transform.parent);
        cloneObj.name = tmpObj.name + "_Clone";
        cloneObj.transform.position = tmpObj.transform.position;
        Editor.Selection.activeGameObject = cloneObj;
        // The art list is not rebuilt here, so the clone is appended by hand to keep the list in
        // step.
        if (isShowArtList)
        {
            //如果正处在美术素材展示状态,动态添加
            SceneTipData tarData = new SceneTipData();
            UIBrushTipElement tipElement = Pool_ArtEles.Alloc<UIBrushTipElement>();
            tarData.TarTipObj = cloneObj;
            tarData.TipName = cloneObj.gameObject.name;
            tarData.CallBack = OnClickSceneArtEle;
            tipElement.Fresh(tarData);
            _artTipEles.Add(tipElement);
        }
    }

    /// <summary>
    /// 删除的按键
    /// </summary>
    public void OnClickDeleteKey()
    {
        Debug.Log("点击删除按钮");
        if (Editor == null || Editor.Selection == null)
        { return; }

        GameObject tmpObj = Editor.Selection.activeGameObject;
        if (tmpObj == null)
        { return; }
        // Objects without ExposeToEditor are destroyed at once; exposed ones are only flagged
        // MarkAsDestroyed, which the scene scans here then skip. The selection is cleared either
        // way.
        ExposeToEditor exposeEditor = tmpObj.GetComponent<ExposeToEditor>();
        if (exposeEditor == null)
        {
            GameObject.DestroyImmediate(tmpObj);
        }
        else
        {
            exposeEditor.MarkAsDestroyed = true;
        }

        Editor.Selection.activeObject = null;
    }
    #region 灯光操作相关

    /// <summary>
    /// 点击全局光事件
    /// </summary>
    public void OnClickGlobalLight()
    {
        Button_GlobalLight.GetComponent<Image>().color = SelectColor;
        Button_PointLight.GetComponent<Image>().color = UnSelectColor;
        Button_SprLight.GetComponent<Image>().color = UnSelectColor;
        Button_ShapLight.GetComponent<Image>().color = UnSelectColor;
        // Recolour before the guard, so pressing the active type again still refreshes the tint
        // without rebuilding the list.
        if (CurSelectLightType == Light2D.LightType.Global)
        { return; }
        CurSelectLightType = Light2D.LightType.Global;
        List<SceneTipData> curLights = GetSceneAllTarTypeLight(CurSelectLightType);
        // Only the global type hides the create button when one light of that type already exists;
        // the other types always show it.
        if (curLights != null && curLights.Count > 0)
        {
            Button_CreatLight.gameObject.SetActive(false);
        }
        else
        {
            Button_CreatLight.gameObject.SetActive(true);
            Text_CreatLight.text = "新建全局光源";
        }
        // Light markers are drawn by the toolbar using the scene camera, and the same data fills
        // the name list.
        toolBar.OpenLightTagTip(curLights, tarSceneWindow.Camera);
        CreatLightNameEles(curLights);
    }

    /// <summary>
    /// 点击点光源
    /// </summary>
    public void OnClickPointLight()
    {
        Button_GlobalLight.GetComponent<Image>().color = UnSelectColor;
        Button_PointLight.GetComponent<Image>().color = SelectColor;
        Button_SprLight.GetComponent<Image>().color = UnSelectColor;
        Button_ShapLight.GetComponent<Image>().color = UnSelectColor;
        // Same flow as the global handler, but the create button always stays visible for point
        // lights.
        if (CurSelectLightType == Light2D.LightType.Point)
        { return; }
        CurSelectLightType = Light2D.LightType.Point;
        Button_CreatLight.gameObject.SetActive(true);
        Text_CreatLight.text = "新建点光源";
        List<SceneTipData> curLights = GetSceneAllTarTypeLight(CurSelectLightType);
        toolBar.OpenLightTagTip(curLights, tarSceneWindow.Camera);
        CreatLightNameEles(curLights);
    }

    /// <summary>
    /// 点击图片光
    /// </summary>
    public void OnClickSprLight()
    {
        Button_GlobalLight.GetComponent<Image>().color = UnSelectColor;
        Button_PointLight.GetComponent<Image>().color = UnSelectColor;
        Button_SprLight.GetComponent<Image>().color = SelectColor;
        Button_ShapLight.GetComponent<Image>().color = UnSelectColor;
        if (CurSelectLightType == Light2D.LightType.Sprite)
        { return; }
        CurSelectLightType = Light2D.LightType.Sprite;
        Button_CreatLight.gameObject.SetActive(true);
        Text_CreatLight.text = "新建图片光源";
        List<SceneTipData> curLights = GetSceneAllTarTypeLight(CurSelectLightType);
        toolBar.OpenLightTagTip(curLights, tarSceneWindow.Camera);
        CreatLightNameEles(curLights);
    }

    /// <summary>
    /// 点击图片形状
    /// </summary>
    public void OnClickShapLight()
    {
        Button_GlobalLight.GetComponent<Image>().color = UnSelectColor;
        Button_PointLight.GetComponent<Image>().color = UnSelectColor;
        Button_SprLight.GetComponent<Image>().color = UnSelectColor;
        Button_ShapLight.GetComponent<Image>().color = SelectColor;
        // The shape button maps to the Freeform light type.
        if (CurSelectLightType == Light2D.LightType.Freeform)
        { return; }
        CurSelectLightType = Light2D.LightType.Freeform;
        Button_CreatLight.gameObject.SetActive(true);
        Text_CreatLight.text = "新建形状光源";
        List<SceneTipData> curLights = GetSceneAllTarTypeLight(CurSelectLightType);
        toolBar.OpenLightTagTip(curLights, tarSceneWindow.Camera);
        CreatLightNameEles(curLights);
    }

    /// <summary>
    /// 点击灯光事件
    /// </summary>
    /// <param name="lightObj"></param>
    public void OnClickLightTip(GameObject lightObj)
    {
        Debug.Log("点击灯光标记");
        Editor.Selection.activeGameObject = lightObj;
    }

    /// <summary>
    /// 点击路面
    /// </summary>
    public void OnClickPathCol(GameObject colObj)
    {
        Debug.Log("点击寻路组件碰撞体");
        Editor.Selection.activeGameObject = colObj;
    }

    /// <summary>
    /// 点击美术素材
    /// </summary>
    /// <param name="artObj"></param>
    public void OnClickSceneArtEle(GameObject artObj)
    {
        Debug.Log("点击场景美术素材节点");
        Editor.Selection.activeGameObject = artObj;
    }

    /// <summary>
    /// 点击创建灯光按钮
    /// </summary>
    public void OnClickCreatLight()
    {
        Debug.Log("点击新建光源选项");
        //注册灯光
        CustomLight2D tmpCusLight = GameHelper.Alloc<CustomLight2D>("RTE/Scenes/Prefabs/Custom_LightTemplate");
        tmpCusLight.transform.SetParent(CreatLightRoot);
        tmpCusLight.gameObject.name = "Light_001";

        // In an editor room the prefab's ExposeToEditor is removed, matching the rule that editor
        // room objects are not exposed.
        ExposeToEditor tmpExpose = tmpCusLight.GetComponent<ExposeToEditor>();
        if (tmpExpose != null && isEditorRoom)
        {
            GameObject.DestroyImmediate(tmpExpose);
        }
        // The light type always equals the current type here, so the handler call only refreshes
        // button tint and returns at its guard without rebuilding the list.
        switch (CurSelectLightType)
        {
            case Light2D.LightType.Global:
                tmpCusLight.Config.LightType = Light2D.LightType.Global;
                OnClickGlobalLight();
                break;
            case Light2D.LightType.Point:
                tmpCusLight.Config.LightType = Light2D.LightType.Point;
                OnClickPointLight();
                break;
            case Light2D.LightType.Sprite:
                tmpCusLight.Config.LightType = Light2D.LightType.Sprite;
                OnClickSprLight();
                break;
            case Light2D.LightType.Freeform:
                tmpCusLight.Config.LightType = Light2D.LightType.Freeform;
                OnClickShapLight();
                break;
        }
        // Because the list was not rebuilt, the new light's entry is appended by hand and the
        // light is then selected.
        SceneTipData clickTipData = new SceneTipData();

        clickTipData.TipName = tmpCusLight.gameObject.name;
        clickTipData.TarTipObj = tmpCusLight.gameObject;
        clickTipData.CallBack += OnClickLightTip;
        UIBrushTipElement cusEle = Pool_LightEles.Alloc<UIBrushTipElement>();
        cusEle.Fresh(clickTipData);
        _lightTipEles.Add(cusEle);
        OnClickLightTip(tmpCusLight.gameObject);
    }

    #endregion
    #region 路径编辑
    /// <summary>
    /// 当前在路径窗口显示的模式
    /// </summary>
    public void OnClickShowPathMode(EDrawPathType drawPath)
    {
        // Does nothing unless the scene's shape tool is an RTE_ShapEditorTool.
        RTE_ShapEditorTool tool = tarSceneComponent.ShapTool as RTE_ShapEditorTool;
        if (tool == null)
        {
            return;
        }
        tool.BuildPathPoint(drawPath);
    }

    /// <summary>
    /// 点击分类Tag
    /// </summary>
    /// <param name="chooseData"></param>
    public void OnClickTexTag(TexCategoryData chooseData)
    {
        CurCateData = chooseData;
        // Pages are rounded up: 65 items at 30 per page give ceil(2.17) = 3 pages, the last
        // holding items 60 to 64.
        MaxPageCount = Mathf.CeilToInt((float)chooseData.categoryDatas.Count / PageMaxNum);
        UpdateTexElements(1);
        Text_PageInfo.text = "1/" + MaxPageCount.ToString();
        CurPageIndex = 1;
    }

    /// <summary>
    /// 点击左翻页按钮
    /// </summary>
    public void OnClickLeftPageBtn()
    {
        // Wraps around: going left from page 1 jumps to the last page.
        if (CurPageIndex <= 1)
        {
            CurPageIndex = MaxPageCount;
        }
        else
        {
            CurPageIndex--;
        }
        UpdateTexElements(CurPageIndex);
    }

    /// <summary>
    /// 点击右翻页按钮
    /// </summary>
    public void OnClickRightPageBtn()
    {
        // Wraps around: going right from the last page returns to page 1.
        if (CurPageIndex >= MaxPageCount)
        {
            CurPageIndex = 1;
        }
        else
        {
            CurPageIndex++;
        }
        UpdateTexElements(CurPageIndex);
    }

    /// <summary>
    /// 点击创建Box2D碰撞体
    /// </summary>
    public void OnClickCreatBox2DCol()
    {
        // The collider lives under PathRoot on the Occlusion layer; in Path mode with a template,
        // that is the transform CurAstartPath sits on, so the new collider appears in the list
        // refresh below.
        GameObject tarObj = new GameObject("AddBox2d_001");
        tarObj.transform.SetParent(PathRoot);
        GameHelper.SetLayer(tarObj.transform, "Occlusion");
        tarObj.AddComponent<BoxCollider2D>();
        if (!isEditorRoom)
        {
            tarObj.AddComponent<ExposeToEditor>();
        }
        UpdataPathCols();
    }

    /// <summary>
    /// 点击创建Polygon2D碰撞体
    /// </summary>
    public void OnClickCreatShap2DCol()
    {
        // Same as the box case but with a polygon collider; the new object carries no points of
        // its own here.
        GameObject tarObj = new GameObject("AddPolygon2d_001");
        tarObj.transform.SetParent(PathRoot);
        GameHelper.SetLayer(tarObj.transform, "Occlusion");
        tarObj.AddComponent<PolygonCollider2D>();
        if (!isEditorRoom)
        {
            tarObj.AddComponent<ExposeToEditor>();
        }
        UpdataPathCols();
    }

    /// <summary>
    /// 提交输入
    /// </summary>
    public void OnSubmitBaseWidth(string changeStr)
    {
        // Mode numbers in UpdateMapGird: 1 width, 2 depth, 3 center x, 4 center y; all these
        // handlers edit the base graph.
        UpdateMapGird(changeStr, 1, false);
    }
    public void OnSubmitBaseHeight(string changeStr)
    {
        UpdateMapGird(changeStr, 2, false);
    }
    public void OnSubmitBaseCenterX(string changeStr)
    {
        UpdateMapGird(changeStr, 3, false);
    }
    public void OnSubmitBaseCenterY(string changeStr)
    {
        UpdateMapGird(changeStr, 4, false);
    }


    /// <summary>
    /// 反选输入
    /// </summary>
    public void OnDeselectBaseWidth(string changeStr)
    {
        // Deselect handlers apply the same modes as the submit handlers above.
        UpdateMapGird(changeStr, 1, false);
    }
    public void OnDeselectBaseHeight(string changeStr)
    {
        UpdateMapGird(changeStr, 2, false);
    }
    public void OnDeselectBaseCenterX(string changeStr)
    {
        UpdateMapGird(changeStr, 3, false);
    }
    public void OnDeselectBaseCenterY(string changeStr)
    {
        UpdateMapGird(changeStr, 4, false);
    }


    /// <summary>
    /// 点击扫描按钮
    /// </summary>
    public void OnClickScan()
    {
        // Restores the Path mode editing state and selects the pathfinding object; no Scan call is
        // made here.
        Editor.Tools.Current = (RuntimeTool)7;
        tarSceneComponent.ShapTool.gameObject.SetActive(true);
        Editor.Selection.activeGameObject = CurAstartPath.gameObject;
    }

    /// <summary>
    /// 点击保存当前模板
    /// </summary>
    public async void OnClickSaveConfig()
    {
        if (CurSceneTemp == null)
        { return; }
        // The save uses the scene camera and view root; nothing is saved without a template.
        await CurSceneTemp.Save(tarSceneWindow.Camera, tarSceneWindow.ViewRoot);
    }
    #endregion
    #region 后期调节

    /// <summary>
    /// 切换选项
    /// </summary>
    /// <param name="str"></param>
    public void OnBindValueChange(string str)
    {
        string tmpBind = "";
        tmpBind = str;
        DropdownCtrl.Label.text = tmpBind;

        // Choosing None only updates the label and leaves the loaded post process as it is.
        if (tmpBind == "None")
        {
            tmpBind = string.Empty;
            return;
        }
        if (CurSceneTemp == null || CurSceneTemp.LightRoot == null)
        { return; }
        // The post process component is looked up under the template's LightRoot each time;
        // without it the choice only changes the label.
        PostProcessAutoAdjust postProces = CurSceneTemp.LightRoot.GetComponentInChildren<PostProcessAutoAdjust>();
        if (postProces == null)
        { return; }

        // The chosen name is turned into a resource path, stored on the component and loaded right
        // away.
        string sourcePath = MODHelper.GetPostProcessResPath(tmpBind);
        postProces.ResPath = sourcePath;
        postProces.Load();
    }

    #endregion
    /// <summary>
    /// 获取场景中所有的灯光组件，按照类型筛选
    /// </summary>
    /// <returns></returns>
    private List<SceneTipData> GetSceneAllTarTypeLight(Light2D.LightType tarType)
    {
        List<SceneTipData> ls = new List<SceneTipData>();

        // Outside an editor room, every exposed object not flagged as destroyed is checked for a
        // Light2D of the given type.
        if (!isEditorRoom)
        {
            ExposeToEditor[] allExpose = UnityEngine.Object.FindObjectsOfType<ExposeToEditor>();

            for (int i = 0; i < allExpose.Length; i++)
            {
                ExposeToEditor tmpEdit = allExpose[i];
                if (tmpEdit == null || tmpEdit.MarkAsDestroyed)
                {
                    continue;
                }
                var env = tmpEdit.gameObject.GetComponent<Light2D>();
                if (env == null)
                {
                    continue;
                }
                if (env.lightType == tarType)
                {
                    GameObject tarObj = env.gameObject;
                    SceneTipData tarData = new SceneTipData();
                    tarData.TarTipObj = tarObj;
                    tarData.TipName = tarObj.name;
                    tarData.CallBack += OnClickLightTip;
                    ls.Add(tarData);
                }
            }
        }
        else
        {
            // In an editor room new lights lose ExposeToEditor, so the search reads the template's
            // LightRoot children instead.
            Light2D[] tem = CurSceneTemp.LightRoot.GetComponentsInChildren<Light2D>();
            for (int i = 0; i < tem.Length; i++)
            {
                Light2D env = tem[i];
                if (env == null)
                {
                    continue;
                }
                if (env.lightType == tarType)
                {
                    GameObject tarObj = env.gameObject;
                    SceneTipData tarData = new SceneTipData();
                    tarData.TarTipObj = tarObj;
                    tarData.TipName = tarObj.name;
                    tarData.CallBack += OnClickLightTip;
                    ls.Add(tarData);
                }
            }
        }
        return ls;
    }

    /// <summary>
    /// 更新当前的后处理部分
    /// </summary>
    private void UpdatePostProcessDrop()
    {
        if (CurSceneTemp == null || CurSceneTemp.LightRoot == null)
        { return; }
        PostProcessAutoAdjust autoPost = CurSceneTemp.LightRoot.GetComponentInChildren<PostProcessAutoAdjust>();
        if (autoPost == null || string.IsNullOrEmpty(autoPost.ResPath))
        { return; }
        string tmpResPath = string.Empty;
        // The label shows only the last path segment: a ResPath of A/B/Night shows Night.
        string[] allPaths = autoPost.ResPath.Split("/");
        tmpResPath = allPaths[allPaths.Length - 1];
        DropdownCtrl.Label.text = tmpResPath;
    }

    /// <summary>
    /// 获取后期处理绑定的源数据
    /// </summary>
    /// <returns></returns>
    public List<string> GetBindData()
    {
        List<string> tarStrs = new List<string>();
        // None is always the first option, so the dropdown can show that no post process was
        // picked.
        tarStrs.Add("None");
        List<string> allNames = MODHelper.GetAllResPostProcessNames();
        tarStrs.AddRange(allNames);
        return tarStrs;
    }

    #region AI寻路设置
    /// <summary>
    /// Parses the input, applies one change to the first grid graph, rescans and redraws; invalid
    /// input, an unchanged value or no graph leaves everything as it is.
    /// </summary>
    private void UpdateMapGird(string str, int changeMode, bool useHeightGraph)
    {
        if (CurAstartPath == null)
        {
            return;
        }

        int tmpValue = 0;
        float tmpClcValue = 0;
        bool _canChange = false;
        // Size modes 1 and 2 need whole numbers, so an input like 12.5 fails int.TryParse and
        // nothing changes; modes 3 and 4 accept decimals.
        switch (changeMode)
        {
            case 1:
            case 2:
                _canChange = int.TryParse(str, out tmpValue);
                break;
            case 3:
            case 4:
                _canChange = float.TryParse(str, out tmpClcValue);
                break;
        }
        if (!_canChange)
        {
            return;
        }

        NavGraph[] graphs = CurAstartPath.data.graphs;
        if (graphs.Length == 0)
        {
            return;
        }

        // Graph 0 is the base map and graph 1 the map shown in the High fields; every caller here
        // passes false, so only graph 0 is edited.
        NavGraph graph = graphs[0];
        if (useHeightGraph)
        {
            graph = graphs[1];
        }
        GridGraph grids = graph as GridGraph;
        if (grids == null)
        {
            return;
        }

        switch (changeMode)
        {
            case 1:
                // Equal sizes return before rescanning; width 80 with input 80 costs nothing.
                if (grids.width == tmpValue)
                {
                    return;
                }
                grids.Width = tmpValue;
                grids.SetDimensions(tmpValue, grids.depth, grids.nodeSize);
                break;
            case 2:
                if (grids.Depth == tmpValue)
                {
                    return;
                }
                grids.SetDimensions(grids.width, tmpValue, grids.nodeSize);
                break;
            case 3:
                // A value within 0.01 of the current coordinate counts as unchanged: center 12.004
                // and input 12 differ by 0.004, so no rescan happens.
                Vector3 xPos = grids.center;
                if (Mathf.Abs(xPos.x - tmpClcValue) < 0.01f)
                {
                    return;
                }
                xPos.x = tmpClcValue;
                grids.center = xPos;
                break;
            case 4:
                Vector3 yPos = grids.center;
                if (Mathf.Abs(yPos.y - tmpClcValue) < 0.01f)
                {
                    return;
                }
                yPos.y = tmpClcValue;
                grids.center = yPos;
                break;
        }

        // Rescans so the nodes match the new size or center, then redraws the overlay through the
        // shape tool in GirdAndMove display.
        grids.Scan();
        OnClickShowPathMode(EDrawPathType.GirdAndMove);
    }
    #endregion
    #region 刷新场景图片预览以及贴图绘制栏
    private void UpdateTexElements(int sclectIndex)
    {
        ClearBrushImage();
        int tmpCount = 0;
        // Starts at (page - 1) * PageMaxNum and stops after PageMaxNum items or at the end of the
        // category; page 3 of 65 items shows indexes 60 to 64.
        for (int i = (sclectIndex - 1) * PageMaxNum; i < CurCateData.categoryDatas.Count; i++)
        {
            ResourceData tmpData = CurCateData.categoryDatas[i];
            UIBrushImageElement tmpImgEle = Pool_TextureItems.Alloc<UIBrushImageElement>();
            TextureResourceReference tmpRes = new TextureResourceReference();
            tmpRes.ReferenceType = ETextureReferenceType.SceneTexture;
            tmpRes.Key = tmpData.Key;
            // Each thumbnail holds a scene texture reference built from the resource key and calls
            // BrushOnClick when pressed.
            tmpImgEle.Fresh(tmpRes, BrushOnClick);
            _brushImageEle.Add(tmpImgEle);
            tmpCount++;
            if (tmpCount >= PageMaxNum)
            {
                break;
            }
        }
        Text_PageInfo.text = sclectIndex.ToString() + "/" + MaxPageCount.ToString();
        // Scrolls the grid back to the top over 0.3 seconds, 1 being the top position.
        ScrollView_ImageView.DOVerticalNormalizedPos(1, 0.3f);
    }

    /// <summary>
    /// 设置灯光名称列表
    /// </summary>
    /// <param name="datas"></param>
    private void CreatLightNameEles(List<SceneTipData> datas)
    {
        // The old elements are recycled first; a null list leaves the light list empty.
        ClearAllLight();
        if (datas == null)
        { return; }
        for (int i = 0; i < datas.Count; i++)
        {
            SceneTipData tmpData = datas[i];
            UIBrushTipElement tipElement = Pool_LightEles.Alloc<UIBrushTipElement>();
            tipElement.Fresh(tmpData);
            _lightTipEles.Add(tipElement);
        }
    }
    #endregion
    #region 刷新工具栏模式显示
    public void SwitchToolbarMode()
    {
        if (toolBar == null)
        { return; }
        // Every listed mode passes itself with true; other enum values leave the toolbar
        // untouched.
        switch (CurBrushMode)
        {
            default: break;
            case EBrushDrawMode.Nnoe:
            case EBrushDrawMode.Sprite:
                toolBar.SetLayerToolbarState(CurBrushMode, true);
                break;
            case EBrushDrawMode.Light:
                toolBar.SetLayerToolbarState(CurBrushMode, true);
                break;
            case EBrushDrawMode.Path:
                toolBar.SetLayerToolbarState(CurBrushMode, true);
                break;
        }
    }
    #endregion
    #region 获取路径相关信息面板赋值
    private void AsyncPathInfoToUI()
    {
        if (CurAstartPath == null || CurAstartPath.data == null || CurAstartPath.data.graphs == null || CurAstartPath.data.graphs.Length == 0)
        { return; }
        NavGraph[] graphs = CurAstartPath.data.graphs;
        // Base Length shows the grid's Depth and base Width its Width, matching the input handlers
        // that write them back.
        GridGraph mapBaseGrids = graphs[0] as GridGraph;
        InputField_BaseLength.text = mapBaseGrids.Depth.ToString();
        InputField_BaseWidth.text = mapBaseGrids.Width.ToString();
        InputField_BaseCenterX.text = mapBaseGrids.center.x.ToString();
        InputField_BaseCenterY.text = mapBaseGrids.center.y.ToString();
        // A second graph shows the High settings and turns the toggle on; with one graph they are
        // hidden.
        if (graphs.Length >= 2)
        {
            Trans_HighMapSet.gameObject.SetActive(true);
            GridGraph mapHighGrids = graphs[1] as GridGraph;
            Toggle_ShowHighMap.isOn = true;
            InputField_HighLength.text = mapHighGrids.Depth.ToString();
            InputField_HighWidth.text = mapHighGrids.Width.ToString();
            InputField_HighCenterX.text = mapHighGrids.center.x.ToString();
            InputField_HighCenterY.text = mapHighGrids.center.y.ToString();
        }
        else
        {
            Trans_HighMapSet.gameObject.SetActive(false);
            Toggle_ShowHighMap.isOn = false;
        }
    }
    #endregion
    #region 通用公共部分
    private List<T> GetSceneTarCompent<T>() where T : MonoBehaviour
    {
        List<T> tarTemps = new List<T>();
        // FindObjectsOfType only returns active objects, so an inactive template or room is not
        // found.
        ExposeToEditor[] alls = UnityEngine.Object.FindObjectsOfType<ExposeToEditor>();
        for (int i = 0; i < alls.Length; i++)
        {
            ExposeToEditor tmpExp = alls[i];
            if (tmpExp == null || tmpExp.MarkAsDestroyed)
            {
                continue;
            }
            T tmpMod = tmpExp.gameObject.GetComponent<T>();
            if (tmpMod == null)
            {
                continue;
            }
            tarTemps.Add(tmpMod);
            // Stops at the first match, so the list holds at most one component and callers use
            // element 0.
            break;
        }
        return tarTemps;
    }

    #endregion
    #region 场景资源分类
    private void SceneSprFilter()
    {
        // Categories are rebuilt from scratch on each call, so the tag list matches the current
        // library.
        AllBrushTexDatas.Clear();
        ResourceLibraryData libData = ResourceLibraryHelper.GetUseResourceData();
        List<SceneFilterData> tmpRules = new List<SceneFilterData>();

        for (int i = 0; i < libData.ResourceDatas.Count; i++)
        {
            ResourceData tmpResData = libData.ResourceDatas[i];
            // Only texture resources with content type id 1021 are sorted; all others are skipped.
            if (tmpResData.ResourceType != EResourceType.Texture || tmpResData.ContentTypeId != 1021)
            {
                continue;
            }
            if (tmpRules == null || tmpRules.Count <= 0)
            {
                // A resource with a non-empty Ext goes to the 外部资源 category before its path is
                // checked.
                if (!string.IsNullOrEmpty(tmpResData.Ext))
                {
                    //属于额外的关卡资源
                    AddDataToTarList(tmpResData, "外部资源");
                    continue;
                }

                // The first matching fragment in this order decides the category, so a path
                // containing both Chapter01 and MainCity lands in Chapter01.
                string sourceKey = tmpResData.Path;
                if (sourceKey.Contains("Chapter00"))
                {
                    AddDataToTarList(tmpResData, "Chapter00");
                }
                else if (sourceKey.Contains("Chapter01"))
                {
                    AddDataToTarList(tmpResData, "Chapter01");
                }
                else if (sourceKey.Contains("Chapter02"))
                {
                    AddDataToTarList(tmpResData, "Chapter02");
                }
                else if (sourceKey.Contains("Chapter03"))
                {
                    AddDataToTarList(tmpResData, "Chapter03");
                }
                else if (sourceKey.Contains("Chapter04"))
                {
                    AddDataToTarList(tmpResData, "Chapter04");
                }
                else if (sourceKey.Contains("Chapter05"))
                {
                    AddDataToTarList(tmpResData, "Chapter05");
                }
                else if (sourceKey.Contains("MainCity"))
                {
                    AddDataToTarList(tmpResData, "MainCity");
                }
                else if (sourceKey.Contains("Common"))
                {//拆分出key
                    // The folder just above the file names the category: a/Common/Trees/x.png
                    // splits into 4 parts and goes to Trees, while Common/x.png has only 2 parts
                    // and goes to Other.
                    string[] pats = sourceKey.Split("/");
                    if (pats.Length > 2)
                    {
                        string filterKey = pats[pats.Length - 2];
                        if (string.IsNullOrEmpty(filterKey))
                        {
                            AddDataToTarList(tmpResData, "Other");
                        }
                        else
                        {
                            AddDataToTarList(tmpResData, filterKey);
                        }
                    }
                    else
                    {
                        AddDataToTarList(tmpResData, "Other");
                    }
                }
                else
                {
                    AddDataToTarList(tmpResData, "Other");
                }
                continue;
            }


            SceneFilterData dataCheck = tmpRules.Find(o =>
            {
                if (string.IsNullOrEmpty(o.FilterName) || o.SceneSprtie == null || string.IsNullOrEmpty(o.SceneSprtie.Key))
                {
                    return false;
                }
                if (o.SceneSprtie.Key == tmpResData.Key)
                {
                    return true;
                }
                return false;
            });
            if (dataCheck == null)
            {
                AddDataToTarList(tmpResData, "外部资源");
            }
            else
            {
                AddDataToTarList(tmpResData, dataCheck.FilterName);
            }
        }
        Debug.Log("分类数量: " + AllBrushTexDatas.Count.ToString());
    }

    private void AddDataToTarList(ResourceData data, string titleName)
    {
        // Categories are created on first use with the title as key, so equal titles share one
        // category.
        TexCategoryData curCateData = GetCategoryData(titleName);
        if (curCateData == null)
        {
            curCateData = new TexCategoryData();
            curCateData.TexTitleStr = titleName;
            curCateData.categoryDatas = new List<ResourceData>();
            AllBrushTexDatas.Add(curCateData);
        }
        curCateData.categoryDatas.Add(data);
    }

    private TexCategoryData GetCategoryData(string titleStr)
    {
        if (AllBrushTexDatas == null)
        {
            AllBrushTexDatas = null;
        }
        TexCategoryData tarData = null;
        // A linear search by exact title; null means the category does not exist yet.
        for (int i = 0; i < AllBrushTexDatas.Count; i++)
        {
            if (AllBrushTexDatas[i].TexTitleStr == titleStr)
            {
                tarData = AllBrushTexDatas[i];
                break;
            }
        }
        return tarData;
    }
    #endregion
    #region 寻路碰撞体操作
    //操作碰撞体
    private void UpdataPathCols()
    {
        if (CurAstartPath == null)
        { return; }
        // Outside Path mode the list is not touched, so colliders added elsewhere show up on the
        // next Path mode opening.
        if (CurBrushMode != EBrushDrawMode.Path)
        { return; }
        ClearAllPathCol();
        // Lists every 2D collider under the pathfinding object, nested ones included; clicking an
        // entry selects it.
        Collider2D[] allCol2d = CurAstartPath.transform.GetComponentsInChildren<Collider2D>();
        for (int i = 0; i < allCol2d.Length; i++)
        {
            SceneTipData tarData = new SceneTipData();
            tarData.TarTipObj = allCol2d[i].gameObject;
            tarData.TipName = allCol2d[i].gameObject.name;
            tarData.CallBack = OnClickPathCol;
            UIBrushTipElement tipElement = Pool_PathColEles.Alloc<UIBrushTipElement>();
            tipElement.Fresh(tarData);
            _pathColTipEles.Add(tipElement);
        }
    }
    #endregion
    #region 自动绑定
    public void Awake()
    {
        base.Awake();

        // Each field is found by a fixed child path; a renamed or moved child makes Find return
        // null and the GetComponent call throws, so these paths must match the prefab.
        Pool_TextureItems = base.gameObject.transform.Find("Pool_TextureItems").GetComponent<FastPrefabPool>();
        Pool_TextTagEles = base.gameObject.transform.Find("Pool_TextTagEles").GetComponent<FastPrefabPool>();
        Pool_LightEles = base.gameObject.transform.Find("Pool_LightEles").GetComponent<FastPrefabPool>();
        Pool_PathColEles = base.gameObject.transform.Find("Pool_PathColEles").GetComponent<FastPrefabPool>();
        Pool_ArtEles = base.gameObject.transform.Find("Pool_ArtEles").GetComponent<FastPrefabPool>();
        Trans_NameRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/CustomPanel/HeadInfo/Trans_NameRoot").GetComponent<Transform>();
        InputField_NameInput = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/CustomPanel/HeadInfo/Trans_NameRoot/Horizontal/Right/InputField_NameInput").GetComponent<TMP_InputField>();
        Button_Texture = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/CustomPanel/Buttons/Button_Texture").GetComponent<Button>();
        Button_Light = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/CustomPanel/Buttons/Button_Light").GetComponent<Button>();
        Button_AIPath = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/CustomPanel/Buttons/Button_AIPath").GetComponent<Button>();
        Trans_TextureContent = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent").GetComponent<Transform>();
        ScrollView_ImageView = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView").GetComponent<ScrollRect>();
        Trans_SpriteContent = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView/Viewport/Content/Trans_SpriteContent").GetComponent<Transform>();
        Trans_PagetRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView/Viewport/Content/Trans_PagetRoot").GetComponent<Transform>();
        Trans_PageHor = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView/Viewport/Content/Trans_PagetRoot/Trans_PageHor").GetComponent<Transform>();
        Image_PageBg = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView/Viewport/Content/Trans_PagetRoot/Trans_PageHor/Image_PageBg").GetComponent<Image>();
        Button_LeftBtn = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView/Viewport/Content/Trans_PagetRoot/Trans_PageHor/Button_LeftBtn").GetComponent<Button>();
        Button_RightBtn = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView/Viewport/Content/Trans_PagetRoot/Trans_PageHor/Button_RightBtn").GetComponent<Button>();
        Text_PageInfo = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ImageView/Viewport/Content/Trans_PagetRoot/Trans_PageHor/Text_PageInfo").GetComponent<Text>();
        ScrollView_TagView = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_TagView").GetComponent<ScrollRect>();
        ScrollView_ArtView = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/ScrollView_ArtView").GetComponent<ScrollRect>();
        Trans_ArtEditorBtns = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/Trans_ArtEditorBtns").GetComponent<Transform>();
        Button_ShowEditorArt = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/Trans_ArtEditorBtns/Button_ShowEditorArt").GetComponent<Button>();
        Text_ShowEditorTxt = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/Trans_ArtEditorBtns/Button_ShowEditorArt/Text_ShowEditorTxt").GetComponent<Text>();
        Button_ShowArtList = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/Trans_ArtEditorBtns/Button_ShowArtList").GetComponent<Button>();
        Text_ShowArtListTxt = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_TextureContent/Trans_ArtEditorBtns/Button_ShowArtList/Text_ShowArtListTxt").GetComponent<Text>();
        Trans_LightContent = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent").GetComponent<Transform>();
        Image_CopyUse = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/CustomStringEditor/Horizontal/LabelWrapper/Image_CopyUse").GetComponent<Image>();
        Trans_LightTip = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightTip").GetComponent<Transform>();
        Image_Line = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightTip/Image_Line").GetComponent<Image>();
        Text_Switch = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightTip/Text_Switch").GetComponent<Text>();
        Trans_LightMod = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightMod").GetComponent<Transform>();
        Button_GlobalLight = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightMod/Button_GlobalLight").GetComponent<Button>();
        Button_PointLight = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightMod/Button_PointLight").GetComponent<Button>();
        Button_SprLight = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightMod/Button_SprLight").GetComponent<Button>();
        Button_ShapLight = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Trans_LightMod/Button_ShapLight").GetComponent<Button>();
        ScrollView_LightView = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/ScrollView_LightView").GetComponent<ScrollRect>();
        Button_CreatLight = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Button_CreatLight").GetComponent<Button>();
        Text_CreatLight = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_LightContent/Button_CreatLight/Text_CreatLight").GetComponent<Text>();
        Trans_PathContent = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent").GetComponent<Transform>();
        Trans_BaseMapSet = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet").GetComponent<Transform>();
        Trans_BaseLengthRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_BaseLengthRoot").GetComponent<Transform>();
        InputField_BaseLength = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_BaseLengthRoot/Horizontal/Right/InputField_BaseLength").GetComponent<TMP_InputField>();
        Trans_BaseWidthRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_BaseWidthRoot").GetComponent<Transform>();
        InputField_BaseWidth = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_BaseWidthRoot/Horizontal/Right/InputField_BaseWidth").GetComponent<TMP_InputField>();
        Trans_BaseCenterRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_BaseCenterRoot").GetComponent<Transform>();
        InputField_BaseCenterX = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_BaseCenterRoot/Right/XF/InputField_BaseCenterX").GetComponent<TMP_InputField>();
        InputField_BaseCenterY = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_BaseCenterRoot/Right/YF/InputField_BaseCenterY").GetComponent<TMP_InputField>();
        Trans_ShowHighMap = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_ShowHighMap").GetComponent<Transform>();
        Toggle_ShowHighMap = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_BaseMapSet/Trans_ShowHighMap/Right/Toggle_ShowHighMap").GetComponent<Toggle>();
        Trans_HighMapSet = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet").GetComponent<Transform>();
        Trans_HighLengthRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet/Trans_HighLengthRoot").GetComponent<Transform>();
        InputField_HighLength = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet/Trans_HighLengthRoot/Horizontal/Right/InputField_HighLength").GetComponent<TMP_InputField>();
        Trans_HighWidthRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet/Trans_HighWidthRoot").GetComponent<Transform>();
        InputField_HighWidth = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet/Trans_HighWidthRoot/Horizontal/Right/InputField_HighWidth").GetComponent<TMP_InputField>();
        Trans_HighCenterRoot = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet/Trans_HighCenterRoot").GetComponent<Transform>();
        InputField_HighCenterX = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet/Trans_HighCenterRoot/Right/XF/InputField_HighCenterX").GetComponent<TMP_InputField>();
        InputField_HighCenterY = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_HighMapSet/Trans_HighCenterRoot/Right/YF/InputField_HighCenterY").GetComponent<TMP_InputField>();
        Trans_PathColTip = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_PathColTip").GetComponent<Transform>();
        Text_PathColAdd = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_PathColTip/Text_PathColAdd").GetComponent<Text>();
        ScrollView_PathColView = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/ScrollView_PathColView").GetComponent<ScrollRect>();
        Image_PathEmptyImg = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Image_PathEmptyImg").GetComponent<Image>();
        Trans_AddColButtons = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_AddColButtons").GetComponent<Transform>();
        Button_CreatPathCol = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_AddColButtons/Button_CreatPathCol").GetComponent<Button>();
        Text_CreatPathCol = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_AddColButtons/Button_CreatPathCol/Text_CreatPathCol").GetComponent<Text>();
        Button_AddShapCol = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_AddColButtons/Button_AddShapCol").GetComponent<Button>();
        Text_AddShapCol = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Trans_AddColButtons/Button_AddShapCol/Text_AddShapCol").GetComponent<Text>();
        Button_ScanBtn = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Button_ScanBtn").GetComponent<Button>();
        Text_ShowMapTxt = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Trans_PathContent/Button_ScanBtn/Text_ShowMapTxt").GetComponent<Text>();
        Button_SaveBtn = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Button_SaveBtn").GetComponent<Button>();
        Text_SaveText = base.gameObject.transform.Find("ContentFrame/InnerFrame/View/Button_SaveBtn/Text_SaveText").GetComponent<Text>();
    }
    #endregion
}
