// Stand-in of the Unity engine's UI (UnityEngine.UI): a component that edits the mesh its Graphic builds.
namespace UnityEngine.UI
{
	public interface IMeshModifier
	{
		void ModifyMesh(VertexHelper verts);
	}
}
