using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays frame (sprite sequence) animations on the SpriteRenderer of its object: a role model's
/// idle, walk, attack... each a SpriteAnimationData found by its Key. A frame shows for its
/// ShowCount times 100 ms (IntervalTime per sprite in the old mode), divided by the speed.
/// </summary>
public class PlaySpriteAnimation : MonoBehaviour
{
    public List<SpriteAnimationData> AnimationList = new List<SpriteAnimationData>();

    /// <summary>
    /// Key of the animation playing; Play does nothing for the key already playing, so callers
    /// clear it to restart an animation.
    /// </summary>
    public string CurrentPlayAnimKey;

    /// <summary>
    /// Play CurrentPlayAnimKey (or the default animation) as soon as the object starts.
    /// </summary>
    public bool IsAwakePlay;

    /// <summary>
    /// Start looping animations at a random frame, so that many models do not move in step.
    /// </summary>
    public bool IsRandomNoise;

    public float AnimSpeed = 1;

    public string DefaultName = "idle";

    public SpriteAnimationData CurrentAnimation;

    private const float FrameUnitTime = 0.1f;

    private SpriteRenderer _render;
    private float _speed = 1;
    private int _frameIndex;
    private float _frameTime;

    private void Start()
    {
        if (IsAwakePlay && CurrentAnimation == null)
        {
            string key = string.IsNullOrEmpty(CurrentPlayAnimKey) ? DefaultName : CurrentPlayAnimKey;
            CurrentPlayAnimKey = string.Empty;
            Play(key, AnimSpeed);
        }
    }

    /// <summary>
    /// Whether an animation with the key exists.
    /// </summary>
    public bool CheckExitAnim(string key)
    {
        return AnimationList != null && AnimationList.Exists(o => o != null && o.Key == key);
    }

    public float PlayDefaultAnim()
    {
        return Play(DefaultName, AnimSpeed);
    }

    /// <summary>
    /// Starts the animation with the key at the speed and returns its length in seconds (0 when
    /// there is no such animation, or it is already playing).
    /// </summary>
    public float Play(string key, float speed = 1)
    {
        if (key == CurrentPlayAnimKey && CurrentAnimation != null)
        {
            return 0;
        }
        var anim = AnimationList?.Find(o => o != null && o.Key == key);
        if (anim == null)
        {
            return 0;
        }
        CurrentPlayAnimKey = key;
        CurrentAnimation = anim;
        _speed = speed > 0 ? speed : 1;
        _frameIndex = 0;
        _frameTime = 0;
        int count = _FrameCount(anim);
        if (IsRandomNoise && anim.IsLoop && count > 0)
        {
            _frameIndex = Random.Range(0, count);
        }
        _ShowFrame();
        return _Length(anim) / _speed;
    }

    private void Update()
    {
        var anim = CurrentAnimation;
        int count = anim != null ? _FrameCount(anim) : 0;
        if (count == 0)
        {
            return;
        }
        _frameTime += Time.deltaTime * _speed;
        float frameLength = _FrameLength(anim, _frameIndex);
        while (_frameTime >= frameLength && frameLength > 0)
        {
            if (_frameIndex + 1 >= count)
            {
                // A non-looping animation holds its last frame.
                if (!anim.IsLoop)
                {
                    _frameTime = 0;
                    return;
                }
                _frameIndex = 0;
            }
            else
            {
                _frameIndex++;
            }
            _frameTime -= frameLength;
            frameLength = _FrameLength(anim, _frameIndex);
            _ShowFrame();
        }
    }

    private void _ShowFrame()
    {
        if (_render == null)
        {
            _render = GetComponent<SpriteRenderer>();
        }
        if (_render == null || CurrentAnimation == null)
        {
            return;
        }
        Sprite sprite = null;
        if (CurrentAnimation.IsUseOldMode)
        {
            if (CurrentAnimation.Sprites != null && _frameIndex < CurrentAnimation.Sprites.Count)
            {
                sprite = CurrentAnimation.Sprites[_frameIndex];
            }
        }
        else if (CurrentAnimation.SpriteDatas != null && _frameIndex < CurrentAnimation.SpriteDatas.Count)
        {
            sprite = CurrentAnimation.SpriteDatas[_frameIndex].Sprite;
        }
        // Frames still loading keep the sprite shown before.
        if (sprite != null)
        {
            _render.sprite = sprite;
        }
    }

    private static int _FrameCount(SpriteAnimationData anim)
    {
        if (anim.IsUseOldMode)
        {
            return anim.Sprites != null ? anim.Sprites.Count : 0;
        }
        return anim.SpriteDatas != null ? anim.SpriteDatas.Count : 0;
    }

    private static float _FrameLength(SpriteAnimationData anim, int index)
    {
        if (anim.IsUseOldMode)
        {
            return anim.IntervalTime;
        }
        return anim.SpriteDatas[index].ShowCount * FrameUnitTime;
    }

    private static float _Length(SpriteAnimationData anim)
    {
        if (anim.IsUseOldMode)
        {
            return _FrameCount(anim) * anim.IntervalTime;
        }
        return anim.GetAnimCount() * FrameUnitTime;
    }
}
