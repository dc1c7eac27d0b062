
/*
 * Per-frame action that keeps a buff (BuffID) on the skill's entity in step with the ammunition of
 * the first skill in the owner's skill list. Start caches that skill, its power and its cost per
 * shot, and can also find a second skill by TargetSkillID. UpdateSelf works out each frame whether
 * the buff should be present. The HasBuff property acts only when the state changes, so AddBuff
 * and RemoveBuff are not called every frame. The action never finishes on its own and exposes no
 * parameters.
 */
namespace DRALEBEX
{//检测卓格斯能量的原子
    public class KOpCheckPowerPassive : KBaseAction
    {
        //原子模型
        public CheckPowerPassiveActionInfo Model;
        //简式技能
        private KSkillInfo mSimpleSkill;
        //能量值
        private KSkillPowerInfo mPower;
        //简式转散弹消耗
        private LFixed mCost;
        //通过技能ID判断，专门为3029的另一个被动准备
        private KSkillInfo mTargetSkill;
        //是否拥有Buff
        private bool mHasBuff;

        public KOpCheckPowerPassive()
        {
            this.Model = new CheckPowerPassiveActionInfo();
            this.SetEditorInfo(this.Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<DRALEBEX.KOpCheckPowerPassive>(EActionType.KOpCheckPowerPassive, "卓格斯检测普攻能量");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckPowerPassiveActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            //重置Buff
            this.HasBuff = false;

            //卓格斯技能列表
            KSkillInfo[] skillInfos = this.SkillInfo.mParent.mSkillInfos;

            //卓格斯的简式技能
            KSkillInfo simple = skillInfos[0];
            // The skill list needs at least one slot, because index 0 is treated as the simple
            // skill whose power and cost are tracked.
            if (simple != null)
            {
                this.mSimpleSkill = simple;
                this.mPower = this.mSimpleSkill.Power;
                this.mCost = simple.PowerCost;
            }

            //专门为3029准备的判断分支
            int id = this.Model.TargetSkillID;
            // The lookup runs only when IsCheckTargetSkill is set and the ID is non-zero. It keeps
            // the first matching skill.
            if (Model.IsCheckTargetSkill && id != 0)
            {
                for (int i = 0; i < skillInfos.Length; i++)
                {
                    KSkillInfo info = skillInfos[i];
                    if (info != null && info.SkillID == id)
                    {
                        this.mTargetSkill = info;
                        break;
                    }
                }
            }
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        //Buff的状态判断
        private bool HasBuff
        {
            get
            {
               return this.mHasBuff;
            }
            set
            {
                if (this.mHasBuff != value)
                {
                    this.mHasBuff = value;
                    if (this.mHasBuff)
                    {
                        this.AddBuff(this.Model.BuffID, this.SkillInfo.Entity, null, null, true);
                    }
                    else
                    {
                        this.RemoveBuff(this.SkillInfo.Entity, this.Model.BuffID);
                    }
                }
            }
        }

        protected override void Reset()
        {
            base.Reset();
            // The field is cleared directly rather than through the property, so no RemoveBuff
            // call is made here.
            this.mHasBuff = false;
            this.mSimpleSkill = null;
            this.mPower = null;
            this.mCost = LFixed.zero;
            this.mTargetSkill = null;
        }

        protected override KActionResult UpdateSelf()
        {
            // While the target skill's UserInfo.ShowBorder is true, the buff is left in whatever
            // state it already has.
            if (mTargetSkill != null && mTargetSkill.UserInfo.ShowBorder)
            {
                //如果查找式合法并且ready成功则直接返回
                return KActionResult.CONTINUE;
            }

            //否则走常规流程
            if (mSimpleSkill != null && mPower != null)
            {
                //如果简式技能未释放，则动画期间出现buff
                if (mPower.Reloading)
                {
                    // While the power is reloading, the buff is shown whatever the bullet count.
                    this.HasBuff = true;
                }
                else
                {
                    // The number of whole shots left is truncated, so current 7 with cost 3 gives
                    // 2.
                    int bullet = (int)(this.mPower.Current / this.mCost);
                    //1、检测玩家剩余的子弹数量。 
                    if (!Model.IsExceedBulletCount)
                    {
                        // Without IsExceedBulletCount the buff shows at or below BulletCount. With
                        // BulletCount 2, 0 to 2 shots show it and 3 hides it.
                        if (bullet > this.Model.BulletCount)
                        {
                            this.HasBuff = false;
                        }
                        else
                        {
                            this.HasBuff = true;
                        }
                    }
                    else
                    {
                        // With IsExceedBulletCount the rule flips: with BulletCount 2, 2 or more
                        // shots show the buff and 1 hides it.
                        if (bullet >= this.Model.BulletCount)
                        {
                            this.HasBuff = true;
                        }
                        else
                        {
                            this.HasBuff = false;
                        }
                    }
                }
            }
            else
            {
                // If the simple skill or its power is missing, the buff is shown by default.
                this.HasBuff = true;
            }
            return KActionResult.CONTINUE;
        }
    }
}
