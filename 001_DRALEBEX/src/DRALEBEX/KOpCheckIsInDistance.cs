/*
 * Checks once whether a second entity lies within CheckDistance of a first and, if it does,
 * branches on team: ACTION_KERNAL_EVENT for the same team, FINISH_KERNAL_EVENT otherwise. The
 * first entity comes from SelfDesc. The second comes from DescTarget, replaced by the entity of an
 * EventHeroHurtData param when one is set, which also supplies the hurt value. Parent params can
 * also be passed on to children under new ids through the inherit and spread lists.
 */
using System.Collections.Generic;
using UnityEngine;


namespace DRALEBEX
{
    public class KOpCheckIsInDistance : KInstantAction
    {
        public CheckIsInDistanceInfo Model;

        private KernalEntity mDescTarget;

        private KernalEntity casterEntity;

        private LFixed hurtValue;

        /// <summary>
        /// Maps child param ids to values taken from the parent; these take priority over the
        /// built-in ids 1 and 2.
        /// </summary>
        protected Dictionary<int, CommonActionParam> actionParamDic = new Dictionary<int, CommonActionParam>();


        public KOpCheckIsInDistance()
        {
            Model = new CheckIsInDistanceInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCheckIsInDistance>(E_KActionType.KOpCheckIsInDistance, "检测两者是否在距离内");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CheckIsInDistanceInfo;
        }



        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Param copying runs before the early returns, so children see the inherited values
            // even when no event fires.
            InitParam(parent);

            if (Model.SelfDesc.Filled())
            {
                SetParamValue(parent, Model.SelfDesc, out casterEntity);
            }
            // Without a first entity, nothing else is read.
            if (casterEntity == null)
            {
                return;
            }
            if (Model.DescTarget.Filled())
            {
                SetParamValue(parent, Model.DescTarget, out mDescTarget);
            }
            // Read after DescTarget, so the hurt data's entity wins when both fields are filled.
            if (Model.EventHeroHurtData.Filled())
            {
                EventHeroHurtData outData;
                SetParamValue(parent, Model.EventHeroHurtData, out outData);
                mDescTarget = outData.entity;
                hurtValue = outData.value;
            }
            // Comparing an entity with itself fires nothing.
            if (mDescTarget == casterEntity || mDescTarget == null)
            {
                return;
            }

            // A CheckDistance of zero or less turns the check off, so no event fires.
            if (Model.CheckDistance > LFixed.zero)
            {
                Vec3 casterPos = casterEntity.Transform.position;
                Vec3 seonrPos = mDescTarget.Transform.position;

                // Full 3D distance with height included: with CheckDistance 5, points 3 apart
                // horizontally and 4 apart vertically are exactly 5 apart and count as in range.
                LFixed distance = Vec3.Distance(casterPos, seonrPos);

                if (distance <= Model.CheckDistance)
                {
                    // Out of range, or a missing model on either side, fires nothing.
                    if (casterEntity.Model == null || mDescTarget.Model == null)
                    {
                        return;
                    }

                    if (casterEntity.Model.TeamID == mDescTarget.Model.TeamID)
                    {
                        EventTiming((int)E_TimingFrame.ACTION_KERNAL_EVENT, null);
                    }
                    else
                    {
                        EventTiming((int)E_TimingFrame.FINISH_KERNAL_EVENT, null);
                    }
                }
            }
        }

        private void InitParam(KBaseAction parent)
        {
            if (Model.InheritParamList.Filled() && Model.SpreadParamList.Filled())
            {
                // The lists pair up by position and stop at the shorter one. An entry whose spread
                // item is not an integer is skipped, and a repeated spread id keeps the later
                // value. Example: spread entries 3 and 4 expose the first and second inherit
                // entries as ids 3 and 4.
                for (int i = 0; i < Model.InheritParamList_Split.Length && i < Model.SpreadParamList_Split.Length; i++)
                {
                    int spreadIndex;
                    if (int.TryParse(Model.SpreadParamList_Split[i], out spreadIndex))
                    {
                        //绑定数据
                        actionParamDic[spreadIndex] = GetThisActionParam(parent, Model.InheritParamList_Split[i]);//续承父的参数
                    }
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result;
            // Id 1 is the second entity and id 2 the hurt value, unless a spread id overrides
            // them.
            bool get = actionParamDic.TryGetValue(id, out result);
            if (!get)
            {
                switch (id)
                {

                    case 1:
                        result.O = mDescTarget;//这种情况需要赋值
                        break;
                    case 2:
                        result = hurtValue;//这种情况需要赋值
                        break;

                }
            }

            return result;
        }

        protected override void Reset()
        {
            base.Reset();

            mDescTarget = null;
            casterEntity = null;
        }
    }
}
