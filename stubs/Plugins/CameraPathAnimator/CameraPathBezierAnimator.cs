// Stand-in for Camera Path Animator's CameraPathBezierAnimator: the path component the game keeps a list of; it moves nothing here.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
}
