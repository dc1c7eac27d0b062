/*
 * Computes an entity's movement speed and tracks whether it is on the ground, lifted, or falling
 * into a cliff. Calculate first advances the fly status. It then combines two move-speed buff
 * groups, a talent ratio and the rune ratio from SetRuneSpeed into mCurSpeed, clamped at zero and
 * at an optional maximum. When the fly buff ends over a cliff, the position is snapped, the entity
 * is killed once, the fall heights are set and the status becomes 2. Only SetFlyStatus(0) clears
 * that status.
 */
using TBL;

namespace DRALEBEX
{
    public class KSpeedInfo : KProperty
    {
        //掉地下偏移高度
        public LFixed CurPosY = LFixed.zero;
        //高度小于该高度时标记DeadPosY
        public LFixed DeadPosY = LFixed.zero;
        //当升天的时候，CurPosY和DeadPosY会被激活，CurPosY被设置为当前高度(FlyStatus = 1)，
        //当高度低于deadPosY时重置为0状态且黑屏。(FlyStatus = 2)

        private MapHypsogramInfo hMap;//地图高度信息

        //地面高度状态
        //0.地上 1.天上 2.从天上掉下来的中间状态(刚掉下来t以内)
        public int FlyStatus = 0;
        
        /// <summary>
        /// A summed ratio that Calculate multiplies by mBaseSpeed, so 0.1 adds a tenth of base
        /// speed.
        /// </summary>
        private LFixed mRuneSpeed = LFixed.zero;	//符文加速值

        /// <summary>
        /// Limits KillWhenFallInCliff to one call per fall; only SetFlyStatus(0) clears it.
        /// </summary>
        private bool mKilled = false;
        public LFixed mBaseSpeed;	//基础移动速度

        public LFixed mLowSpeed;		//最低移动速度
        /// <summary>
        /// Calculate caps at this value only when it is above zero; zero means no cap.
        /// </summary>
        public LFixed mMaxSpeed;
        public KSpeedInfo()
            : base()
        {
        }

        public void SetFlyStatus(int val)
        {
            // Going back to the ground clears both heights and the kill flag, so a later fall can
            // kill again.
            if (val == 0)
            {
                CurPosY = DeadPosY = LFixed.zero;//恢复为地面高度
                mKilled = false;
            }

            FlyStatus = val;
        }

        /// <summary>
        /// 更新飞行状态
        /// </summary>
        public void UpdateFlyStatus()
        {
            if (FlyStatus == 0)//0代表当前在地面
            {
                // An elected king never switches to the lifted status, even with the fly buff.
                if (!Parent.Entity.Model.IsElectedKing)
                {
                    if (Parent.AllBuffs.HasBuffType(E_BuffType.E_BUFF_CONTROL_FLYINSKY))
                    {
                        FlyStatus = 1;//切到天上了
                    }
                }
            }
            else if (FlyStatus == 1)//1代表当前在天上，判断当前是否被击飞buff和吸附buff影响
            {
                //当前已经不在天上,但是也不在地面
                if (!Parent.AllBuffs.HasBuffType(E_BuffType.E_BUFF_CONTROL_FLYINSKY))
                {
                    //计算当前处于cliff然后做pos的offset
                    KMoveComponent move = Parent.Entity.KMove;
                    if (move != null)
                    {
                        KCircleInfo circleInfo = move.mHitCircleInfo;
                        if (circleInfo != null)
                        {
                            KPhys phys = KPhys.Current;
                            // With no cliff under the hit circle, control falls through to status
                            // 0 below.
                            CliffUnitData cliff = phys.CheckCliff(circleInfo);
                            if (cliff != null)
                            {
                                //校准逻辑坐标
                                KLogicTransform transform = Parent.Entity.Transform;
                                Vec3 pos = transform.position;
                                pos = cliff.AdjustToCorrectPos(ref pos, circleInfo.radius);
                                transform.position = pos;

                                FlyStatus = 2;//开启从天上往下掉的计数器。

                                /** 
                                 *  修改了当从天上掉下来被kill的时候，会先走完kill流程，(heroDead)，等到hero掉下来
                                 *  才 flyStatus = 0 完成从地上掉下来中间状态的处理。  2.cskill结束时候，替换skill。
                                 * */
                                if (!mKilled)
                                {
                                    mKilled = true;
                                    move.KillWhenFallInCliff();
                                }



                                if (hMap == null)
                                {
                                    hMap = KernalCache.Instance.Scene.mMapHypsogramInfo;
                                }

                                //混沌王的参数在CliffConfig.xml
                                CurPosY = pos.y;//由cliff决定
                                // The death height sits 20 units below the map height at the
                                // snapped x and z. The height map is taken from the scene on first
                                // use.
                                DeadPosY = hMap.GetHeight(pos.x, pos.z) - 20;

                                //只被吸住, 还没被击飞
                                return;
                            }
                        }
                    }

                    // The fly buff is gone and there is no cliff, no move component or no hit
                    // circle, so the entity goes straight back to the ground.
                    FlyStatus = 0;
                }
            }
        }

        public void SetRuneSpeed(LFixed value)
        {
            mRuneSpeed += value;
        }

        public bool IsLowSpeed
        {
            get
            {
                // Compares the speed from the last Calculate, not a fresh value.
                return mCurSpeed <= mLowSpeed;
            }
        }

        private LFixed mCurSpeed = LFixed.zero;
        public LFixed CurrentSpeed
        {
            get
            {
                return mCurSpeed;
            }
            set
            {
                // Assigning throws; speed changes only through Calculate.
                throw new System.NotImplementedException("CurrentSpeed setting is not allowed");
            }
        }

        public void Calculate()
        {
            UpdateFlyStatus();//在平地还是断崖上

            KBuffData allBuffs = Parent.AllBuffs;

            LFixed a, b, c, d, e, f, g, h;
            d = h = LFixed.one;

            allBuffs.CalABCD(out a, out b, out c, out d, E_Phy_Type.E_BUFF_MOVE_SPEED, true); //buff
            allBuffs.CalABCD(out e, out f, out g, out h, E_Phy_Type.E_BUFF_MOVE_SPEED_ADV, true);

            // b and f come out as multipliers around one, so one is subtracted to get deltas that
            // can be added together.
            b -= LFixed.one;
            f -= LFixed.one;

            LFixed talent = 0L;
			KTalentList allTalents = Parent.AllTalents;
			if (allTalents != null &&
				allTalents.HasTalentType(E_TALENT_TYPE.E_TALENT_TYPE_HeroSpeedChange))
			{

				talent = allTalents.GetValue(E_TALENT_TYPE.E_TALENT_TYPE_HeroSpeedChange);
			}

            LFixed rate = a + e + mBaseSpeed * talent + mBaseSpeed * mRuneSpeed;
            LFixed efrate = b + f;
            LFixed efide = c + g;
            LFixed ccrate = d * h;

            // Worked example: base 5, rune 0.1 and no talent give rate 0.5; b 1.2 with f 1 gives
            // efrate 0.2; d, h are 1 and c, g are 0. The speed is then (5 + 0.5) * 1.2 = 6.6.
            mCurSpeed = (mBaseSpeed + rate) * (1 + efrate) * ccrate + efide;

            // A negative result is raised to zero, and a positive cap limits the top.
            if (mCurSpeed < 0)
            {
                mCurSpeed = 0;
            }
            else if (mMaxSpeed > 0 && mCurSpeed > mMaxSpeed)
            {
                mCurSpeed = mMaxSpeed;
            }
        }

        public void ResetSpeed()
        {
        }
    }
}
