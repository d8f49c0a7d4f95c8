/*
 * Jitters a transform around its resting local position with layered 2D Perlin noise every frame.
 * Update adds Shake2D's offset, sampled at elapsed time plus a random per-instance offset, and
 * Shake2D blends the octaves into an x/y offset scaled by Amplitude.
 */
using UnityEngine;

/// <summary>
/// 位置噪波动画段
/// </summary>
public class UINoiseAnimComponent : MOD_MonoBehaviour
{
    /// <summary>
    /// 摇摆的幅度
    /// </summary>
    [Range(0.0f, 100.0f)]
    [Sirenix.OdinInspector.LabelText("摇摆的幅度")]
    public float Amplitude = 1f;

    /// <summary>
    /// 频率
    /// </summary>
    [Range(0.00001f, 0.99999f)]
    [Sirenix.OdinInspector.LabelText("频率")]
    public float Frequency = 0.98f;

    /// <summary>
    /// 迭代次数
    /// </summary>
    [Range(1, 4)]
    [Sirenix.OdinInspector.LabelText("频程迭代次数")]
    public int Octaves = 2;

    /// <summary>
    /// 保持(限制)效果
    /// </summary>
    [Range(0.00001f, 5)]
    [Sirenix.OdinInspector.LabelText("保持(限制)效果")]
    public float Hold = 0.2f;

    private float _orginValue;
    private Vector3 _orginPos;

    public void Awake()
    {
        _orginValue = Random.Range(0, 1000);
    }

    private void Update()
    {
        if (_orginPos == Vector3.zero)
        {
            _orginPos = transform.localPosition;
        }

        transform.localPosition = _orginPos + Shake2D(Amplitude, Frequency, Octaves, Hold, _orginValue + Time.time);
    }


    public static Vector3 Shake2D(float amplitude, float frequency, int octaves, float holding, float time)
    {
        float x = 0;
        float y = 0;
        float scale = 1;
        float airtime = frequency;
        float divide = 0;
        float speedfact = 20;

        for (int i = 0; i < octaves; i++)
        {
            // With frequency 0.98 the first octave reads noise at time times 5; airtime then grows
            // twentyfold, so the second octave uses time divided by -186.
            float tt = (time) / (1 - airtime) / 10;
            float xv = Mathf.PerlinNoise(tt, 0.5f);
            float yv = Mathf.PerlinNoise(0.5f, tt);
            xv = xv * 2 - 1;
            yv = yv * 2 - 1;
            x += xv * scale;
            y += yv * scale;
            divide += scale;
            scale *= holding;
            airtime *= speedfact;
        }
        // Weighted average of octave values in [-1,1]; with holding 0.2 and two octaves the
        // weights 1 and 0.2 sum to 1.2, so each axis stays about within plus or minus amplitude.
        x /= divide;
        y /= divide;
        x *= amplitude;
        y *= amplitude;

        return new Vector3(x, y, 0);
    }
}
