// Stand-in for the Unity engine (UnityEngine.Animator, AnimatorStateInfo, RuntimeAnimatorController, Animation, AnimationClip, Avatar): hold parameters and the state last played; no clips run, so every state's length is 0 and a state's clip events are sent as it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public class RuntimeAnimatorController : Object { }
    public class AnimationClip : Object { }
    public class Avatar : Object { }
    public class Animation : Behaviour { }

    public struct AnimatorStateInfo
    {
        public float length => 0;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public Vector3 rootPosition { get; set; }
        public Quaternion rootRotation { get; set; } = Quaternion.identity;
        public Vector3 bodyPosition { get => bodyPositionInternal; set => bodyPositionInternal = value; }
        public Quaternion bodyRotation { get => bodyRotationInternal; set => bodyRotationInternal = value; }
        // Unity's private names, which saves reach by reflection.
        Vector3 bodyPositionInternal { get; set; }
        Quaternion bodyRotationInternal { get; set; } = Quaternion.identity;

        public void SetBool(string name, bool value) => m_Params[name] = value;
        public bool GetBool(string name) => m_Params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => m_Params[name] = value;
        public void SetTrigger(string name) => m_Params[name] = true;
        public void ResetTrigger(string name) => m_Params[name] = false;

        // Not Unity's: no clip asset ships, so the player ships a clip's events (function names), as its asset holds them.
        static readonly HashSet<(string clip, string function)> s_ClipEvents = new HashSet<(string, string)>();
        public static void ShipClipEvent(string clip, string function) => s_ClipEvents.Add((clip, function));

        // No clip runs: the state named starts and is over at once, its clip's events sent to the object's scripts.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (!isActiveAndEnabled) return;
            foreach (var e in s_ClipEvents)
                if (e.clip == stateName) gameObject.SendMessage(e.function);
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
        // No clip runs, so a step changes nothing.
        public void Update(float deltaTime) { }
    }
}
