/*
 * A Timeline clip that creates a PlayTweenClipBehaviour from the Temp template.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// PlayTweenClip（播放TweenClip动画）是故事编辑器的动画Clip组件
/// 播放时解析绑定的TweenAnim：IsActive为真则播放该动画，否则停止该动画
/// </summary>
[Serializable]
public class PlayTweenClip : PlayableAsset
{
    public PlayTweenClipBehaviour Temp;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        var playable = ScriptPlayable<PlayTweenClipBehaviour>.Create(graph, Temp);
        return playable;
    }
}

[Serializable]
public class PlayTweenClipBehaviour : PlayableBehaviour
{
    /// <summary>
    /// The animation is resolved through the graph's resolver when the clip starts.
    /// </summary>
    public ExposedReference<DOTweenAnimation> TweenAnim;
    public bool IsActive = false;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        var dotween = TweenAnim.Resolve(playable.GetGraph().GetResolver());
        // A set IsActive plays the tween from its current state, and a clear one kills it.
        if (IsActive)
        {
            dotween.DOPlay();
        }
        else
        {
            dotween.DOKill();
        }
    }
}
