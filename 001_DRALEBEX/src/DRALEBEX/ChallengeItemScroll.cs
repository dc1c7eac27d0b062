/*
 * Builds the scrolling list of challenge missions on one challenge page and fills each row from
 * the challenge tables and the server data in BattleCardModel. Init caches the scroller and the
 * two table lists; OnShow clears the row list and asks the scroller to create one row per mission
 * of the page whose number is the name of the scroller's grandparent. Each created row is appended
 * to list_civ and shown either as locked placeholder text or as a description with progress,
 * depending on the player's level against the page's unlock level. ChallengeItemview is the row
 * component, which can also fill itself through InitItem.
 */
using proto;
using TBL;
using DRALEBEX;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using X_BattlePassChallenge = TBL.X_BattlePassChallenge;
using X_BattlePassChallengeReward = TBL.X_BattlePassChallengeReward;

namespace DRALEBEX
{
    public class ChallengeItemScroll : BasePanelSubPageView

    {
        //第一层级中，列出所有滚动的条目
        public static List<X_BattlePassChallenge.Data.Values> list = new List<X_BattlePassChallenge.Data.Values>();
        /// <summary>
        /// Reward table rows; entry page minus 1 gives each page's unlock level. Both static lists
        /// are replaced by the table lists in Init.
        /// </summary>
        public static List<X_BattlePassChallengeReward.Data.Values> map = new List<X_BattlePassChallengeReward.Data.Values>();


        BattleCardModel m_Model;
        UIMultiScroller mMultplyItem;
        PbChallenge mServerData;
        //第一层级生产出来的每个单一条目列表
        public List<ChallengeItemview> list_civ = new List<ChallengeItemview>();
        /// <summary>
        /// Caches the BattleCardModel singleton on first use.
        /// </summary>
        private BattleCardModel mModel
        {
            get
            {
                if (null == m_Model)
                {
                    m_Model = SimpleSingleton<BattleCardModel>.Instance;
                }
                return m_Model;
            }
        }

        /// <summary>
        /// Init runs from the constructor, so the UIMultiScroller must already be on _obj when this
        /// object is built.
        /// </summary>
        public ChallengeItemScroll(GameObject _obj)
        {
            RootObj = _obj;
            Init();
        }
        public override void Init()
        {
            mMultplyItem = RootObj.GetComponent<UIMultiScroller>();
            list = X_BattlePassChallenge.Data.list;
            map = X_BattlePassChallengeReward.Data.list;
        }

        public override void OnShow()
        {
            base.OnShow();
            // Emptied before the scroll is rebuilt because CreateItem indexes this list by row
            // index.
            list_civ.Clear();
            UpdateHeroList();
        }

        public void UpdateHeroList()
        {
            if (null != mMultplyItem)
            {
                // The page number comes from the grandparent's name, e.g. a grandparent named "2"
                // reads challenge_list[1]; a non-numeric name makes int.Parse throw.
                int index = int.Parse(RootObj.transform.parent.parent.name);
                // Creates one row per mission of that page, with CreateItem called for each row.
                mMultplyItem.CreateScroll(mModel.BcData.challenge_list[index - 1].mission_list.Count, 5, CreateItem);
            }
        }

        /// <summary>
        /// list_civ[_index] refers to the row just appended, which holds when rows arrive in index
        /// order starting at 0 after the Clear in OnShow.
        /// </summary>
        private void CreateItem(UIMultiScrollIndex trans, int _index)
        {
            // tid is the offset of this page's first mission in the challenge table, four per
            // page: page "3" gives 8. Names outside 1 to 6 leave it at 0.
            int tid = 0;
            string name = trans.transform.parent.parent.parent.parent.parent.name;
            if (name == "1") tid = 0;
            if (name == "2") tid = 4;
            if (name == "3") tid = 8;
            if (name == "4") tid = 12;
            if (name == "5") tid = 16;
            if (name == "6") tid = 20;

            // The same page number as an integer, used to index both the reward table and the
            // server challenge list.
            int tid2 = int.Parse(name);

            //索引从1开始，判断是否解锁
            bool isUnlock = mModel.Level >= map[tid2-1].Unlock_Level;

            list_civ.Add(trans.GetComponent<ChallengeItemview>());

            // Locked rows hide both description and progress behind question marks, with the
            // description color picked by season.
            if (!isUnlock)
            {
                if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 1)
                {
                    list_civ[_index].mDes.text = "<color=#FFFFFF>?????</color>";
                }
                else if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 2)
                {
                    list_civ[_index].mDes.text = "<color=#007FDB>?????</color>";
                }
                else
                {
                    list_civ[_index].mDes.text = "<color=#FFFFFF>?????</color>";
                }

                list_civ[_index].mNum.text = "???";
            }
            else
            {
                // Table index of this mission: page offset plus position in the list, e.g. the
                // third row on page "3" gives 2 + 8 = 10.
                int id = list_civ.Count - 1 + tid;
                // Season 2 uses blue for the description of unlocked items; other seasons use white.
                string colorTag = SimpleSingleton<BattleCardModel>.Instance.Seasonid == 2 ? "<color=#007FDB>" : "<color=#FFFFFF>";
                // The callback formats the localized description with the mission's target count
                // and wraps it in the season color tag.
                list_civ[_index].mDes.AddLansChangeListenerAndInvoke((txt) =>
                {
                    string tmp_desc = string.Format(list[id].Challenge_Des.GetStringById(), list[id].Max_progress);
                    txt.SetText(colorTag + tmp_desc + "</color>");
                });

                // Progress comes from the server data for the same page and row.
                uint curprogress = mModel.BcData.challenge_list[tid2-1].mission_list[_index].progress;
                int maxprogress = list[id].Max_progress;

                // Completed picks the finished or unfinished state and writes the progress label.
                Completed(list_civ[_index].mCompleted, list_civ[_index].mUnfinished, list_civ[_index].mNum, curprogress, maxprogress);
                
            }
        }
                
        /// <summary>
        /// Makes exactly one of the two state objects active and writes the progress label; the
        /// uint and int operands are both widened to long for the comparison.
        /// </summary>
        private void Completed(GameObject _mCompleted, GameObject _mUnfinished, Text tex, uint cur, int max)
        {
            if (cur >= max)
            {
                tex.SetTextById(60004);
                _mCompleted.SetActive(true);
                _mUnfinished.SetActive(false);
            }
            else
            {
                // Unfinished rows show a fraction, e.g. progress 3 of 5 shows "3/5".
                tex.text = cur + "/" + max;
                _mCompleted.SetActive(false);
                _mUnfinished.SetActive(true);
            }
        }

        void SetView(Transform trans, int index)
        {

        }
    }
}


    
/// <summary>
/// Row component for one challenge mission, holding its state objects, its labels and the config
/// and server data last passed to InitItem.
/// </summary>
public class ChallengeItemview : MonoBehaviour, IDisposable
{
    X_BattlePassChallenge.Data.Values m_ChallengeCfg;
    PbRoleMission m_ServerData;
    public GameObject mUnfinished;
    public GameObject mCompleted;
    public Text mDes;
    public Text mNum;
    
    bool isFinished;
    /// <summary>
    /// Stores the flag and returns it unchanged.
    /// </summary>
    public bool IsFinished(bool isf)
    {
        isFinished = isf;
        return isFinished;
    }

    public Image image1;
    public Image image2;
    public Image image3;

    /// <summary>
    /// Fills the row from a table entry and a server mission; locked rows only get placeholder text
    /// and leave the state objects as they were.
    /// </summary>
    public void InitItem(bool isUnlock, X_BattlePassChallenge.Data.Values pData, PbRoleMission pServerData)
    {
        UIGlobalFunction mIns = UIGlobalFunction.Instance;


        m_ChallengeCfg = pData;
        m_ServerData = pServerData;

        // Unlocked rows first get the description with a color tag chosen by season; a finished
        // mission then registers it again with another tag.
        if (isUnlock)
        {
            if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 1)
            {
                mDes.AddLansChangeListenerAndInvoke((txt) =>
                {
                    string tmp_desc = string.Format(pData.Challenge_Des.GetStringById(), pData.Max_progress);
                    txt.SetText("<color=#FFFFFF>" + tmp_desc + "</color>");
                });
            }
            else if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 2)
            {
                mDes.AddLansChangeListenerAndInvoke((txt) =>
                {
                    string tmp_desc = string.Format(pData.Challenge_Des.GetStringById(), pData.Max_progress);
                    txt.SetText("<color=#007FDB>" + tmp_desc + "</color>");
                });
            }
            else 
            {
                mDes.AddLansChangeListenerAndInvoke((txt) =>
                {
                    string tmp_desc = string.Format(pData.Challenge_Des.GetStringById(), pData.Max_progress);
                    txt.SetText("<color=#FFFFFF>" + tmp_desc + "</color>");
                });
            }

            // State 2 is handled as finished: the progress label gets the same localized text id
            // ChallengeItemScroll uses for completed rows, and both state objects are switched.
            if (m_ServerData.state ==2)
            {
                mNum.AddLansChangeListenerAndInvoke((txt) =>
                {
                    string tmp_desc = string.Format(60004.GetStringById());
                    txt.SetText(tmp_desc);
                });
                if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 1)
                {
                    mDes.AddLansChangeListenerAndInvoke((txt) =>
                    {
                        string tmp_desc = string.Format(pData.Challenge_Des.GetStringById(), pData.Max_progress);
                        txt.SetText("<color=#7A9699>" + tmp_desc + "</color>");
                    });
                }
                else if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 2)
                {
                    mDes.AddLansChangeListenerAndInvoke((txt) =>
                    {
                        string tmp_desc = string.Format(pData.Challenge_Des.GetStringById(), pData.Max_progress);
                        txt.SetText("<color=#929292>" + tmp_desc + "</color>");
                    });
                }
                else
                {
                    mDes.AddLansChangeListenerAndInvoke((txt) =>
                    {
                        string tmp_desc = string.Format(pData.Challenge_Des.GetStringById(), pData.Max_progress);
                        txt.SetText("<color=#7A9699>" + tmp_desc + "</color>");
                    });
                }

                mCompleted.SetActive(true);
                mUnfinished.SetActive(false);
            }
            else
            {
                // Any other state shows progress against the table target, e.g. "3/5".
                mNum.text = pServerData.progress + "/" + pData.Max_progress;
                mCompleted.SetActive(false);
                mUnfinished.SetActive(true);
            }
            
        }
        else
        {
            // Locked rows get a single question mark here, while ChallengeItemScroll writes three.
            mNum.text = "?";
            if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 1)
            {
                mDes.text = "<color=#007FDB>?????</color>";
            }
            else if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 2)
            {
                mDes.text = "<color=#FFFFFF>?????</color>";
            }
            else
            {
                mDes.text = "<color=#007FDB>?????</color>";
            }
        }
    }
    


    #region IDisposable
    /// <summary>
    /// Guards Dispose so a second call returns at once.
    /// </summary>
    bool mIsDisposed = false;

    public virtual void Dispose()
    {
        if(mIsDisposed)
        {
            return;
        }
        // TryDispose's return value is assigned back to the label fields.
        mDes = mDes.TryDispose();
        mNum = mNum.TryDispose();
        mUnfinished = null;
        mCompleted = null;

        m_ServerData = null;
        m_ChallengeCfg = null;
        mIsDisposed = true;
    }

    #endregion
}
