
/*
 * Tracks one skill's cooldown as a frame counter, where elapsed time is the frame count times
 * GameConfig.FTime. Each update tick that is not paused adds one frame and then recomputes the
 * effective cooldown. For skills other than index 1, that cooldown is the base from SetMaxCD
 * scaled by the owner's rune reduction ratio and then by the talent SkillCD property. For index 1,
 * the stored cooldown is instead passed through the owner's Dps.CalCD, when present, each time
 * readiness, percent or remaining time is read. Check and CheckAndReset decide readiness and
 * restart the counter, while the Reduce methods move elapsed time forward but never past the
 * cooldown.
 */
namespace DRALEBEX
{
	public class KSkillCDLogic : IUpdateItemLogic
	{
		#region 成员引用
		public KSkillStatusInfo mParent
		{
            get;
            set;
		}

		public int SkillIndex
		{
            get;
            private set;
		}

		public void SetSkillIndex(int idx)
		{
			SkillIndex = idx;
		}
		#endregion

		#region 技能ID
		public int SkillID
		{
			get;
            private set;
		}

		public void SetSkillID(int id)
		{
			SkillID = id;
		}
		#endregion
		
		#region CD时间
		/// <summary>
		/// 减少一个技能CD时间
		/// </summary>
		/// <param name="fixTime">Fix time.</param>
		public void ReduceCdFixTime(LFixed fixTime)
		{
			// A skill that is already ready is left alone, and any overshoot is clamped to mCD so
			// Percent reads exactly one.
			if (ElapsedTime >= mCD) return;

			ElapsedTime+=fixTime;

			if(ElapsedTime >= mCD)
			{
				ElapsedTime = mCD;
			}
		}

		/// <summary>
		/// 减少一个技能CD系数时间
		/// </summary>
		/// <param name="ratio">Ratio.</param>
		public void ReduceCdTimeRatio(LFixed ratio)
		{
			if (ElapsedTime >= mCD) return;
			
			// The ratio is a fraction of the full cooldown: with mCD 10 and ratio 0.2, elapsed
			// time gains 2.
			ElapsedTime += (mCD * ratio);
			
			if (ElapsedTime >= mCD)
			{
				ElapsedTime = mCD;
			}
		}
		/// <summary>
		/// The unmodified cooldown, kept so ResetMaxCD can undo SetMaxCDToZero and so UpdateCDValue
		/// can rescale from it on each tick.
		/// </summary>
		LFixed mBaseCD;
		public LFixed mCD
		{
            get;
            private set;
		}

		public void SetMaxCDToZero()
		{
			mCD = LFixed.zero;
		}

		public void SetMaxCD(LFixed cd)
		{
			mCD = cd;
			mBaseCD = mCD;
		}
		public void ResetMaxCD()
		{
			mCD = mBaseCD;
		}
		/// <summary>
		/// For example, a base of 10 with a rune ratio of 0.2 gives 8, and the talent property then
		/// uses 8 as its base value. Skill index 1 skips this, so its mCD stays as last set.
		/// </summary>
		void UpdateCDValue()
		{
			if(SkillIndex != 1)
			{
				LFixed reduceCD = LFixed.zero;
				KRuneInfo runeInfo = mParent.Parent.RuneInfo;
				if(runeInfo != null)
				{
					reduceCD = runeInfo.RuneReduceCDRatio;
				}

				mCD = mBaseCD*(1-reduceCD);
				KTalentList talentList = mParent.Parent.AllTalents;
				if (talentList != null)
				{
					KPropertyValue cdValue = talentList.GetPropertyValueByType((int)PropertyType.SkillCD, SkillID, null, false);
					cdValue.SetBaseValue(mCD);
					mCD = cdValue.Result;
					// The pooled property value is released only after its Result has been copied
					// into mCD.
					KPropertyValue.Release(ref cdValue);
				}
			}
		}
		#endregion
		
		#region 时间相关
		public int mElapsedFrame { get; set; }


		public KSkillCDLogic AutoCoolDown()
		{
			// A frame count of 65535 makes any cooldown shorter than that many frames read as
			// finished on the next Check.
			mElapsedFrame = 65535;
			return this;
		}

		/// <summary>
		/// 冷却时间，是否停止，
		/// </summary>
		public bool Paused { get; set; }

		/// <summary>
		/// Gets or sets the elapsed time.
		/// </summary>
		/// <value>The elapsed time.</value>
		public LFixed ElapsedTime
		{
			get
			{
				return mElapsedFrame * GameConfig.FTime;
			}

			set
			{
				// Converts time back to whole frames, and a negative time clamps to frame zero.
				mElapsedFrame =(int) (value / GameConfig.FTime);
				if(mElapsedFrame < 0)
				{
					mElapsedFrame = 0;
				}				
			}
		}

		/// <summary>
		/// 计算当前冷却比例
		/// </summary> 

		public LFixed Percent
		{
			get
			{
				LFixed validCD = mCD;
				if(SkillIndex == 1&& mParent.Parent.Dps != null)
				{
					validCD = mParent.Parent.Dps.CalCD(validCD);
				}

				// A cooldown that is not positive is reported as fully cooled.
				if (validCD.L > 0)
				{
					LFixed value = ElapsedTime / validCD;	
					// The ratio is clamped to the range zero to one, and values below kEpsilon
					// snap to zero.
					if(value > LFixed.one) 
					{
						return LFixed.one;
					}
					else if(value < LFixed.kEpsilon)
					{
						return LFixed.zero;
					}
					return value;
				}
				else 
				{
					return LFixed.one;
				}
			}

			set
			{
				LFixed validCD = mCD;
				if(SkillIndex == 1&& mParent.Parent.Dps != null)
				{
					validCD = mParent.Parent.Dps.CalCD(validCD);
				}
				// Converts back through the same effective cooldown: a value of 0.5 against a
				// cooldown of 8 sets elapsed time to 4.
				ElapsedTime =validCD * value;
			}			
		}

		public LFixed LeftTime
		{
			get 
			{
				LFixed validCD = mCD;
				if(SkillIndex == 1&& mParent.Parent.Dps != null)
				{
					validCD = mParent.Parent.Dps.CalCD(validCD);
				}

				LFixed leftTime = validCD - ElapsedTime;
				leftTime = leftTime < LFixed.zero ? LFixed.zero : leftTime;

				return leftTime;
			}
		}
		
		#endregion
        
		#region 逻辑
		public bool Check()
		{
			// In test mode, the entity with ID 0 is always ready.
			if (mParent != null && VMConfig.TestMode && mParent.Parent.ID == 0)
			{
				return true;
			}

			LFixed time = mElapsedFrame * GameConfig.FTime;
			LFixed validCD = mCD;

			if(SkillIndex == 1&& mParent.Parent.Dps != null)
			{
				validCD = mParent.Parent.Dps.CalCD(validCD);
			}
			
			return (time >= validCD);
		}

		public string GetCDDebugInfo()
		{
			LFixed validCD = mCD;
			if(SkillIndex == 1&& mParent.Parent.Dps != null)
			{
				validCD = mParent.Parent.Dps.CalCD(validCD);
			}
			
			return "CD:" + validCD;

		}

		public bool CheckAndReset()
		{
			if (Check())
			{
				ResetCD();
				return true;
			}

			return false;
		}

		public void ResetCD()
		{
			mElapsedFrame = 0;
		}

		#endregion
        
		#region 更新回调
		/// <summary>
		/// Returns false on every tick; while paused, neither the frame count nor the cooldown
		/// value changes.
		/// </summary>
		bool IUpdateItemLogic.OnUpdate()
		{
			if (!Paused)
			{
				++mElapsedFrame;
				UpdateCDValue();
			}
			return false;
		}
		#endregion
	}
}
