/*
 * Runs the rendered image through a distortion shader after the base class applies its pinhole
 * projection. Four coefficients, exposed as K1, K2, P1 and P2, are packed into one vector and sent
 * to the material as _Distortions on every blit.
 */
using System;
using UnityEngine;

namespace Telletia.VideoStream
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    [Obsolete("Not working")]
    public class DistortionCamera : PinholeCamera
    {
        /// <summary>
        /// Assigned in Awake and again in OnEnable, which destroys the one before; OnDisable destroys the current one.
        /// </summary>
        protected Material material;

        [SerializeField]
        protected Vector4 distortions;

        public Vector4 Distortions
        {
            get { return distortions; }
            set { distortions = value; }
        }

        public float K1
        {
            get { return distortions.x; }
            set { distortions.x = value; }
        }

        public float K2
        {
            get { return distortions.y; }
            set { distortions.y = value; }
        }

        public float P1
        {
            get { return distortions.z; }
            set { distortions.z = value; }
        }

        public float P2
        {
            get { return distortions.w; }
            set { distortions.w = value; }
        }

        protected void Awake()
        {
            Shader shader = Shader.Find("Custom/RationalCameraShader");
            if (shader && shader.isSupported)
            {
                material = new Material(shader);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Each failed check only clears enabled, so both checks run and a single error is
            // logged below.
            if (!SystemInfo.supportsImageEffects)
            {
                enabled = false;
            }
            Shader shader = Shader.Find("Hidden/RationalCameraShader");
            if (shader == null || !shader.isSupported)
            {
                enabled = false;
            }

            if (!enabled)
            {
                Debug.LogError("Shader not supported", this);
                return;
            }

            if (material)
            {
                DestroyImmediate(material);
            }
            material = new Material(shader);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (material)
            {
                // DestroyImmediate is used because the component also runs in edit mode, where
                // deferred Destroy is not allowed.
                DestroyImmediate(material);
            }
        }

        protected virtual void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            // The coefficients are read fresh each frame, so edits made through the properties
            // show on the next rendered image.
            material.SetVector("_Distortions", distortions);
            Graphics.Blit(src, dest, material);
        }
    }
}
