// Stand-in for UnityEngine's Mesh and MeshFilter (Unity engine): vertex, normal and triangle arrays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class Mesh : Object
    {
        List<int[]> subMeshes = new List<int[]> { new int[0] };

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public int subMeshCount => subMeshes.Count;
        /// <summary>
        /// Neither setter checks indices; Unity rejects counts not divisible by three or
        /// out-of-range vertices.
        /// </summary>
        public int[] triangles { get => subMeshes.SelectMany(t => t).ToArray(); set => subMeshes = new List<int[]> { value.ToArray() }; }
        public int[] GetTriangles(int submesh) => subMeshes[submesh].ToArray();
        public void SetTriangles(int[] triangles, int submesh) => subMeshes[submesh] = triangles.ToArray();
    }

    public sealed partial class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
