/*
 * Finds the entity closest to a start position in an input list, skipping any entity in an
 * optional exclusion list. Start resolves the start point with Y zeroed, then the candidate list
 * and the exclusions. It scans once, keeping the smallest fast-magnitude distance, and fires Start
 * when a target was found or NotFind otherwise. GetInstantActionParam gives downstream actions the
 * found entity, its position, the start point and the exclusion list.
 */
using System.Collections.Generic;
using TBL;

namespace DRALEBEX
{
    /*-- 原子说明【寻找最近的目标】：
     *
     * --*/
    public class KOpFindNearest : KInstantAction
    {
        public FindNearestInfo Model;
        public KOpFindNearest()
        {
            Model = new FindNearestInfo();
            SetEditorInfo(Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFindNearest的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFindNearest>(E_KActionType.KOpFindNearest, "寻找最近的目标");
        }
        /// ---Reflector END.
        /// <summary>
        /// 由于PLACE_HODLER的机制，当EditorInfo中含有加号写的PLACE_HODLER时，会用来替换KInstantAction类中的 Info属性
		/// 切换实例之后需要我们手动将info切换过来，就是几乎所有的原子中大量存在的OnEditorChange
        /// </summary>
        protected override void OnEditorInfoChange(){
            Model = EditorInfo as FindNearestInfo;
        }
        /// <summary>
        /// Start 在内部被调用的时候使用parameters = null 调用base.Start()，由于生命周期函数的栈逆序问题，请把你的一批赋值代码放在base.Start之后
        /// </summary>
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            findTarget = null;
            SetParamValue_Vec3_Y0(parent, Model.StartPos,out startPos);
            List<KernalEntity> entities;

            SetParamValue(parent, Model.TargetList, out entities);
            // The exclusion list is resolved only when its descriptor is filled.
            if (StringExt.Filled(Model.ExceptDescList))
            {
                SetParamValue(parent, Model.ExceptDescList, out ExceptDescList);
            }

            // A null or empty candidate list fires NotFind and returns before the scan.
            if (entities == null || entities.Count == 0)
            {
                EventTiming((int)E_EditorPointID.NotFind, null); return; 
            }

            // The comparison is strict, so among equal distances the earliest entity in the list
            // wins. From a start at the origin, entities at distances 3, 2 and 2 give the one at
            // index 1.
            LFixed minDis = LFixed.maxValue;
            for (int i = 0, len = entities.Count;i < len;i++)
            {
                KernalEntity e = entities[i];
                if (ExceptDescList != null && ExceptDescList.Count > 0 && ExceptDescList.Contains(e))
                {
                    continue;
                }
                // fastMagnitude is used both to measure and to rank, so the ranking depends only
                // on its values.
                LFixed dis = (e.Transform.position - startPos).fastMagnitude;
                if (dis < minDis)
                {
                    minDis = dis;
                    findTarget = e;
                }
            }
   
            // findTarget is cleared at the start of Start, so only a result from this run can
            // make this branch fire Start.
            if (findTarget != null)
                EventTiming((int)E_EditorPointID.Start, null);
            else
                EventTiming((int)E_EditorPointID.NotFind, null);
        }

        private KernalEntity findTarget;
        private Vec3 startPos;
        private List<KernalEntity> ExceptDescList;

        //获取子节的参数，如果找到列表为空，在使用出参的时候一定要判断一下，我真是服气了
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam info = new CommonActionParam();
            switch (id)
            {
                case 1:
                    info.O = findTarget;
                    break;
                case 2:
                    info = findTarget.Transform.position;
                    break;
                case 3:
                    info = startPos;
                    break;
                case 4:
                    info.O = ExceptDescList;
                    break;
            }
            return info;
        }
    }
}
