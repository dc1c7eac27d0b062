// Stand-in of the Unity engine: RaycastHit (what Physics.Raycast found).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		internal float distance;
		internal Collider collider;
	}
}
