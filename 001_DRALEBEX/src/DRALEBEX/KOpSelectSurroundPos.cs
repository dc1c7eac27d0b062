/*
 * Picks a free position around a target entity in one step. It probes points at Model.Radius from
 * the target along the target's angle plus 180, plus 270 and plus 90, then along the angle itself,
 * and takes the first point whose probe circle meets no blocking static obstacle and no dynamic
 * rectangle, raising event 1. It then computes the horizontal angle from the caster to the chosen
 * point, or to the target itself when no point was free. The chosen point, the target's original
 * position, the caster and that angle are exposed as parameters 1 to 4.
 */
namespace DRALEBEX
{
    public class KOpSelectSurroundPos : KInstantAction
    {
        public SelectSurroundPosActionInfo Model;
        private KernalEntity mTarget;
        private Vec3 mPos;
        private Vec3 mOriginPos;
        private int mLookAtAngle;

        public KOpSelectSurroundPos()
        {
            Model = new SelectSurroundPosActionInfo();
            this.SetEditorInfo(Model);
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSelectSurroundPos>(E_KActionType.KOpSelectSurroundPos, "选择前后左右中可以放分身的位置"); }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SelectSurroundPosActionInfo;
        }


        //--------------------------------------
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Without a target parameter nothing is computed, and the parameters keep their
            // earlier values.
            if (!StringExt.Filled(Model.ParamID_Target))
            { return; }

            this.SetParamValue<KernalEntity>(parent, Model.ParamID_Target, out mTarget);

            CalculteNewPos();
        }

        void CalculteNewPos()
        {
            KLogicTransform t = mTarget.Transform;
            Vec3 oldP = mTarget.Transform.position;
            mOriginPos = oldP;

            KCircleInfo checker = KCircleInfo.Get();
            checker.radius = LFixed._06;

            //  270 荧幕上方
            //  0   荧幕右方
            //  180 荧幕左方
            //  90  荧幕下方

            LFixed roleRot = t.GetRot().Angle;
            // Angles wrap into 0..359 after the integer cast: a facing of 300 gives 30, 120 and
            // 210.
            int upRot = (int)(roleRot + 90) % 360;
            int leftRot = (int)(roleRot + 180) % 360;
            int bottomRot = (int)(roleRot + 270) % 360;

            // Only the first free direction is taken. Check updates oldP on success, so the
            // look-at angle below uses the chosen point.
            if (Check(checker, leftRot, ref oldP)) { }
            else if (Check(checker, bottomRot, ref oldP)) { }
            else if (Check(checker, upRot, ref oldP)) { }
            else if (Check(checker, (int)roleRot, ref oldP)) { }

            // 计算到主角的角度
            Vec3 dir = oldP - this.SkillInfo.Entity.Transform.position;
            // Height is zeroed before normalizing, so the angle is measured in the horizontal
            // plane.
            dir.y = LFixed.zero;
            dir.Normalize();
            mLookAtAngle = Vec3.CalAngle2(ref dir);

            checker.Release();
        }

        bool Check(KCircleInfo checker, int angle, ref Vec3 pos)
        {
            var phys = KPhys.Current;

            // The probe center is pos moved by Radius along the given angle; the probe circle
            // keeps the radius set by the caller.
            var forward = new Rot(angle) * Vec3.forward * Fix.ToFix(Model.Radius);
            var targetPos = pos + forward;
            checker.mLogicTransform.position = targetPos;
            checker.CalculatePoints();

            KPhys.ContentList cl = phys.Check(checker, null, false);
            var noCollisionWithStaticAndDyamic = 0;
            var myCamp = this.SkillInfo.Parent.Camp;
            for (int i = 0, imax = cl.Count; i < imax; i++)
            {
                var p = cl[i];
                switch (p.triggerType)
                {
                    case E_TriggerType.RECT_STATIC_IN:
                    case E_TriggerType.CIRCLE_STATIC_IN:
                        {
                            var t = p.Target;
                            if (null != t && null != t.Entity)
                            {
                                var e_tag = t.Tag;
                                // Static contacts tagged with the caster's camp do not block; this
                                // break only leaves the switch.
                                if (e_tag == myCamp)
                                {
                                    break;
                                }

                                if (e_tag == E_TagI.WALL || e_tag == E_TagI.OBSTACLE || e_tag == E_TagI.SUNKEN || e_tag == E_TagI.EDGE)
                                {
                                    noCollisionWithStaticAndDyamic++;
                                }
                            }
                        }
                        break;
                    case E_TriggerType.RECT_DYNAMIC_IN:
                        // Any dynamic rectangle contact blocks the spot, whatever its tag.
                        noCollisionWithStaticAndDyamic++;
                        break;
                    default:
                        break;
                }
            }
            // A spot is free only when no blocking contact was counted. It is then stored in mPos
            // and written back to the caller's position.
            if (0 == noCollisionWithStaticAndDyamic)
            {
                mPos = targetPos;
                pos = targetPos;
                EventTiming(1, null);
                checker.Release();
                return true;
            }

            return false;
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();

            switch (id)
            {
                case 1: ret = mPos; break;
                case 2: ret = mOriginPos; break;
                case 3: ret.O = SkillInfo.Entity; break;
                case 4: ret = mLookAtAngle; break;
                default:
                    break;
            }

            return ret;
        }
    }
}
