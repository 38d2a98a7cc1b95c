// Stand-in for TextMesh Pro's TextMeshPro, text geometry (TMP_TextInfo) and TMPro_EventManager (TextMesh Pro): each character is a quad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Center = 514 }

    public partial class TextMeshPro : TMP_Text { }

    public abstract partial class TMP_Text
    {
        public float fontSize { get; set; } = 36;
        public TextAlignmentOptions alignment { get; set; }
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();

        // Lays out one quad per character (fontSize/2 wide, fontSize high), a line per '\n', into one mesh.
        public void ForceMeshUpdate()
        {
            string s = text ?? "";
            var info = textInfo;
            info.characterCount = s.Length;
            info.characterInfo = new TMP_CharacterInfo[s.Length];
            var lines = new List<TMP_LineInfo> { new TMP_LineInfo() };
            var verts = new Vector3[s.Length * 4];
            // Every line starts at x = 0, and alignment is never read. TextMesh Pro instead places
            // each line by its alignment and sizes glyphs from font metrics.
            float w = fontSize / 2, x = 0;
            for (int i = 0; i < s.Length; i++)
            {
                float y = -fontSize * (lines.Count - 1);
                var bl = new Vector3(x, y); var tr = new Vector3(x + w, y + fontSize);
                verts[i * 4] = bl; verts[i * 4 + 1] = new Vector3(x, tr.y); verts[i * 4 + 2] = tr; verts[i * 4 + 3] = new Vector3(tr.x, y);
                info.characterInfo[i] = new TMP_CharacterInfo { bottomLeft = bl, topRight = tr, vertexIndex = i * 4, isVisible = !char.IsWhiteSpace(s[i]) };
                var line = lines[lines.Count - 1]; line.lastCharacterIndex = i; lines[lines.Count - 1] = line;
                x += w;
                if (s[i] == '\n' && i + 1 < s.Length) { lines.Add(new TMP_LineInfo { firstCharacterIndex = i + 1 }); x = 0; }
            }
            info.lineInfo = lines.ToArray();
            info.lineCount = s.Length == 0 ? 0 : lines.Count;
            var mesh = info.meshInfo.Length > 0 ? info.meshInfo[0].mesh : new Mesh();
            mesh.vertices = (Vector3[])verts.Clone();
            info.meshInfo = new[] { new TMP_MeshInfo { mesh = mesh, vertices = verts } };
            TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this);
        }

        /// <summary>
        /// Empty here, while TextMesh Pro uploads the given mesh for rendering.
        /// </summary>
        public void UpdateGeometry(Mesh mesh, int index) { }
    }

    public partial class TMP_TextInfo
    {
        public int characterCount, lineCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
        public TMP_MeshInfo[] meshInfo = new TMP_MeshInfo[0];
    }

    public partial struct TMP_CharacterInfo
    {
        public Vector3 bottomLeft, topRight;
        public bool isVisible;
        public int materialReferenceIndex, vertexIndex;
    }

    public partial struct TMP_LineInfo
    {
        public int firstCharacterIndex, lastCharacterIndex;
    }

    public partial struct TMP_MeshInfo
    {
        public Mesh mesh;
        public Vector3[] vertices;
    }

    public static partial class TMPro_EventManager
    {
        public static readonly FastAction<UnityEngine.Object> TEXT_CHANGED_EVENT = new FastAction<UnityEngine.Object>();
    }

    public partial class FastAction<A>
    {
        readonly List<Action<A>> actions = new List<Action<A>>();

        public void Add(Action<A> action) => actions.Add(action);
        public void Remove(Action<A> action) => actions.Remove(action);
        public void Call(A a) { foreach (var action in actions.ToArray()) action(a); }
    }
}
