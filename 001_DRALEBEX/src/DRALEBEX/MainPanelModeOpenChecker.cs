/*
 * Sets the lock overlays for the random-fight and ranked modes on the main panel.
 * CheckNewModeOpenCondition first walks the recorded mode ids, of which only 26 is handled. If
 * IsModeOpened reports that mode open, the ranked lock is hidden and its record removed; otherwise
 * the lock stays shown with a level-based condition text. The random-fight lock then follows
 * ModelActiveConfig. Last, a closed ranked function gate shows the ranked lock with a generic
 * note.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    //检查主界面的模式开放情况
    public class MainPanelModeOpenChecker : IDisposable
    {
        private GameObject mRoot = null;               //UI的Root

        private GameObject mRandomFightLockObj = null;
        private Text mRandomFightConditionNote = null;                    //文本

        private GameObject mRankLockObj = null;
        private Text mRankOpenContitionNote = null;

        private int mNewModeId = 0;     //如果是0，就是没有任何要开放的功能，本次状态，表示自己是否自身模块满足解锁条件并且成功提示

        private bool mDisposed; //标记已经释放
        //------------------------------------------------------------------

        public MainPanelModeOpenChecker(GameObject panelRoot)
        {
            // Each Note text is looked up under its own lock object, so both lock paths must
            // resolve first.
            mRoot = panelRoot;
            mRandomFightLockObj = ExtensionMethods.FindChildObj(mRoot, "Modes/RandomFight/LockObj");
            mRandomFightConditionNote = mRandomFightLockObj.GetChildUIScript<Text>("Note");

            mRankLockObj = ExtensionMethods.FindChildObj(mRoot, "Modes/RankBattle/LockObj");
            mRankOpenContitionNote = mRankLockObj.GetChildUIScript<Text>("Note");
        }

        public void CheckNewModeOpenCondition()
        {
            //1.读取最近开启的模块,只读一次
            List<int> ModeIds = SimpleSingleton<DataManager>.Instance.GlobalData.GetRecordedUnOpenModeIds();
            for (int i = 0; i < ModeIds.Count; ++i)
            {
                CheckOpenCondition(ModeIds[i]);
            }

            //随机匹配检测
            if (ModelActiveConfig.IsFightModelOpen)
            {
                mRandomFightLockObj.SetActive2(false);
            }
            else
            {
                mRandomFightLockObj.SetActive2(true);
                mRandomFightConditionNote.SetTextById(100001);
            }

            //排位赛检测
            if (!FuncOpenUtils.IsOpen(E_BlockFuncion.RANK_BATTLE))
            {
                mRankLockObj.SetActive2(true);
                mRankOpenContitionNote.SetTextById(100001);
                return;
            }
        }

        private void CheckOpenCondition(int modeId)
        {
            switch (modeId)
            {
                case 26:
                    {
                        CheckRankBattleOpenCondition();
                        break;
                    }
                default:
                    break;
            }
        }

        //排位赛开启要求
        private void CheckRankBattleOpenCondition()
        {
            // Only this method writes mNewModeId; OnHide resets it to 0.
            mNewModeId = 26;
            var checkInfo = UIGlobalFunction.Instance.IsModeOpened(mNewModeId);
            if (checkInfo.isOpen) //玩家符合开启条件了
            {
                mRankLockObj.SetActive2(false);

                SimpleSingleton<DataManager>.Instance.GlobalData.RemoveUnopenModeRecord(26);
            }
            else
            {
                //修改文字
                mRankLockObj.SetActive2(true);
                float MaxRelocationMin = 0;
                int myLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
                // CanStartRankGame fills MaxRelocationMin through ref and returns a state code.
                // Codes 1 and 2 pick one of two texts that embed that value; any other code leaves
                // the note text unchanged.
                int stateCode = UIGlobalFunction.Instance.CanStartRankGame(myLevel, ref MaxRelocationMin);
                if (stateCode == 1)
                {
                    mRankOpenContitionNote.SetTextById(63092, MaxRelocationMin.ToString());
                }
                else if (stateCode == 2)
                {
                    mRankOpenContitionNote.SetTextById(63093, MaxRelocationMin.ToString());
                }
            }

        }

        /// <summary>
        /// 为了模块统一管理使用，主界面的状态需要统一设置
        /// </summary>
        public void OnHide()
        {
            mNewModeId = 0;
        }

        public void OnDestory()
        {
            mRoot = null;
            mRandomFightLockObj = null;
            mRandomFightConditionNote = null;
            mRankLockObj = null;
            mRankOpenContitionNote = null;
        }

        //释放自己的显示对象
        public virtual void Dispose()
        {
            // A second Dispose returns at once after the flag is set.
            if (!mDisposed)
                mDisposed = true;
            else
                return;

            //释放自己的类字段，自己的set对象不需要遍历内部进行移除物体监听和销毁
            mRoot = mRoot.TryDispose();
            mRandomFightLockObj = mRandomFightLockObj.TryDispose();
            mRandomFightConditionNote = mRandomFightConditionNote.TryDispose();
            mRankLockObj = mRankLockObj.TryDispose();
            mRankOpenContitionNote = mRankOpenContitionNote.TryDispose();
        }
    }
}
