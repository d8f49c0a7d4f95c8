/*
 * Plain data holders: a position with a world-space flag, and an event's trigger list together
 * with its tags, each shown under its own inspector tab.
 */
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

using Cysharp.Threading.Tasks;
using GamePlayTag;

namespace GamePlayEvent
{
    public class TransPosData
    {
        public bool IsWorld;
        public Vector3 Pos;
    }
    public class EventData
    {
        [TabGroup("触发")]
        public List<TriggerEvent> Triggers = new List<TriggerEvent>();
        [TabGroup("节点标签")]
        public TagsConfig Tags = new TagsConfig();
    }
}
