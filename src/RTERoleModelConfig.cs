/*
 * Binds a saved role model description onto a spawned model object and keeps the two in step while
 * editing. LoadRoleModel must run first. It clones the data, finds the anchor, preview and
 * collider transforms, copies animation, position and collider values onto the RoleModel and its
 * sprite player, and then sets the init flag. Each frame, Update pushes Data back onto the
 * transforms, moves the preview markers onto the anchors, and replays the selected animation when
 * its name or refresh flag changes. Loaded sprites are cached by key in AllLoadSpr, which the load
 * callbacks and UpdateAnimSprite share so that a sprite already loaded for a key can be reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using Sirenix.Serialization;

[ES3NonSerializable]
public class RTERoleModelConfig : MonoBehaviour
{
    /// <summary>
    /// These scene references are filled in by LoadRoleModel from the spawned model; the attributes
    /// keep them out of the inspector and out of ES3 saves.
    /// </summary>
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Scale;   //缩放根节点
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Render;  //图片根节点
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Shadow;  //阴影节点
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Head;    //顶部挂点
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Center;  //中心挂点
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Base;    //根部挂点
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Front;   //前部挂点
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_Back;    //后部挂点
    /// <summary>
    /// Found as the child Trans_PreCircle of Trans_Base, so it moves with the base anchor.
    /// </summary>
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_PreCircleCol; //预碰撞框
    /// <summary>
    /// Found by the name Trans_PreBoxFrame on the model root; Update sets its scale and position
    /// from the box collider values in Data.
    /// </summary>
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_PreBoxCol; //预碰撞框
    /// <summary>
    /// The five preview markers are found by name on the model root. While previews are shown,
    /// Update copies the matching anchor's local position onto each one.
    /// </summary>
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_HeadPre;    //顶部挂点预览
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_CenterPre;  //中心挂点预览
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_BasePre;    //根部挂点预览
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_FrontPre;   //前部挂点预览
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Transform Trans_BackPre;    //后部挂点预览
    /// <summary>
    /// Replaced in LoadRoleModel by the result of GameHelper.Clone; this is the object that Update
    /// reads every frame and that SaveModel saves.
    /// </summary>
    public RoleModelData Data = new RoleModelData();
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public CircleCollider2D Collider2D;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public PlaySpriteAnimation SpriteAnim;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public SpriteRenderer SpriteRender;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public SpriteRenderer ShadowRender;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public RoleModel TarRoleModel;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public BoxCollider ModelBox;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public Animator ModelAnimator;

    /// <summary>
    /// Set only at the end of LoadRoleModel; Update returns early until then, because every
    /// transform field is still unassigned before loading.
    /// </summary>
    private bool _isInit;
    /// <summary>
    /// Lets Update sync the transforms from Data once when the project manager reports Run, or when
    /// there is no project manager.
    /// </summary>
    private bool _firstSyncPos;
    /// <summary>
    /// Name of the animation that Update last started; Update compares it with Data.PreAnimName to
    /// detect a newly chosen preview animation.
    /// </summary>
    private string CurPlayAnim = "idle";
    /** 编辑器重新加载的资源会丢失,这里需要做个保存(加载人物模型的时候,需要重新赋值,不然人物编辑图片就不对了) */
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    [HideInInspector]
    public List<LoadSpriteData> AllLoadSpr = new List<LoadSpriteData>();

    #region 按钮
    /// <summary>
    /// Shows a tip and does nothing when ModelName is empty, and returns silently when Data is
    /// null; otherwise it hands the save to Data.Save.
    /// </summary>
    [Button("保存人物模型")]
    public void SaveModel()
    {
        if (Data == null) return;
        if (string.IsNullOrEmpty(Data.ModelName))
        {
            CreatorHelper.ShowTip("未配置模型名称,无法保存");
            return;
        }
        Data.Save();
    }
    #endregion

    #region API
    /// <summary>
    /// modelObj must carry a RoleModel whose Scale, SpriteRender, ShadowSprite, anchor transforms,
    /// Anim and Collider are set, plus a PlaySpriteAnimation on the sprite renderer's object. A
    /// missing component throws here, before _isInit is set.
    /// </summary>
    public void LoadRoleModel(RoleModelData tarData,GameObject modelObj,bool IsShowPre = true)
    {
        // The cache is cleared together with the data swap because its sprites were keyed for the
        // previous model.
        Data = GameHelper.Clone(tarData);
        AllLoadSpr.Clear();

        Trans_PreBoxCol = modelObj.transform.Find("Trans_PreBoxFrame");
        Trans_BackPre = modelObj.transform.Find("Trans_BackPre");
        Trans_BasePre = modelObj.transform.Find("Trans_BasePre");
        Trans_CenterPre = modelObj.transform.Find("Trans_CenterPre");
        Trans_FrontPre = modelObj.transform.Find("Trans_FrontPre");
        Trans_HeadPre = modelObj.transform.Find("Trans_HeadPre");
        
        TarRoleModel = modelObj.GetComponent<RoleModel>();
        Trans_Scale = TarRoleModel.Scale;
        Trans_Render = TarRoleModel.SpriteRender.transform;
        SpriteRender = TarRoleModel.SpriteRender;
        SpriteAnim = Trans_Render.gameObject.GetComponent<PlaySpriteAnimation>();
        TarRoleModel.SpriteAnim = SpriteAnim;
        // The sprite player gets its own cloned animation list, so filling sprites below acts on
        // the player's frames, not on Data.AnimationList.
        SpriteAnim.AnimationList = GameHelper.Clone(Data.AnimationList);
        //这里将从文件夹中拖拽到编辑器中的图片数据赋值下
        for (int i = 0; i < SpriteAnim.AnimationList.Count; i++)
        {
            SpriteAnimationData anim = SpriteAnim.AnimationList[i];
            for (int j = 0; j < anim.SpriteDatas.Count; j++)
            {
                SpriteConfigData spriteData = anim.SpriteDatas[j];
                // Only frames without a sprite are fetched; the callback assigns the loaded sprite
                // and caches it by key. Frames that already hold a sprite are not added to the
                // cache.
                if (spriteData.Sprite == null)
                {
                    spriteData.AnimSprite.GetRes((o) =>
                    {
                        Sprite newSpr = o as Sprite;
                        spriteData.Sprite = newSpr;
                        AddLoadSprSave(spriteData.AnimSprite.Key, newSpr);
                    });
                }
            }
        }
        SpriteAnim.CurrentPlayAnimKey = Data.CurrentPlayAnimKey;
        SpriteAnim.IsAwakePlay = Data.IsAwakePlay;
        SpriteAnim.IsRandomNoise = Data.IsRandomNoise;
        SpriteAnim.AnimSpeed = Data.AnimSpeed;
        SpriteAnim.DefaultName = Data.DefaultName;

        // Each anchor is placed from Data here, and SyncTransState places it again from Update.
        Trans_Shadow = TarRoleModel.ShadowSprite.transform;
        Trans_Shadow.localPosition = Data.ShadowPos;
        Trans_Shadow.localScale = Data.ShadowSize;
        ShadowRender = Trans_Shadow.gameObject.GetComponent<SpriteRenderer>();
        Trans_Head = TarRoleModel.Trans_Head;
        Trans_Head.localPosition = Data.HeadPos;

        Trans_Center = TarRoleModel.Trans_Center;
        Trans_Center.localPosition = Data.CenterPos;

        Trans_Base = TarRoleModel.Trans_Base;
        Trans_Base.localPosition = Data.BasePos;
        Trans_PreCircleCol = Trans_Base.Find("Trans_PreCircle");

        Trans_Front = TarRoleModel.Trans_Front;
        Trans_Front.localPosition = Data.FrontPos;

        Trans_Back = TarRoleModel.Trans_Back;
        Trans_Back.localPosition = Data.BackPos;
        ModelAnimator = TarRoleModel.Anim;
        ModelBox = TarRoleModel.Collider;
        ModelBox.center = Data.ModelBoxColiderCenter;
        ModelBox.size = Data.ModelBoxColiderSize;

        // Runtime lists go to the RoleModel through GameHelper.Clone; SyncTransState later
        // refreshes only the transforms and the box collider, not these lists.
        TarRoleModel.MoveStates = GameHelper.Clone(Data.MoveStates);
        TarRoleModel.Speaker = Data.Speaker;
        TarRoleModel.PointPosDatas = GameHelper.Clone(Data.PointPosDatas);
        TarRoleModel.HeadIcons = GameHelper.Clone(Data.HeadIcons);
        TarRoleModel.DeathOpts = GameHelper.Clone(Data.DeathOpts);

        // Making both names equal keeps Update from replaying the animation on its first frame,
        // unless IsRefshEditorAnim is already set.
        CurPlayAnim = Data.DefaultName;
        Data.PreAnimName = Data.DefaultName;
        Data.IsShowPre = IsShowPre;

        SpriteAnim.PlayDefaultAnim();
        _isInit = true;
    }

    /// <summary>
    /// Adds an entry only for a non-null sprite whose key is not yet cached, so with duplicate keys
    /// the first sprite stored is kept.
    /// </summary>
    private void AddLoadSprSave(string fileKey, Sprite loadSpr)
    {
        if (!CheckIsLoadSpr(fileKey) || loadSpr == null)
            return;

        LoadSpriteData info = new LoadSpriteData();
        info.ImageKey = fileKey;
        info.TarLoadSpr = loadSpr;
        AllLoadSpr.Add(info);
    }

    /// <summary>
    /// Returns true when the key is absent from the cache, meaning it still has to be loaded; a
    /// linear scan over AllLoadSpr.
    /// </summary>
    private bool CheckIsLoadSpr(string fileKey)
    {
        for (int i = 0; i < AllLoadSpr.Count; i++)
        {
            if (AllLoadSpr[i].ImageKey == fileKey)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the first cached sprite for the key, or null when the key is not cached.
    /// </summary>
    private Sprite GetLoadTarSpr(string fileKey)
    {
        for (int i = 0; i < AllLoadSpr.Count; i++)
        {
            LoadSpriteData info = AllLoadSpr[i];
            if (info.ImageKey == fileKey)
            {
                return info.TarLoadSpr;
            }
        }

        return null;
    }
    #endregion

    /// <summary>
    /// While a project manager exists and is not in Run, the transforms follow Data every frame so
    /// that inspector edits show at once. In Run, or without a manager, they are synced a single
    /// time and then left alone.
    /// </summary>
    private void Update()
    {
        if (Data == null || !_isInit)
            return;

        if (MonoSingleton<CreatorProjectManager>.HasInstance && MonoSingleton<CreatorProjectManager>.Instance.RuntimeState != CreatorProjectManager.ERuntimeState.Run)
        {
            SyncTransState();
        }
        else
        {
            if (!_firstSyncPos)
            {
                _firstSyncPos = true;
                SyncTransState();
            }
        }

        // The markers take the anchors' current positions rather than Data's, so they also follow
        // anchor moves made by other code.
        if (Data.IsShowPre)
        {
            Trans_PreBoxCol.gameObject.SetActive(true);
            Trans_PreCircleCol.gameObject.SetActive(true);
            Trans_BackPre.gameObject.SetActive(true);
            Trans_BasePre.gameObject.SetActive(true);
            Trans_CenterPre.gameObject.SetActive(true);
            Trans_FrontPre.gameObject.SetActive(true);
            Trans_HeadPre.gameObject.SetActive(true);
            Trans_HeadPre.transform.localPosition = Trans_Head.localPosition;
            Trans_FrontPre.transform.localPosition = Trans_Front.localPosition;
            Trans_CenterPre.transform.localPosition = Trans_Center.localPosition;
            Trans_BasePre.transform.localPosition = Trans_Base.localPosition;
            Trans_BackPre.transform.localPosition = Trans_Back.localPosition;
            // Marker scale is the collider size times 0.73; for example, a size of (2, 4, 1) gives
            // a scale of (1.46, 2.92, 0.73).
            Trans_PreBoxCol.localScale = Data.ModelBoxColiderSize * 0.73f;
            Trans_PreBoxCol.localPosition = Data.ModelBoxColiderCenter;
        }
        else
        {
            Trans_PreBoxCol.gameObject.SetActive(false);
            Trans_PreCircleCol.gameObject.SetActive(false);
            Trans_BackPre.gameObject.SetActive(false);
            Trans_BasePre.gameObject.SetActive(false);
            Trans_CenterPre.gameObject.SetActive(false);
            Trans_FrontPre.gameObject.SetActive(false);
            Trans_HeadPre.gameObject.SetActive(false);
        }

        // Replays when a different preview animation is chosen or the refresh flag is set; the
        // flag is cleared first, so one request triggers one replay.
        if (CurPlayAnim != Data.PreAnimName || Data.IsRefshEditorAnim)
        {
            Data.IsRefshEditorAnim = false;
            CurPlayAnim = Data.PreAnimName;
            // UpdateAnimSprite is not awaited, so Play runs after only its synchronous part;
            // frames whose sprite is still loading receive it when the load completes.
            UpdateAnimSprite();
            SpriteAnim.CurrentPlayAnimKey = string.Empty;
            SpriteAnim.Play(CurPlayAnim, Data.AnimSpeed);
        }
    }

    /// <summary>
    /// Copies the shadow, anchor and box collider values from Data onto the live objects; it needs
    /// the references that LoadRoleModel assigns.
    /// </summary>
    public void SyncTransState()
    {
        Trans_Shadow.localPosition = Data.ShadowPos;
        Trans_Shadow.localScale = Data.ShadowSize;
        Trans_Head.localPosition = Data.HeadPos;
        Trans_Center.localPosition = Data.CenterPos;
        Trans_Base.localPosition = Data.BasePos;
        Trans_Front.localPosition = Data.FrontPos;
        Trans_Back.localPosition = Data.BackPos;

        ModelBox.center = Data.ModelBoxColiderCenter;
        ModelBox.size = Data.ModelBoxColiderSize;
    }

    /// <summary>
    /// Rebuilds the player's animation list from Data. For each frame it copies the key, loop flag,
    /// show count, sprite, and the reference key and type into new objects, so the player's frame
    /// objects are not shared with Data.
    /// </summary>
    public async void UpdateAnimSprite()
    {
        SpriteAnim.AnimationList = new List<SpriteAnimationData>();
        for (int i = 0; i < Data.AnimationList.Count; i++)
        {
            SpriteAnimationData animConfig = Data.AnimationList[i];
            SpriteAnimationData newAnimConfig = new SpriteAnimationData();
            newAnimConfig.Key = animConfig.Key;
            newAnimConfig.IsLoop = animConfig.IsLoop;
            newAnimConfig.SpriteDatas = new List<SpriteConfigData>();
            for (int j = 0; j < animConfig.SpriteDatas.Count; j++)
            {
                SpriteConfigData spriteConfigData = animConfig.SpriteDatas[j];
                SpriteConfigData newSpriteConfigData = new SpriteConfigData();
                newSpriteConfigData.ShowCount = spriteConfigData.ShowCount;
                newSpriteConfigData.Sprite = spriteConfigData.Sprite;
                newSpriteConfigData.AnimSprite = new TextureResourceReference();
                newSpriteConfigData.AnimSprite.Key = spriteConfigData.AnimSprite.Key;
                newSpriteConfigData.AnimSprite.ReferenceType = spriteConfigData.AnimSprite.ReferenceType;
                newAnimConfig.SpriteDatas.Add(newSpriteConfigData);
            }
            SpriteAnim.AnimationList.Add(newAnimConfig);
        }
        // Second pass, which fills in sprites: keys not yet cached are loaded, and cached keys
        // take the cached sprite in place of the one copied from Data.
        for (int i = 0; i < SpriteAnim.AnimationList.Count; i++)
        {
            SpriteAnimationData animConfig = SpriteAnim.AnimationList[i];
            for (int j = 0; j < animConfig.SpriteDatas.Count; j++)
            {
                SpriteConfigData spriteConfigData = animConfig.SpriteDatas[j];
                if (CheckIsLoadSpr(spriteConfigData.AnimSprite.Key))
                {
                    // Loads run one after another. Once a load's callback has cached its key,
                    // later frames with the same key take the cached branch instead of loading
                    // again.
                    await spriteConfigData.AnimSprite.GetRes((o) =>
                    {
                        Sprite newSpr = o as Sprite;
                        spriteConfigData.Sprite = newSpr;
                        AddLoadSprSave(spriteConfigData.AnimSprite.Key, newSpr);
                    });
                }
                else
                {
                    spriteConfigData.Sprite = GetLoadTarSpr(spriteConfigData.AnimSprite.Key);
                }
            }
        }
    }
}
