/*
 * Keeps a URP Light2D on this object in step with a Light2DConfig, and can also fill that config
 * from the light's current state. Awake finds or adds the Light2D and caches its type, colour,
 * intensity and order. While canUpdate is set and a CreatorProjectManager singleton exists, Update
 * runs a config pass and then a sprite pass each frame. The config pass writes a setting to the
 * light only when the config value differs from the cached copy, and uses reflection for the
 * private falloff and cookie-sprite fields. LoadSceneInit copies the light's settings back into
 * Config.
 */
using System.Reflection;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;

public class CustomLight2D : MOD_MonoBehaviour
{
    /// <summary>
    /// These fields cache the last values written to the light, so unchanged properties are not
    /// reassigned every frame; the radius, angle and falloff caches start at zero, so a config
    /// value of zero for them is not pushed until it changes.
    /// </summary>
    private Light2D curLight;
    private Light2D.LightType curLightType;
    private Color curColor;
    private float curIntensity;
    private int curLightOrder;
    /// <summary>
    /// Holds the sprite reference last requested. It is compared by key and reference type so the
    /// same sprite is not loaded twice.
    /// </summary>
    private TextureResourceReference nowShowSprite;
    /// <summary>
    /// True while a sprite load is awaiting, so later frames return early instead of starting
    /// overlapping loads.
    /// </summary>
    private bool isLoadSpr = false;
    private float curRadiusInner;
    private float curRadiusOuter;
    private float curInnerSpotAngle;
    private float curOuterSpotAngle;
    private float curFalloffStrength;
    [LabelText("显示数据")] public Light2DConfig Config = new Light2DConfig();
    /// <summary>
    /// Lets the reflection lookups reach non-public instance fields of Light2D.
    /// </summary>
    private BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Cleared for parametric lights or when LoadSceneInit finds no config or light; no shown code
    /// sets it back to true.
    /// </summary>
    private bool canUpdate = true;

    private void Awake()
    {
        if (curLight == null)
        {
            curLight = GetComponent<Light2D>();
        }

        if (curLight == null)
        {
            curLight = gameObject.AddComponent<Light2D>();
        }

        // Seeding the caches from the light means the first frame writes only the type, colour,
        // intensity and order that Config actually changes.
        curLightType = curLight.lightType;
        curColor = curLight.color;
        curIntensity = curLight.intensity;
        curLightOrder = curLight.lightOrder;
    }

    private void Update()
    {
        if (canUpdate && MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            UpdateAsyncLightConfig();
            UpdateAsyncLightSprite();
        }
    }

    public void UpdateAsyncLightConfig()
    {
        if (curLight == null || Config == null)
        {
            return;
        }

        // This checks the light's real type, not Config. Once it is parametric, syncing stops for
        // good because Update no longer calls either pass.
        if (curLight.lightType == Light2D.LightType.Parametric)
        {
            canUpdate = false;
            return;
        }

        // The type is applied first so that the point-light block below sees the new type through
        // curLightType.
        if (curLightType != Config.LightType)
        {//变更类型
            curLightType = Config.LightType;
            curLight.lightType = curLightType;
        }
        
        if (curColor != Config.LightColor)
        {//修改颜色
            curColor = Config.LightColor;
            curLight.color = curColor;
        }

        if (curIntensity != Config.LightIntensity)
        {//修改亮度
            curIntensity = Config.LightIntensity;
            curLight.intensity = curIntensity;
        }

        if (curLightOrder != Config.LightOrder)
        {//修改层级
            curLightOrder = Config.LightOrder;
            curLight.lightOrder = curLightOrder;
        }

        // Point settings sync only while the type is Point. Edits made under another type take
        // effect once it becomes Point, because the caches still hold the older values.
        if (curLightType == Light2D.LightType.Point)
        {//点光源的情况下修改显示内容
            if (curRadiusInner != Config.RadiusInner)
            {
                curRadiusInner = Config.RadiusInner;
                curLight.pointLightInnerRadius = curRadiusInner;
            }

            if (curRadiusOuter != Config.RadiusOuter)
            {
                curRadiusOuter = Config.RadiusOuter;
                curLight.pointLightOuterRadius = curRadiusOuter;
            }
            
            if (curInnerSpotAngle != Config.InnerSpotAngle)
            {
                curInnerSpotAngle = Config.InnerSpotAngle;
                curLight.pointLightInnerAngle = curInnerSpotAngle;
            }

            if (curOuterSpotAngle != Config.OuterSpotAngle)
            {
                curOuterSpotAngle = Config.OuterSpotAngle;
                curLight.pointLightOuterAngle = curOuterSpotAngle;
            }

            if (curFalloffStrength != Config.FalloffStrength)
            {
                curFalloffStrength = Config.FalloffStrength;
                // If the field is not found, the cache is still updated, so no retry happens until
                // Config's value changes again.
                FieldInfo fi = curLight.GetType().GetField("m_FalloffIntensity", flags);
                if (fi != null)
                {
                    fi.SetValue(curLight, curFalloffStrength);
                }
            }
        }
    }

    /// <summary>
    /// Because this is async void, Update does not wait for it and the sprite is applied on a later
    /// frame.
    /// </summary>
    public async void UpdateAsyncLightSprite()
    {
        // Runs only when Config asks for a Sprite light with a non-empty key and no load is
        // already in progress.
        if (curLight == null || Config == null || isLoadSpr || Config.LightType != Light2D.LightType.Sprite ||
            string.IsNullOrEmpty(Config.LightSprite.Key))
        {
            return;
        }

        if (nowShowSprite == null)
        {
            nowShowSprite = new TextureResourceReference();
        }

        if (nowShowSprite.Key == Config.LightSprite.Key && nowShowSprite.ReferenceType == Config.LightSprite.ReferenceType)
        {
            return;
        }

        // The flag and the new reference are set before awaiting, so the following frames skip
        // both while this load is pending.
        isLoadSpr = true;
        nowShowSprite = new TextureResourceReference();
        nowShowSprite.ReferenceType = Config.LightSprite.ReferenceType;
        nowShowSprite.Key = Config.LightSprite.Key;

        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(nowShowSprite, (UnityAction<Sprite>)((o) =>
        {
            loadSpr = o;
        }));
        // The flag is cleared whatever the result. A null sprite leaves the cookie unchanged but
        // keeps the key recorded, so that key is not requested again.
        isLoadSpr = false;
        if (loadSpr != null)
        {
            FieldInfo fi = curLight.GetType().GetField("m_LightCookieSprite", flags);
            if (fi != null)
            {
                fi.SetValue(curLight, loadSpr);
            }
        }
    }

    /// <summary>
    /// Does the reverse of the config pass. It turns syncing off when there is no config, no light
    /// or a parametric light.
    /// </summary>
    public void LoadSceneInit()
    {
        if (Config == null)
        {
            canUpdate = false; 
            return;
        }
        curLight = GetComponent<Light2D>();
        if (curLight == null)
        {
            canUpdate = false;
            return;
        }
        if (curLight.lightType == Light2D.LightType.Parametric)
        {
            canUpdate = false;
            return;
        }
        Config.LightType = curLight.lightType;
        Config.LightColor = curLight.color;
        Config.LightIntensity = curLight.intensity;
        Config.LightOrder = curLight.lightOrder;
        // A cookie sprite already on the light is recorded as a SceneTexture reference keyed by
        // its name; without one, Config.LightSprite is left as it was.
        FieldInfo fi = curLight.GetType().GetField("m_LightCookieSprite", flags);
        if (fi != null)
        {
            object spr = fi.GetValue(curLight);
            if (spr != null)
            {
                Sprite loadSpr = spr as Sprite;
                if (loadSpr != null)
                {//场景中的图片
                    Config.LightSprite = new TextureResourceReference();
                    Config.LightSprite.ReferenceType = ETextureReferenceType.SceneTexture;
                    Config.LightSprite.Key = loadSpr.name;
                }
            }
        }

        // Point-light settings are copied whatever the light type is.
        Config.RadiusInner = curLight.pointLightInnerRadius;
        Config.RadiusOuter = curLight.pointLightOuterRadius;
        Config.InnerSpotAngle = curLight.pointLightInnerAngle;
        Config.OuterSpotAngle = curLight.pointLightOuterAngle;
        Config.FalloffStrength = curLight.falloffIntensity;
    }
}
