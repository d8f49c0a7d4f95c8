// Stand-in for the Unity engine (UnityEngine.Audio mixers, UnityEngine.VFX visual effects): plain holders; no sound or effect runs.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        // No effect graph runs: an event sent is not acted on.
        public void SendEvent(string eventName) { }
    }
}
