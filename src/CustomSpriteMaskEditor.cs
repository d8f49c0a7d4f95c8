/*
 * Keeps a Unity SpriteMask in step with a serializable SpriteMaskConfig that the in-app inspector
 * edits. Start finds or adds the SpriteMask and runs both sync methods once. After that, Update
 * re-runs them every frame, but only while a CreatorProjectManager instance exists. Each sync
 * compares the config with cached copies (nowShowSprite, curAlphaOff, curSortType) and writes to
 * the mask only when they differ. The sprite load is asynchronous, and isLoadSpr keeps a second
 * load from starting while one is running.
 */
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



/// <summary>
/// This Odin state hook keeps the config's foldout expanded in the inspector.
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class SpriteMaskConfig:MOD_ES3Data
{
    [LabelText("遮罩图")]
    [TabGroup("基础配置")]
    public TextureResourceReference MaskSprite = new TextureResourceReference(){ReferenceType = ETextureReferenceType.SceneTexture};
    
    
    [LabelText("排序锚点设置")]
    [TabGroup("高阶配置")]
    public SpriteSortPoint SortType = SpriteSortPoint.Center;
    
    [LabelText("透明度剪切")]
    [TabGroup("高阶配置")]
    public float AlphaCutoff = 0.2f;
    
}

public class CustomSpriteMaskEditor : MOD_MonoBehaviour
{

    [LabelText("遮罩配置")] public SpriteMaskConfig Config = new SpriteMaskConfig();

    private SpriteMask editorMask;

    private TextureResourceReference nowShowSprite;

    private bool isLoadSpr = false;

    private float curAlphaOff;
    /// <summary>
    /// These caches hold the values last written to the mask, so per-frame polling only touches the
    /// mask on a real change.
    /// </summary>
    private SpriteSortPoint curSortType = SpriteSortPoint.Center;
    
    // Start is called before the first frame update
    void Start()
    {
        if (editorMask == null)
        {
            editorMask = GetComponent<SpriteMask>();
        }

        if (editorMask == null)
        {
            editorMask = gameObject.AddComponent<SpriteMask>();
        }
        
        // The caches are seeded with the config's own defaults, so a config still at 0.2 and
        // Center causes no write in the first UpdateSyncMaskConfig.
        curAlphaOff = 0.2f;
        curSortType = SpriteSortPoint.Center;
        UpdateSyncMaskSprite();
        UpdateSyncMaskConfig();
    }

    // Update is called once per frame
    void Update()
    {
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            UpdateSyncMaskSprite();
            UpdateSyncMaskConfig();
        }


    }


    public async  void UpdateSyncMaskSprite()
    {
        // With an empty key or a load already running, the call returns early, and the next Update
        // tries again.
        if (editorMask == null ||
            Config == null||
            Config.MaskSprite == null ||
            string.IsNullOrEmpty(Config.MaskSprite.Key)||
            isLoadSpr)
        {
            return;
        }

        if (nowShowSprite == null)
        {
            nowShowSprite = new TextureResourceReference();
        }

       
        
        // nowShowSprite is replaced before the load starts, so a key whose load delivers no sprite
        // is not tried again until the key or reference type changes.
        if (nowShowSprite.Key == Config.MaskSprite.Key &&
            nowShowSprite.ReferenceType == Config.MaskSprite.ReferenceType)
        {
            return;
        }
   
        // The flag is set before the await so that Update calls made during the load return early
        // instead of starting another load.
        isLoadSpr = true;
        nowShowSprite = new TextureResourceReference();
        nowShowSprite.ReferenceType = Config.MaskSprite.ReferenceType;
        nowShowSprite.Key = Config.MaskSprite.Key;
        Sprite loadSpr = null;
        // loadSpr is read only after the await, so only a sprite the callback delivered by then is
        // applied.
        await ResourceLibraryHelper.GetResLoad(nowShowSprite, (o) =>
        {
            loadSpr = o;
          
        });
        isLoadSpr = false;

        if (loadSpr != null)
        {
            editorMask.sprite = loadSpr;
            
        }
       
    }
    
    
  
    
    public  void UpdateSyncMaskConfig()
    {
        if (Config == null || editorMask == null)
        {
            return;
        }

        // There is a 0.01 tolerance: with curAlphaOff 0.2, a new cutoff of 0.205 is ignored and
        // 0.25 is applied and cached.
        if (Mathf.Abs(curAlphaOff - Config.AlphaCutoff) > 0.01f)
        {
            editorMask.alphaCutoff = Config.AlphaCutoff;
            curAlphaOff = Config.AlphaCutoff;
        }

        if (curSortType != Config.SortType)
        {
            editorMask.spriteSortPoint = Config.SortType;
            curSortType = Config.SortType;
        }
        

    }
  
  
    
   
}
