using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// 单独控制结局二段动画播放的辅助物体
/// </summary>
public class UIFirstShowElement : SerializedMonoBehaviour
{
    /// <summary>
    /// 播放的BGM
    /// </summary>
    public AudioClipData BGM;
    
    /// <summary>
    /// 二段动画组件
    /// </summary>
    public Animator Anim;

    /// <summary>
    /// 用于控制移动物体
    /// </summary>
    public Transform Trans_Move;

    /// <summary>
    /// 保存的所有的移动节点
    /// </summary>
    public List<Transform> MoveNodes = new();

    public void Awake()
    {
        // Trans_Move snaps to the first node at wake so that later moves start from a known
        // position.
        if (MoveNodes.Count > 0)
        {
            Trans_Move.transform.position = MoveNodes[0].transform.position;
        }
    }

    /// <summary>
    /// 切换结局二段边框位置，注意线性边框需要切换大小
    /// </summary>
    /// <param name="index">位置索引</param>
    /// <param name="time">动画时长</param>
    [Button]
    public async Task SwitchPos(int index,float time)
    {
        // Only the upper bound is checked; a negative index throws.
        if (index >= MoveNodes.Count)
        {
            return;
        }
        // The returned task completes after the wait, not when the tween finishes.
        Trans_Move.DOMove(MoveNodes[index].position,time);
        await new WaitForSeconds(time);
    }
    
    /// <summary>
    /// 播放动画
    /// </summary>
    [Button]
    public async Task EnterAnim(string name,float time)
    {
        // The animation restarts from normalized time 0 on layer 0 every time, even if it is
        // already playing.
        Anim.Play(name, 0, 0);
        await new WaitForSeconds(time);
    }
}
