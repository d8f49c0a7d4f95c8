/*
 * Story step that shows a picture through the shared story panel and awaits that playback before
 * running the inherited option list. The panel receives the whole object, so the animation type,
 * texture reference and duration below are what drive the display.
 */
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 贴图
/// </summary>
[LabelText("贴图数据")]
public class CGStoryData : BaseStoryData
{
    [LabelText("动画类型")]
    [PropertyOrder(0)]
    public EType Type;
    public enum EType
    {
        None,
        [LabelText("从左到右")]
        LeftToRight,
        [LabelText("从右到左")]
        RightToLeft,
        [LabelText("从近到远")]
        FromNearToFar,
        [LabelText("无动画效果")]
        NoPlayAnim,
    }

    [LabelText("贴图")]
    [PropertyOrder(0)]
    public TextureResourceReference TextureReference = new TextureResourceReference()
    {
        ReferenceType = ETextureReferenceType.CG,
    };

    /// <summary>
    /// Never shown in the inspector, because the ShowIf condition is the constant false.
    /// </summary>
    [LabelText("贴图")]
    [ShowIf("@false")]
    [PropertyOrder(0)]
    public Texture Tex;

    [LabelText("动画时长")]
    [PropertyOrder(0)]
    public float AnimTime = 10;

    public async override Task Run(MOD_Entity_BaseUnit element)
    {
        await UIStorySwitchPanel.Instance.PlayPicture(this);
        await base.Run(element);
    }
}
