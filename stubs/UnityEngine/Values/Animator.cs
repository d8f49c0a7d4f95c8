// Stand-in for the Unity engine (UnityEngine.Animator, AnimatorStateInfo, RuntimeAnimatorController, Animation, AnimationClip, Avatar): hold parameters and the state last played; no clips run, so every state's length is 0.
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
        internal int m_Name;
        internal float m_NormalizedTime;
        public float length => 0;
        public float normalizedTime => m_NormalizedTime;
        public int shortNameHash => m_Name;
        public bool IsName(string name) => Animator.StringToHash(name) == m_Name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        readonly Dictionary<int, AnimatorStateInfo> m_States = new Dictionary<int, AnimatorStateInfo>();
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

        // A stable hash of the name (FNV-1a), the same in every run.
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        T Get<T>(string name) => m_Params.TryGetValue(StringToHash(name), out var v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetTrigger(string name) => m_Params[StringToHash(name)] = true;
        public void ResetTrigger(string name) => m_Params[StringToHash(name)] = false;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            m_States[layer < 0 ? 0 : layer] = new AnimatorStateInfo { m_Name = stateNameHash, m_NormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime };
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_States.TryGetValue(layerIndex, out var s) ? s : default;
        // No clip runs, so a step changes nothing.
        public void Update(float deltaTime) { }
    }
}
