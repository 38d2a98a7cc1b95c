/*
 * UniRx operator that passes every StreamedImage through unchanged; its real use is the copy
 * helpers it hosts. The static CopyTex copies any Texture into a Texture2D on the CPU and is also
 * called by the clone operator, while the instance overload keeps a pixel buffer alive between
 * calls. Errors and completion are forwarded and then the observer disposes itself.
 */
using System;
using UniRx;
using UniRx.Operators;
using UnityEngine;

namespace Telletia.VideoStream.Operators {

    [Obsolete("Must uses Enumerator as Target")]
    public class CopyVideoStreamObservable : OperatorObservableBase<StreamedImage> {

        readonly IObservable<StreamedImage> source;
        /// <summary>
        /// Kept between calls to the instance CopyTex so that repeated WebCamTexture copies of a
        /// constant size reuse one array.
        /// </summary>
        Color32[] buffer = null;

        public CopyVideoStreamObservable (IObservable<StreamedImage> source): this(source, null){}

        public CopyVideoStreamObservable (IObservable<StreamedImage> source, Texture2D target)
            : base(source.IsRequiredSubscribeOnCurrentThread ()) {
            
            this.source = source;
        }

        protected override IDisposable SubscribeCore (IObserver<StreamedImage> observer, IDisposable cancel) {
            // Each subscription gets its own Copy observer; the cancel handle lets Dispose detach
            // it from the source.
            return source.Subscribe (new Copy(observer, cancel));
        }

        class Copy : OperatorObserverBase<StreamedImage, StreamedImage> {
            public Copy (IObserver<StreamedImage> observer, IDisposable cancel): base(observer, cancel) {}
            
            #region implemented abstract members of OperatorObserverBase
            
            public override void OnNext (StreamedImage value) {
                // Frames are forwarded untouched; no pixels are copied on this path.
                observer.OnNext(value);
            }

            public override void OnError (Exception error) {
                try { observer.OnError (error); } finally { Dispose (); }
            }

            public override void OnCompleted () {
                try { observer.OnCompleted (); } finally { Dispose (); }
            }
            
            #endregion
        }

        public void CopyTex(Texture src, Texture2D dst) {
            CopyTex(src, dst, ref buffer);
        }
        
        /// <summary>
        /// All sizes come from dst: the pixel buffer length, the temporary render texture and the
        /// ReadPixels rectangle. A Texture2D source is copied with GetPixels32 and SetPixels32. A
        /// WebCamTexture is read into the caller's buffer, which is replaced only when its length
        /// differs from dst's pixel count, e.g. 640×480 needs 307200 entries, and the new array is
        /// handed back through ref. Any other texture is read back through a render texture.
        /// </summary>
        public static void CopyTex(Texture src, Texture2D dst, ref Color32[] buffer) {
            int width  = dst.width;
            int height = dst.height;

            var tex2D = src as Texture2D;
            var webTex = src as WebCamTexture;

            if (tex2D != null) {
                dst.SetPixels32(tex2D.GetPixels32());
                dst.Apply();
            } else if (webTex != null) {
                int count = width*height;
                if (buffer == null || buffer.Length != count) {
                    buffer = new Color32[count];
                }
                dst.SetPixels32(webTex.GetPixels32(buffer));
                dst.Apply();

            } else {
                var tmpRt = src as RenderTexture;
                
                if (tmpRt == null) {
                    tmpRt = new RenderTexture(width, height, 0);
                    // This path always uses Blit, with no check for GPU copy support.
                    Graphics.Blit(src, tmpRt);
                }

                var prevRt = RenderTexture.active;
                // ReadPixels reads the active render target, so it is pointed at the temporary
                // texture and put back afterwards.
                RenderTexture.active = tmpRt;
                dst.ReadPixels(new Rect(0,0,width,height), 0, 0);
                RenderTexture.active = prevRt;
                dst.Apply();

                // Only the temporary texture made here is destroyed; a RenderTexture source
                // belongs to its caller.
                if (tmpRt != src) {
                    UnityEngine.Object.Destroy(tmpRt);
                }
            }
        }
    }
}
