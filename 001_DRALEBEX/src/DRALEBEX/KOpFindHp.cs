/*
 * Picks targets from an input entity list by current hit points or HP ratio, highest or lowest
 * first. Start resolves the list and, if asked, drops full-health entities while copying it into
 * descInfoList. It then repeatedly takes the best remaining entry, exposes it through findTarget
 * and fires the Start event point before removing it, up to FindCount times. GetInstantActionParam
 * gives downstream actions the current pick, its position or the caster's parent entity, so each
 * Start event sees one chosen target. An empty filtered list fires NotFind instead.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /*-- 原子说明【依据血量寻找目标】：
     * 从传入的对象列表中，寻找满足【寻找数量】条件的【按血量高低】目标
     * 寻找前，会忽略掉【满血的】目标
     * 返回单个对象
     * --*/
    public class KOpFindHp : KInstantAction
    {
        public FindHpInfo Model;
        public KOpFindHp()
        {
            Model = new FindHpInfo();
            SetEditorInfo(Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFindHp的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFindHp>(E_KActionType.KOpFindHp, "依据血量寻找目标");
        }
        /// ---Reflector END.
        /// <summary>
        /// 由于PLACE_HODLER的机制，当EditorInfo中含有加号写的PLACE_HODLER时，会用来替换KInstantAction类中的 Info属性
		/// 切换实例之后需要我们手动将info切换过来，就是几乎所有的原子中大量存在的OnEditorChange
        /// </summary>
        protected override void OnEditorInfoChange(){
            Model = EditorInfo as FindHpInfo;
        }
        /// <summary>
        /// Start 在内部被调用的时候使用parameters = null 调用base.Start()，由于生命周期函数的栈逆序问题，请把你的一批赋值代码放在base.Start之后
        /// </summary>
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            List<KernalEntity> list;
            SetParamValue(parent, Model.TargetList, out list);
            // descInfoList is a field reused across runs, so it is cleared first to drop
            // candidates left from the previous Start.
            descInfoList.Clear();
            if (Model.ExcludeHealthy)
            {
                for (int i = 0, len = list.Count; i < len; i++)
                {
                    var target = list[i];
                    KHpInfo hpInfo = target.Model.HP;
                    if (!hpInfo.IsFull)
                    {
                        descInfoList.Add(target);
                    }
                }
            }else
            {
                for (int i = 0, len = list.Count; i < len; i++)
                    descInfoList.Add(list[i]);
            }

            // If the input is empty, or ExcludeHealthy removes every entity, NotFind fires and no
            // target is chosen.
            if (descInfoList == null || descInfoList.Count == 0)
            {
                EventTiming((int)E_EditorPointID.NotFind, null); return;
            }

            // The do-while runs at least once, so a FindCount of zero or less still yields one
            // target. With FindCount 2 and three candidates, Start fires twice. With one
            // candidate, it fires once and the loop stops when the list empties.
            int len1 = Model.FindCount;
            do
            {
                // Find returns -1 when no value beats the seed. For example, with isMax set and
                // every ratio at zero, nothing is greater than zero, so the earliest entry is taken.
                int index = Find(descInfoList);
                if (index < 0) index = 0;
                // findTarget is set before EventTiming, so children that read parameter 1 or 2
                // during that event get this pick.
                findTarget = descInfoList[index];
                EventTiming((int)E_EditorPointID.Start, null);
                // Removing the pick keeps it from being chosen again on the next pass.
                descInfoList.RemoveAt(index);
                len1--;
            }
            while (len1 > 0 && descInfoList.Count > 0);
        }

        private KernalEntity findTarget;
        private List<KernalEntity> descInfoList = new List<KernalEntity>();
        /// <summary>
        /// 得到满足类型的最大或者最小值索引
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private int Find(List<KernalEntity> list)
        {
            int index = -1;
            // The seed is zero when looking for a maximum and maxValue when looking for a minimum.
            // Only a strictly better value replaces it, so ties keep the earliest index. For
            // example, a minimum by current HP over 50, 30, 30 returns index 1.
            LFixed hp = Model.isMax ? LFixed.zero : LFixed.maxValue;
            for (int i = 0,len = list.Count;i < len;i++)
            {
                KernalEntity target = list[i];
                KHpInfo hpInfo = target.Model.HP;
                LFixed tempHp = Model.isPercentage ? hpInfo.GetRatio() : hpInfo.Current;
                if (Model.isMax)
                {
                    if (tempHp > hp)
                    {
                        hp = tempHp;
                        index = i;
                    }
                }else
                {
                    if (tempHp < hp)
                    {
                        hp = tempHp;
                        index = i;
                    }
                }
            }
            return index;
        }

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
                    // Case 2 turns the target's position into the parameter. Case 3 returns
                    // whatever Lock yields on the caster's parent entity.
                    info = findTarget.Transform.position;
                    break;
                case 3:
                    var src = SkillInfo.Entity;
                    info.O = src.ParentEntity.Lock();
                    break;
            }
            return info;
        }
        
    }

}
