/*
 * A persistent MonoBehaviour that keeps one growing text log of timestamped entries for crash
 * reporting. Each appended entry also copies the whole log into BuglyAgent.mGameMarkerInfo. The
 * log can be sent as a custom report on demand or after five quick Escape presses, and errors set
 * a flag that allows one error report. SaveToFile writes the log to persistent storage. Every
 * public method returns at once when bOpenFeature is false.
 */
using System.IO;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace DRALEBEX
{
    //存储日志以及相关Bug汇报的类
   public class GameMarker : MonoBehaviour
    {
        public static GameMarker Instance
        {
            get;
            private set;
        }
 
        static bool IsInitted = false;

        public string runStageStr = string.Empty;
        public string runStageStrInfo = string.Empty;

        /// <summary>
        /// App第一次开始时间
        /// </summary>
        public DateTime appStartTime = DateTime.Now;
        public string appStartTimeStr = string.Empty;

        /// <summary>
        /// 缓存日志信息
        /// </summary>
        List<string> infoList = new List<string>();

        /// <summary>
        /// 点击Escape
        /// </summary>
        int mClickEscapeCount = 0;
        DateTime onlickEscapeTime = DateTime.Now;

        /// <summary>
        /// 是否发现异常
        /// </summary>
        bool bErrorOccur = false;

        /// <summary>
        /// 开启功能
        /// </summary>
        public bool bOpenFeature = true;

        private void Awake()
        {
            // IsInitted is static, so a GameMarker in any later scene skips everything here and is
            // neither kept across loads nor assigned to Instance.
            if (IsInitted) return;
            DontDestroyOnLoad(this.gameObject);
            IsInitted = true;
            Instance = this;

            this.appStartTime = System.DateTime.Now;
            this.appStartTimeStr = this.appStartTime.ToString();
            this.runStageStrInfo = this.appStartTimeStr;

            if (GameConfig.OpenBugly && GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("start GameMarker");
            }
        }

        public void AddLogInfo(string str)
        {
            if (!this.bOpenFeature)
            {
                return;
            }
            // Entries are appended as text, newline, then the current time, with nothing after the
            // time, so the next entry runs straight on; for example, "A" then "B" gives
            // start+"A\n"+t1+"B\n"+t2. A null str passes this check and adds just the newline and
            // time.
            if (str != string.Empty)
            {
                str += "\n";
                str += System.DateTime.Now.ToString();
                this.runStageStrInfo += str;
                BuglyAgent.mGameMarkerInfo = this.runStageStrInfo;
            }
        }

        public void AddLogicErrorInfo(string str)
        {
            if (!this.bOpenFeature)
            {
                return;
            }

            if (str != string.Empty)
            {
                // SendCustomErrorToBugly checks this flag, and it stays set until that method
                // sends a report.
                this.bErrorOccur = true;
                str += "\n";
                str += System.DateTime.Now.ToString();
                this.runStageStrInfo += str;
                BuglyAgent.mGameMarkerInfo = this.runStageStrInfo;
            }
        }

        public void Reset()
        {
            if (!this.bOpenFeature)
            {
                return;
            }
            // Restarts the log text only; infoList and bErrorOccur keep their values.
            this.appStartTime = System.DateTime.Now;
            this.appStartTimeStr = this.appStartTime.ToString();
            this.runStageStrInfo = this.appStartTimeStr;

            if (GameConfig.OpenBugly && GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("Reset GameMarker");
            }
        }

        /// <summary>
        /// 把自定义日志发送给Bugly
        /// </summary>
        public void SendCustomLogToBugly()
        {
            if (!this.bOpenFeature)
            {
                return;
            }
            if (BuglyAgent.IsInitialized)
            {
                BuglyAgent.ReportExceptionCustom(false, "CustomLog", "SendCustomLogToBugly", this.appStartTimeStr + this.runStageStrInfo);
            }
        }

        /// <summary>
        /// 把自定义日志作为错误发送给Bugly
        /// </summary>
        public void SendCustomErrorToBugly()
        {
            if (!this.bOpenFeature)
            {
                return;
            }
            // Sending clears the flag, so further calls send nothing until AddLogicErrorInfo sets
            // it again; if BuglyAgent is not initialized, the flag stays set.
            if (this.bErrorOccur && BuglyAgent.IsInitialized)
            {
                this.bErrorOccur = false;
                BuglyAgent.ReportExceptionCustom(false, "CustomError", "SendCustomErrorToBugly", this.appStartTimeStr + this.runStageStrInfo);
            }
        }

        public void OnClickEscapeKey()
        {
            if (!this.bOpenFeature)
            {
                return;
            }
            // 每次间隔10s之内连续点击5次
            if (this.mClickEscapeCount == 0)
            {
                this.mClickEscapeCount++;
            }
            else 
            {
                // The 10 second window is measured from the previous press, not the first one. A
                // gap of 10 s or more sets the count to 0, so that press is not counted and the
                // next press starts at 1. For example, presses 3 s apart reach 5 on the fifth and
                // send the log.
                double span = (System.DateTime.Now - this.onlickEscapeTime).TotalSeconds;
                if (span < 10)
                {
                    this.mClickEscapeCount++;
                }
                else 
                {
                    this.mClickEscapeCount = 0;
                }
            }

            this.onlickEscapeTime = System.DateTime.Now;
            if (this.mClickEscapeCount == 5)
            {
                this.mClickEscapeCount = 0;
                this.SendCustomLogToBugly();
            }
        }

        public void SaveToFile(bool bClear = false)
        {
            if (!this.bOpenFeature)
            {
                return;
            }
            string dataPath = string.Format("{0}/",Application.persistentDataPath);
            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }
            // The name uses the app start time, so repeated saves in one run go to the same file,
            // and FileMode.Create replaces its contents.
            dataPath += this.appStartTime.ToString("MM-dd-HH-mm-ss") + "blackscreenlog.txt";
            FileStream fs = new FileStream(dataPath, FileMode.Create);
            if (fs != null)
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(this.runStageStrInfo);
                fs.Write(data, 0, data.Length);
                // The infoList strings follow the log with no separator added between them.
                for (int i = 0; i < this.infoList.Count; ++i)
                {
                    data = System.Text.Encoding.UTF8.GetBytes(this.infoList[i]);
                    fs.Write(data, 0, data.Length);
                }

                fs.Flush();
                fs.Close();
                fs.Dispose();
            }

            fs = null;
            // Clearing happens only after the write, so the cleared entries are already in the
            // file.
            if (bClear)
            {
                this.infoList.Clear();
            }
        }
    }
}
