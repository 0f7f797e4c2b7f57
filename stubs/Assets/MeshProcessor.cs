// Outline asset stand-in: prepares a mesh for an outline drawn by pushing each vertex out along its
// normal. The new mesh keeps the vertices and triangles; each normal is the average of the normals
// of all vertices at the same position, so the pushed-out copies of a hard edge stay joined.
using System.Collections.Generic;
using UnityEngine;

public static class MeshProcessor
{
    public static Mesh processForOutlineMesh(Mesh mesh)
    {
        Vector3[] vertices = mesh.vertices;
        Vector3[] normals = mesh.normals;
        if (normals.Length != vertices.Length)
        {
            mesh.RecalculateNormals();
            normals = mesh.normals;
        }
        var sums = new Dictionary<Vector3, Vector3>();
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 sum;
            sums.TryGetValue(vertices[i], out sum);
            sums[vertices[i]] = sum + normals[i];
        }
        var averaged = new Vector3[vertices.Length];
        for (int i = 0; i < vertices.Length; i++) averaged[i] = sums[vertices[i]].normalized;
        return new Mesh { name = mesh.name + " outline", vertices = vertices, triangles = mesh.triangles, normals = averaged };
    }
}
