/*
 * Adds a max-HP ratio element to a target while the action runs, and removes it on reset unless
 * IsFinishedNoResetHP is set. Start resolves the target, gets the change value (from a card value
 * when configured), registers it with the HP info and keeps the returned index. UpdateSelf counts
 * Model.Time down by one frame per update, and when IsUseActiveType is on it mirrors the count
 * into the skill's remaining time.
 */
namespace DRALEBEX
{
	//必须插入到流程行存在的位置
	public class KOpChangeHpMax : KBaseAction
	{
		public ChangeHpMaxActionInfo Model;

        private KernalEntity target;
        private LFixed ChangeValue;
		private LFixed mRemainTime = 0;

		/// <summary>
		/// Index returned by AddHpRatioElement. Zero means there is nothing to remove, which is why
		/// Reset checks for a value above zero and zeroes it after removal.
		/// </summary>
		private int mHpElementIndex;

		public KOpChangeHpMax()
		{
			Model = new ChangeHpMaxActionInfo();
			SetEditorInfo(Model);

		}

		public static void SetUp(KActionReflector R)
		{
			R.Regist<KOpChangeHpMax>(E_KActionType.KOpChangeHpMax, "改变血量上限");

		}

		protected override void OnEditorInfoChange()
		{
			Model = EditorInfo as ChangeHpMaxActionInfo;
		}

		protected override void Start(KBaseAction prevNode)
		{
			base.Start(prevNode);

			InitParam(prevNode);

			ChangeValue = GetChangeValue();
			KHpInfo hpInfo = target.Model.HP;
			mHpElementIndex = hpInfo.AddHpRatioElement(Fix.ToFix(ChangeValue), 1);


			//新增：默认生效到技能主动消失时
			mRemainTime = Model.Time;
			if (Model.IsUseActiveType)
			{
				SkillInfo.SetTotalSkillTime(mRemainTime);
				SkillInfo.SetRemainSkillTime(mRemainTime);
			}
		}

		//初始化参数
		private void InitParam(KBaseAction parent)
		{
			SetParamValue(parent, Model.Target, out target);			
		}

        //获取改变值
        private LFixed GetChangeValue()
        {
            // A card value is used only when the card-effect field is filled and CVCEIDList has
            // entries; only the first ID is used, with ChangeValue passed along to GetCardValue.
            if (Model.ChangeValueCardEffect.Filled()
                && Model.CVCEIDList != null
                && Model.CVCEIDList.Count>0)
            {
				int CEID = Model.CVCEIDList[0];
				return KCache.CardUtil.GetCardValue(CEID, SkillInfo.Entity, Model.ChangeValue) ;
            }
            else
            {
                return Model.ChangeValue;
            }
        }

		protected override void Reset()
		{
			base.Reset();

			if (!Model.IsFinishedNoResetHP)
			{
				if (mHpElementIndex > 0)
				{
					if (target != null && target.Model != null)
					{
						KHpInfo hpInfo = target.Model.HP;
						hpInfo.RemoveHpRatioElement(mHpElementIndex);
					}
					mHpElementIndex = 0;
				}
			}

			//新增：默认生效到技能主动消失时
			if (Model.IsUseActiveType)
			{
				// Clears the skill times that Start set.
				SkillInfo.SetTotalSkillTime(0);
				SkillInfo.SetRemainSkillTime(0);
			}
			ChangeValue = 0;
		}


		protected override void OnBeforeReset()
		{
			EventTiming(1, null);
		}

		protected override KActionResult UpdateSelf()
		{
			// Example: with Time 1 and FTime 0.1 the count reaches about zero after ten updates
			// and the eleventh finishes; a Time of zero finishes on the first update.
			if (mRemainTime <= LFixed.kEpsilon)
			{
				return KActionResult.FINISHED;
			}

			mRemainTime -= GameConfig.FTime; //持续时间减去一帧持续时间


			//新增 每帧更新剩余时间
			if (Model.IsUseActiveType)
			{
				SkillInfo.SetRemainSkillTime(mRemainTime);
			}

			return KActionResult.CONTINUE;
		}
	}
}
