/*
 * Every five frames, checks whether a living hero stands in its own team's base and, if so,
 * applies the buffs listed in the current game mode's born_add_buffs. Init reads that list from
 * the X_Mode table for the scene's current mode and takes the model's hit circle as the shape to
 * test. Each check asks the physics system what the circle overlaps, then accepts a trigger only
 * if its tag is the hero's own team and its quad contains one of that team's spawn positions.
 */
using TBL;
using X_Buff = TBL.X_Buff;
using X_Mode = TBL.X_Mode;

namespace DRALEBEX
{
    public class KHeroBornComponent : KernalComponent
    {
        private const int INTERVAL_FRAME = 5;
        /// <summary>
        /// The model's hit circle, used as the query shape for the overlap test.
        /// </summary>
        private KCircleInfo mChecker;
        private int mStartFrame;
        private System.Collections.Generic.List<int> mBornAddBuffList;

        public KHeroBornComponent(){}

        protected override void OnDispose()
        {
            this.mChecker = this.mChecker.TryDispose();
        }

        public void Init()
        {
            this.mChecker = this.Entity.Model.TriggerInfo.mHitCircleInfo;

            this.mStartFrame = 0;

            X_Mode.Data.Values modeCfg = null;
            KGameScene curScene = KGameScene.Current;//由于执行太早 部分地图类型默认值为0 会影响增加buff 所以实时判断
            // Both the table lookup and the filled check must pass. Otherwise the list stays null,
            // and CheckHeroInBornArea returns at once on every update.
            if (X_Mode.Data.map.TryGetValue(curScene.CurGameMode, out modeCfg) && StringExt.Filled2(modeCfg.born_add_buffs))
            {
                this.mBornAddBuffList = KernalCache.Instance.SplitManager.GetListInt(modeCfg.born_add_buffs, ',');
            }
        }

        public override bool OnUpdate()
        {
            base.OnUpdate();
            this.CheckHeroInBornArea();
            return false;
        }

        /// <summary>
        /// 如果在家中 1：恢复血量，2：添加加速buff
        /// </summary>
        private bool CheckHeroInBornArea()
        {
            if (this.mBornAddBuffList == null)
            {
                return false;
            }

            // mStartFrame starts at 0, so the first check runs at frame 5 or later and then every
            // five frames; a check at frame 12 means the next at 17.
            if (FrameInfo.CurFrame - this.mStartFrame >= INTERVAL_FRAME)
            {
                if (this.Entity.Model.ResurgenceInfo.IsAlive == false)
                {
                    // Returning here skips the mStartFrame update, so a dead hero is re-checked
                    // every frame until it is alive again.
                    return false;
                }

                if (this.mChecker != null)
                {
                    var L = KernalCache.Instance.Phys.CheckMove(this.mChecker, false);
                    if (this.InMilitaryBase(L))
                    {
                        for (int i = 0, max = this.mBornAddBuffList.Count; i < max; i++)
                        {
                            int buffId = this.mBornAddBuffList[i];
                            if (buffId == 0)
                            {
                                continue;
                            }
                            X_Buff.Data.Values buffCfg = null;
                            if (!X_Buff.Data.map.TryGetValue(buffId, out buffCfg))
                            {
                                continue;
                            }
                            
                            KOpBuff buffOp = null;

                            switch (buffCfg.buff_type)
                            {
                                // A heal-type buff is added only when the hero has none and its HP
                                // is not full; an existing one is left to run.
                                case E_BuffType.ATTACK_CIRCLE:
                                    //新加BUFF操作刷新
                                    buffOp = this.Entity.Model.AllBuffs.GetBuff(buffId);
                                    if (buffOp == null && !this.Entity.Model.HP.IsFull)
                                    {
                                        this.Entity.Model.AllBuffs.AddBuffWithoutSkillInfo(buffId);
                                    }
                                    break;
                                // Other buffs already present get their value recomputed from the
                                // table and their elapsed time reset, which restarts them instead
                                // of stacking a copy.
                                default:
                                    buffOp = this.Entity.Model.AllBuffs.GetBuff(buffId);
                                    if (buffOp != null && buffOp.mBuffInfo != null)
                                    {
                                        int newValue = BuffInstantValueHelper.GetBuffTableInstantValue(buffOp.mBuffInfo, this.Entity, null, buffOp);
                                        buffOp.SetBuffValue(newValue, true);
                                        buffOp.mElapsedTime = LFixed.zero;
                                    }
                                    else
                                    {
                                        this.Entity.Model.AllBuffs.AddBuffWithoutSkillInfo(buffId);
                                    }

                                    //加速BUFF需要做特出处理
                                    if (buffCfg.buff_type == E_BuffType.MODIFY_MOVE_SPEED)
                                    {
                                        // Records that the movement speed buff came from the base.
                                        this.Entity.Model.AllBuffs.HasBronSpeedBuff = true;
                                    }

                                    break;
                            }
                        }
                    }
                }
                this.mStartFrame = FrameInfo.CurFrame;
            }
            return false;
        }

        /// <summary>
        /// True when any of the team's spawn positions lies inside the trigger's four-corner bound
        /// area.
        /// </summary>
        private bool IsBornPos(KTrigger trigger, System.Collections.Generic.List<BornPosInfo.TransformData> teamData)
        {
            var boundArea = trigger.boundArea;
            var a = boundArea.a;
            var b = boundArea.b;
            var c = boundArea.c;
            var d = boundArea.d;
            for (int i = 0, e = teamData.Count; i < e; i++)
            {
                var pos = teamData[i];
                if (MyPhys.InQuad(ref a, ref b, ref c, ref d, ref pos.Pos))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the result of the first overlapping trigger whose tag is team A or team B and
        /// also equals the hero's camp, even if that result is false; later contents are not
        /// examined. Triggers of the other team never match.
        /// </summary>
        private bool InMilitaryBase(KPhys.ContentList L)
        {
            var bornPos = KernalCache.Instance.BornPosData;
            var curCamp = this.Entity.Model.Camp;
            for (int i = 0, max = L.Count; i < max; i++)
            {
                var e = L[i];
                var target = e.Target;
                if (target != null)
                {
                    //队伍A  && hero in A
                    if (target.Tag == E_TagI.TEAM_A && target.Tag == curCamp)
                    {
                        return this.IsBornPos(target, bornPos.teamA0);
                    }
                    //队伍B  && hero in B
                    else if (target.Tag == E_TagI.TEAM_B && target.Tag == curCamp)
                    {
                        return this.IsBornPos(target, bornPos.teamB0);
                    }
                }
            }
            return false;
        }
    }
}
