
/*
 * Moves a target position, taken from a parent parameter, along the line from the owner to it by
 * OffsetDistance. It then raises event 1 and exposes the result as parameter 1.
 */
namespace DRALEBEX
{
    public class KOpAdjustSkillTargetPos : KBaseAction
    {
        public AdjustSkillTargetPosActionInfo Model;
        private Vec3 mOriginPos;
        private Vec3 mDestPos;

        public KOpAdjustSkillTargetPos()
        {
            Model = new AdjustSkillTargetPosActionInfo(); SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAdjustSkillTargetPos>(E_KActionType.KOpAdjustSkillTargetPos, "调整技能目标位置");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AdjustSkillTargetPosActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.SetParamValue_Vec3(parent, Model.ParamID, out mOriginPos);
            this.CalculatePos();
            EventTiming(1);
        }


        private void CalculatePos()
        {
            mDestPos = mOriginPos;
            // A positive offset pushes the point past the target, a negative one pulls it back
            // toward the owner, and 0 keeps the target.
            if (Model.OffsetDistance != 0)
            {
                Vec3 ownerPos = SkillInfo.Entity.Transform.position;
                Vec3 dir = mOriginPos - ownerPos;
                if (Model.OffsetDistance < 0)//如果偏移量是负数，看看目标距离够不够负偏移量
                {
                    var distance = dir.fastMagnitude;
                    // A target 5 away with an offset of -2 is pulled back. With -6 it is left in
                    // place, since 5 - 6 < 0.
                    if (distance + Model.OffsetDistance < 0)//如果自身到目标的距离小于负偏移量的话
                    {
                        return;//不做偏移处理。
                    }
                }
                dir.Normalize();
                // The height is dropped after normalising, so only the horizontal part of the
                // direction moves the point.
                dir.y = 0;
                mDestPos += dir * Model.OffsetDistance;
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result = mDestPos;
                    break;
            }
            return result;
        }
    }
}
