/*
 * Moves an entity along a Bezier point list by distance travelled. Set binds the list, the
 * entity's transform and its move component, and Reset swaps the path while keeping them. Each
 * CalLogicTransPos call adds speed times t to the distance and turns it into progress clamped to
 * 0..1. The sampled point then sets the x/z position and heading.
 */
namespace DRALEBEX
{
	public class KTrackUtil
	{
		public bool Pause;
		
		public bool IsArrive;
		
		private LFixed mPathDistance = LFixed.zero;
		
		public KBezierPointList mPointList;
		
		private KLogicTransform mLogicTransform;
		
		private KMoveComponent mMove;
		
		private KBezierPointRecord mRecord = new KBezierPointRecord();
		
		private LFixed mCurPr = LFixed.zero;
		
		private static readonly LFixed LerpTime = Fix.ToFix(0.3);
		
		public KTrackUtil()
		{
		}

		public void Set(KBezierPointList list, KernalEntity ge, LFixed pathDs)
		{
			IsArrive = false;
			mCurPr = LFixed.zero;
			MoveTotalDis = LFixed.zero;
			mPointList = list;
			mPathDistance = pathDs;
			mLogicTransform = ge.Transform;
			mMove = ge.KMove;
		}

		public void Reset(KBezierPointList list, LFixed pathDs)
		{
			mPointList = list;
			mPathDistance = pathDs;
			MoveTotalDis = LFixed.zero;
			Pause = false;
			IsArrive = false;
			mCurPr = LFixed.zero;
		}

		public LFixed MoveTotalDis { get; private set; }

		public void CalLogicTransPos(LFixed speed, LFixed t, ref LFixed pr, ref LFixed curDs)
		{
			if (Pause)
			{
				return;
			}
			LFixed @lFixed = speed * t;
			MoveTotalDis += @lFixed;
			if (MoveTotalDis < LFixed.zero)
			{
				MoveTotalDis = LFixed.zero;
			}
			curDs = @lFixed;
			// Example: a path length of 10 with 12 travelled gives 1.2, which is clamped to 1, so
			// the entity rests on the last point.
			pr = MoveTotalDis / mPathDistance;
			pr = LFixed.Clamp(pr, LFixed.zero, LFixed.one);
			mCurPr = pr;
			mPointList.GetPointRecord(pr, mRecord);
			mLogicTransform.position = new Vec3(mRecord.X, mLogicTransform.position.y, mRecord.Z);
			mLogicTransform.Angle = (short)mRecord.A;
			if (mMove != null)
			{
				mMove.AngleInfo.SetMoveAngle((int)mRecord.A);
			}
		}
	}
}
