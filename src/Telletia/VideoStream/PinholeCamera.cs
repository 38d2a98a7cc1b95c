/*
 * Replaces the Unity camera's projection with a perspective matrix whose centre can be offset and
 * whose aspect can be scaled. The matrix is set when the component is enabled and rebuilt before
 * every render. The camera's own projection and aspect come back when the component is disabled or
 * reset.
 */
using UnityEngine;

namespace Telletia.VideoStream
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class PinholeCamera : MonoBehaviour
    {
        /// <summary>
        /// Set in Apply. Restore reads it, so Apply must have run first.
        /// </summary>
        private Camera unityCam;

        public float pixelAspect = 1.0f;
        public Vector2 principalPoint = Vector2.zero;

        public virtual void Reset()
        {
            enabled = false;
            Restore();
        }

        protected virtual void OnEnable()
        {
            Apply();
        }

        protected virtual void OnDisable()
        {
            Restore();
        }

        protected virtual void OnPreRender()
        {
            if (unityCam.orthographic)
            {
                enabled = false;
                return;
            }
            // Rebuilt every frame, so changes to the field of view, clip planes, aspect or centre
            // take effect without calling Apply.
            unityCam.projectionMatrix = ComputeMatrix();
        }

        public void Apply()
        {
            unityCam = GetComponent<Camera>();
            unityCam.orthographic = false;
            unityCam.projectionMatrix = ComputeMatrix();
        }

        public void Restore()
        {
            unityCam.ResetAspect();
            unityCam.ResetProjectionMatrix();
        }

        public void SetPixelAspect(float aspect)
        {
            pixelAspect = aspect;
        }

        public void SetCenter(float px, float py)
        {
            SetCenter(new Vector2(px, py));
        }

        public void SetCenter(Vector2 center)
        {
            principalPoint = center;
        }

        private Matrix4x4 ComputeMatrix()
        {
            float fovy = unityCam.fieldOfView;
            // pixelAspect scales the camera aspect: 1.0 with a 16:9 view keeps 1.78.
            float aspect = pixelAspect * unityCam.aspect;
            float near = unityCam.nearClipPlane;
            float far = unityCam.farClipPlane;

            Matrix4x4 projMatrix = Matrix4x4.Perspective(fovy, aspect, near, far);

            // Writing the third column shifts projected points: x lands at its usual place plus
            // principalPoint.x in normalised device units. A value of 0.1 therefore moves the
            // image right by 5 percent of its width.
            projMatrix.m02 = - principalPoint.x;
            projMatrix.m12 = - principalPoint.y;

            return projMatrix;
        }
    }
}
