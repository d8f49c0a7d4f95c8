/*
 * Scales its transform evenly each LateUpdate by how far the screen's aspect ratio is from
 * AdjustRatio, 16:9 by default, so content grows to cover screens that are narrower or wider.
 * Example: a 4:3 screen (1.333) gives 1.778/1.333 ≈ 1.333, a 21:9 screen (2.333) gives 2.333/1.778
 * ≈ 1.3125, and an exact 16:9 screen gives 1.
 */
using UnityEngine;

/// <summary>
/// 小道具：屏幕比例调整器 （带有当前物体的Scale数值调整,朝着可调整为目标比例的方向调整scale）
/// 手动控制：调用LateUpdate方法，刷新Scale数值
/// 自动控制：直接在LateUpdate中调用，直接更新Scale数值  （暂不这样计划，手动控制吧）
/// </summary>
public class UIScreenRatioAdjust:MonoBehaviour
{
    public float AdjustRatio = (float)16 / 9;

    // 注：通过把Scale全部设置为1/ratio，那么可以快速绕过修改，回到初始状态
    public void LateUpdate()
    {
        float screenRatio = ((float)Screen.width) / ((float)Screen.height);
        if (screenRatio <= AdjustRatio)
        {
            // 用这个绝对值的关系 解决scale中的变化范围，使得图片会自动填充上大小，但如果图片比例已经完全是指定的比例了，那就不变了，刚好覆盖上了嘛
            transform.localScale = Vector3.one * ((1 / (screenRatio)) / (1 / (AdjustRatio)));
        }
        else
        {
            transform.localScale = Vector3.one * ((screenRatio)/(AdjustRatio));  // 尽量撑大
        }
        
    }
    
}
