/*
 * Computes a damage amount from the target's distance to a circle centre and from its lost HP. It
 * then adds a buff to the target, with a callback that writes the amount into that buff as its
 * target value. The base amount comes from the buff table for Model.BuffID. The lost-HP
 * coefficient can be raised by a talent of the caster, or of a flyer's parent entity.
 */
namespace DRALEBEX
{
    /**
     技能：萨马恩之灰                                       
     */
    public class KOpDeathCountDamage : KBaseAction
    {
        public DeathCountDemageActionInfo Model;
        private KernalEntity targetInfo;
        private int damage;
        private System.Action<KOpBuff> mAfterAddBuff;
        public KOpDeathCountDamage()
        {
            Model = new DeathCountDemageActionInfo();
            SetEditorInfo(Model);
            // The delegate is created once so every AddBuff call passes the same instance.
            mAfterAddBuff = AfterAddBuff;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpDeathCountDamage>(E_ActionTag.KOp_DeathCountDemage, "根据距离以及目标当前血量来计算伤害");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as DeathCountDemageActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.SetParamValue<KernalEntity>(parent, Model.Target, out targetInfo);
            Vec3 casterPos;
            SetParamValue_Vec3(parent, Model.CircleCenter, out casterPos);
            LFixed dis = (targetInfo.Transform.position - casterPos).fastMagnitude;
            int baseDamage = BuffInstantValueHelper.GetBuffTableInstantValue(Model.BuffID, SkillInfo.CasterEntity, SkillInfo);
			LFixed fv = Model.LossHpCoefficient;      //损失血量百分比系数
            if (Model.LossHpCoefficientTalentIDList != null && Model.LossHpCoefficientTalentIDList.Count>0)
            {
                int talentId = Model.LossHpCoefficientTalentIDList[0];
                KernalEntityModel m;
                if (SkillInfo.Entity.EntityType == E_KernalEntityType.Flyer)
                {
                    m = SkillInfo.Entity.GetParentEntity().Model;
                }
                else
                {
                    m = SkillInfo.Entity.Model;
                }
                KTalentInfo talent = m.AllTalents.GetTalentByID(talentId);
                if (talent != null)
                {
                    // The talent value is divided by 100, e.g. 20 adds 0.2 to the coefficient; a
                    // zero result adds nothing.
                    LFixed tt = talent.Value / LFixed._100;
                    if (tt != LFixed.zero)
                    {
                        fv += tt;
                    }
                }
            }


			// Example: baseDamage 100, dis 0, radius 5, DistanceCoefficient 0.5 gives 150. HPAbs adds
			// lost HP × fv, for example 400 × 0.1 = 40, for 190 in total. Otherwise it multiplies
			// by 1 + lost ratio × fv, for example 1.05, giving 157. At dis = radius the distance
			// factor is 1.
			if (Model.HPAbs) {
				damage = (int)( 
					baseDamage
					* ((1 - dis / Model.CircleRadius) * Model.DistanceCoefficient + 1)		//距离占比 * 距离系数 + 1
					+ ((targetInfo.Model.HP.GetBaseTotal() - targetInfo.Model.HP.Current) * fv).round );	//血量占比 * 损失血量系数
			} else {
				damage = (int)(
                    baseDamage
					* ((1 - dis / Model.CircleRadius) * Model.DistanceCoefficient + 1)		//距离占比 * 距离系数 + 1
					* ( 1 + (1 - targetInfo.Model.HP.GetRatio ()) * fv ) );	//血量占比 * 损失血量系数
			}
            // AfterAddBuff receives the buff and sets IsUseTargetValue and TargetValue to the
            // damage computed above.
            AddBuff(Model.BuffID, targetInfo, mAfterAddBuff, null, true);
			EventTiming ((int)E_EventPoint.OptEvent_AddBuff);
        }

        private void AfterAddBuff(KOpBuff buff)
        {
            buff.IsUseTargetValue = true;
            buff.TargetValue = damage;
        }

        protected override void Reset()
        {
            base.Reset();
            damage = 0;
            targetInfo = null;
        }
    }
}
