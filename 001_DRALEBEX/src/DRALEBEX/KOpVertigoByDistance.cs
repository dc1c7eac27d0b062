/*
 * Adds a stun buff whose duration depends on a distance passed from the parent action. Start looks
 * up Model.BuffID in the buff table and returns without adding anything if the ID is absent. It
 * derives inputs for HurtFomula.F_2 from the maximum stun time, the maximum range and the buff's
 * base during, then scales the result down. It adds the buff to the resolved target, and
 * AfterAddBuff overwrites the buff's duration with that value. The action finishes on its first
 * update.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KOpVertigoByDistance : KBaseAction
    {
        public VertigoByDistanceActionInfo Model;

        private LFixed mDestDuring;
        private System.Action<KOpBuff> mAfterAddBuff;

        public KOpVertigoByDistance()
        {

            Model = new VertigoByDistanceActionInfo();
            this.SetEditorInfo(Model);
            // The callback delegate is created once and passed to every AddBuff call.
            mAfterAddBuff = AfterAddBuff;
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as VertigoByDistanceActionInfo;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpVertigoByDistance>(ActionIndex.VERTIGO_BY_DISTANGE, "根据距离来添加眩晕效果");
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            #region 计算 在移动距离下buffduring 应为多少
            //当前施法实体
            KernalEntityModel user = SkillInfo.Parent;
            LFixed curMaxVertigoTime = Model.MaxVertigoTime;
            int ID_VertigoBuff = Model.BuffID;
            //根据BUFFID 获取 Buff数据配置
            System.Collections.Generic.Dictionary<int, TBL.X_Buff.Data.Values> vertigoTimeMap = TBL.X_Buff.Data.map;
            TBL.X_Buff.Data.Values vertigoVal;
            if (!vertigoTimeMap.TryGetValue(ID_VertigoBuff, out vertigoVal))
                return;


            //眩晕Buff时长参数
            TBL.X_Buff.Data.Values vertigoBuffConf = vertigoVal;
            //眩晕Buff基础时长参数
            LFixed bufferTimeParams = Fix.ToFix(vertigoBuffConf.during);

            //计算最大眩晕时长
            LFixed maxVertigoTime = curMaxVertigoTime + bufferTimeParams;

            //effectTimeRatio 计算出时间占指定距离的百分比
            LFixed effectTimeRatio = curMaxVertigoTime / Model.MaxRange;

            LFixed e = bufferTimeParams;
            LFixed t = LFixed.zero;
            SetParamValue_Fixed(parent, Model.ID_MoveDis, out t);

            // F_2 receives the moved distance t, the base during e, the per-distance ratio and the
            // cap; the formula itself lives in HurtFomula.
            mDestDuring = HurtFomula.F_2(t, e, effectTimeRatio, maxVertigoTime);
            //眩晕的Buff时间自身除以1000
            mDestDuring = (LFixed)mDestDuring / LFixed._1000;
            KernalEntity target = null;
            this.SetParamValue(parent, Model.ID_Target, out target);
            // The duration is applied through the callback, after the buff has been created.
            AddBuff(Model.BuffID, target, null, mAfterAddBuff, true);

            #endregion
        }

        private void AfterAddBuff(KOpBuff buff)
        {
            buff.SetBuffDuring(mDestDuring);
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
