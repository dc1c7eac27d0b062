/*
 * Unity component for a scene object; its Start method is empty.
 */
namespace DRALEBEX
{
	using UnityEngine;

	public class InitScene : MonoBehaviour {
	
	    void Start() {
		
	    }
	
	}
}
