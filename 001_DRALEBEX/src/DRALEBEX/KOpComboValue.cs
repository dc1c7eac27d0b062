/*
 * Computes an integer and a fixed-point value as BaseValue plus DeltaValue times a count, clamped
 * toward LimitValue, as a one-step action. Start picks the count by countType, may update the
 * skill's combo counter, fires the related events and stores both results. UpdateSelf finishes on
 * the first update, and later actions read the values and the TargetEntity entity through
 * GetParentActionParam.
 */
namespace DRALEBEX
{
	/// <summary>
	/// combo计算值
	/// </summary>
	public class KOpComboValue : KBaseAction
	{
		public ComboValueActionInfo Model;
		
		private int currentValue;
		// 用作计数的值;
		private int countValue;
		private LFixed currentLValue;

        // 用作计数的值;
        private LFixed countLValue;

        private KernalEntity tempEntity;

		public KOpComboValue()
		{
			Model = new ComboValueActionInfo();
			SetEditorInfo(Model);
		}
		
		public static void SetUp(KActionReflector R)
		{
			R.Regist<KOpComboValue>(VmCommonActionIdEnum.COMMON_ID_1047, "根据combo计算值");
		}
		
		protected override void Start(KBaseAction parent)
		{
			base.Start(parent);

            if (Model.TargetEntity.Filled())
            {
                SetParamValue(parent, Model.TargetEntity, out tempEntity);
            }

			// countType 1 reads the combo, 2 counts a parent list, 3 increments the combo, 4
			// clears the fire count, 5 reads a parent integer, 6 zeroes the combo, and 101 reads a
			// parent fixed value. Any other type assigns no count here.
			if(Model.countType == 1)
			{
				countValue = SkillInfo.Combo;
			}
			else if(Model.countType == 2)
			{
				System.Collections.Generic.List<KernalEntity> themeEntities;
				SetParamValue(parent, Model.ParentValue, out themeEntities);
				// With a null list, neither the combo nor countValue is assigned.
				if(themeEntities != null)
				{
					if(Model.SaveCombo)
					{
						SkillInfo.Combo = themeEntities.Count;
					}
					countValue = themeEntities.Count;
				}
			}
			// 疾风步专用，每使用10次后触发基础攻击类型（普攻、疾风踢出拳）攻速buff，由当前combo数+1并触发combo阈值是否到达;
			else if(Model.countType == 3)
			{
				SkillInfo.Combo += 1;
				countValue = SkillInfo.Combo;
				// The combo returns to 0 once it equals BaseValue. With BaseValue 10, the tenth
				// call fires ETT_READY_REACH, and countValue still holds 10.
				if(Model.SaveCombo && countValue == Model.BaseValue)
				{
					EventTiming((int)EventTimingTypeEnum.ETT_READY_REACH);
					SkillInfo.Combo = 0;
				}
			}
			// 暗杀者之眼专用，只要释放疾风步，不管combo是否有值全置为0;
			else if (Model.countType == 4)
			{
				SkillInfo.ClearFireCount();
				countValue = 0;
			}
            //通过上一个action的值;
			else if(Model.countType == 5)
			{
				SetParamValue_Int(parent, Model.ParentValue, out countValue);
			}

            else if (Model.countType == 6)
            {
                SkillInfo.Combo = 0;
                countValue = 0;
            }
            else if (Model.countType == 101)
            {
                SetParamValue_Fixed(parent, Model.ParentValue, out countLValue);
            }

			// Types above 100 use the fixed-point count and round the result into currentValue.
			// All other types use the integer count and convert the result to fixed.
			if(Model.countType > 100)
			{
				currentLValue = Model.BaseValue + Model.DeltaValue * countLValue;
				if(Model.BaseValue < Model.LimitValue)
				{
					if(currentLValue > Model.LimitValue)
					{
						currentLValue = Model.LimitValue.ToFix();
					}
				}
				else if(Model.BaseValue > Model.LimitValue)
				{
					if(currentLValue < Model.LimitValue)
					{
						currentLValue = Model.LimitValue.ToFix();
					}
				}
				else
				{
					currentLValue = Model.LimitValue.ToFix();
				}
				currentValue = currentLValue.round;
			}
			else
			{
				// The clamp points from BaseValue toward LimitValue. Base 10, Delta 5, count 3 and
				// Limit 20 give 25, capped to 20. Base 100, Delta -10, count 4 and Limit 80 give
				// 60, raised to 80. Equal Base and Limit always yield Limit.
				currentValue = Model.BaseValue + Model.DeltaValue * countValue;
				if(Model.BaseValue < Model.LimitValue)
				{
					if(currentValue > Model.LimitValue)
					{
						currentValue = Model.LimitValue;
					}
				}
				else if(Model.BaseValue > Model.LimitValue)
				{
					if(currentValue < Model.LimitValue)
					{
						currentValue = Model.LimitValue;
					}
				}
				else
				{
					currentValue = Model.LimitValue;
				}
				currentLValue = currentValue.ToFix();
				
				// ETT_READY_ON fires only on the integer path, and only for a positive count.
				if(countValue > 0)
				{
					EventTiming((int)EventTimingTypeEnum.ETT_READY_ON);
				}
			}
			EventTiming((int)EventTimingTypeEnum.ETT_START);
		}
		
		/// <summary>
		/// Id 1 returns the integer result, 2 the fixed result, and 3 the entity read from
		/// TargetEntity.
		/// </summary>
		public override CommonActionParam GetParentActionParam(int id)
		{
			CommonActionParam value = new CommonActionParam();
			
			switch(id)
			{
				case 1:
					value = currentValue;
					break;
				case 2:
					value = currentLValue;
					break;
                case 3:
                    value.O = tempEntity;
                    break;
            }
			return value;
		}

        protected override void Reset()
        {
            tempEntity = null;
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
		{
			return KActionResult.FINISHED;
		}
		
		protected override void OnEditorInfoChange()
		{
			Model = EditorInfo as ComboValueActionInfo;
		}
	}
}
