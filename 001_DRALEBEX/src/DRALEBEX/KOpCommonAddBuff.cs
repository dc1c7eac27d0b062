// ======================================================================
//   [公共技能原子] 添加BUFF原子
// ======================================================================
//   * 父类:     KBase
//          - 自定义: 向 "目标" 添加 BUFF
//          - 自定义: 添加指定ID的BUFF
// ---------------------------------------------------------
//
// 输入参数:
//   - 技能目标对象
//   - BUFF列表
//
// 创建时间: 2017/07/05
// ---------------------------------------------------------

using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Applies buffs from configured lists to one target entity taken from the preceding action,
    /// acting as a node in a skill action graph. Start resolves the target and optional inputs,
    /// then takes one of two paths. When card effects are configured, the buffs are created
    /// unattached, their values are adjusted, each card may rewrite the list, and the list is added
    /// to the root. Otherwise each buff ID found in the buff table is added one by one, with
    /// delegates that fill in its fields. Talent buffs follow on the normal path, and the per-run
    /// fields are cleared by Reset.
    /// </summary>
    public class KOpCommonAddBuff : KBaseAction
    {
        public CommonAddBuffInfo Model;

        /// <summary>
        /// Bound once in the constructor, so every AddBuff call reuses the same delegate instead of
        /// converting the method group again.
        /// </summary>
        System.Action<KOpBuff> mExecBeforeStart;
        System.Action<KOpBuff> mExecBeforeStart2;
        System.Action<KOpBuff> mExecAfterStart;

        /// <summary>
        /// Resolved target value, shared between the parameter reads and ExecBeforeStart, which
        /// reads it and may overwrite it with a damped value.
        /// </summary>
        int mTargetValue;
        /// <summary>
        /// Overlay count from BuffOverlying; ExecAfterStart applies it only when it is above zero,
        /// so 0 leaves each buff's own count.
        /// </summary>
        int mOverlyingCount = 0;

        KernalEntity mTargetInfo;
        KernalEntity mTransInfo;

        Vec3 EscapePoint;
        
        /// <summary>
        /// Turns SuperpositionStrengthenPercent into a fraction, so 20 becomes 0.2.
        /// </summary>
        static readonly LFixed Percent_Denominator = Fix.ToFix(100);

        public KOpCommonAddBuff()
        {
            Model = new CommonAddBuffInfo();
            SetEditorInfo(Model);

            mExecBeforeStart = ExecBeforeStart;
            mExecBeforeStart2 = ExecBeforeStart2;
            mExecAfterStart = ExecAfterStart;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonAddBuff>(E_KActionType.KOpCommonAddBuff, "添加buff");
        }

        protected override void OnEditorInfoChange()
        {
            // The as cast leaves Model null if the editor info is of another type.
            Model = EditorInfo as CommonAddBuffInfo;
        }

        /// <summary>
        /// Clears per-run state so a reused node starts with no target. EscapePoint is not cleared,
        /// but it is only read when Model.EscapePoint is filled, and in that case InitParam assigns
        /// it first.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            mTargetInfo = null;
            mTransInfo = null;
            mTargetValue = 0;
            mOverlyingCount = 0;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
        }

        /// <summary>
        /// Stops before adding anything, and before both events, when no target resolves or the
        /// damage-interval record check fails.
        /// </summary>
        void InitParam(KBaseAction parent)
        {
            SetParamValue(parent, Model.BuffTarget, out mTargetInfo);

            if (Model.TransTarget.Filled())
            {
                SetParamValue(parent, Model.TransTarget, out mTransInfo);
            }

            if (mTargetInfo != null)
            {
                if (Model.DamageInterval > LFixed.zero)
                {
                    // With a positive interval, SkillInfo.CheckRecord decides whether this target
                    // may be buffed again now; a false result ends the whole node for this run.
                    if (!SkillInfo.CheckRecord(mTargetInfo, Model.DamageInterval))
                        return;
                }
            }
            else
            {
                return;
            }



            if (Model.EscapePoint.Filled())
            {
                SetParamValue_Vec3(parent, Model.EscapePoint, out EscapePoint);
            }

            if (Model.BuffOverlying.Filled())
            {
                SetParamValue_Int(parent, Model.BuffOverlying, out mOverlyingCount);
            }

            // The card path needs both the card-effect parameter and a non-empty card list; if
            // either is missing, the buffs are added normally.
            if (Model.BuffCardEffect.Filled() && Model.BuffCardList != null && Model.BuffCardList.Count > 0)
            {
                AddBuffCardEffect(parent);
            }
            else
            {
                NormalAddBuff(parent, Model.BuffList);
            }

            // 添加天赋BUFF
            if (Model.TalentIDList.Filled())
            {
                TalentAddBuff(parent);
            }

            // 只有「作用目标」需要添加属性的时候才会执行
            EventTiming(1);

            // 属性添加完成后，执行受击反馈特效
            if (mTargetInfo != null && mTargetInfo.EntityType == (int)E_KernalEntityType.PAWN)
                EventTiming(2);
        }

        /// <summary>
        /// The owner model comes from the skill's parent entity when the running entity is a skill,
        /// and from the entity itself otherwise. The model only gates the work: with no model, no
        /// buff is added. The order is: create unattached, apply shared modifiers, let each card
        /// alter the list, then attach everything to the root.
        /// </summary>
        void AddBuffCardEffect(KBaseAction parent)
        {
            KernalEntityModel model = null;
            var e = SkillInfo.Entity;
            if (e != null)
            {
                if (e.EntityType == (int)E_KernalEntityType.SKILL)
                {
                    var parentEntity = e.GetParentEntity();
                    model = parentEntity.Model;
                }
                else
                {
                    model = e.Model;
                }
            }

            if (model != null)
            {
                // The list is shared through a pool, so it is cleared when taken and again before
                // it is returned, keeping stale buffs out of the next user.
                var buffList = KCache.PoolManager.KOpBuffList_Pool.Get();
                buffList.Clear();

                // The inverted DontRemoveByDead flag tells the created buffs whether death removes
                // them.
                CreateBuffUnAdd(Model.BuffList, mTargetInfo, ref buffList, !Model.DontRemoveByDead);

                ModificationBuff(buffList, parent);

                var cardIDs = Model.BuffCardList;
                for (int i = 0, count = cardIDs.Count; i < count; i++)
                {
                    int cardID = cardIDs[i];
                    // Cards run in list order on the same list, so each card sees the changes made
                    // by the cards before it.
                    KCache.CardUtil.ModificationBuffList(cardID, mTargetInfo, buffList, SkillInfo, !Model.DontRemoveByDead);
                }

                AddBuffToRoot(buffList, mTargetInfo);

                buffList.Clear();
                KCache.PoolManager.KOpBuffList_Pool.Put(buffList);
            }
        }

        /// <summary>
        /// The TargetValue and TargetValueFixed blocks run independently; if both are filled, the
        /// fixed block runs second and overwrites the value. For example, a fixed value of 33.6
        /// with damping 0.5 gives 16.8, which rounds to 17.
        /// </summary>
        void ModificationBuff(List<KOpBuff> buffList, KBaseAction parent)
        {
            if (Model.TargetValue.Filled())
            {
                SetParamValue_Int(parent, Model.TargetValue, out mTargetValue);

                //是否最终伤害需要进行伤害压抑
                if (Model.FixedValueDampingRatio > LFixed.zero)
                {
                    // This path converts with an int cast, while the fixed path below uses round.
                    mTargetValue = (int)(mTargetValue * Model.FixedValueDampingRatio);
                }

                var cnt = buffList.Count;
                for (int i = 0; i < cnt; i++)
                {
                    var buff = buffList[i];
                    buff.IsUseTargetValue = true;
                    buff.TargetValue = mTargetValue;
                    if (Model.TargetValueAdd)
                    {
                        // TargetValueAdd stacks the buff table's instant value for the caster on
                        // top of the configured value.
                        var buffTableHp = BuffInstantValueHelper.GetBuffTableInstantValue(buff.BuffId, SkillInfo.CasterEntity, SkillInfo, null);
                        buff.TargetValue += buffTableHp;
                    }
                    
                    //填入技能执行序号,用作伤害压抑的判断
                    buff.SetSkillOrder(SkillOrder);
                }

            }

            if (Model.TargetValueFixed.Filled())
            {
                // 需要直接表现在客户的display数值上,不会受到buff数值的影响

                LFixed ratio;
                SetParamValue_Fixed(parent, Model.TargetValueFixed, out ratio);
                if (Model.FixedValueDampingRatio > LFixed.zero)
                {
                    ratio *= Model.FixedValueDampingRatio;
                }
                mTargetValue = ratio.round;

                int count = buffList.Count;
                for (int i = 0; i < count; i++)
                {
                    var buff = buffList[i];
                    buff.IsUseTargetValue = true;
                    buff.TargetValue = mTargetValue;
                    if (Model.TargetValueAdd)
                    {
                        var buffTableHp = BuffInstantValueHelper.GetBuffTableInstantValue(buff.BuffId, SkillInfo.CasterEntity, SkillInfo, null);
                        buff.TargetValue += buffTableHp;
                    }

                    buff.SetSkillOrder(SkillOrder);
                }
            }

            // Scale = 1 + existing count × percent / 100, where the count is the number of buffs
            // on the target with the first BuffList ID. For example, 3 existing stacks at 20
            // percent give 1.6.
            if (Model.SuperpositionStrengthenPercent != 0)
            {
                var currentCount = GetBuffsCountById(mTargetInfo, Model.BuffList[0]);
                for (int i = 0; i < buffList.Count; i++)
                {
                    var buff = buffList[i];
                    buff.IsUseTargetScale = true;
                    buff.TargetScale = 1 + (currentCount * (Model.SuperpositionStrengthenPercent / Percent_Denominator));

                    buff.SetSkillOrder(SkillOrder);
                }
            }
        }
        
        /// <summary>
        /// A talent ID the owner lacks is skipped. A talent that is found has its ParamString split
        /// on commas into buff IDs, which go through NormalAddBuff.
        /// </summary>
        void TalentAddBuff(KBaseAction parent)
        {
            var owner = SkillInfo.Entity;
            if (owner.EntityType == (int)E_KernalEntityType.SKILL)
            {
                owner = owner.GetParentEntity();
            }

            for (int i = 0, cnt = Model.TalentList.Count; i < cnt; i++)
            {
                var talentID = Model.TalentList[i];
                var talentInfo = owner.Model.AllTalents.GetTalentByID(talentID);
                if (talentInfo != null)
                {
                    var buffList = KernalCache.Instance.SplitManager.GetListInt(talentInfo.ParamString, ',');
                    NormalAddBuff(parent, buffList);
                }
            }
        }

        /// <summary>
        /// IDs missing from the X_Buff table are skipped. The delegate is chosen by the model: when
        /// a target value is configured, ExecBeforeStart writes the value; otherwise
        /// ExecBeforeStart2 only sets order, scale, escape point and removal on death.
        /// </summary>
        void NormalAddBuff(KBaseAction parent, List<int> buffList)
        {
            int i = 0, cnt = buffList.Count;
            while (i < cnt)
            {
                var buffID = buffList[i];
                TBL.X_Buff.Data.Values buffValues = null;
                if (TBL.X_Buff.Data.map.TryGetValue(buffID, out buffValues))
                {
                    if (Model.TargetValue.Filled())
                    {
                        // The parameter is read again for each buff because ExecBeforeStart
                        // overwrites mTargetValue with the damped result. Without the re-read, a
                        // value of 100 with damping 0.5 would become 50 for the first buff and 25
                        // for the second.
                        SetParamValue_Int(parent, Model.TargetValue, out mTargetValue);
                        AddBuff(buffID, mTargetInfo, mExecBeforeStart, mExecAfterStart);
                    }
                    else if (Model.TargetValueFixed.Filled())
                    {
                        LFixed ratio;
                        SetParamValue_Fixed(parent, Model.TargetValueFixed, out ratio);
                        mTargetValue = ratio.round;

                        AddBuff(buffID, mTargetInfo, mExecBeforeStart, mExecAfterStart);
                    }
                    else
                    {
                        // 这里仍然保留了整个添加BUFF的方法，因为该方法是以PLD的BUFF单元作为执行的最小单元
                        AddBuff(buffID, mTargetInfo, mExecBeforeStart2, mExecAfterStart);
                    }
                }

                ++i;
            }
        }

        /// <summary>
        /// Id 1 is the target, 2 its position, 3 the passed-in target; any other id gives an empty
        /// param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            var param = new CommonActionParam();

            switch (id)
            {
                case 1: param.O = mTargetInfo; break;       //作用目标
                case 2: param = mTargetInfo.Transform.position; break;  //作用目标位置
                case 3: param.O = mTransInfo; break;        //传入目标
                default: break;
            }

            return param;
        }

        //构建buff中可能需要修改的参数
        void ExecAfterStart(KOpBuff buff)
        {
            // Runs after the buff starts; the count is applied only when it is positive.
            if (mOverlyingCount > 0)
            {
                buff.SetOverLyingCount(mOverlyingCount, true);
            }
        }

        /// <summary>
        /// Damping writes its rounded result back into mTargetValue, so callers must refresh that
        /// field before each buff.
        /// </summary>
        void ExecBeforeStart(KOpBuff buff)
        {
            buff.IsUseTargetValue = true;
            if (Model.FixedValueDampingRatio > LFixed.zero)
            {
                mTargetValue = (mTargetValue * Model.FixedValueDampingRatio).round;
            }
            buff.TargetValue = mTargetValue;
            buff.RemoveByDead = !Model.DontRemoveByDead;
            if (Model.TargetValueAdd)
            {
                var buffTableHp = BuffInstantValueHelper.GetBuffTableInstantValue(buff.BuffId, SkillInfo.CasterEntity, SkillInfo, null);
                buff.TargetValue += buffTableHp;
            }
            buff.SetSkillOrder(SkillOrder);
            if (Model.EscapePoint.Filled())
            {
                buff.IsEscapePoint = true;
                buff.fearSource = EscapePoint;
            }
        }

        /// <summary>
        /// The fallback used when no target value is configured: the buff keeps its own values, and
        /// only order, stack scale, escape point and the death-removal flag are set.
        /// </summary>
        void ExecBeforeStart2(KOpBuff buff)
        {
            buff.SetSkillOrder(SkillOrder);

            if (Model.SuperpositionStrengthenPercent != 0)
            {
                var currentCount = GetBuffsCountById(mTargetInfo, Model.BuffList[0]);

                buff.IsUseTargetScale = true;
                buff.TargetScale = 1 + (currentCount * (Model.SuperpositionStrengthenPercent / Percent_Denominator));
            }
            if (Model.EscapePoint.Filled())
            {
                buff.IsEscapePoint = true;
                buff.fearSource = EscapePoint;
            }
            buff.RemoveByDead = !Model.DontRemoveByDead;
        }

        protected override KActionResult UpdateSelf()
        {
            // 因为Buff内部会按照自己内Op的执行序号进行执行的判断,所以这里可以直接return FINISHED，得到的效果仍然是所有的Buff执行完毕的
            return KActionResult.FINISHED;
        }
    }
}
