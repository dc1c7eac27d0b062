/*
 * Records slow frames during a scene and writes them to two text files under the Log folder in
 * persistentDataPath on dispose. Update watches FrameInfo.CurFrame: when more than 0.2 s of real
 * time passes on one frame number it records that frame and the seconds, and when
 * VMConfig.FrameSpan exceeds 30 it records the frame and that value. Dispose writes both lists
 * once through StreamTool.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class VFrameTest : VGameSceneComponent
    {
        string mfilePath = UnityEngine.Application.persistentDataPath + "/Log/FrameTest.txt";
        string mframeCostPath = UnityEngine.Application.persistentDataPath + "/Log/FrameCost.txt";
        bool mDisposed = false;

        int mLastFrame = 0;
        float mLastTime = 0;
        const float check_interval = 0.2f;
        List<KeyValue<int, float>> mRecords = new List<KeyValue<int, float>>();

        int mTimeCostFrame = 0;
        List<KeyValue<int, int>> mTimeCostRecords = new List<KeyValue<int, int>>();

        public override bool HandlePipeMsg
        {
            get
            {
                return false;
            }
        }

        public override bool NeedUpdate
        {
            get
            {
                return true;
            }
        }

        public override E_VGameSceneComponent Type
        {
            get
            {
                return E_VGameSceneComponent.VFrameTest;
            }
        }

        public override void Dispose()
        {
            // mDisposed turns a second Dispose into a no-op, so the records are written once.
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            TrySaveRecords();
            mRecords.Clear();
        }

        public override void Start()
        {
            // -1 together with the > 0 check below makes the first frame seen only set the
            // baseline; frame 0 is never recorded either.
            mLastFrame = -1;
            mLastTime = 0;
            mRecords.Clear();
        }

        void TrySaveRecords()
        {
            if (mRecords.Count > 0)
            {
                // Each file is written only when its list has entries, and its folder is created
                // first.
                StreamTool.MakeSureFolderExist(mfilePath);
                StreamTool st = new StreamTool(mfilePath, true);
                for (int i = 0, count = mRecords.Count; i < count; i++)
                {
                    var record = mRecords[i];
                    var info = string.Format("frame {0} cost {1}s.\r\n", record.key, record.value);
                    st.Out.Write(info);
                }
                st.Flush();
                st.Dispose();
            }

            if (mTimeCostRecords.Count > 0)
            {
                StreamTool.MakeSureFolderExist(mframeCostPath);
                StreamTool st = new StreamTool(mframeCostPath, true);
                for (int i = 0, count = mTimeCostRecords.Count; i < count; i++)
                {
                    var record = mTimeCostRecords[i];
                    var info = string.Format("frame {0} cost {1}ms.\r\n", record.key, record.value);
                    st.Out.Write(info);
                }
                st.Flush();
                st.Dispose();
            }
        }

        public override void Update(float t)
        {
            if (mLastFrame != FrameInfo.CurFrame)
            {
                if (mLastFrame > 0)
                {
                    // Time is measured from when the previous frame number was first seen and
                    // charged to that frame, e.g. frame 41 seen at 10.0 s and frame 42 at 10.35 s
                    // records frame 41 with 0.35 s.
                    float delta = UnityEngine.Time.realtimeSinceStartup - mLastTime;
                    if (delta > check_interval)
                    {
                        mRecords.Add(new KeyValue<int, float>(mLastFrame, delta));
                    }
                }

                mLastFrame = FrameInfo.CurFrame;
                mLastTime = UnityEngine.Time.realtimeSinceStartup;
            }

            if (mTimeCostFrame != FrameInfo.CurFrame)
            {
                mTimeCostFrame = FrameInfo.CurFrame;
                // Checked once per frame number, so a frame is logged at most once even when
                // Update runs several times within it.
                if (VMConfig.FrameSpan > 30)
                {
                    mTimeCostRecords.Add(new KeyValue<int, int>(mTimeCostFrame, VMConfig.FrameSpan));
                }
            }
        }
    }
}
