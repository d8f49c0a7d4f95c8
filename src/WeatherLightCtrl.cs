/*
 * Switches a 2D scene's lighting between weather presets stored in WeatherData. Each preset sets
 * the global light's intensity and optional color, and turns on its own child light node and
 * post-process object. SwitchWeather first turns off the previous preset's objects and kills any
 * running tweens, then applies the new preset at once or fades it in over DurTime with DOTween.
 * _childLightColors remembers each child light's color the first time it fades in, so later fades
 * aim at that same color.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class WeatherLightCtrl : MonoBehaviour
{
    /// <summary>
    /// With this unassigned, SwitchWeather does nothing.
    /// </summary>
    public Light2D GolalLight;

    [LabelText("灯光数据")]
    [HideInInspector]
    public Dictionary<EWeatherType, LightTypeData> WeatherData = new Dictionary<EWeatherType, LightTypeData>();

    [LabelText("过渡时间")] public float DurTime;

    /// <summary>
    /// Starts at the enum's default value, so switching to that type before any other switch
    /// returns early.
    /// </summary>
    private EWeatherType _curWeatherType;

    /// <summary>
    /// Every tween started by the last animated switch, killed before the next switch so that two
    /// fades never write the same light.
    /// </summary>
    private List<Tween> _lightTweens = new List<Tween>();

    private Dictionary<Light2D, Color> _childLightColors = new Dictionary<Light2D, Color>();

    /// <summary>
    /// 切换天气
    /// </summary>
    /// <param name="weatherType">切换的天气类型</param>
    /// <param name="isShowAnim">是否播放动画</param>
    public void SwitchWeather(EWeatherType weatherType, bool isShowAnim)
    {
        GameHelper.MyDebug("设置灯光" + weatherType.ToString(), 2);
        // Switching to the current weather does nothing, even when the animation flag differs.
        if (weatherType == _curWeatherType || GolalLight == null)
        {
            return;
        }

        _CloseWeatherCurLight();
        _CleanTweens();

        LightTypeData showData = WeatherData[weatherType];
        if (isShowAnim)
        {
            _PlayLightSwitchAnim(showData);
        }
        else
        {
            GolalLight.intensity = showData.LightIntenstey;
            if (showData.SetColor)
            {
                GolalLight.color = showData.LightColor;
            }

            if (showData.LightChildNode != null)
            {
                _SetChildNodeState(showData.LightChildNode, true);
                // Inactive lights are included, and each one is switched on.
                var showLights = showData.LightChildNode.GetComponentsInChildren<Light2D>(true);
                foreach (var light2D in showLights)
                {
                    light2D.gameObject.SetActive(true);
                    // Puts back the color that a fade killed mid-way may have left partial.
                    if (_childLightColors.TryGetValue(light2D, out var color))
                    {
                        light2D.color = color;
                    }
                }
            }
        }

        if (showData.VolumeObj != null)
        {
            showData.VolumeObj.gameObject.SetActive(true);
        }
        
        _curWeatherType = weatherType;
    }

    /// <summary>
    /// Kills each recorded tween where it stands, without completing it, then empties the list.
    /// </summary>
    private void _CleanTweens()
    {
        if (_lightTweens == null || _lightTweens.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < _lightTweens.Count; i++)
        {
            var curTween = _lightTweens[i];
            if (curTween != null)
            {
                curTween.Kill();
            }
        }
        _lightTweens.Clear();
    }

    /// <summary>
    /// Tweens the global light toward the preset and fades each child light from alpha 0 up to its
    /// remembered color: a light stored as (1, 0.8, 0.5, 1) starts at (1, 0.8, 0.5, 0).
    /// </summary>
    private void _PlayLightSwitchAnim(LightTypeData showData)
    {
        var globalLightTween = DOTween.To(()=> GolalLight.intensity, x=> GolalLight.intensity = x, showData.LightIntenstey, DurTime);
        _lightTweens.Add(globalLightTween);
        if (showData.SetColor)
        {
            var globalcolorTween = DOTween.To(()=> GolalLight.color, x=> GolalLight.color = x, showData.LightColor, DurTime);
            _lightTweens.Add(globalcolorTween);
        }
        
        if (showData.LightChildNode != null)
        {
            _SetChildNodeState(showData.LightChildNode, true);
            var showLights = showData.LightChildNode.GetComponentsInChildren<Light2D>(true);
            for (int i = 0; i < showLights.Length; i++)
            {
                var showLight = showLights[i];
                if (showLight == null)
                {
                    Debug.LogError("错误的子光照物体配置");
                    continue;
                }

                showLight.gameObject.SetActive(true);
                // The first fade records the current color as the target and later fades reuse it,
                // since a killed fade can leave the light partly transparent.
                if (!_childLightColors.TryGetValue(showLight, out var targetColor))
                {
                    targetColor = showLight.color;
                    _childLightColors[showLight] = targetColor;
                }
                var tempColor = new Color(targetColor.r, targetColor.g, targetColor.b, 0);
                showLight.color = tempColor;
                var childTween = DOTween.To(()=> showLight.color, x=>showLight.color = x, targetColor, DurTime);
                _lightTweens.Add(childTween);
            }
        }
    }

    /// <summary>
    /// Turns off the previous preset's child node, each light under it and its post-process object;
    /// the global light keeps its values until the new preset overwrites them.
    /// </summary>
    private void _CloseWeatherCurLight()
    {
        LightTypeData curClearData = WeatherData[_curWeatherType];
        if (curClearData.LightChildNode != null)
        {
            _SetChildNodeState(curClearData.LightChildNode, false);
            var showLights = curClearData.LightChildNode.GetComponentsInChildren<Light2D>(true);
            foreach (var light2D in showLights)
            {
                if (light2D == null)
                {
                    Debug.LogError("错误的子光照物体配置");
                    continue;
                }

                light2D.gameObject.SetActive(false);
            }
        }

        if (curClearData.VolumeObj != null)
        {
            curClearData.VolumeObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A null node is ignored.
    /// </summary>
    private void _SetChildNodeState(Transform nodeTrs, bool isShow)
    {
        if (nodeTrs == null)
        {
            return;
        }

        nodeTrs.gameObject.SetActive(isShow);
    }
}

/// <summary>
/// One weather preset: global intensity, a color applied only when SetColor is set, the child light
/// root and a post-process object to show.
/// </summary>
[SerializeField]
public class LightTypeData : MOD_ES3Data
{
    [LabelText("当前天气光照强度")] public float LightIntenstey;
    [LabelText("设置光照颜色")] public bool SetColor;
    [LabelText("光照颜色")][ShowIf("@SetColor == true")] 
    public Color32 LightColor;
    [LabelText("当前天气子光照节点")] public Transform LightChildNode;
    [LabelText("后处理物体")] public GameObject VolumeObj;
}
