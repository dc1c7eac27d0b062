// Stand-in of the Unity engine: the UnityEditor namespace. The game's player build has no editor; scripts that
// name the namespace in a using directive find it here, empty of anything they could call.
namespace UnityEditor
{
	internal static class EditorAbsent
	{
	}
}
