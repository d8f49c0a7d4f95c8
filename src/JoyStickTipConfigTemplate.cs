using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Rewired;

#if UNITY_EDITOR
using UnityEditor;

#endif

[Serializable]
public class ControllerButtonSprite
{
    [LabelText("键位")]
    public EControllerButtonType ButtonType;

    public Sprite ButtonSprite;
}

//摇杆键位提示图
[Serializable]
[CreateAssetMenu(fileName = "JoyStickTipConfig", menuName = "Config/JoyStickTipConfig")]
public class JoyStickTipConfig : Sirenix.OdinInspector.SerializedScriptableObject
{
    public static JoyStickTipConfig _instance;

    public Dictionary<EJoyStickType, List<ControllerButtonSprite>> ButtonDictionary = new Dictionary<EJoyStickType, List<ControllerButtonSprite>>();
    public static JoyStickTipConfig Instance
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
        var loaded = Resources.Load<JoyStickTipConfig>("Config/JoyStickTipConfig");
        if (loaded != null)
        {
            _instance = GameObject.Instantiate<JoyStickTipConfig>(loaded);
        }
    }

    public Sprite GetButtonSprite(string joyStickKey, EControllerButtonType buttonType)
    {
        Sprite retSprite = null;
        List<ControllerButtonSprite> buttonSprites = null;
        foreach (var iterPair in this.ButtonDictionary)
        {
            if (iterPair.Key.ToString().Replace('_', ' ') == joyStickKey)
            {
                buttonSprites = iterPair.Value;
                break;
            }
        }

        if (buttonSprites == null)
        {
            buttonSprites = this.ButtonDictionary[EJoyStickType.None];
        }

        var controllerState = buttonSprites.Find(o => (o.ButtonType == buttonType));
        if (controllerState != null)
        {
            retSprite = controllerState.ButtonSprite;
        }

        return retSprite;
    }
}
