/*
 * Exposes the latest instance to run Awake through the static Instance field. Any instance's
 * destruction clears that field. The class also carries a PlayableDirector and a map of sprite
 * animations keyed by name.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine.Playables;

public class StoryScenePrefab : SerializedMonoBehaviour
{
    public Dictionary<string, PlaySpriteAnimation> CharaMap = new Dictionary<string, PlaySpriteAnimation>();
    public static StoryScenePrefab Instance = null;

    public PlayableDirector PlayableDirector;

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        Instance = null;
    }
}
