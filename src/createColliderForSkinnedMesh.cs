/*
 * Bakes the skinned mesh's pose at Start into a new mesh for the sibling MeshCollider. Both
 * components must be on this object.
 */
using UnityEngine;

public class createColliderForSkinnedMesh : MonoBehaviour
{
    SkinnedMeshRenderer mySkinnedMeshRenderer;
    MeshCollider myMeshCollider;


    void Start()
    {
        mySkinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        myMeshCollider = GetComponent<MeshCollider>();

        UpdateCollider();
    }


    void UpdateCollider()
    {
        Mesh colliderMesh = new Mesh();
        mySkinnedMeshRenderer.BakeMesh(colliderMesh);
        // Clearing sharedMesh first makes the collider rebuild from the newly assigned mesh.
        myMeshCollider.sharedMesh = null;
        myMeshCollider.sharedMesh = colliderMesh;
    }

}
