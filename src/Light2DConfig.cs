/*
 * Holds the light settings that CustomLight2D applies to a Light2D. Odin attributes label the
 * fields, show the sprite and point fields only for their light type, and route inspector edits to
 * hook methods in the second partial part. These hooks replace Parametric with Global, keep the
 * inner radius and angles within the outer ones, and keep angles in 0 to 360 and falloff in 0 to
 * 1.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering.Universal;

[OnStateUpdate("@$property.State.Expanded = true")]
public partial class Light2DConfig : MOD_ES3Data
{
    [LabelText("灯光标记")] public string LightTag = string.Empty;
    [LabelText("光源排序层级")] public int LightOrder = 0;
    /// <summary>
    /// Choosing Parametric in the inspector is turned back to Global by OnChangeLightType, since
    /// CustomLight2D stops syncing parametric lights.
    /// </summary>
    [LabelText("灯光类型")] [OnValueChanged("OnChangeLightType")] public Light2D.LightType LightType = Light2D.LightType.Global;
    [LabelText("灯光颜色")] public Color LightColor = Color.white;
    [LabelText("光照强度")] public float LightIntensity = 1f;

    /// <summary>
    /// The key starts empty, so no sprite is loaded until one is set.
    /// </summary>
    [LabelText("光源图片")] [ShowIf("@LightType == Light2D.LightType.Sprite")]
    public TextureResourceReference LightSprite =
        new TextureResourceReference() { ReferenceType = ETextureReferenceType.SceneTexture };

    [LabelText("光源内部半径")] 
    [ShowIf("@LightType == Light2D.LightType.Point")]
    [OnValueChanged("OnChangeRadiusInner")]
    public float RadiusInner = 0f;

    /// <summary>
    /// RadiusOuter has no change hook. Lowering it below RadiusInner is not corrected until
    /// RadiusInner is edited.
    /// </summary>
    [LabelText("光源外部半径")] 
    [ShowIf("@LightType == Light2D.LightType.Point")] 
    public float RadiusOuter = 1f;
    
    [LabelText("内部光照范围")]
    [ShowIf("@LightType == Light2D.LightType.Point")]
    [OnValueChanged("OnChangeInnerSpotAngel")]
    public float InnerSpotAngle = 360f;
    
    /// <summary>
    /// Angles are in degrees and default to a full circle.
    /// </summary>
    [LabelText("外部散射范围")]
    [ShowIf("@LightType == Light2D.LightType.Point")]
    [OnValueChanged("OnChangeOuterSpotAngle")]
    public float OuterSpotAngle = 360f;
    
    [LabelText("衰减强度")]
    [ShowIf("@LightType == Light2D.LightType.Point")]
    [OnValueChanged("OnChangeFalloffStrength")]
    public float FalloffStrength = 1f;
}

public partial class Light2DConfig
{
    /// <summary>
    /// These hooks run on inspector edits through OnValueChanged; code that assigns the fields
    /// directly bypasses them.
    /// </summary>
    public void OnChangeLightType()
    {
        if (LightType == Light2D.LightType.Parametric)
        {
            LightType = Light2D.LightType.Global;
        }
    }

    public void OnChangeRadiusInner()
    {
        // For example, with an outer radius of 1, entering an inner radius of 1.5 stores 1.
        if (RadiusInner > RadiusOuter)
        {
            RadiusInner = RadiusOuter;
        }
    }

    public void OnChangeInnerSpotAngel()
    {
        if (InnerSpotAngle < 0f)
        {
            InnerSpotAngle = 0f;
        }
        else if (OuterSpotAngle > 360f)
        {
            OuterSpotAngle = 360f;
        }
        if (InnerSpotAngle > OuterSpotAngle)
        {
            InnerSpotAngle = OuterSpotAngle;
        }
    }

    public void OnChangeOuterSpotAngle()
    {
        // The value is clamped to 0..360 first and then raised to the inner angle. With inner at
        // 90, entering 400 gives 360 and entering 30 gives 90.
        if (OuterSpotAngle < 0f)
        {
            OuterSpotAngle = 0f;
        }
        else if (OuterSpotAngle > 360f)
        {
            OuterSpotAngle = 360f;
        }
        if (OuterSpotAngle < InnerSpotAngle)
        {
            OuterSpotAngle = InnerSpotAngle;
        }
    }

    public void OnChangeFalloffStrength()
    {
        // For example, -0.2 becomes 0 and 1.3 becomes 1.
        if (FalloffStrength < 0f)
        {
            FalloffStrength = 0f;
        }
        else if (FalloffStrength > 1f)
        {
            FalloffStrength = 1f;
        }
    }
}
