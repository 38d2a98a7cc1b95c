/*
 * UniRx operator that turns every incoming StreamedImage into a copy backed by a freshly allocated
 * Texture2D. For each frame, OnNext creates an RGB24 texture of the source size, CloneTex fills
 * it, and a new StreamedImage with that copy and the original scale, offset and portrait flag is
 * passed on. CloneTex picks a copy path from the source texture type and the GPU copy abilities
 * reported by SystemInfo.copyTextureSupport, and falls back to the static CPU copy in
 * CopyVideoStreamObservable. Errors and completion pass straight through, then the observer
 * disposes itself. This class keeps no reference to the new textures after forwarding them.
 */
using System;
using UniRx;
using UniRx.Operators;
using UnityEngine;

namespace Telletia.VideoStream.Operators {

    [Obsolete("Must uses Enumerator as Target")]
    public class CloneVideoStreamObservable : OperatorObservableBase<StreamedImage> {

        readonly IObservable<StreamedImage> source;

        public CloneVideoStreamObservable (IObservable<StreamedImage> source)
            : base(source.IsRequiredSubscribeOnCurrentThread ()) {
            
            this.source = source;
        }

        protected override IDisposable SubscribeCore (IObserver<StreamedImage> observer, IDisposable cancel) {
            // Each subscription wraps the downstream observer in its own Clone; the cancel handle
            // lets Dispose detach it from the source.
            return source.Subscribe (new Clone(observer, cancel));
        }

        class Clone : OperatorObserverBase<StreamedImage, StreamedImage> {
            public Clone (IObserver<StreamedImage> observer, IDisposable cancel): base(observer, cancel) {}

            #region implemented abstract members of OperatorObserverBase

            public override void OnNext (StreamedImage value) {
                var srcTex = value.Texture;
                int width  = srcTex.width;
                int height = srcTex.height;
                // The copy has no mipmaps and no alpha channel, and is sized from the source
                // texture, so the width and height that CloneTex reads from src match dst.
                var dstTex = new Texture2D(width, height, TextureFormat.RGB24, false);
                
                CloneTex(srcTex, dstTex);
                observer.OnNext(new StreamedImage(dstTex, value.Scale, value.Offset, value.IsPortrait));
            }

            public override void OnError (Exception error) {
                // The finally block still disposes this observer when the downstream OnError
                // throws, so the source subscription is released either way.
                try { observer.OnError (error); } finally { Dispose (); }
            }

            public override void OnCompleted () {
                try { observer.OnCompleted (); } finally { Dispose (); }
            }

            #endregion
            
            /// <summary>
            /// Path order: a Texture2D uses GPU CopyTexture when Basic copy is supported, otherwise
            /// the CPU copy; a WebCamTexture always uses the CPU copy; any other texture uses
            /// CopyTexture if copies between different types are supported, and otherwise goes
            /// through a render texture.
            /// </summary>
            static Texture CloneTex(Texture src, Texture2D dst) {
                int width  = src.width;
                int height = src.height;
                
                var tex2D = src as Texture2D;
                var webTex = src as WebCamTexture;
                // A fresh null local, so the CPU copy of a WebCamTexture allocates a new pixel
                // array on every call instead of reusing one.
                var color32s = default(Color32[]);
                
                if (tex2D != null) {
                    // The flags are a bit mask; masking and comparing tests the one capability
                    // without regard to the other bits.
                    if ((SystemInfo.copyTextureSupport & UnityEngine.Rendering.CopyTextureSupport.Basic) == UnityEngine.Rendering.CopyTextureSupport.Basic) {
                        Graphics.CopyTexture(src, dst);
                    } else {
                        CopyVideoStreamObservable.CopyTex(src, dst, ref color32s);
                    }
                } else if (webTex != null) {                    
                    CopyVideoStreamObservable.CopyTex(src, dst, ref color32s);
                } else if ((SystemInfo.copyTextureSupport & UnityEngine.Rendering.CopyTextureSupport.DifferentTypes) == UnityEngine.Rendering.CopyTextureSupport.DifferentTypes) {
                    Graphics.CopyTexture(src, dst);

                } else {
                    // A source that is already a RenderTexture is read directly; otherwise a
                    // depth-less temporary render texture of the same size is filled by
                    // CopyTexture when texture-to-RT copies are supported, or by Blit.
                    var tmpRt = src as RenderTexture;
                    
                    if (tmpRt == null) {
                        tmpRt = new RenderTexture(width, height, 0);
                        
                        if ((SystemInfo.copyTextureSupport & UnityEngine.Rendering.CopyTextureSupport.TextureToRT) == UnityEngine.Rendering.CopyTextureSupport.TextureToRT) {
                            Graphics.CopyTexture(src, tmpRt);
                        } else {
                            Graphics.Blit(src, tmpRt);
                        }
                    }

                    // Reads the render texture back into dst on the GPU if RT-to-texture copies
                    // are supported, otherwise by a CPU ReadPixels.
                    if ((SystemInfo.copyTextureSupport & UnityEngine.Rendering.CopyTextureSupport.RTToTexture) == UnityEngine.Rendering.CopyTextureSupport.RTToTexture) {
                        Graphics.CopyTexture(tmpRt, dst);
                    } else {
                        var prevRt = RenderTexture.active;
                        // ReadPixels reads from the active render target, so it is switched to the
                        // temporary texture and then restored for the rest of the frame's
                        // rendering.
                        RenderTexture.active = tmpRt;
                        dst.ReadPixels(new Rect(0,0,width,height), 0, 0);
                        RenderTexture.active = prevRt;
                        // Apply uploads the pixels that ReadPixels put in CPU memory to the GPU
                        // texture.
                        dst.Apply();
                    }

                    // Only the temporary texture made here is destroyed; a RenderTexture passed in
                    // as the source stays with its owner.
                    if (tmpRt != src) {
                        UnityEngine.Object.Destroy(tmpRt);
                    }
                }

                return dst;
            }
        }
    }
}
