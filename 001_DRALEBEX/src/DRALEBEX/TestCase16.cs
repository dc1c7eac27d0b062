/*
 * For each index i, copies the materials and mesh of vecPrefabs[i] onto the SkinnedMeshRenderer of
 * vecOrigin[i]. Both arrays are read at the same index, so vecPrefabs needs at least as many
 * entries as vecOrigin.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class TestCase16 : TestBase
    {
        public GameObject[] vecOrigin;
        public GameObject[] vecPrefabs;
        protected override void Do()
        {
            if (vecOrigin != null && vecPrefabs != null)
            {
                for (int i = 0; i < vecOrigin.Length; ++i)
                {
                    GameObject goOrigin = vecOrigin[i];
                    GameObject goPrefabs = vecPrefabs[i];
                    SkinnedMeshRenderer originSkinnedMeshRenderer = goOrigin.GetComponent<SkinnedMeshRenderer>();
                    Renderer prefabRenderer = goPrefabs.GetComponent<Renderer>();
                    MeshFilter prefabMeshFilter = goPrefabs.GetComponent<MeshFilter>();

                    originSkinnedMeshRenderer.materials = prefabRenderer.materials;
                    // A skinned prefab supplies both its shared mesh and its local bounds. Any
                    // other renderer supplies only the mesh from its MeshFilter, and the origin's
                    // bounds stay as they were.
                    if (prefabRenderer is SkinnedMeshRenderer)
                    {
                        SkinnedMeshRenderer sr = prefabRenderer as SkinnedMeshRenderer;
                        originSkinnedMeshRenderer.sharedMesh = sr.sharedMesh;
                        originSkinnedMeshRenderer.localBounds = sr.localBounds;
                    }
                    else
                    {
                        // Reading MeshFilter.mesh gives the prefab's own mesh instance rather than
                        // its shared asset.
                        originSkinnedMeshRenderer.sharedMesh = prefabMeshFilter.mesh;
                    }
                }
            }
        }
    }
}
