/*
 * Holds a set of integer counters and draws them, plus a frame rate, as an on-screen label.
 * ShowDebugInfo reads VMConfig.DebugInfo in each OnGUI call while VMConfig.showDebugInfo is set.
 * Make creates at most one such component at a time, tracked by a static flag that OnDestroy
 * clears.
 */
using System.Text;
using UnityEngine;

namespace DRALEBEX
{
    public class VMDebugInfo
    {
        // ReSharper disable InconsistentNaming
        public int logicCalculation;
        public int sendDataK2V;
        public int readDataFromView;
        public int allocateMemory;
        public int pipeReceive;
        public int ReceiveCount;
        public int updateMatchTCP;
        public int updateUDP;
        // ReSharper restore InconsistentNaming
        public VMDebugInfo()
        {
        }

        /// <summary>
        /// Copies the values field by field from info, which must not be null.
        /// </summary>
        public void CopyFrom(VMDebugInfo info)
        {
            logicCalculation = info.logicCalculation;
            sendDataK2V = info.sendDataK2V;
            readDataFromView = info.readDataFromView;
            allocateMemory = info.allocateMemory;
            pipeReceive = info.pipeReceive;
            updateMatchTCP = info.updateMatchTCP;
            updateUDP = info.updateUDP;
        }
    }

    public class ShowDebugInfo : MonoBehaviour
    {
        private static bool hasInstance = false;

        private void OnGUI()
        {
            if (!VMConfig.showDebugInfo)
            {
                return;
            }
            var info = VMConfig.DebugInfo;
            // One builder is reused and its length reset, which avoids a new builder on each OnGUI
            // call; Unity may call OnGUI several times a frame.
            mSB.Length = 0;
            // ReSharper disable once InconsistentNaming
            mSB.Append("logicCalculation:").Append(info.logicCalculation).AppendLine();
            mSB.Append("sendDataK2V:").Append(info.sendDataK2V).AppendLine();
            mSB.Append("readDataFromView:").Append(info.readDataFromView).AppendLine();
            mSB.Append("allocateMemory:").Append(info.allocateMemory).AppendLine();
            mSB.Append("pipeReceive:").Append(info.pipeReceive).AppendLine();
            mSB.Append("ReceiveCount:").Append(info.ReceiveCount).AppendLine();
            mSB.Append("updateMatchTCP:").Append(info.updateMatchTCP).AppendLine();
            mSB.Append("updateUDP:").Append(info.updateUDP).AppendLine();
            // Instant rate from the last frame, truncated: a deltaTime of 0.016 gives 62.
            mSB.Append("FPS:").Append((int)(1f / Time.deltaTime)).AppendLine();
            GUILayout.Label(mSB.ToString());
        }

        private void OnDestroy()
        {
            hasInstance = false;
        }

        public static void Make()
        {
            // Blocks a second object until the existing one is destroyed and OnDestroy resets the
            // flag.
            if (hasInstance)
            {
                return;
            }

            hasInstance = true;
            var target = new GameObject("DebugInfo");
            target.AddComponent<ShowDebugInfo>();
        }
        private StringBuilder mSB = new StringBuilder();
    }
}
