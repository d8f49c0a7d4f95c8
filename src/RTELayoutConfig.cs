/*
 * Holds layout settings for the runtime editor windows: colors, indent and spacing, panel widths,
 * per-type font sizes, node and menu icons, and asset import paths. One shared copy is reached
 * through Instance, which loads the asset from Resources on first use. Fresh rebuilds the import
 * path list from ResourceLibraryConfig by content type id.
 */
using System.Collections.Generic;
using Battlehub.RTEditor;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "RTELayoutConfig", menuName = "RTELayoutConfig")]
public class RTELayoutConfig : SerializedScriptableObject
{
    /// <summary>
    /// Public and settable; Instance reloads only while it is null.
    /// </summary>
    public static RTELayoutConfig _instance;

    public static RTELayoutConfig Instance {
        get {
            if (_instance == null)
            {
                // If the asset is missing, _instance stays null and every access retries the load.
                Reload();
            }
            return _instance;
        }
    }

    public static void Reload()
    {
        RTELayoutConfig temp = Resources.Load<RTELayoutConfig>("Config/RTE/RTELayoutConfig");
        if (temp != null)
        {
            // Instantiate makes a runtime copy, so changes made through Instance do not alter the
            // loaded asset.
            _instance =Instantiate<RTELayoutConfig>(temp);
        }
    }
    
    public TextFontData GetTextData(ERTETextType type)
    {
        // Unlisted types get a fresh entry of size 8, not the class default of 10; it is not added
        // to FontDatas, so each such call returns a new object.
        TextFontData data = FontDatas.Find(o => o.Type == type);
        if (data == null)
        {
            data = new TextFontData();
            data.TextSize = 8;
        }
        return data;
    }

    [LabelText("窗口背景颜色")]
    public Color BgColor;
    
    [LabelText("目录背景颜色")]
    public Color DirColor;
    
    [LabelText("选中时颜色")]
    public Color SelectColor;
    
    [LabelText("字体颜色")]
    public Color TextColor;
    
    [LabelText("横向偏移")]
    public int Indent = 10;
    
    [LabelText("纵向间距")]
    public float VerticalSpace = 1;

    public class LayoutWidthData
    {
        public int HierarchyWidth;
        
        public int GameAndSceneWidth;

        public int ProjectWidth;

        public int InspectorWidth;
    }

    [LabelText("窗口布局")]
    public LayoutWidthData WidthData = new LayoutWidthData();
    
    public class TextFontData
    {
        public ERTETextType Type;
        public int TextSize = 10;
    }
    
    [LabelText("字体设置")]
    public List<TextFontData> FontDatas = new List<TextFontData>();
    
    [LabelText("房间节点图标")]
    public class SpriteListData
    {
        public Sprite DefultIcon;
        
        public Sprite Room;
        public Sprite DesignRoot;
        public Sprite Branch;
        public Sprite Door;
        public Sprite Npc;
        public Sprite Node;
        
        public Sprite ArtRoot;
        public Sprite CameraRoot;
        public Sprite LightRoot;
        
        public Sprite Road;
    }
    
    public SpriteListData SpriteList = new SpriteListData();
    
    [LabelText("菜单图标")]
    public class MenuSpriteList
    {
        public Sprite FileIcon;
        public Sprite ToolIcon;
        public Sprite EditorIcon;
        public Sprite WindowIcon;
    }
    
    public MenuSpriteList MenuIconList = new MenuSpriteList();
    
    public List<string> AssetImportPaths = new List<string>();
    
    public class ImportPathData
    {
        public string Key;
        
        public  string Path;
        
        public  FsImportObjectType Type;
        
        public LocalizationGlobalKeyData NameData;
    }
    
    public List<ImportPathData> ImportPathList = new List<ImportPathData>();

    [Button]
    [LabelText("刷新路径配置")]
    public void Fresh()
    {
        // Replaces the list wholesale, so earlier entries, including hand-edited ones, are
        // dropped.
        ImportPathList = new List<ImportPathData>();
        for (var i = 0; i < ResourceLibraryConfig.Instance.ConfigData.Count; i++)
        {
            ResLoadConfig data = ResourceLibraryConfig.Instance.ConfigData[i];
            // Id zero is skipped; other ids below 1001, negatives included, become audio folders,
            // ids 1001 to 10000 become texture folders, and higher ids are skipped. Example: id
            // 1500 with folder Props gives Key Props and Path Texture/Props.
            if (data.ContentTypeId != 0)
            {
                if (data.ContentTypeId < 1001)
                {
                    ImportPathData tmpData = new ImportPathData();
                    tmpData.Key = data.TarFolderName;
                    tmpData.Path = "Audio/" + data.TarFolderName;
                    tmpData.Type = FsImportObjectType.AudioClip;
                    tmpData.NameData = data.NameData;
                    ImportPathList.Add(tmpData);
                }
                else if (data.ContentTypeId >= 1001 && data.ContentTypeId < 10001)
                {
                    ImportPathData tmpData = new ImportPathData();
                    tmpData.Key = data.TarFolderName;
                    tmpData.Path = "Texture/" + data.TarFolderName;
                    tmpData.Type = FsImportObjectType.Texture;
                    tmpData.NameData = data.NameData;
                    ImportPathList.Add(tmpData);
                }
              
            }
            
        }
    }
}
