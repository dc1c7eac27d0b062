/*
 * Produces a rotation and fires timing 1 in Start. The start rotation comes from a vector
 * parameter, else from a rotation parameter, else from the default Rot. That rotation is turned by
 * a random whole angle drawn with RandInt between minus and plus the absolute Range. Children read
 * the result as a rotation (ID1) or as the rotated forward vector (ID2).
 */
namespace DRALEBEX
{
    /// <summary>
    /// 随机方向
    ///
    /// 该类基于一个起始方向（指定的向量或角度），加入一个随机浮动(-Model.Range ~ +Model.Range)作为最终方向
    /// </summary>
    public class KOpRandomDirection : KInstantAction
    {
        public RandomDirectionActionInfo Model;
        Rot randomRot;

        public KOpRandomDirection()
        {
            Model = new RandomDirectionActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRandomDirection>(E_KActionType.KOpRandomDirection, "根据一个方向和浮动范围，随机一个方向");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RandomDirectionActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            Rot tmpRot;
            if (StringExt.Filled(Model.StartVec))  // 如果指定了某方向的话 则用此方向
            {
                Vec3 vec3;
                SetParamValue_Vec3_Y0(parent, Model.StartVec, out vec3);
                // The vector is read with its y zeroed, and the rotation is built from x and z
                // alone.
                tmpRot = new Rot(vec3.x, vec3.z);
            }
            else if (StringExt.Filled(Model.StartRot)) // 如果指定了某角度的话 则用此角度
            {
                SetParamValue_Rot(parent, Model.StartRot, out tmpRot);
            }
            else
            {
                tmpRot = default(Rot);
            }

            var range = Model.Range > 0 ? Model.Range : -Model.Range; // 正负转换 得到一个正整数
            // For example, a start angle of 90 with a Range of -15 gives a range of 15, and a draw
            // of 10 yields a rotation of 100.
            var randomAngle = RandInt(-range, range); // 在 -range ~ range 之间随机一个随机值(角度)
            randomRot = new Rot(tmpRot.Angle + randomAngle);

            EventTiming(1);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case (int)PipConst.ReturnID.ID1:
                    param = randomRot;
                    break;
                case (int)PipConst.ReturnID.ID2:
                    param = randomRot * Vec3.forward;
                    break;
            }
            return param;
        }
    }
}
