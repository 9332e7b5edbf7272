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
        MeshFilter component = (MeshFilter)base.GetComponent(typeof(MeshFilter));
        if (component != null)
        {
            // Reading .mesh gives this object its own mesh copy, so other objects that share the
            // original mesh are unchanged.
            Mesh mesh = component.mesh;
            Vector3[] array = (Vector3[])mesh.normals.Clone();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = -array[i];
            }
            mesh.normals = array;
            for (int j = 0; j < mesh.subMeshCount; j++)
            {
                int[] indices = mesh.GetTriangles(j);
                // Swapping the first two indices reverses each triangle's winding, for example
                // (0,1,2) to (1,0,2), which flips the side that faces outward.
                for (int k = 0; k < indices.Length; k += 3)
                {
                    int x = indices[k];
                    indices[k] = indices[k + 1];
                    indices[k + 1] = x;
                }
                mesh.SetTriangles(indices, j);
            }
        }
        // The collider gets the flipped mesh so collisions match the rendered inner surface.
        GetComponent<MeshCollider>().sharedMesh = component.mesh;
    }
}
