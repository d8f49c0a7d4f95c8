// Stand-in for the Unity engine (UnityEngine.Playables): timeline types that hold their settings; no timeline is evaluated.
using System;

namespace UnityEngine
{
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
    }

    public struct PropertyName
    {
        readonly string m_Name;
        public PropertyName(string name) { m_Name = name; }
        public override string ToString() => m_Name ?? "";
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;
        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                var v = resolver.GetReferenceValue(exposedName, out bool valid);
                if (valid) return v as T;
            }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }
    public enum DirectorUpdateMode { DSPClock = 0, GameTime = 1, UnscaledGameTime = 2, Manual = 3 }

    public struct PlayableGraph
    {
        internal IExposedPropertyTable m_Resolver;
        public IExposedPropertyTable GetResolver() => m_Resolver;
    }

    public struct Playable
    {
        internal PlayableGraph m_Graph;
        public PlayableGraph GetGraph() => m_Graph;
    }

    public struct FrameData { }

    public class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        PlayableGraph m_Graph;
        /// <summary>
        /// template is dropped and no behaviour instance is made; Unity creates the playable's
        /// behaviour as a copy of the template.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template) => new ScriptPlayable<T> { m_Graph = graph };
        public static implicit operator Playable(ScriptPlayable<T> p) => new Playable { m_Graph = p.m_Graph };
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset { get; set; }
        public DirectorWrapMode extrapolationMode { get; set; }
        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
        public double time { get; set; }
        public double initialTime { get; set; }
    }
}
