// Stand-in for PigeonCoopToolkit's (Better Trails) TrailRenderer_Base: the trail component the game looks up on effect objects; it draws nothing here.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class TrailRenderer_Base : MonoBehaviour
	{
	}
}
