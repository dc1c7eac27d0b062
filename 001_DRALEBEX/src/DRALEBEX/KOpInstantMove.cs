/*
 * Moves a target instantly by a vector from the parent. The movement component clamps the
 * destination, the target is placed there and pushed out of barriers, and Hit fires when the
 * clamped position falls short of the requested one.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KOpInstantMove : KInstantAction
    {
        public InstantMoveInfo Model;

        KernalEntity target;

        public KOpInstantMove() : base()
        {
            Model = new InstantMoveInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpInstantMove>(E_KActionType.KOpInstantMove, "即时移动");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as InstantMoveInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            SetParamValue(parent, Model.Target, out target);


            Vec3 moveDir;
            SetParamValue_Vec3(parent, Model.MoveDir, out moveDir);

            Vec3 sourcePos = target.Transform.position;

            Vec3 destPos = sourcePos + moveDir;

            // AdjustMovePos may shorten hitPos; without a movement component, the full destination
            // is used.
            Vec3 hitPos = destPos;
            if (target.KMove != null)
                target.KMove.AdjustMovePos(ref sourcePos, ref hitPos);


            target.Transform.position = hitPos;

            if(target.KMove != null)
                target.KMove.GetOutOfBarrier();

            // Compares against hitPos rather than the final position after GetOutOfBarrier. Any
            // shortfall with a squared length above kEpsilon counts as blocked and fires Hit.
            if ((destPos - hitPos).fastSqrMagnitude > LFixed.kEpsilon)
            {
                EventTiming((int)E_Execute.Hit);
            }


        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();
            switch ((E_Execute)id)
            {

                // Hit exposes the moved entity to children.
                case E_Execute.Hit:
                    rParam.O = target;
                    break;
            }
            return rParam;
        }


    }
}
