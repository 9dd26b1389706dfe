// A small working replacement for the engine's standard-asset MeshCombineUtility: one mesh from the
// instances' submesh triangles, their vertices moved by their transforms. It always gives a plain
// triangle list, strips or not.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility {
    public struct MeshInstance {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public static Mesh Combine(MeshInstance[] combines, bool generateStrips){
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        foreach(MeshInstance combine in combines){
            foreach(int index in combine.mesh.GetTriangles(combine.subMeshIndex)){
                triangles.Add(vertices.Count + index);
            }
            foreach(Vector3 vertex in combine.mesh.vertices){
                vertices.Add(combine.transform.MultiplyPoint(vertex));
            }
        }
        Mesh mesh = new Mesh();
        mesh.name = "Combined mesh";
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        return mesh;
    }
}
