// Stand-in for the Unity engine (UnityEngine.Camera): holds its settings and maps world and screen points by its projection; renders nothing.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public enum GateFitMode { None = 0, Vertical = 1, Horizontal = 2, Fill = 3, Overscan = 4 }

        // The first enabled camera tagged "MainCamera", as in Unity.
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect
        {
            get => targetTexture != null ? new Rect(0, 0, targetTexture.width, targetTexture.height)
                : new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
            set
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }
        float? m_Aspect;
        // The view's width over height, unless set.
        public float aspect { get => m_Aspect ?? (pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1); set => m_Aspect = value; }

        /// <summary>
        /// There is no setter, unlike Unity, where a custom projection matrix can be assigned; here
        /// the matrix is rebuilt from the fields on every read.
        /// </summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                var m = new Matrix4x4();
                float n = nearClipPlane, f = farClipPlane;
                if (orthographic)
                {
                    m.m00 = 1 / (orthographicSize * aspect); m.m11 = 1 / orthographicSize;
                    m.m22 = -2 / (f - n); m.m23 = -(f + n) / (f - n); m.m33 = 1;
                }
                else
                {
                    float t = 1 / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                    m.m00 = t / aspect; m.m11 = t; m.m22 = -(f + n) / (f - n); m.m23 = -2 * f * n / (f - n); m.m32 = -1;
                }
                return m;
            }
        }

        // Half the view's extent at depth z, in world units.
        Vector2 HalfExtent(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var half = HalfExtent(local.z);
            var r = pixelRect;
            float sx = half.x == 0 ? 0 : local.x / half.x, sy = half.y == 0 ? 0 : local.y / half.y;
            return new Vector3(r.x + (sx + 1) / 2 * r.width, r.y + (sy + 1) / 2 * r.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var r = pixelRect;
            var half = HalfExtent(position.z);
            float sx = r.width == 0 ? 0 : (position.x - r.x) / r.width * 2 - 1, sy = r.height == 0 ? 0 : (position.y - r.y) / r.height * 2 - 1;
            return transform.position + transform.rotation * new Vector3(sx * half.x, sy * half.y, position.z);
        }

        // The ray from the camera through a screen point.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // Unity starts this ray on the near clip plane; this stub starts it at the camera's
            // own plane when orthographic and at the camera's position in perspective.
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0)), transform.rotation * Vector3.forward);
            var p = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 1));
            return new Ray(transform.position, p - transform.position);
        }

        // Nothing is drawn.
        public void Render() { }
    }
}
