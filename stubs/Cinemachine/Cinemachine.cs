// Stand-in for Cinemachine (virtual cameras, brain, target group, noise): holds the rig's settings; no virtual camera drives the Unity camera here.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Cinemachine
{
    public interface ICinemachineCamera { }

    public struct CameraState { }

    [Serializable]
    public struct LensSettings
    {
        public enum OverrideModes { None, Orthographic, Perspective, Physical }

        public float FieldOfView;
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;
        public float Dutch;
        public OverrideModes ModeOverride;
        public Vector2 LensShift;
        public Camera.GateFitMode GateFit;
        [SerializeField] Vector2 m_SensorSize;
        [SerializeField] bool m_OrthoFromCamera;
        [SerializeField] bool m_PhysicalFromCamera;

        public bool Orthographic
        {
            get => ModeOverride == OverrideModes.Orthographic || ModeOverride == OverrideModes.None && m_OrthoFromCamera;
            set { m_OrthoFromCamera = value; ModeOverride = value ? OverrideModes.Orthographic : OverrideModes.Perspective; }
        }

        public Vector2 SensorSize { get => m_SensorSize; set => m_SensorSize = value; }
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        [Serializable]
        public struct TransitionParams
        {
            public bool m_InheritPosition;
            public UnityEvent m_OnCameraLive;
        }

        public int m_Priority = 10;
        public TransitionParams m_Transitions;
        public virtual Transform Follow { get; set; }
        public virtual Transform LookAt { get; set; }
        public bool PreviousStateIsValid { get; set; }
    }

    /// <summary>Base of the pipeline stages (body, aim, noise) of a virtual camera.</summary>
    public abstract class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset = new Vector3(0, 0, -10);
    }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public NoiseSettings m_NoiseProfile;
        public float m_AmplitudeGain = 1f;
        public float m_FrequencyGain = 1f;
    }

    public class NoiseSettings : ScriptableObject { }

    /// <summary>A virtual camera: its lens, follow and look-at targets and pipeline stages (kept as components on its object).</summary>
    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public Transform m_LookAt;
        public Transform m_Follow;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 40f, OrthographicSize = 10f, NearClipPlane = 0.1f, FarClipPlane = 5000f };
        [SerializeField] CameraState m_State;

        public override Transform Follow { get => m_Follow; set => m_Follow = value; }
        public override Transform LookAt { get => m_LookAt; set => m_LookAt = value; }

        /// <summary>
        /// In this stub, stages are looked up and added as components on the virtual camera's own
        /// object. Cinemachine keeps them on a hidden child object of the camera.
        /// </summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponent<T>();
        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            var existing = GetComponent<T>();
            return existing != null ? existing : gameObject.AddComponent<T>();
        }
        public void DestroyCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            var c = GetComponent<T>();
            if (c != null) Destroy(c);
        }
    }

    [Serializable]
    public struct CinemachineBlendDefinition
    {
        public enum Style { Cut, EaseInOut, EaseIn, EaseOut, HardIn, HardOut, Linear, Custom }
        public Style m_Style;
        public float m_Time;
    }

    public class CinemachineBlenderSettings : ScriptableObject { }

    /// <summary>
    /// No update runs in this stub. The brain never picks the live virtual camera by priority,
    /// never blends and never moves the Unity camera, and its events are never raised. Follow
    /// offsets and noise settings therefore have no effect. Cinemachine's brain sets the Unity
    /// camera from the live virtual camera every frame.
    /// </summary>
    public class CinemachineBrain : MonoBehaviour
    {
        public enum UpdateMethod { FixedUpdate, LateUpdate, SmartUpdate, ManualUpdate }
        public enum BrainUpdateMethod { FixedUpdate, LateUpdate }
        [Serializable] public class BrainEvent : UnityEvent<CinemachineBrain> { }
        [Serializable] public class VcamActivatedEvent : UnityEventBase { }

        public bool m_ShowDebugText;
        public bool m_ShowCameraFrustum = true;
        public bool m_IgnoreTimeScale;
        public Transform m_WorldUpOverride;
        public UpdateMethod m_UpdateMethod = UpdateMethod.SmartUpdate;
        public BrainUpdateMethod m_BlendUpdateMethod = BrainUpdateMethod.LateUpdate;
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition { m_Style = CinemachineBlendDefinition.Style.EaseInOut, m_Time = 2f };
        public CinemachineBlenderSettings m_CustomBlends;
        public BrainEvent m_CameraCutEvent = new BrainEvent();
        public VcamActivatedEvent m_CameraActivatedEvent = new VcamActivatedEvent();
    }

    /// <summary>A group of weighted targets that a camera can frame.</summary>
    public class CinemachineTargetGroup : MonoBehaviour
    {
        [Serializable]
        public struct Target
        {
            public Transform target;
            public float weight;
            public float radius;
        }

        public Target[] m_Targets = Array.Empty<Target>();

        public void AddMember(Transform t, float weight, float radius)
        {
            if (Array.FindIndex(m_Targets, x => x.target == t) >= 0) return;
            var list = new System.Collections.Generic.List<Target>(m_Targets) { new Target { target = t, weight = weight, radius = radius } };
            m_Targets = list.ToArray();
        }

        public void RemoveMember(Transform t)
        {
            int i = Array.FindIndex(m_Targets, x => x.target == t);
            if (i < 0) return;
            var list = new System.Collections.Generic.List<Target>(m_Targets);
            list.RemoveAt(i);
            m_Targets = list.ToArray();
        }
    }
}
