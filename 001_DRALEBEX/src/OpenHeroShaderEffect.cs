/*
 * At Start, enables four global shader keywords and sets _SGameShadowParams to the forward vector
 * of the first directional light from Light.GetLights, or to a fixed vector if there is none.
 */
using UnityEngine;

public class OpenHeroShaderEffect : MonoBehaviour {
	
	void Start ()
	{
		Shader.EnableKeyword ("_SGAME_HEROSHOW_SHADOW_ON");
		Shader.EnableKeyword ("_NOISETEX_ON");
		Shader.EnableKeyword ("_NORMALMAP_ON");
		Shader.EnableKeyword ("_REFLECTTEX_ON");

		var flights = Light.GetLights (LightType.Directional, 0);
		if( flights.Length > 0 )
		{
			var flight = flights[0];

			Shader.SetGlobalVector ("_SGameShadowParams", flight.transform.forward );
		}
		else
		{
			Shader.SetGlobalVector ("_SGameShadowParams", new Vector3 (-0.3f, -0.4f, 0.9f));
		}
    }
	
}
