/*
 * Shows each incoming frame on a UI RawImage; the MonoBehaviour wrapper builds the observer from
 * its own RawImage. The observer keeps the image hidden until a frame arrives. It then sets the
 * texture, UV rectangle and rotation, resizes the image to its parent, updates an
 * AspectRatioFitter on the image or its parents when one exists, and finally shows the image. An
 * error hides it again.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Telletia.VideoStream.Observers
{
    /// <summary>
    /// Displays <see cref="VideoStream"/> on <see cref="UnityEngine.UI.RawImage"/>.
    /// </summary>
    [RequireComponent(typeof(RawImage))]
    public class UiRawImageObserverMB : BaseVideoStreamObserverMB<UiRawImageObserver>
    {
        protected override UiRawImageObserver CreateObserver()
        {
            return new UiRawImageObserver(GetComponent<RawImage>());
        }
    }

    public class UiRawImageObserver : BaseVideoStreamObserver
    {
        #region Fields

        private readonly RawImage rawImage;
        private readonly AspectRatioFitter aspectRatioFitter;

        #endregion

        #region Constructors/Destructors

        public UiRawImageObserver(GameObject gameObject)
            :this(gameObject.GetComponent<RawImage>())
        { }

        public UiRawImageObserver(Component component)
            :this(component.GetComponent<RawImage>())
        { }

        public UiRawImageObserver(RawImage rawImage)
        {
            this.rawImage = rawImage;
            rawImage.enabled = false;
            // Registers the observer for disposal when the RawImage's GameObject is destroyed, so
            // its subscriptions end together with the UI element.
            this.AddTo(rawImage);

            // GetComponentInParent also checks the image's own GameObject. When nothing is found
            // the field is null, and the aspect-ratio step in OnNext is skipped.
            aspectRatioFitter = rawImage.GetComponentInParent<AspectRatioFitter>();
        }

        #endregion

        #region IObserver implementation

        public override void OnCompleted()
        {
        }

        public override void OnError(Exception error)
        {
            rawImage.enabled = false;
        }

        public override void OnNext(StreamedImage value)
        {
            #region Rendering

            // Render first, and then fix the size.
            var texture = value.Texture;
            rawImage.texture = texture;
            // Offset and Scale become the position and size of the UV rectangle. For example,
            // scale (-1, 1) with offset (1, 0) samples the texture flipped horizontally.
            rawImage.uvRect = new Rect(value.Offset, value.Scale);
            rawImage.transform.localEulerAngles = new Vector3(0, 0, value.IsPortrait ? -90 : 0);

            #endregion

            #region Adjust scale

            // 縦横比に合わせて画像サイズを調整する
            Rect screenRect = RectTransformUtility.PixelAdjustRect((RectTransform) rawImage.transform.parent, rawImage.canvas);
            // Width and height are swapped in portrait because the image is turned -90 degrees
            // above. For example, an 800x600 parent gives a 600-wide, 800-tall image that appears
            // as 800x600 after rotation. The parent transform must be a RectTransform, or the cast
            // throws.
            rawImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value.IsPortrait ? screenRect.height : screenRect.width);
            rawImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value.IsPortrait ? screenRect.width : screenRect.height);

            if (aspectRatioFitter != null) aspectRatioFitter.aspectRatio = value.Width / value.Height;

            #endregion

            // Enabled only after sizing, so the first frame never appears at the wrong size.
            rawImage.enabled = true;
        }

        #endregion
    }
}
