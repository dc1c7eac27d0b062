using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// One opening animation of a part of a screen: a move of Obj from TransStartPos to
	/// TransEndPos (anchored positions) and/or a fade from StartAlpha to EndAlpha.
	/// </summary>
	public class UIPanelAnimationPrama
	{
		public Transform Obj;

		public bool TRANSPOSITION;
		public Vector3 TransStartPos;
		public Vector3 TransEndPos;
		public float TransCostTime;
		public float TransDelayTime;

		public bool ALPHA;
		public float StartAlpha;
		public float EndAlpha = 1f;
		public float AlphaCostTime;
		public float AlphaDelayTime;
	}
}
