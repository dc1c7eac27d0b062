/*
 * Holds the references for one row of the daily mission list. PanelDailyView gets it with
 * GetComponent on each scroller row and writes the icon, titles, reward slots, button state and
 * line colour through these fields. Dispose releases the fields it names once, with mDisposed
 * blocking repeat calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
namespace DRALEBEX
{
    public class PanelNewDailyDesc : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Serializable so the Awards entries can be assigned in the inspector; PanelDailyView
        /// shows or hides Item and fills Icon and Count for each reward.
        /// </summary>
        [Serializable]
        public class AwardItem : IDisposable
        {
            public GameObject Item;
            public Image Icon;        //奖励图标
            public Text Count;        //奖励数量

            private bool mDisposed = false;

            virtual public void Dispose()
            {
                if (mDisposed) return;	//	为了避免Sealed class的效率问题  这里检测为Virtual 并由子类再判定一次
                                        //	Dispose 不考虑线程安全问题

                mDisposed = true;
                Item = Item.TryDispose();
                Icon = Icon.TryDispose();
                Count = Count.TryDispose();
            }

            private void OnDestroy()
            {
                Dispose();
            }
        }

        public UnityEngine.UI.Image Icon;                                   //日常任务图标
        public UnityEngine.UI.Text HeadTitle;                              //标题
        public UnityEngine.UI.Text SubTitle;                               //副标题
        /// <summary>
        /// Slot i shows the mission's reward_id[i]; PanelDailyView stops filling once the mission
        /// has more rewards than this list has entries.
        /// </summary>
        public List<AwardItem> Awards;        //奖励
        public UnityEngine.GameObject BtnOk;                            //任务处理btn
        /// <summary>
        /// Shown only when the mission's refresh_cnt equals 1; a click on it then opens the refresh
        /// confirmation.
        /// </summary>
        public UnityEngine.GameObject BtnRefresh;                         //刷新btn
        public UnityEngine.UI.Text BtnOkTip;                               //btn上的文字
        /// <summary>
        /// Coloured RGB 39,148,161 for every state except FINISH, and 87,111,114 for FINISH.
        /// </summary>
        public UnityEngine.UI.Image line;
        public BtnStateController BtnController;                   //btn控制器
        public BtnStateController ItemStateController;             //物品栏的状态控制器
        public BtnStateController bottomL;
        public BtnStateController bottomR;

        private bool mDisposed = false;

        public virtual void Dispose()
        {
            if (mDisposed) return;  //	为了避免Sealed class的效率问题  这里检测为Virtual 并由子类再判定一次

            mDisposed = true;
            Icon = Icon.TryDispose();
            HeadTitle = HeadTitle.TryDispose();
            SubTitle = SubTitle.TryDispose();
            Awards = Awards.TryDispose();
            BtnOk = BtnOk.TryDispose();
            BtnOkTip = BtnOkTip.TryDispose();
            BtnRefresh = BtnRefresh.TryDispose();
            line = line.TryDispose();
            BtnController = BtnController.TryDispose();
            ItemStateController = ItemStateController.TryDispose();
            bottomL = bottomL.TryDispose();
            bottomR = bottomR.TryDispose();
        }
    }

}
