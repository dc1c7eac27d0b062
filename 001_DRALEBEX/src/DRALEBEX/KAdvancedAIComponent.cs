/*
 * Drives an entity's behaviour-tree AI each frame through a KEntityBehavior built in Init. Before
 * each tick, an entity of type 20 gets a count of how long it has gone without a new network
 * command, and that time is pushed to its display. If Init has not run, FrameUpdate only refreshes
 * that time and returns.
 */
namespace DRALEBEX
{
    public class KAdvancedAIComponent : KAIComponent
    {
        public KEntityBehavior EntityBehavior { get; private set; }

        public override void Init()
        {
            EntityBehavior = new KEntityBehavior(Entity, KernalCache.Instance.Scene.CurGameMode);
        }

        protected override bool DoUpdate()
        {
            return FrameUpdate();
        }

        /// <summary>
        /// Always returns false. The stop-operate time is refreshed first, so it stays current even
        /// when EntityBehavior is null.
        /// </summary>
        public bool FrameUpdate()
        {
            RefreshStopOperateTime();

            if (EntityBehavior == null)
            {
                return false;
            }

            EntityBehavior.Update();

            return false;
        }

        public override void Reset()
        {
            base.Reset();

            if (EntityBehavior != null)
            {
                EntityBehavior.Reset();
            }
        }

        protected override void OnDispose()
        {
            EntityBehavior = EntityBehavior.TryDispose();
            base.OnDispose();
        }

        public LFixed StopOperateTime { get; private set; }

        /// <summary>
        /// Frames spent dead since the last new command. They are subtracted so that time spent
        /// dead does not count as idle time.
        /// </summary>
        int mFramesInDeath;
        /// <summary>
        /// Last command frame seen. A change means a new command arrived, which resets the idle
        /// count to zero.
        /// </summary>
        int mCmdFrameLastRecord;

        private void RefreshStopOperateTime()
        {
            if (Entity == null || Entity.KNetwork == null)
            {
                return;
            }

            if (Entity.EntityType == 20)
            {
                int curLastCmdFrame = Entity.KNetwork.LastCmdFrame;
                if (mCmdFrameLastRecord != curLastCmdFrame)
                {
                    mCmdFrameLastRecord = curLastCmdFrame;
                    mFramesInDeath = 0;
                    StopOperateTime = LFixed.zero;
                }
                else
                {
                    if (Entity.Model.HP.IsDead)
                    {
                        mFramesInDeath++;
                    }

                    // Example: current frame 100, last command at frame 80 and 5 frames dead give
                    // 15 idle frames, which are then scaled by GameConfig.FTime.
                    int frames = FrameInfo.CurFrame - curLastCmdFrame - mFramesInDeath;
                    if (frames > 0)
                    {
                        StopOperateTime = frames * GameConfig.FTime;
                    }
                    else
                    {
                        StopOperateTime = LFixed.zero;
                    }
                }

                if (Entity.KDisplay != null)
                {
                    Entity.KDisplay.SetStopOperateTime(StopOperateTime);
                }
            }

        }
    }

}
