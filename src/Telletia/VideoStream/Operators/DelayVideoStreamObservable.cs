/*
 * Camera background observer that is also a StreamedImage source, rendering the camera through a
 * ring of render textures. The first incoming frame allocates bufferSize render textures sized to
 * that frame and points the camera at slot 0. After that, on every Update, as long as someone is
 * subscribed, one slot is emitted, the camera is moved to the next slot, and so subscribers
 * receive ring slots instead of the incoming images. The ring slots are destroyed when this
 * object's disposables are released.
 */
using System;
using Telletia.VideoStream.Observers;
using UniRx;
using UnityEngine;

namespace Telletia.VideoStream.Operators {

    [System.Obsolete]
    public class DelayVideoStreamObservable : UnityCameraBackgroundObserver, IObservableVideoStream {

        readonly int bufferSize;
        readonly Subject<StreamedImage> subject = new Subject<StreamedImage>();
        RenderTexture[] targetRenderTextures;
        int currentRenderTextureIndex = 0;

        /// <summary>
        /// Always reports support; there is no platform check.
        /// </summary>
        public bool IsSupported { get { return true; } }
        
        public DelayVideoStreamObservable(Camera cam, ScaleMode scaleMode, Shader shader, int bufferSize = 2): base(cam, scaleMode, shader) {
            this.bufferSize = bufferSize;
            
            // The Select runs only for its side effects; the empty Subscribe drives it every frame
            // and AddTo ends it with this object.
            Observable.EveryUpdate()
                      .Where(frameCount => subject.HasObservers)
                      .Where(frameCount => targetRenderTextures != null && targetRenderTextures.Length > 0)
                      .Select(frameCount => {

                            // Reads two slots ahead of the current one, wrapped. With bufferSize 2
                            // and current 0, 2 wraps to 0, the slot the camera is targeting; with
                            // bufferSize 4 and current 3, 5 wraps to 1.
                            int readIndex = currentRenderTextureIndex + 2;
                            if (readIndex >= bufferSize) {
                                readIndex %= bufferSize;
                            }

                            subject.OnNext(new StreamedImage(targetRenderTextures[readIndex]));

                            // Advances the write slot cyclically, 0, 1, …, bufferSize−1, then back
                            // to 0, and retargets the camera to it.
                            if (currentRenderTextureIndex < bufferSize - 1) {
                                currentRenderTextureIndex += 1;
                            } else {
                                currentRenderTextureIndex = 0;
                            }
                            cam.targetTexture = targetRenderTextures[currentRenderTextureIndex];

                            return frameCount;
                      }).Subscribe().AddTo(this);
        }

        /// <summary>
        /// Subscribers receive the ring's render textures on the update tick, not the images passed
        /// to OnNext.
        /// </summary>
        public IDisposable Subscribe(IObserver<StreamedImage> observer) {
            return subject.Subscribe(observer);
        }
        
        #region Observables
        
        /// <summary>
        /// Completion and errors go to the base observer first and then on to this class's
        /// subscribers.
        /// </summary>
        public override void OnCompleted() {
            base.OnCompleted();
            subject.OnCompleted();
        }
        
        public override void OnError(Exception error) {
            base.OnError(error);
            subject.OnError(error);
        }
        
        public override void OnNext(StreamedImage value) {
            base.OnNext(value);
            
            // Allocation happens once, on the first frame; later size changes do not rebuild the
            // ring. Sizes use the frame's Width and Height, which include scale and the portrait
            // swap, e.g. a 1280×720 texture marked portrait gives 720×1280 slots.
            if (targetRenderTextures == null || targetRenderTextures.Length == 0) {
                targetRenderTextures = new RenderTexture[bufferSize];
                for (uint i=0; i<bufferSize; i++) {
                    var rt = new RenderTexture(Mathf.RoundToInt(value.Width), Mathf.RoundToInt(value.Height), 0);
                    // Point filtering, no anisotropy and no mipmaps for each slot.
                    rt.filterMode = FilterMode.Point;
                    rt.anisoLevel = 1;
                    rt.useMipMap = false;
                    targetRenderTextures[i] = rt;
                    // Registers each slot for destruction when this object's disposables are
                    // released.
                    Disposable.Create(() => UnityEngine.Object.Destroy(rt)).AddTo(this);
                }
                cam.targetTexture = targetRenderTextures[0];
            }
        }
        
        #endregion
    }
}
