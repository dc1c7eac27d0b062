/*
 * Chooses one entity from a descriptor-supplied list, using the caster's lock type. Start measures
 * each entity's distance from the caster, subtracting the hit-circle radius when the entity has
 * one. It appends the entity, that distance and its current HP to the KTargetList field. The lock
 * type then decides which query picks the result, which is stored for parameter 1 before Start
 * fires. A null pick fires NotFind. Reset clears both the result and the list, so entries do not
 * build up across runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    using DRALEBEX;

    // 依据条件找未知或者已知的目标，如果找到了返回该实体对象给requester
    public class KOpFindTargetByList : KInstantAction
    {
        public const int DIS_FIRST = 0;
        public const int HP_FIRST = 1;

        public FindTargetByListActionInfo Model;

        private KernalEntity mResult;
        
        KTargetList mTL = new KTargetList();
        public KOpFindTargetByList()
        {
            Model = new FindTargetByListActionInfo();
            SetEditorInfo(Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFindTargetByList的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFindTargetByList>(E_KActionType.KOpFindTargetByList, "OpFindTargetByList原子");
        }
        /// ---Reflector END.
        /// <summary>
        /// 由于PLACE_HODLER的机制，当EditorInfo中含有加号写的PLACE_HODLER时，会用来替换KInstantAction类中的 Info属性
        /// 切换实例之后需要我们手动将info切换过来，就是几乎所有的原子中大量存在的OnEditorChange
        /// </summary>
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as FindTargetByListActionInfo;
        }
        /// <summary>
        /// Start 在内部被调用的时候使用parameters = null 调用base.Start()，由于生命周期函数的栈逆序问题，请把你的一批赋值代码放在base.Start之后
        /// </summary>
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // When the descriptor is empty or resolves to null, neither Start nor NotFind fires.
            if (StringExt.Filled(Model.DescList)) {
                List<KernalEntity> list = null;
                SetParamValue(parent, Model.DescList, out list);

                if (list != null) {


                    var srcEntity = SkillInfo.Entity;
                    
                    Vec3 srcPos = srcEntity.Transform.position;

                    for (int i = 0, len = list.Count; i < len; i++)
                    {
                        LFixed short1 = LFixed.zero;
                        KernalEntity item = list[i];
                        Vec3 targetPos = item.Transform.position;
                        KCircleInfo TargetAABB = null;
                        if (item.Model !=null && item.Model.TriggerInfo !=null)
                        {
                            TargetAABB = item.Model.TriggerInfo.mHitCircleInfo;
                        }
                        if (TargetAABB !=null)
                        {
                            // Subtracting the radius measures to the edge of the hit circle. A
                            // target 5 away with radius 1 records 4, and one 0.5 away with radius
                            // 1 records -0.5, so larger bodies rank closer.
                            short1 = (targetPos - srcPos).fastMagnitude - TargetAABB.radius;
                        }else
                        {
                            short1 = (targetPos - srcPos).fastMagnitude;
                        }
                        
                        mTL.Append(item, short1, item.Model.HP.Current);
                    }
                    

                    KernalEntity r = null;
                    // Only the two lock types listed pick a target. Any other lock type leaves r
                    // null, and NotFind fires.
                    switch (srcEntity.Model.LockTargetInfo.LockType)
                    {
                        case E_LockTargetType.FindMinHp:
                            r = mTL.GetMinDis();
                            break;
                        case E_LockTargetType.FindMinHpPercentage:
                            r = mTL.GetMinHp();
                            break;
                    }

                    if (r !=null)
                    {
                        mResult = r;
                        EventTiming((int)E_EditorPointID.Start, null);
                    }else
                    {
                        EventTiming((int)E_EditorPointID.NotFind, null);
                    }
                }
            }

            
        }


        //获取子节的参数，如果找到列表为空，在使用出参的时候一定要判断一下，我真是服气了
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam info = new CommonActionParam();
            switch (id)
            {
                case 1:
                    info.O = mResult;
                    break;
            }
            return info;
        }
        //重置，需要重置部分成员变量的值
        protected override void Reset()
        {
            base.Reset();
            mResult = null;
            // mTL is a field reused across runs, so clearing it here keeps old entries out of the
            // next selection.
            mTL.Clear();
        }
    }
}
