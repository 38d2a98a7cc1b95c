// Stand-in for UnityEngine's Camera (Unity engine): plain settings, no rendering.
namespace UnityEngine
{
    // Declared here for Camera.targetTexture; its members belong to the Graphics stand-in.
    public partial class RenderTexture : Texture { }

    public partial class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
        public bool orthographic;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;
        float? m_Aspect;
        Matrix4x4? m_Projection;

        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        public float aspect { get { return m_Aspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); } set { m_Aspect = value; } }
        public void ResetAspect() { m_Aspect = null; }
        public Matrix4x4 projectionMatrix
        {
            // Perspective even when orthographic is set, unlike Unity.
            get { return m_Projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
            set { m_Projection = value; }
        }
        public void ResetProjectionMatrix() { m_Projection = null; }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var view = new Vector3((position.x / pixelWidth * 2f - 1f) * t * aspect, (position.y / pixelHeight * 2f - 1f) * t, 1f);
            // Starts at the camera and ignores orthographic; Unity starts the ray on the near
            // plane.
            return new Ray(transform.position, transform.TransformDirection(view));
        }
    }
}
