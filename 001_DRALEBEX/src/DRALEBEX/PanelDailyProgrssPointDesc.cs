/*
 * Holds inspector-assigned references for one point on a daily progress bar, such as its reward
 * object, claimed mark and fill display. Dispose releases the fields it names once, guarded by
 * mDisposed, and OnDestroy routes Unity teardown through it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
namespace DRALEBEX
{
    public class PanelDailyProgrssPointDesc : MonoBehaviour ,IDisposable
    {
        public GameObject RewardObj;                      //各进度点的奖励组件
        public Image Icon;                                //进度点奖励的icon
        public GameObject RewardOkIcon;                   //奖励领取的标志
        public Text PointExp;
        public GameObject PointFillObj;                   //进度完成时的展示
        public GameObject PointFrame;					  //进度boss 图标
        public GameObject ActiveTag;                      //奖励领取远景亮度
        public Transform PointItem; //经验点
        public Transform ProcessIcon; //进度条

		private bool mDisposed = false;

		/// <summary>
		/// A second call, such as OnDestroy after an explicit Dispose, stops at the flag.
		/// </summary>
		virtual public void Dispose()
		{
			if (mDisposed)
				return; //	为了避免Sealed class的效率问题  这里检测为Virtual 并由子类再判定一次
			//	Dispose 不考虑线程安全问题

			mDisposed = true;
			RewardObj = RewardObj.TryDispose();
			Icon = Icon.TryDispose();
			RewardOkIcon = RewardOkIcon.TryDispose();
			PointExp = PointExp.TryDispose();
			PointFillObj = PointFillObj.TryDispose();
			ActiveTag = ActiveTag.TryDispose();
		}

		private void OnDestroy()
		{
			this.Dispose();
		}
    }
}
