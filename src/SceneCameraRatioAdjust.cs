/*
 * Rescales an orthographic Cinemachine camera every frame so its vertical size follows the
 * screen's aspect ratio relative to AdjustRatio.
 */
using Cinemachine;
using UnityEngine;

/// <summary>
/// 场景中的摄像机自适应
/// </summary>
public class SceneCameraRatioAdjust : MonoBehaviour
{
    private CinemachineVirtualCamera _camera;
    public void Awake()
    {
        _camera = this.GetComponent<CinemachineVirtualCamera>();
    }
    /// <summary>
    /// 默认值
    /// </summary>
    public float AdjustSize = 4;
    public float AdjustRatio = 16.0f / 9.0f;
    /// <summary>
    /// 计算界面实际的比例
    /// </summary>
    public void LateUpdate()
    {
        float currentRatio = Screen.width * 1.0f / Screen.height;
        // At 16:9 the size stays 4; on a 4:3 screen 1.333/1.778 is 0.75, giving 5.33, so narrower
        // screens get a larger size.
        _camera.m_Lens.OrthographicSize = AdjustSize / (currentRatio / AdjustRatio);
    }

}
