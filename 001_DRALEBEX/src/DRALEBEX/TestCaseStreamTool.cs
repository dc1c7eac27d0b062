/*
 * Times file flushes. Start opens a StreamTool on AAA.data under the data path. Each Space release
 * then runs 100 rounds; each round writes a 16-byte header at offset 0 and a 1024-byte block, then
 * measures how long Flush takes.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    public class TestCaseStreamTool : MonoBehaviour
    {
        string mFilePath = null;
        StreamTool mStreamTool = null;
        int mCount = 0;
        byte[] D1 = new byte[16];
        byte[] D2 = new byte[1024];
        void Start()
        {
            mFilePath = UnityEngine.Application.dataPath + "/AAA.data";
            mStreamTool = new StreamTool(mFilePath, true);
        }

        void Update()
        {
            if (UnityEngine.Input.GetKeyUp(KeyCode.Space))
            {
                for (int i = 0; i < 100; ++i)
                {
                    mStreamTool.Position = 0;
                    mStreamTool.Out.Write(D1, 0, D1.Length);
                    // The block offset follows the running count, so round 0 writes at 16, round 1
                    // at 1040 and round 2 at 2064. Because mCount carries over between presses,
                    // each press continues where the last one stopped.
                    int ppp = 1024 * mCount + 16;
                    mStreamTool.Position = ppp;
                    mStreamTool.Out.Write(D2, 0, D2.Length);

                    DateTime dtBegin = DateTime.Now;
                    mStreamTool.Flush();
                    double tNow = (DateTime.Now - dtBegin).TotalMilliseconds;
                    ++mCount;
                    Debug.Log("count:" + mCount + " cost:" + tNow);
                }
            }
        }
    }
}
