/*
 * Holds editor and save data for sprite frame animations. SpriteAnimationData keeps an animation
 * key, a loop flag, and either a plain Sprite list with an interval or a list of SpriteConfigData
 * frames, switched by IsUseOldMode. Each frame carries a play count and optional child sprites
 * with position, rotation, draw order, effect path, duration and transparency. Inspector
 * attributes decide which fields show, and buttons set every frame's count or import frames for
 * the key.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

[System.Serializable]
[OnStateUpdate("@$property.State.Expanded = true")]
[LabelText("图片数据")]
public class SpriteConfigData : MOD_ES3Data
{
    [ShowIf("CheckIsShowSprite", true)]
    public Sprite Sprite;

    [ShowIf("@false", true)]
    public bool ActiveChild;

    public bool CheckIsShowSprite()
    {
        // This keeps the Sprite field visible in edit mode and hides it while the game runs.
        if (Application.isPlaying)
            return false;
        else
        {
            return true;
        }
    }

    [LabelText("动画图片索引")]
    public TextureResourceReference AnimSprite = new TextureResourceReference() { ReferenceType = ETextureReferenceType.RoleModelAnim };

    /// <summary>
    /// Per its label, each count stands for 100 ms of display, and GetAnimCount adds these counts
    /// up.
    /// </summary>
    [LabelText("播放次数(100ms/次)")]
    public float ShowCount = 1f;

    [ShowIf("@ActiveChild==true",true)]
    public List<ChildSpriteConfigData> ChildSprites = new List<ChildSpriteConfigData>();
}

[System.Serializable]
public class ChildSpriteConfigData : MOD_ES3Data
{
    public int Index;
    public int OrderInLayer;
    public Vector3 LocalRotation;
    public Vector3 LocalPostion;
    public Sprite ChildSprite;

    [ResourcePath(typeof(GameObject))]
    public string Fx;

    public float Duration;

    [LabelText("透明度")]
    public float Transparency = 1f;
}

/// <summary>
/// 序列帧动画信息
/// </summary>
[System.Serializable]
[LabelText("序列帧配置")]
public class SpriteAnimationData : MOD_ES3Data
{
    [ShowIf("@false", true)]
    [LabelText("使用的模式一的动画模式")]
    public bool IsUseOldMode = false;

    /// <summary>
    /// 获取总播放次数，这里不包含子序列帧动画
    /// </summary>
    /// <returns></returns>
    public float GetAnimCount()
    {
        // Sums ShowCount over the frames only, so child sprites are not counted; frames with 1, 2
        // and 0.5 give 3.5, and a null or empty list gives 0.
        if (SpriteDatas == null || SpriteDatas.Count == 0)
        {
            return 0;
        }
        float result = 0;
        for (int i = 0; i < SpriteDatas.Count; i++)
        {
            result += SpriteDatas[i].ShowCount;
        }
        return result;
    }

    [ButtonAttribute("导入动画资源")]
    public void ImportAnimSprie()
    {
        // Importing needs an animation name; without one, a tip is shown and nothing is imported.
        if (string.IsNullOrEmpty(Key))
        {
            CreatorHelper.ShowTip("未配置动画名称，无法导入资源");
            return; 
        }
        CreatorHelper.ImportTarAnimSprite(this);
    }

    [ButtonAttribute("统一设置动画播放次数")]
    public void SetAllAnimConfigPlayCount()
    {
        if (SpriteDatas == null || SpriteDatas.Count == 0)
        {
            return;
        }

        for (int i = 0; i < SpriteDatas.Count; i++)
        {
            SpriteDatas[i].ShowCount = FixedAnimCount;
        }
    }

    [LabelText("动画名字")]
    [ValueDropdownAttribute("@ConfigureFactory.Instance.RoleAnimList")]
    public string Key = "idle";

    [LabelText("是否循环")]
    public bool IsLoop = true;

    [ShowIf("@IsUseOldMode == true", true)]
    public float IntervalTime;

    /// <summary>
    /// This value is not saved with the data; it only feeds SetAllAnimConfigPlayCount, which copies
    /// it into every frame's ShowCount.
    /// </summary>
    [ES3NonSerializable]
    [LabelText("动画统一播放次数")]
    public float FixedAnimCount = 1f;

    
    [ShowIf("@IsUseOldMode == true", true)]
    public List<Sprite> Sprites;

    [ShowIf("@IsUseOldMode == false", true)]
    [LabelText("序列帧列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<SpriteConfigData> SpriteDatas = new List<SpriteConfigData>();
}
