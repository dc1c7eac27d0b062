/*
 * Tracks per-command request cooldowns: AddCDTime stores a pooled record with a command id,
 * seconds left and an optional tip, CheckCDTime reports whether a command is still cooling down
 * and shows its tip, and DeleteCD ends one early. The first AddCDTime registers Tick with the
 * global timer, which then counts every record down each update and returns expired ones to the
 * shared pool. All state lives in the lazily created singleton.
 */
using System;
using System.Collections.Generic;


namespace DRALEBEX
{
    public class ReqCDRecord
    {
        public uint ReqCMD;
        public float Time;
        public string Tips = string.Empty;

        public ReqCDRecord()
        {
        }

        /// <summary>
        /// One pool for all records; Get may hand back a released record, so AddCDTime overwrites
        /// every field.
        /// </summary>
        public static XPool<ReqCDRecord> s_Pool = new XPool<ReqCDRecord>();

        public static ReqCDRecord Get()
        {
            return s_Pool.Get();
        }

        public void Release()
        {
            s_Pool.Put(this);
        }

        /// <summary>
        /// ReqCDTool.Tick does the same subtraction inline instead of calling this.
        /// </summary>
        public bool Tick(float t)
        {
            Time -= t;
            return Time <= 0f;
        }
    }

    public class ReqCDTool
    {
        private static ReqCDTool s_Instance = null;

        public static ReqCDTool Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new ReqCDTool();
                }

                return s_Instance;
            }
        }

        private XList<ReqCDRecord> mCDList = new XList<ReqCDRecord>();
        /// <summary>
        /// Indices of expired records, cleared and refilled on every Tick.
        /// </summary>
        private List<int> mCachedDelete = new List<int>();
        /// <summary>
        /// Stored so the same delegate object is the one handed to the timer.
        /// </summary>
        private Func<float, bool> mTickHandle;
        private bool mHasInit = false;

        /// <summary>
        /// The first match in insertion order decides; its tip shows only when Filled() accepts it.
        /// </summary>
        public bool CheckCDTime(uint cmd)
        {
            if (mCDList.Count > 0)
            {
                for (int i = 0, imax = mCDList.Count; i < imax; i++)
                {
                    var rec = mCDList[i];
                    if (rec.ReqCMD == cmd)
                    {
                        if (rec.Tips.Filled())
                        {
                            UIPanelManager.ShowTipsWithText(rec.Tips);
                        }
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Removes only the first record for cmd, so a command added twice stays cooling down.
        /// </summary>
        public bool DeleteCD(uint cmd)
        {
            if (mCDList.Count == 0)
            {
                return false;
            }

            int index = -1;
            for (int i = 0, imax = mCDList.Count; i < imax; i++)
            {
                var rec = mCDList[i];
                if (rec.ReqCMD == cmd)
                {
                    index = i;
                    rec.Release();
                    break;
                }
            }

            if (index != -1)
            {
                mCDList.RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does not check for an existing record for cmd. The handler is registered on the first
        /// call only and is not removed in this class.
        /// </summary>
        public void AddCDTime(uint cmd, float time, string tips = "")
        {
            if (mTickHandle == null)
            {
                mTickHandle = Tick;
            }

            if (!mHasInit)
            {
                mHasInit = true;
                GlobalLogic.gGlobalTimer.AddUpdateHandler(mTickHandle);
            }

            var rec = ReqCDRecord.Get();
            rec.ReqCMD = cmd;
            rec.Time = time;
            rec.Tips = tips;
            mCDList.Add(rec);
        }

        public bool Tick(float t)
        {
            mCachedDelete.Clear();
            if (mCDList.Count > 0)
            {
                for (int i = 0, imax = mCDList.Count; i < imax; i++)
                {
                    var rec = mCDList[i];
                    // Time 1.5 with ticks of 0.5 reaches 0 on the third tick and is released then.
                    rec.Time -= t;
                    if (rec.Time <= 0f)
                    {
                        rec.Release();
                        mCachedDelete.Add(i);
                    }
                }
            }

            if (mCachedDelete.Count > 0)
            {
                // Reverse order keeps pending indices valid: removing index 2 before index 0
                // shifts nothing still to be removed.
                for (int i = mCachedDelete.Count - 1; i >= 0; i--)
                {
                    mCDList.RemoveAt(mCachedDelete[i]);
                }
            }

            // Always false, however many records expired.
            return false;
        }
    }
}
