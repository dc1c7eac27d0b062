/*
 * Holds inspector-assigned references for one daily-event entry, including a list of reward slots,
 * the action button with its caption, progress display and two state controllers. Dispose releases
 * the fields it names through TryDispose, reassigning each to the returned value, and the
 * mDisposed flag makes every call after the first do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
namespace DRALEBEX
{
    public class PanelDailyEventDesc : MonoBehaviour, IDisposable
    {

		/// <summary>
		/// Marked Serializable so Unity can show and store the Awards entries in the inspector;
		/// each entry groups one slot's root object, icon and count text.
		/// </summary>
		[Serializable]
		public class AwardItem : IDisposable
		{
			public GameObject Item;
			public Image Icon;        //奖励图标
			public Text Count;        //奖励数量

			private bool mDisposed = false;

			/// <summary>
			/// Releases the slot's three references on the first call; any later call stops at the
			/// flag check.
			/// </summary>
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
				this.Dispose();
			}
		}

		

        public Image Icon;                                   //日常任务图标
        public Text	HeadTitle;                              //标题
        public Text SubTitle;                               //副标题
        /// <summary>
        /// One entry per reward slot on the prefab; Dispose hands the whole list to TryDispose
        /// rather than disposing each entry here.
        /// </summary>
        public List<AwardItem> Awards;        //奖励

        public GameObject BtnOk;                            //任务处理btn
        public Text BtnOkTip;                               //btn上的文字
        public Text ProgressNote;                           //完成文字
        public Text FinishedNote;                           //完成文字
        public GameObject ActivityTag;                      //活动任务的tag
        public Image FrameTag;								// 日常任务前的标志
        public Image ProgressSlider;                        //任务完成度进度条图片
        public GameObject Progress;                         //可以接的任务进度
        public Slider Slider;								//滑动条
        public BtnStateController BtnController;                   //btn控制器
        public BtnStateController ItemStateController;             //物品栏的状态控制器

        /// <summary>
        /// Guards the outer Dispose the same way the nested slot's flag guards its own.
        /// </summary>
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
            ProgressNote = ProgressNote.TryDispose();
            FinishedNote = FinishedNote.TryDispose();
            ActivityTag = ActivityTag.TryDispose();
            FrameTag = FrameTag.TryDispose();
            ProgressSlider = ProgressSlider.TryDispose();
            Progress = Progress.TryDispose();
            BtnController = BtnController.TryDispose();
        }
    }
}
