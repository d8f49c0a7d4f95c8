// Stand-in for the Unity engine (UnityEngine.AudioClip, AudioSource, AudioListener, AudioType): hold clips and play state; no sound is made or decoded.
namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, OGGVORBIS = 14, WAV = 20, MPEG = 13 }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0;
        // No samples are held: the data read is silence.
        public bool GetData(float[] data, int offsetSamples) { System.Array.Clear(data); return true; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() { isPlaying = false; time = 0; }
    }

    public class AudioListener : Behaviour { }
}
