/*
 * Draws a daily activity progress bar split into one segment per X_Activity table entry. Each
 * segment's width is its activity gap from the previous entry, scaled so the last entry's
 * activity_number fills PROGRESS_SLIDER_LENGTH units. InitTaskAwardSlider fills two lists in call
 * order, and UpdateSlider reads them by entry index. That makes UpdateSlider sized to the player's
 * current activity. A red pointer shows when a daily task reward can be redeemed, and event
 * registration is guarded so it happens and is undone at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using proto;

namespace DRALEBEX
{
    public class PanelMainSceneDailyModeSlider : IDisposable
    {
        private List<TBL.X_Activity.Data.Values> mActivityData = TBL.X_Activity.Data.list;
        private List<RectTransform> mListActivtiyItemsProcess = new List<RectTransform>(); 
        #region 成员变量

        GameObject mRoot;
        private bool isOpen;
        private PbRoleMissionInfo missionInfo;
        private GameObject mRedPointer;
        private const int PROGRESS_SLIDER_LENGTH = 465;
        private float maxActivity = 0;
        private List<float> mListActivityItemLength = new List<float>();
        /// <summary>
        /// Taken lazily from the last table entry, which is the top of the bar; if that entry's
        /// value is 0 the lookup repeats on every access.
        /// </summary>
        private float MaxActivity
        {
            get
            {
                if (maxActivity == 0)
                {
                    var totalCount = TBL.X_Activity.Data.list.Count;
                    maxActivity = TBL.X_Activity.Data.list[totalCount - 1].activity_number;
                }
                return maxActivity;
            }
        }
        float mCurProgres = 0;
        #endregion

        #region UI Init

        public PanelMainSceneDailyModeSlider(GameObject root)
        {
            mRoot = root;
        }

        public void Init()
        {
            mRedPointer = mRoot.FindChildObj("Red");
            InitEvent();
        }
        
        private void CreateProcessItems()
        {
            if (missionInfo != null)
            {

            }
        }


        /// <summary>
        /// Stops a second Init from subscribing UpdateView twice; RemoveEvents clears the flag so
        /// events can be registered again.
        /// </summary>
        bool mAddedEvents = false;
        private void InitEvent()
        {
            if (mAddedEvents) return;
            mAddedEvents = true;

            PanelEvents.notifier.Regist(PanelEvents.UPDATE_PLAYER_INFO, UpdateView);
        }

        private void RemoveEvents()
        {
            if (!mAddedEvents) return;
            mAddedEvents = false;

            PanelEvents.notifier.Remove(PanelEvents.UPDATE_PLAYER_INFO, UpdateView);
        }
        
        /// <summary>
        /// Sizes one segment and its marker for table entry index. For thresholds 20, 50, 100 and
        /// index 1, the gap is 30, so the width is 465 * 30 / 100 = 139.5. The stored fill length
        /// is 130.5, and the marker sits at 465 * 50 / 100 = 232.5. Index 0 measures from zero
        /// instead of a previous entry.
        /// </summary>
        private void InitTaskAwardSlider(Transform tran, int index)
        {
            var processDesc = tran.GetComponent<PanelDailyProgrssPointDesc>();
            var activityData = mActivityData[index];


            if (activityData != null && null != processDesc)
            {
                var rectProcess = processDesc.ProcessIcon as RectTransform;
                if (!mListActivtiyItemsProcess.Contains(rectProcess))
                {
                    mListActivtiyItemsProcess.Add(rectProcess);

                }

                float lengthfix = activityData.activity_number;
                if (index > 0)
                {
                    var olddata = mActivityData[index - 1];
                    lengthfix = activityData.activity_number - olddata.activity_number;
                }

                var rectFrame = tran as RectTransform;
                lengthfix = PROGRESS_SLIDER_LENGTH * lengthfix / MaxActivity;

                rectFrame.sizeDelta = new Vector2(lengthfix, rectFrame.sizeDelta.y);
                mListActivityItemLength.Add(lengthfix - 9); //父节点长度为465， RedPointFrame占10长度

                var pos = PROGRESS_SLIDER_LENGTH * activityData.activity_number / MaxActivity;


                tran.SetAnchoridPositionX(pos);
                processDesc.PointExp.SetText(activityData.activity_number.ToString());
            }
        }




        /// <summary>
        /// Walks every table entry in order, using newLength as the previous entry's threshold.
        /// Fully reached segments get their whole stored length, later ones get 0, and the segment
        /// holding the current activity gets a proportional share. Both lists need at least as many
        /// items as the table.
        /// </summary>
        public void UpdateSlider()
        {
            float newLength = 0;


            missionInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMissionInfo;

            if (null != missionInfo && null != mActivityData)
            {
                mCurProgres = missionInfo.activity;




                for (int i = 0; i < mActivityData.Count; i++)
                {
                    RectTransform rectProcessFrame = mListActivtiyItemsProcess[i];
                    float activityItemLength = mListActivityItemLength[i];
                    var activityData = mActivityData[i];


                    if (activityData != null && null != rectProcessFrame)
                    {

                        float length = 0;

                        if (mCurProgres >= activityData.activity_number)
                        {
                            length = activityItemLength;
                        }
                        else
                        {
                            // With thresholds 20, 50 and activity 35, curLength is 30 and
                            // costCurLength is 15, giving half of the segment's fill length.
                            var curLength = activityData.activity_number - newLength;
                            var costCurLength = mCurProgres - newLength;

                            if (costCurLength < 0)
                            {
                                length = 0;
                            }
                            else
                            {
                                length = costCurLength / curLength * activityItemLength;
                            }
                        }

                        
                        rectProcessFrame.sizeDelta = new Vector2(length, rectProcessFrame.sizeDelta.y);
                    }

                    newLength = activityData.activity_number;
                }

            }
        }


        /// <summary>
        /// nAimIndex ends as one past the first reached entry whose id is absent from
        /// redeemed_activity_reward. If every reached entry is redeemed, it is one past the last
        /// reached entry. The scan stops at the first unreached entry. With activity 60, thresholds
        /// 20, 50, 100 and only the first redeemed, it ends at 2.
        /// </summary>
        private void UpadateChestIcon()
        {
            missionInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMissionInfo;
            if (missionInfo == null)
                return;

            int activity = missionInfo.activity;
            int nAimIndex = 1;
            for (int i = 0; i < TBL.X_Activity.Data.list.Count; i++)
            {
                var activityData = TBL.X_Activity.Data.list[i];

                if (activityData != null)
                {
                    uint showCount = (uint)activityData.id;

                    bool hasGotten = missionInfo.redeemed_activity_reward.Contains(showCount);

                    if (activity >= activityData.activity_number)
                    {
                        nAimIndex = i + 1;
                        if (!hasGotten)
                            break;
                    }
                    else
                        break;
                }


            }


        }



        /// <summary>
        /// 刷新界面
        /// </summary>
        void UpdateView(ref EventArguments e)
        {

            if (isOpen == false)
                return;
        }
        #endregion


        #region Public Method



        public void OnShow()
        {
            isOpen = true;
            CheckRedPointerState();
        }

        /// <summary>
        /// The pointer shows only when a reward is waiting and the daily task feature is open.
        /// </summary>
        public void CheckRedPointerState()
        {
            //是否有可以领取的任务奖励
            var newRewardState = SimpleSingleton<DataManager>.Instance.PlayerInfo.HaveNewDailyTaskRewardToRedeem();
            mRedPointer.SetActive2(newRewardState && ModelActiveConfig.IsDailyTaskOpen);
        }

        public void CheckTreasureChestState()
        {
            //是否有又开始可开启的宝箱
            bool haveNewChestToOpen = SimpleSingleton<DataManager>.Instance.PlayerInfo.HaveDailyTreasureChestToRedeem();
            if (haveNewChestToOpen)
            {
            }
        }

        public void OnHide()
        {
            isOpen = false;
        }

        public void OnDestory()
        {
            PanelEvents.notifier.Remove(PanelEvents.UPDATE_PLAYER_INFO, UpdateView);
            missionInfo = null;
            this.mRedPointer = null;
        }


        bool mDisposed = false;

        /// <summary>
        /// The mDisposed flag makes repeat calls do nothing; each field is replaced with the result
        /// of TryDispose.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            RemoveEvents();
            missionInfo = missionInfo.TryDispose();
            mRedPointer = mRedPointer.TryDispose();
        }


        #endregion







    }
}
