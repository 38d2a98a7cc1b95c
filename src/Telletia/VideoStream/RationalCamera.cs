/*
 * Adds four rational coefficients, K3 to K6, to the distortion shader input of DistortionCamera.
 */
using System;
using UnityEngine;

namespace Telletia.VideoStream
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    [Obsolete("Not working")]
    public class RationalCamera : DistortionCamera
    {
        [SerializeField]
        protected Vector4 rational;

        public Vector4 Rational
        {
            get { return rational; }
            set { rational = value; }
        }

        public float K3
        {
            get { return rational.x; }
            set { rational.x = value; }
        }

        public float K4
        {
            get { return rational.y; }
            set { rational.y = value; }
        }

        public float K5
        {
            get { return rational.z; }
            set { rational.z = value; }
        }

        public float K6
        {
            get { return rational.w; }
            set { rational.w = value; }
        }

        protected override void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            // _Rational is set before the base call because the base method performs the blit.
            // Setting it afterwards would reach the shader only on the next frame.
            material.SetVector("_Rational", rational);
            base.OnRenderImage(src, dest);
        }
    }
}
