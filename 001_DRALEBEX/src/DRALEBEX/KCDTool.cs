/*
 * Frame-counted cooldown timers. KCDTool takes KCD instances from a pool, keeps them in a list and
 * advances each one by one frame per Update call. Each KCD turns its frame count into elapsed time
 * by multiplying by GameConfig.FTime and compares that with its total time. A KCD leaves the tool
 * through Release, which detaches it from its owner's list and returns it to the pool. Because
 * pooled instances are reused, CreateCD resets the frame count and the stop flag.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KCD
	{
        public KCDTool parnet;
        public int mElapsedFrame = 0;
        public LFixed mTotalTime = LFixed.one;
        public bool mStopCDRun;

		public KCD()
		{
		}

        public LFixed mElapsedTime
        {
            get
            {
                return mElapsedFrame * GameConfig.FTime;
            }
        }

		public bool TimeOut
		{
			get
			{
				return mElapsedTime >= mTotalTime;
			}
		}

		public bool CheckAndReset()
		{
			if (TimeOut)
			{
				mElapsedFrame = 0;
				return true;
			}
			return false;
		}

		public LFixed Percent
		{
			get 
			{
				return LFixed.one - LeftPercent;
			}
		}

		public LFixed LeftPercent
		{
			get
			{
				return LeftTime / mTotalTime;
			}
		}

		//cool down now
		public void SetReady()
		{
			// Rounds up so the elapsed time reaches the total: with a total of 1.0 and FTime 0.3
			// this gives 4 frames (1.2), which times out, where 3 frames (0.9) would not.
			mElapsedFrame = (mTotalTime / GameConfig.FTime).ceil;
		}

		//cool start
		public void SetStart()
		{
			mElapsedFrame = 0;
		}

		public LFixed LeftTime
		{
			get
			{
				LFixed result = mTotalTime - mElapsedTime;
				return result >= LFixed.zero ? result : LFixed.zero; 
			}
		}

        public void Update()
        {
            if (!mStopCDRun)
            {
                mElapsedFrame++;
            }
        }

        public void Release()
        {
            KCDTool pr = parnet;
            parnet = null;
            pr.mCdList.Remove(this);
            pr.mCdPool.Put(this);
        }
	}

    public class KCDTool
    {
        public XPool<KCD> mCdPool = new XPool<KCD>();
        public List<KCD> mCdList = new List<KCD>();

        public KCDTool()
        {
        }

        public KCD CreateCD(LFixed delta, bool coolDownNow = false)
        {
            KCD cd = mCdPool.Get();
            cd.mTotalTime = delta;
            cd.parnet = this;
            mCdList.Add(cd);
			cd.mElapsedFrame = 0;
			cd.mStopCDRun = false;

			if (coolDownNow)
			{
				cd.mElapsedFrame = (cd.mTotalTime / GameConfig.FTime).ceil;
			}

            return cd;
        }

        public void Update()
        {
            int Count = this.mCdList.Count;
            for (int i = 0; i < Count; i++)
            {
                this.mCdList[i].Update();
            }
        }
    }
}
