/*
 * Enables four shader keywords at start and sets _SGameShadowParams from the forward vector of the
 * first directional light. OnGUI buttons then toggle three of those keywords.
 */
using UnityEngine;

public class TestCase20 : MonoBehaviour
{
    /// Use this for initialization
    void Start()
    {
        Shader.EnableKeyword("_SGAME_HEROSHOW_SHADOW_ON");
        Shader.EnableKeyword("_NOISETEX_ON");
        Shader.EnableKeyword("_NORMALMAP_ON");
        Shader.EnableKeyword("_REFLECTTEX_ON");
        //获得场景主光并设置全局阴影参数
        Light[] lights = Light.GetLights(LightType.Directional, 0);
        Light light = lights[0];
        Shader.SetGlobalVector("_SGameShadowParams", light.transform.forward);
    }

    int i;
    int k;
    int j;
    void OnGUI()
    {
        if (GUI.Button(new Rect(0f, 60, 120, 30), "_NOISETEX_ON"))
        {
            // Each counter starts at 0 with its keyword on. The first press makes it 1 (odd),
            // which disables the keyword, and the second makes it 2 (even), which enables it
            // again.
            i++;
            if (i % 2 == 0) Shader.EnableKeyword("_NOISETEX_ON"); else Shader.DisableKeyword("_NOISETEX_ON");
        }

        if (GUI.Button(new Rect(0f, 140, 120, 30), "_NORMALMAP_ON"))
        {
            j++;
            if (j % 2 == 0) Shader.EnableKeyword("_NORMALMAP_ON"); else Shader.DisableKeyword("_NORMALMAP_ON");
        }

        if (GUI.Button(new Rect(0f, 220, 120, 30), "_REFLECTTEX_ON"))
        {
            k++;
            if (k % 2 == 0) Shader.EnableKeyword("_REFLECTTEX_ON"); else Shader.DisableKeyword("_REFLECTTEX_ON");
        }
    }
}
