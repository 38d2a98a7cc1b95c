/*
 * Immutable description of one video frame: a texture and the sub-region of it to show, given as a
 * normalized scale and offset, plus a portrait flag that swaps the displayed axes. Every transform
 * (flip, crop, aspect) returns a new instance that shares the same texture and only changes scale
 * and offset, so transforms can be chained without copying pixels. Intrinsic holds camera focal
 * length, principal point and distortion values, all zero by default.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Telletia.VideoStream {
    public class Intrinsic {
        public Vector2 focalLength     = Vector2.zero;
        public Vector2 principalPoint  = Vector2.zero;
        public Vector4 distortion      = Vector4.zero;
    }
    
    public class StreamedImage {
        public readonly Texture Texture;
        public readonly Vector2 Scale;
        public readonly Vector2 Offset;
        public readonly bool IsPortrait;
        
        public StreamedImage(Texture texture) : this(texture, Vector2.one, Vector2.zero, false) { }
        
        public StreamedImage(Texture texture, Vector2 scale, Vector2 offset, bool isPortrait = false) {
            Texture    = texture;
            Scale      = scale;
            Offset     = offset;
            IsPortrait = isPortrait;
        }
        
        /// <summary>
        /// Texture size along each texture axis times the absolute scale, e.g. a 1280-wide texture
        /// with scale.x of −0.5 gives 640.
        /// </summary>
        float _width { get { return Texture.width  * Mathf.Abs(Scale.x); } }
        float _height{ get { return Texture.height * Mathf.Abs(Scale.y); } }
        
        /// <summary>
        /// In portrait the displayed width is the texture-space height and vice versa.
        /// </summary>
        public float Width  { get { return IsPortrait ? _height : _width; } }
        public float Height { get { return IsPortrait ? _width  : _height; } }

        public StreamedImage FlipVertical () {
            return Flip(true, false);
        }

        public StreamedImage FlipHorizontal () {
            return Flip(false, true);
        }

        /// <summary>
        /// Flags are in display terms, so in portrait a vertical flip acts on texture x and a
        /// horizontal flip on texture y. Negating the scale and adding the old scale to the offset
        /// keeps the same range reversed, e.g. offset 0 and scale 1 become offset 1 and scale −1,
        /// still covering 0 to 1.
        /// </summary>
        public StreamedImage Flip(bool vertical, bool horizontal) {
            var scale = Scale;
            var offset = Offset;
            if ((!IsPortrait && horizontal) || ( IsPortrait && vertical)) {
                offset.x += scale.x;
                scale.x *= -1;
            }
            
            if ((!IsPortrait && vertical) || ( IsPortrait && horizontal)) {
                offset.y += scale.y;
                scale.y *= -1;
            }

            return new StreamedImage(Texture, scale, offset, IsPortrait);
        }
        
        /// <summary>
        /// The rect is in normalized coordinates of the current region and is composed with it:
        /// offset grows by scale×min and scale is multiplied by size. From scale (1,1) and offset
        /// 0, the rect (0.25, 0, 0.5, 1) gives offset (0.25, 0) and scale (0.5, 1).
        /// </summary>
        public StreamedImage Crop (Rect rect) {
            var scale  = Scale;
            var offset = Offset;
            offset += Vector2.Scale(scale, rect.min);
            scale  = Vector2.Scale(scale, rect.size);
            return new StreamedImage(Texture, scale, offset, IsPortrait);
        }

        /// <summary>
        /// Pixel margins become fractions of the displayed size, e.g. width 1000 with left and
        /// right of 100 each gives x 0.1 and width 0.8; the y start comes from the bottom margin.
        /// </summary>
        public StreamedImage Crop(RectOffset rectOffset) {
            float w = Width;
            float h = Height;
            var rect = new Rect(rectOffset.left   / w, rectOffset.bottom / h, 
                                (w - rectOffset.horizontal) / w, (h - rectOffset.vertical) / h);
            return Crop(rect);
        }
        
        /// <summary>
        /// Builds a centered rect whose width is aspect ÷ imageAspect and height is imageAspect ÷
        /// aspect, then sets one axis back to full depending on the mode. For a 1600×900 image
        /// (aspect ≈ 1.778) and target 1, the width is 0.5625 and the height ≈ 1.778. ScaleAndCrop
        /// keeps the full height and x = 0.21875, a centered horizontal crop. ScaleToFit keeps the
        /// full width with y ≈ −0.389, reaching past the texture vertically. StretchToFill shows
        /// the whole texture.
        /// </summary>
        public StreamedImage SetAspect (float aspect, ScaleMode scaleMode = ScaleMode.ScaleAndCrop) {
            float w = Width;
            float h = Height;
            float imageAspect = w / h;
            Rect rect = new Rect(0, 0, 1, 1);
            rect.width = aspect / imageAspect;
            rect.height = imageAspect / aspect;
            rect.x = (1 - rect.width) / 2;
            rect.y = (1 - rect.height) / 2;

            switch (scaleMode) {
                /* Fit given area */
                case ScaleMode.StretchToFill: rect.Set(0, 0, 1, 1); break;
                /* Minimize area within given area; some cropping can be included */
                case ScaleMode.ScaleAndCrop:
                    if (imageAspect < aspect) {
                        rect.x = 0;
                        rect.width = 1;
                    } else {
                        rect.y = 0;
                        rect.height = 1;
                    }
                    break;
                /* Maximize area within given area without cropping */
                case ScaleMode.ScaleToFit:
                    if (imageAspect < aspect) {
                        rect.y = 0;
                        rect.height = 1;
                    } else {
                        rect.x = 0;
                        rect.width = 1;
                    }
                    break;
            }

            return Crop (rect);
        }
    }
}
