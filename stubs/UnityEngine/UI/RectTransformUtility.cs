// Stand-in for UnityEngine's RectTransformUtility (Unity UI).
// Screen space is world x/y: the camera argument is not used, as for an overlay canvas (null camera).
namespace UnityEngine
{
    public static partial class RectTransformUtility
    {
        // Meets the line through the screen point along +z with the plane of the rectangle.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, 0f);
            var normal = rect.rotation * Vector3.forward;
            if (Mathf.Abs(normal.z) < 1e-6f) return false;
            var p = rect.position;
            worldPoint.z = ((p.x - screenPoint.x) * normal.x + (p.y - screenPoint.y) * normal.y) / normal.z + p.z;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var world)) return false;
            var local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var p)) return false;
            var r = rect.rect;
            return p.x >= r.xMin && p.x < r.xMax && p.y >= r.yMin && p.y < r.yMax;
        }

        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;
    }
}
