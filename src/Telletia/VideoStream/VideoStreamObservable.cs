/*
 * Extension methods that build StreamedImage pipelines with UniRx. The flip, portrait, crop and
 * aspect operators map every frame through Select to the matching StreamedImage method, so they
 * only change the region description and never the pixels. The BlitTo overloads fill in defaults
 * step by step (a single target repeated forever, a shader found by name, a new Material from a
 * shader, an enumerator from a sequence) until they reach a BlitVideoStreamObservable.
 * SubscribeAuto ties a subscription's lifetime to the observer that receives it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using Telletia.VideoStream.Observers;
using Telletia.VideoStream.Operators;

namespace Telletia.VideoStream {

    public static class VideoStreamObservable {
        
        /// <summary>
        /// Subscribe for IObserverVideoStream. auto as IDisposable.AddTo.
        /// </summary>
        public static IDisposable SubscribeAuto(this IObservable<StreamedImage> source, IObserverVideoStream observer) {
            return source.Subscribe(observer).AddTo(observer);
        }

        public static IObservable<StreamedImage> FlipVertical (this IObservable<StreamedImage> source) {
            return source.Select(si => si.FlipVertical());
        }

        public static IObservable<StreamedImage> FlipHorizontal (this IObservable<StreamedImage> source) {
            return source.Select(si => si.FlipHorizontal());
        }

        public static IObservable<StreamedImage> TogglePortrait (this IObservable<StreamedImage> source) {
            // Only the flag flips; Width and Height then swap, and later flips and crops act on
            // the other texture axes.
            return source.Select(si => new StreamedImage(si.Texture, si.Scale, si.Offset, !si.IsPortrait));
        }
        
        public static IObservable<StreamedImage> Crop (this IObservable<StreamedImage> source, Rect rect) {
            return source.Select(si => si.Crop(rect));
        }
        
        public static IObservable<StreamedImage> Crop(this IObservable<StreamedImage> source, RectOffset rectOffset) {
            return source.Select(si => si.Crop(rectOffset));
        }
        
        /// <summary>
        /// Infinite sequence of the same value, so a single render texture serves as the target for
        /// every frame; it must never be enumerated to its end.
        /// </summary>
        public static IEnumerable<T> RepeatForever<T>(T source) {
            while (true) {
                yield return source;
            }
        }
        
        public static IObservable<StreamedImage> BlitTo (this IObservable<StreamedImage> source, RenderTexture target) {
            return source.BlitTo(RepeatForever(target));
        }
        
        public static IObservable<StreamedImage> BlitTo (this IObservable<StreamedImage> source, RenderTexture target, Shader shader) {
            // Every call creates a new Material from the shader.
            return source.BlitTo(target, new Material(shader));
        }
        
        public static IObservable<StreamedImage> BlitTo (this IObservable<StreamedImage> source, RenderTexture target, Material material) {
            return source.BlitTo(RepeatForever(target), material);
        }
        
        public static IObservable<StreamedImage> BlitTo (this IObservable<StreamedImage> source, IEnumerable<RenderTexture> targets) {
            // The default shader is looked up by name each time this overload is called.
            return source.BlitTo(targets, Shader.Find("Hidden/TransformShader"));
        }
        
        public static IObservable<StreamedImage> BlitTo (this IObservable<StreamedImage> source, IEnumerable<RenderTexture> targets, Shader shader) {
            return source.BlitTo(targets, new Material(shader));
        }
        
        public static IObservable<StreamedImage> BlitTo (this IObservable<StreamedImage> source, IEnumerable<RenderTexture> targets, Material material) {
            // The enumerator is taken once, when BlitTo is called, not per subscription.
            return source.BlitTo(targets.GetEnumerator(), material);
        }
        
        public static IObservable<StreamedImage> BlitTo (this IObservable<StreamedImage> source, IEnumerator<RenderTexture> targets, Material material) {
            return new BlitVideoStreamObservable(source, targets, material);
        }

        public static IObservable<StreamedImage> SetAspect(this IObservable<StreamedImage> source, float width, float height, ScaleMode scaleMode = ScaleMode.ScaleAndCrop) {
            // Turns the pixel pair into a ratio, e.g. 16 and 9 give ≈ 1.778; a height of 0 yields
            // an infinite aspect by float division.
            return source.SetAspect(width / height, scaleMode);
        }

        public static IObservable<StreamedImage> SetAspect(this IObservable<StreamedImage> source, float aspect, ScaleMode scaleMode = ScaleMode.ScaleAndCrop) {
            // Each frame computes its region from its own size, so frames of different sizes each
            // get their own crop.
            return source.Select(si => si.SetAspect(aspect, scaleMode));
        }
    }
}
