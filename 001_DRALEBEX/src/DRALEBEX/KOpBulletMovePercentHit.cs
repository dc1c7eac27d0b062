/*
 * Turns how far a projectile has flown, as a fraction, into an integer damage value. Start reads
 * the target and the move percent from the parent, computes HitValue once and fires event 1.
 * Children read id 1 for the target and id 2 for the value. The value is a*hitPercent+b, where a
 * and b come from the buff table's parameter string. hitPercent is the default unless
 * MoveDisHitPart selects a distance band.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    /// <summary>
    /// 弹道飞行距离百分比即时计算伤害
    /// </summary>
    public class KOpBulletMovePercentHit : KInstantAction
    {
        public BulletMovePercentHitActionInfo Model;
        private KernalEntity TargetInfo;
        private LFixed MovePercent;
        private int HitValue;


        public KOpBulletMovePercentHit()
        {
            Model = new BulletMovePercentHitActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpBulletMovePercentHit>(ActionType.O_BULLET_MOVE_PERCENT_HIT, "弹道飞行距离百分比即时计算伤害");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as BulletMovePercentHitActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.DescTarget, out TargetInfo);
            SetParamValue_Fixed(parent, Model.MovePercent, out MovePercent);
            CalculateHitValue();
            EventTiming(1);
        }
        /// <summary>
        /// Starts at 0.1. Only the band lookup below overwrites it, and Reset leaves it unchanged.
        /// </summary>
        private LFixed hitPercent = Fix.ToFix(0.1);
        private void CalculateHitValue()
        {
            // Clamps the percent into the range [0, 1]; for example, 1.3 becomes 1.
            if (MovePercent < LFixed.zero)
            {
                MovePercent = LFixed.zero;
            }
            else if (MovePercent > LFixed.one)
            {
                MovePercent = LFixed.one;
            }
            TBL.X_Buff.Data.Values values = null;
            TBL.X_Buff.Data.map.TryGetValue(Model.BuffId, out values);
            if (values != null && StringExt.Filled2(values.buff_param))
            {
                string scale = values.buff_param;
                if (StringExt.Filled(Model.MoveDisHitPart))
                {
                    bool match = false;
                    if (Model.MoveDisInfos != null && Model.MoveDisInfos.Count > 0)
                    {
                        // Bands are scanned in order, and the first one whose threshold [0] is at
                        // or below MovePercent supplies its value [1]. Example: bands (0.8,0.5),
                        // (0.4,0.3), (0,0.1) with a percent of 0.5 pick 0.3. Listing thresholds
                        // from high to low therefore picks the highest band reached.
                        for (int i = 0; i < Model.MoveDisInfos.Count; i++)
                        {
                            List<LFixed> model = Model.MoveDisInfos[i];
                            if (MovePercent >= model[0])
                            {
                                hitPercent = model[1];
                                match = true;
                                break;
                            }
                        }
                    }
                    // If no threshold is reached, the last band's value is used.
                    if (!match && Model.MoveDisInfos != null && Model.MoveDisInfos.Count > 0)
                    {
                        hitPercent = Model.MoveDisInfos[Model.MoveDisInfos.Count - 1][1];
                    }
                }
                // The parameter string is split on commas and its first two entries are read as a
                // and b, so it must hold at least two values. Example: "200,50" with hitPercent
                // 0.3 gives (int)(200*0.3+50) = 110.
                List<LFixed> list = KernalCache.Instance.SplitManager.GetListLFixed(scale, ',');
                LFixed a = list[0];
                LFixed b = list[1];
                HitValue = (int)(a * hitPercent + b);
            }
            else
            {
                // -1 is the result when the buff row is missing or its parameter string is empty.
                HitValue = -1;
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result;
            result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = TargetInfo;
                    break;
                case 2:
                    result = HitValue;
                    break;
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            TargetInfo = null;
            MovePercent = LFixed.zero;
            HitValue = 0;
        }
    }
}
