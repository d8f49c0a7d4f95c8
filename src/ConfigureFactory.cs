using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Cinemachine;

#if UNITY_EDITOR
using UnityEditor;

#endif

public class ConfigureFactory : Sirenix.OdinInspector.SerializedScriptableObject
{
    public static ConfigureFactory _instance;

    [LabelText("序列帧动画")]
    public List<string> RoleAnimList = new List<string>();

    [LabelText("抖动相机设置")]
    public NoiseSettings ShakeNoiseSetting;

    [LabelText("手持相机设置")]
    public NoiseSettings HandleNoiseSetting;

    [LabelText("动画控制器动画")]
    public List<string> RoleAnimtorList = new List<string>();

    [LabelText("线索提示图标列表")]
    public List<Sprite> ClueTipIcons = new List<Sprite>();

    [LabelText("后处理列表")]
    public List<string> PostProcessList = new List<string>();

    [LabelText("默认2D材质")]
    public Material DefaultLitMat;

    [LabelText("多语言特征值")]
    public List<string> CharacteristicList = new List<string>();

    [LabelText("AI多语言生成开关")]
    public bool EnableAILocalization = false;

    public static ConfigureFactory Instance
    {
        get
        {
            if (_instance == null)
            {
                Reload();
            }
            return _instance;
        }
    }

    static public void Reload()
    {
        var loadedConfig = Resources.Load<ConfigureFactory>("Config/ConfigureFactory");
        if (loadedConfig != null)
        {
            _instance = GameObject.Instantiate<ConfigureFactory>(loadedConfig);
        }
    }
}
