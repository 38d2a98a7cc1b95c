/*
 * Shows each incoming frame on a quad placed in front of a Unity camera, filling its view as a
 * background. The MonoBehaviour wrapper passes in its Camera, scale mode and optional shader. The
 * constructor disables the camera, creates the quad as a child far out along the view axis, and
 * ties the observer's disposal to both camera and quad. OnNext sets the material's texture
 * transform, then sizes the quad to the visible frustum at that distance. It also corrects the
 * quad for aspect ratio by scale mode, rotates it for portrait and re-enables the camera.
 */
using System;
using UnityEngine;
using UniRx;

namespace Telletia.VideoStream.Observers
{
    /// <summary>
    /// Displays <see cref="VideoStream"/> on <see cref="UnityEngine.Camera"/> background.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class UnityCameraBackgroundObserverMB : BaseVideoStreamObserverMB<UnityCameraBackgroundObserver>
    {
        #region Directives

        /// <summary>
        /// Custom display shader to use, defaults to Unlit/Texture.
        /// </summary>
        [SerializeField, Tooltip("Custom display shader to use, defaults to Sprites/Default")]
        protected Shader customDisplayShader;

        [SerializeField]
        protected ScaleMode scaleMode = ScaleMode.ScaleAndCrop;

        #endregion

        protected override UnityCameraBackgroundObserver CreateObserver()
        {
            return new UnityCameraBackgroundObserver(GetComponent<Camera>(), scaleMode, customDisplayShader);
        }
    }

    public class UnityCameraBackgroundObserver : BaseVideoStreamObserver
    {

        protected readonly Camera cam;

        // Renderer
        private readonly Material material;

        // DisplayScreen
        private readonly GameObject displayScreenQuad;
        private readonly Transform displayScreenQuadTransform;

        // プレビュー表示を行うときのスケール関連
        private readonly ScaleMode scaleMode;


        public UnityCameraBackgroundObserver(GameObject gameObject)
            :this(gameObject.GetComponent<Camera>())
        { }

        public UnityCameraBackgroundObserver(Component component)
            :this(component.GetComponent<Camera>())
        { }

        public UnityCameraBackgroundObserver(Camera cam)
            : this(cam, ScaleMode.ScaleAndCrop)
        { }

        /// <summary>
        /// Creates the material from the given shader, or from Unlit/Texture when none is given.
        /// Only this path registers a disposable that destroys the material when the observer is
        /// disposed. A material passed to the last constructor remains the caller's to destroy.
        /// </summary>
        public UnityCameraBackgroundObserver(Camera cam, ScaleMode scaleMode, Shader shader = null)
            : this(cam, scaleMode, new Material(shader != null ? shader : Shader.Find("Unlit/Texture")))
        { Disposable.Create(() => UnityEngine.Object.Destroy(material)).AddTo(this); }

        public UnityCameraBackgroundObserver(Camera cam, ScaleMode scaleMode, Material material)
        {
            this.cam = cam;
            this.scaleMode = scaleMode;
            this.material = material;

            cam.enabled = false;
            // The camera stays off until the first frame arrives. AddTo disposes the observer when
            // the camera's GameObject is destroyed.
            this.AddTo(cam);

            displayScreenQuad = GameObject.CreatePrimitive(PrimitiveType.Quad);
            // The quad shares the camera's layer and is parented to the camera, so it moves with
            // the camera.
            displayScreenQuad.layer = cam.gameObject.layer;
            displayScreenQuad.transform.SetParent(cam.transform);
            // CreatePrimitive adds a collider, which is removed here because the quad is only for
            // display.
            UnityEngine.GameObject.Destroy(displayScreenQuad.GetComponent<Collider>());

            this.AddTo(displayScreenQuad);

            var renderer = displayScreenQuad.GetComponent<Renderer>();
            renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            renderer.receiveShadows = false;
            // Assigning sharedMaterial avoids a per-renderer copy, so later changes to material
            // reach the quad.
            renderer.sharedMaterial = material;

            displayScreenQuadTransform = displayScreenQuad.transform;

            // Places the quad 90 percent of the way from the near plane to the far plane. For
            // example, near 0.3 and far 1000 give 1000 - 99.97 = 900.03.
            var distance = cam.farClipPlane - 0.1f * (cam.farClipPlane - cam.nearClipPlane);
            displayScreenQuadTransform.localPosition = distance * Vector3.forward;
        }

        public override void OnCompleted()
        {
        }

        public override void OnError(Exception error)
        {
            cam.enabled = false;
        }

        public override void OnNext(StreamedImage value)
        {
            #region Display texture

            // Display texture in the shader
            var texture = value.Texture;
            material.mainTexture = texture;
            material.mainTextureOffset = value.Offset;
            material.mainTextureScale = value.Scale;

            Vector3 scale;

            #region Scale

            // カメラの向きを考慮した画面サイズをスケールを掛ける
            var targetAspectRatio = (Screen.width * cam.rect.width) / (Screen.height * cam.rect.height);
            // targetAspectRatio is the pixel aspect of the camera viewport; for example, 1920x1080
            // with a full rect gives 1.78. In portrait the factor goes on y because the quad is
            // turned -90 degrees afterwards.
            var screenScale = value.IsPortrait ? new Vector3(1.0f, targetAspectRatio) : new Vector3(targetAspectRatio, 1.0f);

            // プレビューの大きさを決める
            if (cam.orthographic)
            {
                // An orthographic view is twice orthographicSize high, whatever the distance.
                scale = 2f * cam.orthographicSize * screenScale;
            }
            else
            {
                // The visible height at the quad's distance is 2 * tan(fov / 2) * distance. For
                // example, 60 degrees at 900.03 gives about 1039 high and, at an aspect of 1.78,
                // about 1847 wide.
                var tan = Mathf.Tan(Mathf.Deg2Rad * cam.fieldOfView * 0.5f);
                var distance = displayScreenQuadTransform.transform.localPosition.magnitude;
                scale = 2f * tan * distance * screenScale;
            }

            // アスペクト比を考慮したスケールの調整
            if (scaleMode != ScaleMode.StretchToFill)
            {
                var aspectRatio = value.Width / value.Height;
                // In portrait both ratios are inverted so that they compare in the quad's
                // unrotated axes.
                if (value.IsPortrait) aspectRatio = 1 / aspectRatio;
                var normalizedScreenSize = value.IsPortrait ? 1 / targetAspectRatio : targetAspectRatio;

                // ScaleAndCrop keeps the dimension that lets the quad cover the view and extends
                // the other; ScaleToFit does the opposite. Take a screen aspect of 1.78 and an
                // aspectRatio of 1.33. ScaleAndCrop takes the else branch, and the height becomes
                // 1847 / 1.33, about 1389, which overflows 1039. ScaleToFit instead sets the width
                // to 1039 * 1.33, about 1382, which leaves bars at the sides.
                if ((scaleMode == ScaleMode.ScaleAndCrop) != (aspectRatio < normalizedScreenSize))
                {
                    scale.x = scale.y * aspectRatio;
                }
                else
                {
                    scale.y = scale.x / aspectRatio;
                }
            }

            #endregion

            displayScreenQuadTransform.transform.localScale = scale;
            displayScreenQuadTransform.transform.localEulerAngles = new Vector3(0, 0, value.IsPortrait ? -90 : 0);

            // The camera is turned on with each frame and turned off by OnError.
            cam.enabled = true;

            #endregion
        }
    }
}
