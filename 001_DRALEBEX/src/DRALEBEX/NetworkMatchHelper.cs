/*
 * Keeps a single retry watcher for the match connection. SetUp creates it and Current returns it.
 * Other code records connection results through SetToFailedStatus, SetToSuccessStatus and
 * SetToConnectingStatus. OnUpdate is given elapsed seconds. It drops back to NOT_READY whenever
 * NetworkMatchStatus reports that no confrontation is under way. After a failure, it lets Tick
 * count time until RETRY_DURATION passes, then asks NetworkManagerMatch to log in again.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 匹配战场辅助类
    /// </summary>
    public class NetworkMatchHelper
    {
        private static NetworkMatchHelper sInstance;

        private float mElapsedTime;

        public static NetworkMatchHelper Current
        {
            get { return sInstance; }
        }

        #region 接口

        /// <summary>
        /// Only the first call creates the instance; later calls keep it. Current returns null
        /// until this has run.
        /// </summary>
        public static void SetUp()
        {
            if (sInstance == null)
            {
                sInstance = new NetworkMatchHelper();
            }
        }

        #endregion

        #region 构造函数

        private NetworkMatchHelper()
        {
        }

        #endregion

        #region 最终逻辑

        /// <summary>
        /// Returns false on every path. Its only effects are on mStatus, mElapsedTime and login
        /// requests.
        /// </summary>
        private bool OnUpdate(float t)
        {
            // 如果不在匹配战斗的整个过程中
            if (NetworkMatchStatus.InTheStateOfConfromtation == false)
            {
                // Leaving the confrontation clears both the timer and the state, so a later match
                // starts from NOT_READY with no time already counted.
                mElapsedTime = 0;
                mStatus = E_Status.NOT_READY;

                return false;
            }


            //////////////////////////////////////////////////////////////////////////

            // 如果是失败，则判断
            if (mStatus == E_Status.FAIL)
            {
                Tick(t);
            }

            //////////////////////////////////////////////////////////////////////////
            // 如果是正在连接状态，则重置计时。

            if (mStatus == E_Status.CONNECTING)
            {
                mElapsedTime = 0;
            }

            // 如果是正在重连
            if (mStatus == E_Status.TRYING_TO_RECONNECT)
            {
                // While the state stays TRYING_TO_RECONNECT, every update asks for another login
                // until a setter changes the state.
                mElapsedTime = 0;
                NetworkManagerMatch.Instance.LoginServer();
            }

            // 如果状态是可以开始，则不作处理
            if (mStatus == E_Status.READY)
            {
                mElapsedTime = 0;
                return false;
            }

            return false;
        }

        // 定时处理数据
        void Tick(float t)
        {
            mElapsedTime += t;

            // Example with RETRY_DURATION 1.0 and updates of 0.4 s: the totals are 0.4, 0.8 and
            // then 1.2. The third tick passes the limit, so it resets the timer and starts a
            // reconnect.
            if (mElapsedTime > Configuration.RETRY_DURATION)
            {
                mElapsedTime = 0;
                mStatus = E_Status.TRYING_TO_RECONNECT;
                NetworkManagerMatch.Instance.LoginServer();
            }
        }

        #endregion

        #region Status

        public void SetToFailedStatus()
        {
            mStatus = E_Status.FAIL;
        }

        public void SetToSuccessStatus()
        {
            mStatus = E_Status.READY;
        }

        public void SetToConnectingStatus()
        {
            mStatus = E_Status.CONNECTING;
        }

        /// <summary>
        /// Starts as NOT_READY, the enum's default value, until a setter or OnUpdate changes it.
        /// </summary>
        private E_Status mStatus;

        enum E_Status
        {
            NOT_READY,
            CONNECTING,
            FAIL,
            TRYING_TO_RECONNECT,
            READY
        }

        #endregion

        public static class Configuration
        {
            public const float RETRY_DURATION = 1.0f;
        }
    }
}
