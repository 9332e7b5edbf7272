/*
 * Turns a mesh inside out at start by flipping its normals and triangle winding, then hands the
 * result to the MeshCollider. This lets the inside surface render and collide.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour
{
    private void Start()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            // Reading .mesh gives this object its own mesh copy, so other objects that share the
            // original mesh are unchanged.
            Mesh mesh = meshFilter.mesh;
            Vector3[] normals = (Vector3[])mesh.normals.Clone();
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = -normals[i];
            }
            mesh.normals = normals;
            for (int j = 0; j < mesh.subMeshCount; j++)
            {
                int[] indices = mesh.GetTriangles(j);
                // Swapping the first two indices reverses each triangle's winding, for example
                // (0,1,2) to (1,0,2), which flips the side that faces outward.
                for (int k = 0; k < indices.Length; k += 3)
                {
                    int first = indices[k];
                    indices[k] = indices[k + 1];
                    indices[k + 1] = first;
                }
                mesh.SetTriangles(indices, j);
            }
        }
        // The collider gets the flipped mesh so collisions match the rendered inner surface.
        GetComponent<MeshCollider>().sharedMesh = meshFilter.mesh;
    }
}
