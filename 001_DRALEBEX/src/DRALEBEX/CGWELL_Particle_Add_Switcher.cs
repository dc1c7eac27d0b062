/*
 * Turns the three inspector toggles into shader keywords on the material of each listed renderer.
 * A set flag enables its keyword and a clear flag disables it. After the first Start the component
 * removes itself.
 */
using UnityEngine;

namespace DRALEBEX
{
public class CGWELL_Particle_Add_Switcher : MonoBehaviour
{
	public bool MIRROR_ON;
	public bool SCALE_ON;
	public bool BILLBOARD;
    public Renderer[] renderers;
	
	void Start()
	{
        if (renderers != null)
        {
            for(int i = 0, cnt = renderers.Length; i < cnt; ++i) 
            {
                var renderer = renderers[i];
                Material mat = renderer.material;
                if (MIRROR_ON){mat.EnableKeyword ("MIRROR_ON");}else {mat.DisableKeyword ("MIRROR_ON");}
                if (SCALE_ON){mat.EnableKeyword ("SCALE_ON");}else {mat.DisableKeyword ("SCALE_ON");}
                if (BILLBOARD){mat.EnableKeyword ("BILLBOARD");}else {mat.DisableKeyword ("BILLBOARD");}
            }
        }
		Destroy(this);
	}
}
}
