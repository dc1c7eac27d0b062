using UnityEngine;
using DRALEBEX;
using UnityEngine.EventSystems;

/// <summary>
/// Keeps this object alive across scene loads; Unity applies this only to root objects.
/// </summary>
public class SetObjNotDestory : MonoBehaviour
{
	// Use this for initialization
	void Awake () 
	{
		Object.DontDestroyOnLoad(gameObject);

	}

}
