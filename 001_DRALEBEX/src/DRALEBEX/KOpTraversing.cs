/*
 * Lets the target entity pass through low walls or obstacles for Model.Time. Start resolves the
 * target and sets its obstacle level to OBSTACLE when SunkfenceCanStop is set, or SUNKEN
 * otherwise. It then starts a timeout whose callback sets isOver, and the next UpdateSelf
 * finishes. OnBeforeReset cancels any pending timeout. Reset restores obstacle level NONE and
 * pushes the entity out of any barrier it ended inside.
 */
using UnityEngine;


namespace DRALEBEX
{
    /// <summary>
    /// 穿越
    /// </summary>
    public class KOpTraversing : KBaseAction
    {
        public TraversingActionInfo Model;
        KernalEntity mTarget;
        int mTimeOverInfo = 0;
        private System.Action<ITimerContext> mTimeOver;
        private bool isOver = false;
        #region 基础操作

        public KOpTraversing()
        {

            Model = new TraversingActionInfo();
            this.SetEditorInfo(Model);
            // Storing the method group as a delegate once lets every SetTimeout reuse it instead
            // of allocating a new delegate per call.
            mTimeOver = TimeOver;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpTraversing>(ActionIndex.TRAVERSING, "穿越原子，让人穿过矮墙或障碍");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as TraversingActionInfo;

        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            InitParam(prevNode);
            if(Model.SunkfenceCanStop)
            {
                mTarget.KMove.SetObstacleLevel(KPhys.ObstacleLevel.OBSTACLE);
            }
            else
            {
                mTarget.KMove.SetObstacleLevel(KPhys.ObstacleLevel.SUNKEN);
            }
            
            mTimeOverInfo = SetTimeout(mTimeOver, Model.Time);
        }

        private void InitParam(KBaseAction parent)
        {
            KernalEntity target;
            this.SetParamValue(parent, Model.Target, out target);
            mTarget = target;
            
        }

        private void TimeOver(ITimerContext ti)
        {
            isOver = true;
            // -1 marks that no timeout is pending any more.
            mTimeOverInfo = -1;
        }

        protected override void OnBeforeReset()
        {
            RemoveTimeout(mTimeOverInfo);
            mTimeOverInfo = -1;
        }

        protected override void Reset()
        {
            base.Reset();
            mTarget.KMove.SetObstacleLevel(KPhys.ObstacleLevel.NONE);
            // The entity is pushed out after the level returns to NONE, so it is not left inside
            // an obstacle it was allowed to cross.
            mTarget.KMove.GetOutOfBarrier();
            isOver = false;
        }

        protected override KActionResult UpdateSelf()
        {
            if (isOver)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }
        #endregion

    }

}
