/*
 * Stream operator that copies every incoming frame into a RenderTexture through a material. Each
 * subscription wraps its observer in a Blit, which takes the next target from the shared
 * enumerator and passes the frame's offset and scale to the material as _TextureTransform. The
 * Blit then draws the frame into the target and emits a new StreamedImage wrapping it. Completion
 * and errors are forwarded, and then the subscription is disposed.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using UniRx;

namespace Telletia.VideoStream.Operators
{
    public class BlitVideoStreamObservable : UniRx.Operators.OperatorObservableBase<StreamedImage> 
    {
        readonly IObservable<StreamedImage> source;
        /// <summary>
        /// The observable holds a single enumerator, so every subscriber advances the same
        /// sequence. For example, an enumerator yielding A, B, A, B... writes frames alternately
        /// into those two textures.
        /// </summary>
        readonly IEnumerator<RenderTexture> targets;
        public readonly Material material;

        /// <summary>
        /// Passes on whether the source must be subscribed on the current thread, as UniRx
        /// operators do.
        /// </summary>
        public BlitVideoStreamObservable(IObservable<StreamedImage> source, IEnumerator<RenderTexture> targets, Material material)
            : base(source.IsRequiredSubscribeOnCurrentThread())
        {
            this.source = source;
            this.targets = targets;
            this.material = material;
        }

        protected override IDisposable SubscribeCore(IObserver<StreamedImage> observer, IDisposable cancel)
        {
            return source.Subscribe(new Blit(this, observer, cancel));
        }

        private class Blit : UniRx.Operators.OperatorObserverBase<StreamedImage, StreamedImage>
        {
            BlitVideoStreamObservable parent;
            readonly int propertyId;
            public Blit(BlitVideoStreamObservable parent, IObserver<StreamedImage> observer, IDisposable cancel)
                : base(observer, cancel)
            {
                this.parent = parent;
                propertyId = Shader.PropertyToID("_TextureTransform");
            }

            RenderTexture nextTarget
            {
                get
                {
                    parent.targets.MoveNext();
                    return parent.targets.Current;
                }
            }

            public override void OnNext(StreamedImage value)
            {
                var target = nextTarget;
                var material = parent.material;

                // Offset becomes the translation and Scale the scale. For example, scale (-1, 1)
                // and offset (1, 0) map u to 1 - u, which is a horizontal flip.
                var textureTransform = Matrix4x4.TRS(value.Offset, Quaternion.identity, value.Scale);
                material.SetMatrix(propertyId, textureTransform);

                // The previous contents are not needed, because Blit overwrites the whole target.
                target.DiscardContents();

                var sourceTexture = value.Texture;
                Graphics.Blit(sourceTexture, target, material);

                observer.OnNext(new StreamedImage(target));
            }

            public override void OnError(Exception error)
            {
                // The finally block disposes the source subscription even if the downstream
                // observer throws.
                try { observer.OnError(error); } finally { base.Dispose(); }
            }

            public override void OnCompleted()
            {
                try { observer.OnCompleted(); } finally { base.Dispose(); }
            }
        }
    }
}
