/*
 * Drives a boss entity's view each frame: a fixed facing by team, a blue or red range circle for
 * an allied or enemy boss, and body and effect visibility by boss status. Setup waits until the
 * entity's GameObject exists, then looks up the Animator, the player and the two range children
 * once. Release clears the flag, so a pooled instance sets up again for its next entity.
 */
using DG.Tweening;
using UnityEngine;

namespace DRALEBEX
{
	public class VBossCtrl : VComponent
	{
        private Tween mBossTween;
        private int mFinalAngle;
        private int mStartAngle;
        private int mAngleDelta;
        private float mLateUpdateTotalTime;
        //切换阶段时的偏移
        private LFixed mChangeAngleTime;
        public Animator mAnimator { get; set; }
        private LFixed mChangeAngleTempTime;
        private ViewEntity mPlayer;
        private bool mIsInited;
        private Transform blueRange;
        private Transform redRange;

        public VBossCtrl()
		{
		}

		public override void OnEventRecv(EventData ed)
		{
		}
        /// <summary>
        /// 根据队伍获取默认的角度
        /// </summary>
        private int GetFinalAngle()
        {
            // Team 0 faces 45 degrees and every other team faces -135, so the two headings are 180
            // degrees apart.
            bool isBlueTeam = Entity.Model.TeamId == 0;
            if (isBlueTeam)
            {
                return 45;
            }
            else
            {
                return -135;
            }

        }
        protected override void Init()
		{
		}


        //确保Entity有mGameObject属性时才进行初始化
        private void ExecuteRealInit()
        {
            mAnimator = Entity.mGameObject.GetComponent<Animator>();
            mPlayer = SimpleSingleton<VMCache>.Instance.GetPlayer();
            mChangeAngleTempTime = LFixed.zero;
            mLateUpdateTotalTime = -1;
            // Both children must exist under Whole/boss_range. They start hidden, and CtrlBoss
            // picks one each frame.
            blueRange = Entity.mTransform.Find("Whole/boss_range/boss_range_blue");
            redRange = Entity.mTransform.Find("Whole/boss_range/boss_range_red");
            blueRange.gameObject.SetActive2(false);
            redRange.gameObject.SetActive2(false);
        }

        private float GetBossRange()
        {
            // Without a scene or record the range is 0, which scales the visible circle to
            // nothing.
            VGameScene curScene = VMCache.Instance.CurScene;
            if(curScene!=null && curScene.Record != null)
            {
                return curScene.Record.boss_range;
            }
            return 0;
        }

        protected override void OnDispose()
		{
            base.OnDispose();
        }

		public override void Release()
		{
			base.Release();
			// Cleared so the next entity that takes this pooled instance repeats ExecuteRealInit.
			mIsInited = false;
			Cache.VBossCtrlPool.Put(this);
		}

        public override void Update(float t)
        {
            base.Update(t);
            // Initialisation and the first CtrlBoss call happen in the same frame.
            if (!mIsInited && Entity.mGameObject != null)
            {
                mIsInited = true;
                ExecuteRealInit();
            }
            if (mIsInited)
            {
                CtrlBoss(t);
            }
        }

        private void CtrlBoss(float t)
        {
            mFinalAngle = GetFinalAngle();
            // Rotation is rewritten every frame, so any other rotation applied to the boss
            // transform is overwritten.
            Entity.mTransform.rotation = (Quaternion)new Rot(mFinalAngle);

            KVBossInfo info = Entity.Model.BossInfo;
            var curStatus = info.BossCurStatus;
            //为true表示boss为对方的boss
            bool isRedTeam = !Entity.Model.IsMyTeamate();
            float bossRange = GetBossRange();
            // A dead boss shows no circle. Otherwise an enemy boss shows red and an allied boss
            // shows blue, scaled uniformly by the scene's boss range.
            if (Entity.Model.IsDead)
            {
                blueRange.gameObject.SetActive2(false);
                redRange.gameObject.SetActive2(false);
            }
            else
            {
                if (isRedTeam)
                {
                    blueRange.gameObject.SetActive2(false);
                    redRange.gameObject.SetActive2(true);
                    redRange.localScale = Vector3.one * bossRange;
                }
                else
                {
                    blueRange.gameObject.SetActive2(true);
                    redRange.gameObject.SetActive2(false);
                    blueRange.localScale = Vector3.one * bossRange;
                }
            }
            // The status switch runs after the circle logic, so DROP hides both circles even for a
            // living boss. DEAD_IN hides the body and effect, and every other status shows them
            // again.
            switch (curStatus)
            {
                case KVBossInfo.DROP:
                    blueRange.gameObject.SetActive2(false);
                    redRange.gameObject.SetActive2(false);
                    break;
                case KVBossInfo.DEAD_IN:
                    if (Entity.Desc.Boss_Body != null)
                    {
                        Entity.Desc.Boss_Body.gameObject.SetActive2(false);
                    }
                    if(Entity.Desc.Effect!=null)
                    {
                        Entity.Desc.Effect.gameObject.SetActive2(false);
                    }
                    break;
                default:
                    if (Entity.Desc.Boss_Body != null)
                    {
                        Entity.Desc.Boss_Body.gameObject.SetActive2(true);
                    }
                    if(Entity.Desc.Effect!=null)
                    {
                        Entity.Desc.Effect.gameObject.SetActive2(true);
                    }
                    break;
            }
        }
    }
}
