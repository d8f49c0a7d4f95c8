/*
 * Drives the brush overlay of the scene window. It holds a layer toolbar for sprite mode, a
 * light-tag panel and a path panel, along with a right-click menu. Init lazily finds every child
 * by path, hides the panels and wires the layer buttons. Menu buttons and light tags come from two
 * prefab pools. They are tracked in lists so that every rebuild or hide returns them to their
 * pool. Layer clicks forward a layer name to DrawView and then recolour the three layer buttons to
 * mark the selection.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISceneWindowBrushTool : MonoBehaviour
{
    /// <summary>
    /// Makes Init idempotent, so Start and SetLayerToolbarState can both call it.
    /// </summary>
    private bool _isInit = false;
    public FastPrefabPool MenuBtnPool;
    public FastPrefabPool TagElePool;

    #region 表达式

    /// <summary>
    /// Selection inverts the colours: a selected button gets a white image with black text, and the
    /// others get the reverse.
    /// </summary>
    Color32 UnSelectColor = Color.black;
    Color32 SelectColor = Color.white;
    #endregion

    #region combp组件
    public Transform LightTipTrs;
    public Transform PathTipTrs;
    public Transform LayerToolBar;
    public Transform MenuContent;
    public Transform MenuBarTrs;
    public Transform PathTypeTrs;
    public Transform DrawPathTrs;

    //layer组件
    public Button BgLayerBtn;
    public Button CharaLayerBtn;
    public Button UILayerBtn;
    public Button MenuCloseBtn;
    public Button LowPathBtn;
    public Button HighPathBtn;
    public Text BgTitTxt;
    public Text CharaTitTxt;
    public Text UITitTxt;
    /// <summary>
    /// Init does not look this up, so it must be assigned elsewhere. Layer clicks do nothing while
    /// it is null.
    /// </summary>
    public BrushDrawView DrawView;
    #endregion
    /// <summary>
    /// Holds every button or tag taken from a pool, so it can be recycled later.
    /// </summary>
    private List<Button> _menuBtns = new List<Button>();
    private List<UISceneTagTipElement> _tagTipEles = new List<UISceneTagTipElement>();
    private void Start()
    {
        Init();
    }

    #region 节点初始化
    public void Init()
    {
        if (_isInit)
        {
            return;
        }

        // Set before the lookups, so a failed Find here is not retried on later calls.
        _isInit = true;
        MenuBtnPool = transform.Find("Pool_ToolBtn").GetComponent<FastPrefabPool>();
        TagElePool = transform.Find("Pool_TagElement").GetComponent<FastPrefabPool>();
        LightTipTrs = transform.Find("LightTipContent");
        PathTipTrs = transform.Find("PathTipContent");
        LayerToolBar = transform.Find("LayerContent");

        MenuContent = transform.Find("Trans_MentContent");
        MenuBarTrs = transform.Find("Trans_MentContent/Trans_MenuBar");
        // Found relative to PathTipTrs, so the PathTipContent lookup above must succeed first.
        PathTypeTrs = PathTipTrs.Find("Trans_PathType");
        DrawPathTrs = PathTipTrs.Find("Trans_PathDrawType");
        // All three panels start hidden until SetLayerToolbarState chooses one.
        LightTipTrs.gameObject.SetActive(false);
        PathTipTrs.gameObject.SetActive(false);
        LayerToolBar.gameObject.SetActive(false);
        #region 底色图层组件初始化

        BgLayerBtn = LayerToolBar.Find("Button_BgBtn").GetComponent<UnityEngine.UI.Button>();
        CharaLayerBtn = LayerToolBar.Find("Button_CharaBtn").GetComponent<UnityEngine.UI.Button>();
        UILayerBtn = LayerToolBar.Find("Button_UIBtn").GetComponent<UnityEngine.UI.Button>();
        MenuCloseBtn = MenuContent.Find("Button_CloseBtn").GetComponent<UnityEngine.UI.Button>();
        LowPathBtn = PathTipTrs.Find("Trans_PathType/Button_LowPath").GetComponent<UnityEngine.UI.Button>();
        HighPathBtn = PathTipTrs.Find("Trans_PathType/Button_HighPath").GetComponent<UnityEngine.UI.Button>();
        BgTitTxt = LayerToolBar.Find("Button_BgBtn/Text_BgText").GetComponent<UnityEngine.UI.Text>();
        CharaTitTxt = LayerToolBar.Find("Button_CharaBtn/Text_CharaTxt").GetComponent<UnityEngine.UI.Text>();
        UITitTxt = LayerToolBar.Find("Button_UIBtn/Text_UIText").GetComponent<UnityEngine.UI.Text>();
        // Clearing the runtime listeners before adding one keeps each handler registered once.
        BgLayerBtn.onClick.RemoveAllListeners();
        BgLayerBtn.onClick.AddListener(OnClickBgLayerBtn);

        CharaLayerBtn.onClick.RemoveAllListeners();
        CharaLayerBtn.onClick.AddListener(OnClickCharaLayerBtn);
        UILayerBtn.onClick.RemoveAllListeners();
        UILayerBtn.onClick.AddListener(OnClickUILayerBtn);
        MenuCloseBtn.onClick.RemoveAllListeners();
        MenuCloseBtn.onClick.AddListener(OnClickCloseRightMenu);
        #endregion
    }
    #endregion

    #region 显示
    /// <summary>
    /// Each mode shows at most one panel and always hides the other two, whatever isShow is. Sprite
    /// mode also resets the creation layer to BG, even when hiding. Modes without a case leave
    /// every panel unchanged.
    /// </summary>
    public void SetLayerToolbarState(EBrushDrawMode drawMode, bool isShow)
    {
        Init();
        if (LayerToolBar == null)
        {
            return;
        }
        switch (drawMode)
        {
            case EBrushDrawMode.Sprite:
                LightTipTrs.gameObject.SetActive(false);
                PathTipTrs.gameObject.SetActive(false);
                LayerToolBar.gameObject.SetActive(isShow);
                OnClickBgLayerBtn();
                break;
            case EBrushDrawMode.Light:
                LayerToolBar.gameObject.SetActive(false);
                PathTipTrs.gameObject.SetActive(false);
                LightTipTrs.gameObject.SetActive(isShow);
                break;
            case EBrushDrawMode.Path:
                LightTipTrs.gameObject.SetActive(false);
                LayerToolBar.gameObject.SetActive(false);
                PathTipTrs.gameObject.SetActive(isShow);
                break;
        }
    }

    #region 系统菜单
    public void OpenRightClickMenu(List<SubMenuSelectionViewData> subMenusDatas, Vector3 pointPos)
    {
         LightTipTrs.gameObject.SetActive(false);
        //先关闭之前选中的东西
        ClearMenuBtns();
        if (subMenusDatas == null || subMenusDatas.Count <= 0)
        {
            return;
        }
        MenuContent.gameObject.SetActive(true);
        int len = subMenusDatas.Count;

        //实例化
        
        for (int i = 0; i < len; i++)
        {
            var tmpData = subMenusDatas[i];
            var tmpBtn = MenuBtnPool.Alloc<UnityEngine.UI.Button>();
            // Tracked before the null checks, so a skipped entry's button is still recycled on the
            // next clear.
            _menuBtns.Add(tmpBtn);
            // Pooled buttons may still carry listeners from earlier use.
            tmpBtn.onClick.RemoveAllListeners();
            var tmpText = tmpBtn.transform.GetComponentInChildren<UnityEngine.UI.Text>();
            if (tmpData == null || tmpText == null)
            {
                continue;
            }
            if (tmpData.Callback != null)
            {
                // The lambda captures this iteration's tmpData. The menu is closed and its buttons
                // recycled before the entry's callback runs.
                tmpBtn.onClick.AddListener(() =>
                {
                    OnClickCloseRightMenu();
                    tmpData.Callback();
                });
            }
            GameHelper.SetLocalization(tmpText, tmpData.ButtonLocKey);
        }


        //再调整位置
        Vector2 res = Vector2.zero;
        // Maps the click's screen point into MenuContent's space. MenuBarTrs is MenuContent's
        // direct child, so that point can be used as its localPosition.
        bool imgConvertSucceed = RectTransformUtility.ScreenPointToLocalPointInRectangle(MenuContent as RectTransform,
            pointPos, CreatorProjectManager.Instance.Editor.UICamera, out res);
        // A failed conversion is only logged, and res is still applied below.
        if (!imgConvertSucceed)
        {
            Debug.LogError("转换失败");
        }
        MenuBarTrs.localPosition = res;
    }

    #endregion

    #region 点击角色灯光
    public void OpenLightTagTip(List<SceneTipData> tipDatas, Camera sceneCamera)
    {
        // Old tags are recycled even when the new list turns out to be empty. In that case
        // LightTipTrs keeps its current visibility.
        ClearTipEles();
        if (tipDatas == null || tipDatas.Count <= 0 || LightTipTrs == null)
        {
            return;
        }

        LightTipTrs.gameObject.SetActive(true);

        for (int i = 0; i < tipDatas.Count; i++)
        {
            SceneTipData tmpData = tipDatas[i];
            // Entries with no target object get no tag.
            if (tmpData == null || tmpData.TarTipObj == null)
            {
                continue;
            }
            UISceneTagTipElement tmpEle = TagElePool.Alloc<UISceneTagTipElement>();
            _tagTipEles.Add(tmpEle);
            // Every tag measures its position against LightTipTrs and tracks its target each frame
            // through the scene camera.
            tmpEle.Fresh(tmpData, LightTipTrs, sceneCamera);
        }
    }

    #endregion

    #endregion

    #region 点击图层按钮

    public void OnClickBgLayerBtn()
    {
        if (DrawView == null)
        {
            return;
        }
        // The same string is passed to DrawView and to SetSelectBtnDisplay, so it must match one
        // of that method's case labels.
        DrawView.OnClickSetCreatLayer("BG");
        SetSelectBtnDisplay("BG");
    }
    public void OnClickCharaLayerBtn()
    {
        if (DrawView == null)
        {
            return;
        }
        DrawView.OnClickSetCreatLayer("Chara");
        SetSelectBtnDisplay("Chara");
    }
    public void OnClickUILayerBtn()
    {
        if (DrawView == null)
        {
            return;
        }
        DrawView.OnClickSetCreatLayer("UI");
        SetSelectBtnDisplay("UI");
    }
    #endregion

    #region 点击关闭
    public void OnClickCloseRightMenu()
    {
        ClearMenuBtns();
        MenuContent.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Exactly one of the three buttons shows as selected. An unknown name changes nothing.
    /// </summary>
    private void SetSelectBtnDisplay(string tarLayerName)
    {
        switch (tarLayerName)
        {
            case "BG":
                SetBtnSelectState(BgLayerBtn, BgTitTxt, true);
                SetBtnSelectState(CharaLayerBtn, CharaTitTxt, false);
                SetBtnSelectState(UILayerBtn, UITitTxt, false);
                break;
            case "Chara":
                SetBtnSelectState(BgLayerBtn, BgTitTxt, false);
                SetBtnSelectState(CharaLayerBtn, CharaTitTxt, true);
                SetBtnSelectState(UILayerBtn, UITitTxt, false);
                break;
            case "UI":
                SetBtnSelectState(BgLayerBtn, BgTitTxt, false);
                SetBtnSelectState(CharaLayerBtn, CharaTitTxt, false);
                SetBtnSelectState(UILayerBtn, UITitTxt, true);
                break;
        }
    }

    private void SetBtnSelectState(Button tarBtn, Text tarText, bool isSelect)
    {
        if (isSelect)
        {
            tarBtn.GetComponent<Image>().color = SelectColor;
            tarText.color = UnSelectColor;
        }
        else
        {
            tarBtn.GetComponent<Image>().color = UnSelectColor;
            tarText.color = SelectColor;
        }
    }

    public void ClearMenuBtns()
    {
        if (_menuBtns == null || MenuBtnPool == null)
        {
            return;
        }
        for (int i = 0; i < _menuBtns.Count; i++)
        {
            // Items are recycled by transform, and the list is then emptied so that a second clear
            // cannot recycle them twice.
            MenuBtnPool.Recycle(_menuBtns[i].transform);
        }
        _menuBtns.Clear();
    }

    public void ClearTipEles()
    {
        if (_tagTipEles == null || TagElePool == null)
        {
            return;
        }
        for (int i = 0; i < _tagTipEles.Count; i++)
        {
            TagElePool.Recycle(_tagTipEles[i].transform);
        }
        _tagTipEles.Clear();
    }

    /// <summary>
    /// Clears both pools and hides all three panels. MenuContent itself stays in whatever active
    /// state it had.
    /// </summary>
    public void HideToolBar()
    {
        ClearMenuBtns();
        ClearTipEles();
        LightTipTrs.gameObject.SetActive(false);
        PathTipTrs.gameObject.SetActive(false);
        LayerToolBar.gameObject.SetActive(false);
    }
}
