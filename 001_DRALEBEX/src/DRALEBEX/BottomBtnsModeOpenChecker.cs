/*
 * Shows a one-off unlock notice on the bottom button bar when a recorded mode has become
 * available, then flies its icon onto that mode's button. CheckNewModeOpenCondition reads the
 * recorded mode ids from global data. Only id 25 is handled: after its function gate and
 * IsModeOpened pass, the notifier is shown, the record is removed and a 2-second timer is set.
 * That timer hides the background and tweens the icon to the button found in mDicModeId2BtnObj. A
 * further 1-second timer hides the notifier and asks the parent view to refresh its buttons.
 * mNewModeId carries the chosen mode between these callbacks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    //检查主界面的模式开放情况
    public class BottomBtnsModeOpenChecker : IDisposable
    {
        private GameObject mRoot = null;               //UI的Root

        private GameObject mNewModeOpenNotifier = null;
        private GameObject mBg = null;
        private Image mModeIcon = null;
        private Text mModeName = null;
        private Text mNote = null;



        private int mNewModeId = 0;     //如果是0，就是没有任何要开放的功能，本次状态，表示自己是否自身模块满足解锁条件并且成功提示
        private bool mDisposed; //标记已经释放
        //------------------------------------------------------------------
        private PanelMainSceneBottomBtnsView mParentView = null;
        /// <summary>
        /// Mode id to its button in the bottom bar, supplied by the parent view; the tween target
        /// is taken from here.
        /// </summary>
        private XDictionary<int, GameObject> mDicModeId2BtnObj = null;
        private GameObject mEndPosObj = null;

        private XDictionary<GameObject, StateEnum.CheckResult> mDicModeOpened = null;

        /// <summary>
        /// Every child path must resolve, because the later steps use these references with no null
        /// checks. The unlock note text is set only once, here.
        /// </summary>
        public BottomBtnsModeOpenChecker(PanelMainSceneBottomBtnsView parentView, GameObject panelRoot, XDictionary<int, GameObject> dicModeId2BtnObj)
        {
            mRoot = panelRoot;
            mParentView = parentView;
            mDicModeId2BtnObj = dicModeId2BtnObj;
            mNewModeOpenNotifier = ExtensionMethods.FindChildObj(mRoot, "NewModeOpenNotifier");
            mModeName = ExtensionMethods.GetChildUIScript<Text>(mRoot, "NewModeOpenNotifier/Bg/ModeName");
            mModeIcon = ExtensionMethods.GetChildUIScript<Image>(mRoot, "NewModeOpenNotifier/ModeIcon");
            mNote = ExtensionMethods.GetChildUIScript<Text>(mRoot, "NewModeOpenNotifier/Bg/UnLockNote");
            mBg = ExtensionMethods.FindChildObj(mRoot, "NewModeOpenNotifier/Bg");
            mBg.SetActive2(true);
            mNote.SetTextById(282);
        }

        public void CheckNewModeOpenCondition()
        {
            //1.读取最近开启的模块,只读一次
            List<int> ModeIds = SimpleSingleton<DataManager>.Instance.GlobalData.GetRecordedUnOpenModeIds();
            // Ids are checked in list order, and CheckOpenCondition ignores every id other than
            // 25.
            for (int i = 0; i < ModeIds.Count; ++i)
            {
                CheckOpenCondition(ModeIds[i]);
            }
        }

        private void CheckOpenCondition(int ModeId)
        {
            switch (ModeId)
            {
                case 25:
                    {
                        CheckRuneOpenCondition();
                        break;
                    }
                default:
                    break;
            }
        }

        //符文开启要求
        private void CheckRuneOpenCondition()
        {
            // When the gate is closed, this returns before mNewModeId is written, so any earlier
            // value is kept.
            if (!FuncOpenUtils.IsOpen(E_BlockFuncion.RUNE))
            {
                return;
            }

            mNewModeId = 25;
            var checkInfo = UIGlobalFunction.Instance.IsModeOpened(mNewModeId);
            if (checkInfo.isOpen) //玩家符合开启条件了
            {
                //修改UI
                mNewModeOpenNotifier.SetActive2(true);
                mBg.SetActive2(true);
                mModeIcon.gameObject.SetActive2(true);
                mModeName.SetTextById(30401);

                // Once the record is removed, the next read of recorded ids no longer includes 25,
                // so the notice plays at most once per record.
                SimpleSingleton<DataManager>.Instance.GlobalData.RemoveUnopenModeRecord(25);
                //成功后2秒调用添加函数
                GlobalLogic.gTimer.SetTimeout(AddNewModeIconToBtnsZone, 2f);
            }
        }

        //动画
        private void AddNewModeIconToBtnsZone(TimeoutInfo t)
        {
            // Without a button for the mode, no tween or second timer is started, and the notifier
            // stays as it is.
            if (!mDicModeId2BtnObj.ContainsKey(mNewModeId))
                return;

            switch (mNewModeId)
            {
                case 25:
                    {
                        mBg.SetActive2(false);
                        mEndPosObj = mDicModeId2BtnObj[25];
                        MoveModeIconToBtnsZone(1);
                        break;
                    }
            }
        }

        //mode的图标需要从左侧受控区域的正中心转移到右侧按钮区
        private void MoveModeIconToBtnsZone(int btnIndex)
        {
            // btnIndex is not read; the target is whatever AddNewModeIconToBtnsZone stored in
            // mEndPosObj. The 1-second timer matches the 1-second tween, so the notifier hides as
            // the icon arrives.
            if (null != mEndPosObj)
            {
                mModeIcon.transform.DOMove(mEndPosObj.transform.position, 1.0f);
                GlobalLogic.gTimer.SetTimeout(AddNewModeBtn, 1.0f);
            }
        }

        private void AddNewModeBtn(TimeoutInfo t)
        {
            mNewModeOpenNotifier.SetActive2(false);
            mParentView.SetBtnsState();
        }

        /// <summary>
        /// 为了模块统一管理使用，主界面的状态需要统一设置
        /// </summary>
        public void OnHide()
        {
            // Clears the chosen mode and target, kills the icon tween and drops the pending second
            // timer. OnDestroy and Dispose also remove the 2-second timer.
            mNewModeId = 0;
            mEndPosObj = null;
            mModeIcon.DOKill();
            GlobalLogic.gTimer.RemoveTimeout(AddNewModeBtn);
        }

        public void OnDestroy()
        {
            OnHide();
            GlobalLogic.gTimer.RemoveTimeout(AddNewModeBtn);
            GlobalLogic.gTimer.RemoveTimeout(AddNewModeIconToBtnsZone);
            mRoot = null;
            mNewModeOpenNotifier = null;
            mBg = null;
            mModeIcon = null;
            mModeName = null;
            mNote = null;
            mParentView = null;
        }
		
		//释放自己的显示对象
		public void Dispose()
		{
		    // A second Dispose returns at once, since the fields were already released by the
		    // first call.
		    if (!mDisposed)
                mDisposed = true;
            else
			    return;
            //第一步：释放自己的事件监听
            GlobalLogic.gTimer.RemoveTimeout(AddNewModeBtn);
            GlobalLogic.gTimer.RemoveTimeout(AddNewModeIconToBtnsZone);
            mModeIcon.transform.DOKill();

            //第二步：释放自己的类字段，自己的set对象不需要遍历内部进行移除物体监听和销毁
            mRoot = mRoot.TryDispose();
            mNewModeOpenNotifier = mNewModeOpenNotifier.TryDispose();
            mBg = mBg.TryDispose();
            mModeIcon = mModeIcon.TryDispose();
            mModeName = mModeName.TryDispose();
            mNote = mNote.TryDispose();
            mParentView = null;
            mEndPosObj = mEndPosObj.TryDispose();
        }
    }
}
