/*
 * Drives a world-space map preview canvas in the editor: EditorInit stores the room being edited
 * and the scene camera, and Unity's Update then redraws every frame. Each frame places a marker
 * over the hierarchy's selected map node and fills its title and its localized cost, entry-rule
 * and destination text, then loads the room config's default background sprite when its key or
 * type has changed. Awake resolves child UI references by fixed paths, so the prefab hierarchy
 * must match them. SetUIBgDisplay is a separate entry point that sets the background from a
 * Resources path, a texture reference or a supplied sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapEditorViewPanel : MonoBehaviour
{
    public string ViewModuleKey;
    private MOD_Data_Room tarRoom;
    /// <summary>
    /// Null when no room is set or when the room's Config is not a MapRoomConfig, because the `as`
    /// cast yields null for other types; every caller checks for null.
    /// </summary>
    private MapRoomConfig RoomConfig
    {
        get
        {
            if(tarRoom == null)
            {
                return null;
            }

            MapRoomConfig config = tarRoom.Config as MapRoomConfig;
            if (config == null)
            {
                return null;
            }
            return config;
        }
    }

    private Canvas panelCanvas;

    /// <summary>
    /// Key and type of the last background requested, compared each frame so a sprite is loaded
    /// only when the configured background changes.
    /// </summary>
    private TextureResourceReference _nowShowBgInfo;
    /// <summary>
    /// True while a background load is awaited, so the per-frame Update does not start a second
    /// overlapping load.
    /// </summary>
    private bool _isloadBg = false;

    private Camera showCamera;

    public void EditorInit(MOD_Data_Room roomTrs, Camera sceneCamera)
    {
        // The room must be stored before RoomConfig is read, since the property derives from it;
        // if the config is missing, ViewModuleKey keeps its previous value.
        tarRoom = roomTrs;
        if (RoomConfig != null)
        {
            ViewModuleKey = RoomConfig.ModuleKey;
        }
        UpdatePanelCamera(sceneCamera);
    }

    public void UpdatePanelCamera(Camera sceneCamera)
    {
        // A null camera is ignored, so the previously assigned camera stays in use.
        if(sceneCamera == null)
        {
            return;
        }

        if (panelCanvas == null)
        {
            // The Canvas is looked up once on this same GameObject and cached.
            panelCanvas = transform.GetComponent<Canvas>();
        }
        showCamera = sceneCamera;
        panelCanvas.worldCamera = sceneCamera;
    }

    private RectTransform mapRect;
    public Transform Trans_MapRoot;
    /// <summary>
    /// 地图背景
    /// </summary>
    public Image Image_BgImg;
    public Transform Trans_MapUI;
    public Transform Trans_PlayerPos;
    public Image Image_PlayerPos;
    /// <summary>
    /// 地图地点信息
    /// </summary>
    public Transform Trans_PosInfoContent;
    public Image Image_PosInfoBg;
    public Text Text_PosTarInfoTxt;
    public Transform Trans_DefaultPosInfo;
    public Text Text_PosTitTxt;
    public Text Text_PosTarTxt;

    public void Update()
    {
        if (showCamera != null)
        {
            // Forces an orthographic size of 5 every frame on the camera given to
            // UpdatePanelCamera, so other changes to that size do not persist.
            showCamera.orthographicSize = 5f;
        }
        UpdatePreInfo();
        UpdateBgDisplay();
    }

    private void UpdatePreInfo()
    {
        // Hidden first so the marker disappears whenever nothing is selected or the selection is
        // not a map node.
        Trans_PlayerPos.gameObject.SetActive(false);
        if (!CreatorProjectManager.HasInstance 
            || CreatorProjectManager.Instance.Hierarchy == null 
            || CreatorProjectManager.Instance.Hierarchy.SelectedItem == null)
        {
            return;
        }

        MOD_Data_MapNode mapNode = CreatorProjectManager.Instance.Hierarchy.SelectedItem.GetComponent<MOD_Data_MapNode>();
        if (mapNode == null)
        {
            return;
        }

        Trans_PlayerPos.gameObject.SetActive(true);

        Vector3 worldPos = mapNode.transform.position;
        // Z is flattened before conversion so the marker lies in the map plane.
        worldPos.z = 0;
        Trans_PlayerPos.localPosition = GetMapUIPoint(worldPos);

        string nodeTitleStr = string.Empty;
        // A missing name reference or an empty key both fall back to the same fixed title.
        if (mapNode.NodeName != null)
        {
            if (!string.IsNullOrEmpty(mapNode.NodeName.TargetKey))
            {
                nodeTitleStr = mapNode.NodeName.GetValue();
            }
            else
            {
                nodeTitleStr = "未配置地点名称";
            }
        }
        else
        {
            nodeTitleStr = "未配置地点名称";
        }

        Text_PosTitTxt.text = nodeTitleStr;

        // All templates are fetched every frame regardless of node type.
        string showOneStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("一次性消耗提示", "");
        string showTogStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("多次性消耗提示", "");
        string showNotConsumeStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("不消耗行动力", "");

        string showCanToType = Singleton<LocalizationHandler>.Instance.GetGlobalValue("可以去往", "");

        string displayStr = "";
        string displayTypeStr = string.Empty;

        switch(mapNode.NodeType)
        {
            case EMapNodeType.OrdinaryNode:
                displayTypeStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("地图地点信息", "");
                // For example, Consume 3 with IsRepeatConsume true passes "3" to the repeat-cost
                // template, while Consume 0 or below uses the no-cost text instead.
                if(mapNode.Consume > 0)
                {
                    string showConsumetStr = string.Empty;
                    if (mapNode.IsRepeatConsume)
                    {
                        showConsumetStr = string.Format(showTogStr, mapNode.Consume.ToString());
                    }
                    else
                    {
                        showConsumetStr = string.Format(showOneStr, mapNode.Consume.ToString());
                    }
                    displayStr += showConsumetStr;
                }
                else
                {
                    displayStr += showNotConsumeStr;
                }
                displayStr += "\n";
                if (!mapNode.IsRepeatedly)
                {
                    displayStr += Singleton<LocalizationHandler>.Instance.GetGlobalValue("地图仅可进入一次", "");
                }
                else
                {
                    displayStr += Singleton<LocalizationHandler>.Instance.GetGlobalValue("地图可重复进入", "");
                }
                break;
            // A move node with no NextMapKey adds nothing here, which can leave the text empty.
            case EMapNodeType.MoveNode:
                displayTypeStr = showCanToType;
                if (!string.IsNullOrEmpty(mapNode.NextMapKey))
                {
                    displayStr += mapNode.NextMapKey;
                    displayStr += "\n";
                }
                break;
            case EMapNodeType.ShopNode:
                displayTypeStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("可以购买物品", "");
                if (mapNode.Consume > 0)
                {
                    string showConsumetStr = string.Empty;
                    if (mapNode.IsRepeatConsume)
                    {
                        showConsumetStr = string.Format(showTogStr, mapNode.Consume.ToString());
                    }
                    else
                    {
                        showConsumetStr = string.Format(showOneStr, mapNode.Consume.ToString());
                    }
                    displayStr += showConsumetStr;
                }
                else
                {
                    displayStr += showNotConsumeStr;
                }
                displayStr += "\n";
                break;
        }

        // Extra tips are appended after the type-specific text with no separator.
        if(mapNode.AddExtraTips != null && !string.IsNullOrEmpty(mapNode.AddExtraTips.TargetKey))
        {
            displayStr += mapNode.AddExtraTips.GetValue();
        }

        // Empty only when the switch added nothing and there are no extra tips, e.g. a move node
        // with no next map, or a node type not handled above; then the default info is shown
        // instead.
        if (string.IsNullOrEmpty(displayStr))
        {
            Image_PosInfoBg.gameObject.SetActive(false);
            Trans_DefaultPosInfo.gameObject.SetActive(true);
            Text_PosTarTxt.gameObject.SetActive(false);
            return;
        }
        Image_PosInfoBg.gameObject.SetActive(true);
        Trans_DefaultPosInfo.gameObject.SetActive(false);

        Text_PosTarTxt.gameObject.SetActive(true);
        Text_PosTarTxt.text = displayTypeStr;
        Text_PosTarInfoTxt.text = displayStr;
    }

    public async void UpdateBgDisplay()
    {
        // Runs every frame from Update; returning while a load is in flight keeps one load active
        // at a time.
        if(RoomConfig == null || _isloadBg)
        {
            return;
        }
        TextureResourceReference tarRef = null;
        if(RoomConfig.MapBgTrigger != null)
        {
            tarRef = RoomConfig.MapBgTrigger.DefaultMapBg;
        }
        if(tarRef == null || string.IsNullOrEmpty(tarRef.Key) || tarRef.ReferenceType == ETextureReferenceType.None)
        {
            return;
        }

        if(_nowShowBgInfo == null)
        {
            // An empty reference stands in on the first run so the comparison below needs no null
            // check.
            _nowShowBgInfo = new TextureResourceReference();
        }
        if (tarRef.Key == _nowShowBgInfo.Key && tarRef.ReferenceType == _nowShowBgInfo.ReferenceType)
        {
            return;
        }
        // The requested key and type are recorded before loading, so a load that yields no sprite
        // is not retried until the configured key or type changes.
        _nowShowBgInfo = new TextureResourceReference();
        _nowShowBgInfo.Key = tarRef.Key;
        _nowShowBgInfo.ReferenceType = tarRef.ReferenceType;

        _isloadBg = true;
        Sprite tarShow = null;
        // The callback's sprite is captured into a local and applied only after the await
        // completes.
        await ResourceLibraryHelper.GetResLoad(_nowShowBgInfo, (Sprite o) => {
            tarShow = o;
        });
        if(tarShow != null)
        {
            Image_BgImg.sprite = tarShow;
            Image_BgImg.gameObject.SetActive(true);
        }
        else
        {
            Image_BgImg.gameObject.SetActive(false);
        }
        _isloadBg = false;
    }

    /// <summary>
    /// Tries sources in order: a Resources path, then the texture reference if that gave nothing,
    /// then loadSpr; the image is hidden only when all three give no sprite.
    /// </summary>
    public async void SetUIBgDisplay(string resPath, TextureResourceReference bgTexture, Sprite loadSpr)
    {
        Sprite tarSpr = null;
        if (!string.IsNullOrEmpty(resPath))
        {
            tarSpr = Resources.Load<Sprite>(resPath);
        }
        if (tarSpr == null && bgTexture != null)
        {
            await ResourceLibraryHelper.GetResLoad(bgTexture, (Sprite o) => {
                tarSpr = o;
            });
        }

        if(tarSpr == null)
        {
            tarSpr = loadSpr;
        }

        if (tarSpr != null)
        {
            Image_BgImg.gameObject.SetActive(true);
            Image_BgImg.sprite = tarSpr;
        }
        else
        {
            Image_BgImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Converts a world point into the local space of Trans_MapUI; Trans_PlayerPos is a child of
    /// it, so the result can be used directly as its localPosition.
    /// </summary>
    public Vector3 GetMapUIPoint(Vector3 worldPos)
    {
        if (mapRect == null)
        {
            // Trans_MapUI is cast once and cached.
            mapRect = Trans_MapUI as RectTransform;
        }
        Vector3 tarPos = mapRect.InverseTransformPoint(worldPos);
        tarPos.z = 0;
        return tarPos;
    }

    protected void Awake()
    {
        // References are looked up by fixed child paths here, overwriting any values assigned in
        // the Inspector; renaming or moving a child in the prefab makes Find return null and this
        // line throw.
        this.Trans_MapRoot = gameObject.transform.Find("Trans_MapRoot").GetComponent<Transform>();
        this.Image_BgImg = gameObject.transform.Find("Trans_MapRoot/Image_BgImg").GetComponent<Image>();
        this.Trans_MapUI = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI").GetComponent<Transform>();
        this.Trans_PlayerPos = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos").GetComponent<Transform>();
        this.Image_PlayerPos = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Image_PlayerPos").GetComponent<Image>();
        this.Trans_PosInfoContent = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent").GetComponent<Transform>();
        this.Image_PosInfoBg = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Image_PosInfoBg").GetComponent<Image>();
        this.Text_PosTarInfoTxt = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Image_PosInfoBg/Text_PosTarInfoTxt").GetComponent<Text>();
        this.Trans_DefaultPosInfo = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Trans_DefaultPosInfo").GetComponent<Transform>();
        this.Text_PosTitTxt = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Text_PosTitTxt").GetComponent<Text>();
        this.Text_PosTarTxt = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Text_PosTarTxt").GetComponent<Text>();
    }

}
