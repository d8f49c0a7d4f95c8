/*
 * Stacks the UI root's current camera onto this object's URP camera, then keeps the UI camera's
 * pixel rect matched to this one every frame. Start fetches the camera only when a UIRoot or
 * Launcher instance exists; if it doesn't and Cam wasn't assigned, Update returns at once.
 * Update's first passes enable the camera and, once the UI camera is missing from the stack, add
 * it along with a GameViewCamera component.
 */
using System;
using System.Linq;
using Battlehub.RTEditor;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;

public class AutoAddCameraStack : MOD_MonoBehaviour
{
    public Camera Cam;
    public UniversalAdditionalCameraData CameraData;

    private bool _isInit;

    public override void CreateRTEComponent()
    {
    }

    public void Start()
    {
        if (PrefabSingleton<UIRoot>.HasInstance || MonoSingleton<Launcher>.HasInstance)
        {
            Cam = gameObject.GetComponent<Camera>();
            // Stays disabled until the first Update turns it back on.
            Cam.enabled = false;
            CameraData = Cam.GetUniversalAdditionalCameraData();
        }

        _isInit = false;
    }

    private void Update()
    {
        if (Cam == null)
        {
            return;
        }

        // If the UI camera is already in the stack, _isInit stays false and each frame only
        // re-enables the camera.
        if (_isInit)
        {
            // Copied every frame so the stacked UI camera keeps rendering over the same screen
            // area.
            PrefabSingleton<UIRoot>.Instance.CurrentCamera.pixelRect = Cam.pixelRect;
        }
        else
        {
            Cam.enabled = true;
            if (PrefabSingleton<UIRoot>.HasInstance && !CameraData.cameraStack.Contains(PrefabSingleton<UIRoot>.Instance.CurrentCamera))
            {
                _isInit = true;
                CameraData.cameraStack.Add(PrefabSingleton<UIRoot>.Instance.CurrentCamera);
                if (gameObject.GetComponent<GameViewCamera>() == null)
                {
                    gameObject.AddComponent<GameViewCamera>();
                }
            }
        }
    }

    [Button("打印UICamera信息")]
    public void Test()
    {
        Debug.Log(PrefabSingleton<UIRoot>.Instance.CurrentCamera.pixelRect);
        Debug.Log(PrefabSingleton<UIRoot>.Instance.CurrentCamera.projectionMatrix);
    }

    [Button("打印SceneCamera信息")]
    public void Test1()
    {
        Debug.Log(Cam.pixelRect);
        Debug.Log(Cam.projectionMatrix);
    }

    public void OnDestroy()
    {
    }
}
