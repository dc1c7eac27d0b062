/*
 * On Awake, sets every material on this object's renderers and its children's renderers to one
 * serialized render queue. Reading Renderer.materials gives per-renderer instances, so shared
 * materials are not changed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameRenderQueue : MonoBehaviour
{

    Renderer[] rendererArray;

	[SerializeField]
	int renderQueue = 3100;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        rendererArray = GetComponentsInChildren<Renderer>();
		if (rendererArray == null)
		{
			return;
		}

        for (int j = 0; j < rendererArray.Length; ++j)
        {
            Renderer entityRenderer = rendererArray[j];
            foreach (Material entityMaterial in entityRenderer.materials)
            {
				entityMaterial.renderQueue = renderQueue;
            }
        }
    }
}
