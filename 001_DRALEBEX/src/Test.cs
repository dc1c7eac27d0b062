/*
 * Toggles four global shader keywords with the space key, and passes the first directional light's
 * forward direction to shaders as a global vector.
 */
using UnityEngine;

public class Test : MonoBehaviour 
{
    int i = 0;
    void Start()
    {
        Shader.EnableKeyword("_SGAME_HEROSHOW_SHADOW_ON");
        Shader.EnableKeyword("_NOISETEX_ON");
        Shader.EnableKeyword("_NORMALMAP_ON");
        Shader.EnableKeyword("_REFLECTTEX_ON");
        Light[] lights = Light.GetLights(LightType.Directional, 0);
        // Throws if no directional light is found, since the array is indexed at 0.
        Light li = lights[0];
        Shader.SetGlobalVector("_SGameShadowParams", li.transform.forward);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            ++i;
            // The keywords start enabled, so the first press (i = 1) disables them and the second
            // enables them again.
            if (i % 2== 0)
            {
                Shader.EnableKeyword("_SGAME_HEROSHOW_SHADOW_ON");
                Shader.EnableKeyword("_NOISETEX_ON");
                Shader.EnableKeyword("_NORMALMAP_ON");
                Shader.EnableKeyword("_REFLECTTEX_ON");

                Debug.Log("Enabled");
            }
            else
            {
                Shader.DisableKeyword("_SGAME_HEROSHOW_SHADOW_ON");
                Shader.DisableKeyword("_NOISETEX_ON");
                Shader.DisableKeyword("_NORMALMAP_ON");
                Shader.DisableKeyword("_REFLECTTEX_ON");

                Debug.Log("Disable");
            }
        }
    }
}
