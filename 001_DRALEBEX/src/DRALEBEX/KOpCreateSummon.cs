/*
 * Spawns a summoned entity at a position and direction read from action parameters, then sets its
 * team, life bar, facing and optional invincibility buffs. The summon cap starts as
 * Model.SummonMaxCount. A card value replaces it, then a talent value replaces that, when each is
 * configured. After CreateEnd the summon can start one of its own skills at once. The created
 * entity is kept so later actions can read it through GetInstantActionParam.
 */
namespace DRALEBEX
{
    //创建召唤物
    /// <summary>
    /// 创建召唤物
    /// </summary>
    public class KOpCreateSummon : KInstantAction
    {
        public CreateSummonActionInfo Model;

        /// <summary>
        /// 召唤物无敌Buff
        /// </summary>
		private const int SummonInvincibleBuff1 = 190;
        private const int SummonInvincibleBuff2 = 191;
        public KOpCreateSummon()
        {
            Model = new CreateSummonActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCreateSummon>(E_ActionTag.KOp_CreateSummon, "创建召唤物");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CreateSummonActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            Vec3 startPos;
            SetParamValue_Vec3(parent, Model.StartPos, out startPos);

            if (Model.YPosType == E_SummonYPosType.FloorY)
            {
                // FloorY replaces the parameter's height with the terrain height at that x and z.
                startPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(startPos.x, startPos.z);
            }

            Rot startRot;
            SetParamValue_Rot(parent, Model.StartDir, out startRot);
			// PosDelta_V3 is rotated by startRot before it is added, so the same offset follows
			// whatever start direction is chosen.
			startPos = startPos + (startRot * Model.PosDelta_V3);

            LFixed count = Fix.ToFix(Model.SummonMaxCount);
            if (Model.SummonMaxCountCEIDList != null && Model.SummonMaxCountCEIDList.Count > 0)
            {
                // Only the first card ID in the list is used, and the current count is passed in
                // as its fallback.
                int CEID = Model.SummonMaxCountCEIDList[0];
                count = KCache.CardUtil.GetCardValue(CEID, SkillInfo.Entity, count);
            }

            if (Model.SummonMaxCountTalentEffect > 0)
            {
                KTalentInfo talent_info = SkillInfo.Entity.Model.AllTalents.GetTalentByID(Model.SummonMaxCountTalentEffect);
                if (talent_info != null)
                {
                    // The talent runs after the card lookup, so a found talent overrides the card
                    // result.
                    count = talent_info.Value;
                }
            }

            // count.round turns the fixed-point cap into the integer CreateNewSummon takes.
            KernalEntity ets = SkillInfo.Parent.SummonInfo.CreateNewSummon(Model.SummonID, count.round,
                Model.SummonAIType, startPos, startRot, Model.HasMove, Model.HasMove,
                Model.TreeName, Model.SummonEffect1, Model.SummonEffect2, SkillInfo.GetCasterSkinID, Model.Ignored_Summon);
            ets.KDisplay.SyncPosAndRot();

            // Each invincibility buff is added only when the summon does not already carry it, so
            // neither is added twice.
            if (Model.Ignored_Summon)
            {
                KBuffData AllBuffs = ets.Model.AllBuffs;
                if (AllBuffs != null)
                {
                    if (!AllBuffs.HasBuff(SummonInvincibleBuff1))
                    {
                        AddBuff(SummonInvincibleBuff1, ets, null, null, true);
                    }
                    if (!AllBuffs.HasBuff(SummonInvincibleBuff2))
                    {
                        AddBuff(SummonInvincibleBuff2, ets, null, null, true);
                    }
                }
            }

            mSummonCreated = ets;
            ets.Model.SetTeamID(SkillInfo.Parent.TeamID);
            ets.KDisplay.SetLifeBarActive(Model.ShowLifeBar);

            //设置朝向
            if (StringExt.Filled(Model.RotInfo))
            {
                // RotInfo is read as an integer angle that sets the transform rotation and, when
                // an animation component exists, its move angle, after which the fire angle is
                // initialised.
                int paramValue = 0;
                SetParamValue_Int(parent, Model.RotInfo, out paramValue);
                ets.Transform.rotation = new Rot(paramValue);

                if (ets.KAnim != null)
                {
                    KAnimAngleInfo angleInfo = ets.KAnim.AngleInfo;
                    angleInfo.SetMoveAngle(paramValue);
                    angleInfo.InitFireAngle();
                }
                else
                {
                    ets.Transform.rotation = new Rot(paramValue);
                }
            }

            EventTiming((int)E_EventPoint.OptEvent_CreateEnd);

            // A skill starts only with both a positive ID and IsStartSkill. It is looked up on the
            // summon, not the caster, and started by adding its first action to that skill's
            // entry.
            if (Model.SummonCreateSkillID > 0 && Model.IsStartSkill && ets != null && ets.Model != null)
            {
                KSkillInfo skillInfo = ets.Model.SkillStatusInfo.GetSkillInfoBySkillID(Model.SummonCreateSkillID);
                if (skillInfo != null)
                {
                    KBaseAction action = skillInfo.CreateFirst();
                    skillInfo.Entry.AddToList(action);
                    action.InvokeStart();
                }
            }
        }

        KernalEntity mSummonCreated;

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            switch (id)
            {
                // IDs 1 and 2 both return the summon entity; ID 3 returns its position at the time
                // of the call; other IDs return an empty param.
                case 1: param.O = mSummonCreated; break;
                case 2: param.O = mSummonCreated; break;
                case 3: param = mSummonCreated.Transform.position; break;
            }
            return param;
        }
    }
}
