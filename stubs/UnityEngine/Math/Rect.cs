// Stand-in for UnityEngine's Rect (Unity engine).
namespace UnityEngine
{
    public partial struct Rect
    {
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;
        public Vector2 min => new Vector2(xMin, yMin);
        public Vector2 max => new Vector2(xMax, yMax);
        public Vector2 size => new Vector2(width, height);

        public void Set(float x, float y, float width, float height) => this = new Rect(x, y, width, height);

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new Rect(xmin, ymin, xmax - xmin, ymax - ymin);

        public static Vector2 PointToNormalized(Rect r, Vector2 p) => new Vector2(InverseLerp(r.xMin, r.xMax, p.x), InverseLerp(r.yMin, r.yMax, p.y));

        static float InverseLerp(float a, float b, float v) => a != b ? Mathf.Clamp01((v - a) / (b - a)) : 0f;
    }
}
