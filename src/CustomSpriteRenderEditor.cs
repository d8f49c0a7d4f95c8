/*
 * Mirrors a SpriteRenderConfig onto a Unity SpriteRenderer by polling the config and writing only
 * what changed. Start finds or adds the renderer, resets it and the cur* caches to fixed defaults,
 * and starts the sprite load; it applies the config once only when no CreatorProjectManager
 * exists. Update then runs both syncs each frame, but only when a CreatorProjectManager exists and
 * the first UpdateSyncSprite pass has set isStartLoad. While EffectSetConfig is set, sprite
 * loading and the draw-mode, size and tile-mode syncing are skipped. LoadSceneInit works in the
 * opposite direction, filling Config from an existing renderer.
 */
using System.Collections.Generic;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using UnityEngine.UI;
using TMPro;
using Sirenix.Serialization;
using System;
using Battlehub.RTEditor.ViewModels;
using DG.Tweening;
using Button = UnityEngine.UI.Button;
using Dropdown = UnityEngine.UI.Dropdown;
using Component = UnityEngine.Component;
using Newtonsoft.Json;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;
using Image = UnityEngine.UI.Image;
using Slider = UnityEngine.UI.Slider;
using Toggle = UnityEngine.UI.Toggle;



[OnStateUpdate("@$property.State.Expanded = true")]
public class SpriteRenderConfig:MOD_ES3Data
{
    
    
    [LabelText("显示图片")] 
    [ShowIf("@EffectSetConfig == false")]
    public TextureResourceReference SpriteTexture = new TextureResourceReference(){ReferenceType = ETextureReferenceType.SceneTexture};
    
    
    /// <summary>
    /// Supplies the ValueDropdown choices for SortName, giving the project's sorting layer names in
    /// the order SortingLayer.layers returns them.
    /// </summary>
    public List<string> GetAllSortNames()
    {
        var allNames = new List<string>();
        var tarLayer  = SortingLayer.layers;
        for (int i = 0; i < tarLayer.Length; i++)
        {
            allNames.Add(tarLayer[i].name);
        }
        return allNames;
    }

    /// <summary>
    /// This runs on every SortName change: clearing the name falls back to "Default", so the field
    /// is never left empty.
    /// </summary>
    public void SetSortNameFunc()
    {
        if (string.IsNullOrEmpty(SortName))
        {
            SortName = "Default";
        }
    }
    
    [LabelText("排序层级")]
    [OnValueChanged("SetSortNameFunc", false)]
    [ValueDropdown("GetAllSortNames")]
    public string SortName = "BG";
    
    [LabelText("排序层级数值")]
    public int SortOrder = 0;
    
    [LabelText("叠加颜色")]
    public Color SpriteColor = Color.white;

    [LabelText("横轴翻转")] 
    public bool FlipX = false;

    [LabelText("竖轴翻转")]
    public bool FlipY = false;

    [LabelText("遮罩模式")]
    public SpriteMaskInteraction SpriteMaskMode;


    [LabelText("自定义图片锚点")] [ShowIf("@EffectSetConfig == false")]
    public bool IsCustomPivot = false;

    [LabelText("图片锚点")]
    [ShowIf("@IsCustomPivot == true")]
    public Vector2 SpritePivot = new Vector2(0.5f, 0f);

    
    
    [LabelText("绘制模式")] [ShowIf("@EffectSetConfig == false")]
    public SpriteDrawMode RenderDrawMode = SpriteDrawMode.Simple;

    [LabelText("平铺模式")] 
    [ShowIf("@RenderDrawMode == SpriteDrawMode.Tiled")]
    public SpriteTileMode TileMode = SpriteTileMode.Continuous;

    [LabelText("图片横轴大小")] 
    [ShowIf("@RenderDrawMode != SpriteDrawMode.Simple")]
    public float SpriteSizeX = 1;

    [LabelText("图片竖轴大小")] 
    [ShowIf("@RenderDrawMode != SpriteDrawMode.Simple")]
    public float SpriteSizeY = 1;

    /// <summary>
    /// This flag is hidden from the inspector and can only be set from code; it blocks sprite
    /// loading and sizing in CustomSpriteRenderEditor.
    /// </summary>
    [LabelText("帧动画进行图片设置")] [HideInInspector]
    public bool EffectSetConfig = false;

    [HideInInspector]
    public Vector2 StartSpriteSize;
    
  
}

public class CustomSpriteRenderEditor : MOD_MonoBehaviour
{
    [LabelText("显示数据")]
    public SpriteRenderConfig Config = new SpriteRenderConfig();
    
    
    /// <summary>
    /// cur* fields below hold the values last pushed to the renderer; UpdateSyncConfig writes a
    /// property only when its config value differs from the cache.
    /// </summary>
    private SpriteRenderer editorRender;

    private TextureResourceReference nowShowSprite;

    private bool isLoadSpr = false;
    /// <summary>
    /// Stays false until UpdateSyncSprite finishes its first pass, which keeps Update from syncing
    /// before that.
    /// </summary>
    private bool isStartLoad = false;
    
    
    private int curSpriteOrder = 0;
    private string curOrderName;

    private bool curFlipX = false;

    private bool curFlipY = false;

    private bool curPivotMode = false;


    private Color curColor;
    private SpriteMaskInteraction curMaskMode = SpriteMaskInteraction.None;
    private Vector2 curPivot = Vector2.zero;

    private SpriteDrawMode curDrawMode = SpriteDrawMode.Simple;
    private Vector2 curSize;
    private Vector2 startSpriteSize;
    private SpriteTileMode curTitleMode  = SpriteTileMode.Continuous;

    public List<string> GetAllSortNames()
    {
        return new List<string>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        if (editorRender == null)
        {
            editorRender = GetComponent<SpriteRenderer>();
        }

        if (editorRender == null)
        {
            editorRender = gameObject.AddComponent<SpriteRenderer>();
            // Only a renderer added here gets the factory's default lit material; an existing
            // renderer keeps its own material.
            editorRender.material = ConfigureFactory.Instance.DefaultLitMat;
        }
        
        
        // The renderer and the caches are reset to the same values as the config defaults (BG,
        // order 0, white, no flips, pivot (0.5, 0)), so the first sync writes only the fields the
        // config has changed.
        editorRender.spriteSortPoint = SpriteSortPoint.Pivot;
        editorRender.sortingLayerName = "BG";
        editorRender.sortingOrder = 0;
        editorRender.color = Color.white;
        editorRender.flipX = false;
        editorRender.flipY = false;
        curOrderName = "BG";
        curSpriteOrder = 0;

        curColor = Color.white;
        curMaskMode = SpriteMaskInteraction.None;
        curDrawMode = SpriteDrawMode.Simple;
        curSize = Vector2.one;
        curTitleMode = SpriteTileMode.Continuous;
        curPivot = new Vector2(0.5f, 0);
        UpdateSyncSprite();
        // Without a CreatorProjectManager, Update never syncs, so the config is applied once here
        // and is not re-applied afterwards.
        if (!MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            UpdateSyncConfig();
        }
    }
    
    

    // Update is called once per frame
    void Update()
    {
        
        // isStartLoad becomes true at the end of the first UpdateSyncSprite pass, whether that
        // pass returns early or finishes its await.
        if (MonoSingleton<CreatorProjectManager>.HasInstance && isStartLoad)
        {
            UpdateSyncSprite();
            UpdateSyncConfig();
        }



    }
    
    
    
    
    
  
    
    private async  void UpdateSyncSprite()
    {
        
        
        // Even when it bails out, the method sets isStartLoad, so the other properties can still
        // sync without a sprite.
        if (Config == null||
            Config.SpriteTexture == null||
            string.IsNullOrEmpty(Config.SpriteTexture.Key)||
            editorRender == null ||
            isLoadSpr||
            Config.EffectSetConfig)
        {
             isStartLoad = true;
            return;
        }

        if (nowShowSprite == null)
        {
            nowShowSprite = new TextureResourceReference();
        }

        // updatePivot asks for the sprite to be rebuilt around the custom pivot; cutPivot marks
        // that custom pivot was just turned off, so the plain sprite must be loaded again.
        bool updatePivot = false;
        bool cutPivot = false;
        if (curPivotMode && !Config.IsCustomPivot)
        {
            cutPivot = true;
            // This resets the pivot cache to the default, so turning custom pivot back on is
            // compared against (0.5, 0).
            curPivot = new Vector2(0.5f, 0);
        }

        curPivotMode = Config.IsCustomPivot;
        
        // When the same texture is already shown, it is reloaded only for a pivot change. For
        // example, with custom pivot on and SpritePivot moved from (0.5, 0) to (0.5, 0.5),
        // updatePivot is set and the texture is loaded again with the new pivot.
        if (nowShowSprite.Key == Config.SpriteTexture.Key &&
            nowShowSprite.ReferenceType == Config.SpriteTexture.ReferenceType)
        {

            if (Config.IsCustomPivot)
            {
                if (curPivot.x != Config.SpritePivot.x || curPivot.y != Config.SpritePivot.y)
                {
                    curPivot = Config.SpritePivot;
                    updatePivot = true;
                }
            }

            if (!updatePivot && !cutPivot)
            {
                isStartLoad = true;
                return;
            }



        }
   
        // The flag is set before the await, so Update calls made during the load return at the
        // first check.
        isLoadSpr = true;
        nowShowSprite = new TextureResourceReference();
        nowShowSprite.ReferenceType = Config.SpriteTexture.ReferenceType;
        nowShowSprite.Key = Config.SpriteTexture.Key;
        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(nowShowSprite, (o) =>
        {
            loadSpr = o;
          
        });
        isLoadSpr = false;
        isStartLoad = true;

        if (loadSpr != null)
        {
            

            if (updatePivot)
            {
                // Sprite.Create reads the pivot as a 0..1 fraction of this rect, so (0.5, 0) puts
                // the origin at the bottom centre. The original pixelsPerUnit keeps the world size
                // unchanged.
                Rect rect = new Rect(0f, 0f, loadSpr.rect.width, loadSpr.rect.height);
                loadSpr = Sprite.Create(loadSpr.texture, rect, Config.SpritePivot, loadSpr.pixelsPerUnit);

            }
            
            
            editorRender.sprite = loadSpr;
            // The size is captured straight after the sprite is assigned and becomes the base that
            // SpriteSizeX and SpriteSizeY multiply.
            startSpriteSize = editorRender.size;
            Config.StartSpriteSize = editorRender.size;
            isStartLoad = true;
        }
       
    }
    
    
    
    private void UpdateSyncConfig()
    {
        if (Config == null || editorRender == null)
        {
            return;
        }


        // An empty layer name is skipped, so the renderer keeps the last layer it was given.
        if (curOrderName != Config.SortName && !string.IsNullOrEmpty(Config.SortName))
        {
            editorRender.sortingLayerName = Config.SortName;
            curOrderName = Config.SortName;
        }

        if (curSpriteOrder != Config.SortOrder)
        {
            editorRender.sortingOrder = Config.SortOrder;
            curSpriteOrder = Config.SortOrder;
        }

        if (curFlipX != Config.FlipX)
        {
            curFlipX = Config.FlipX;
            editorRender.flipX = curFlipX;
        }
        
        if (curFlipY != Config.FlipY)
        {
            curFlipY = Config.FlipY;
            editorRender.flipY = curFlipY;
        }

        if (curColor != Config.SpriteColor)
        {
            curColor = Config.SpriteColor;
            editorRender.color = curColor;
        }

        if (curMaskMode != Config.SpriteMaskMode)
        {
            curMaskMode = Config.SpriteMaskMode;
            editorRender.maskInteraction = curMaskMode;
        }

        
        // While EffectSetConfig is set, draw mode, size and tile mode are left as they are.
        if (!Config.EffectSetConfig)
        {
            if (curDrawMode != Config.RenderDrawMode)
            {
                curDrawMode = Config.RenderDrawMode;
                editorRender.drawMode = curDrawMode;
                // Switching back to Simple restores the loaded size and resets the scale and both
                // multipliers to 1, so a later switch to Sliced starts at 1 x 1 of the sprite.
                if (curDrawMode == SpriteDrawMode.Simple)
                {
                    editorRender.size = startSpriteSize;
                    transform.localScale = Vector3.one;
                    curSize.x = 1;
                    curSize.y = 1;
                    Config.SpriteSizeX = 1;
                    Config.SpriteSizeY = 1;
                    
                }
                
            }

            // Vector2 * Vector2 multiplies each component separately. For example, curSize (1.5,
            // 2) times startSpriteSize (2, 1) gives a renderer size of (3, 2).
            if (curDrawMode != SpriteDrawMode.Simple)
            {
                if (curSize.x != Config.SpriteSizeX ||
                    curSize.y != Config.SpriteSizeY)
                {
                    
                    curSize.x = Config.SpriteSizeX;
                    curSize.y = Config.SpriteSizeY;
                    editorRender.size = curSize * startSpriteSize;
                }
            }

            // Tile mode is pushed only in Tiled mode; in other modes a changed TileMode stays
            // pending until the mode becomes Tiled.
            if (curDrawMode == SpriteDrawMode.Tiled)
            {
                if (curTitleMode != Config.TileMode)
                {
                    curTitleMode = Config.TileMode;
                    editorRender.tileMode = curTitleMode;
                }
                
            }
            
            
        }
      
     
    }

    /// <summary>
    /// This inspector button runs one sync pass by hand, whether or not a CreatorProjectManager
    /// exists.
    /// </summary>
    [Button("点击同步")]
    public void TestAsyncSprite()
    {
        UpdateSyncSprite();
        UpdateSyncConfig();
    }

    /// <summary>
    /// Snapshots an existing SpriteRenderer into Config, creating Config first if needed. Without a
    /// renderer it changes nothing else.
    /// </summary>
    public void LoadSceneInit()
    {
        if (Config == null)
        {
            Config = new SpriteRenderConfig();
        }
        
        
        if (editorRender == null)
        {
            editorRender = GetComponent<SpriteRenderer>();
        }

        if (editorRender == null)
        {
            return;
        }
        
        // The key becomes the sprite's name with the scene-texture type; a renderer with no sprite
        // leaves the key at the reference's default.
        Config.SpriteTexture = new TextureResourceReference();
        Config.SpriteTexture.ReferenceType = ETextureReferenceType.SceneTexture;
        if (editorRender.sprite != null)
        {
            Config.SpriteTexture.Key = editorRender.sprite.name;
        }
       
        Config.SortName = editorRender.sortingLayerName;
        Config.SortOrder = editorRender.sortingOrder;
        Config.FlipX = editorRender.flipX;
        Config.FlipY = editorRender.flipY;
        Config.SpriteColor = editorRender.color;
        Config.SpriteMaskMode = editorRender.maskInteraction;
        Config.RenderDrawMode = editorRender.drawMode;
        // This stores the renderer size as a multiplier of the sprite's own size, so sliced or
        // tiled mode later multiplies it by startSpriteSize.
        Vector2 baseSize = editorRender.sprite != null ? (Vector2)editorRender.sprite.bounds.size : Vector2.one;
        Config.SpriteSizeX = editorRender.size.x / baseSize.x;
        Config.SpriteSizeY = editorRender.size.y / baseSize.y;
        Config.TileMode = editorRender.tileMode;
    }
    
    
}
