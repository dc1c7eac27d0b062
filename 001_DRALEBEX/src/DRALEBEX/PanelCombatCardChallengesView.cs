/*
 * Runs a carousel over challenge chapter pages. Init finds the content, the arrow buttons and the
 * scroll area, and creates one ChallengesParentView per chapter count reported by the model. Arrow
 * clicks and drags move the 1-based m_CurPageIndex, with a 0.5 s debounce. ShowPage places the
 * previous, current and next pages at x -1800, 0 and 1800 and recycles views outside that window.
 * OnShow re-reads the count, places the pages and refreshes every view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using System.Linq;
namespace DRALEBEX
{
    public class PanelCombatCardChallengesView : BasePanelSubPageView, IBattleCardRefresh
    {
        private BattleCardModel m_Model;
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

        GameObject mbtnLeft;
        GameObject mbtnRight;
        GameObject mObjContent;
        Transform mContent;
        float mMoveSpeed;
        /// <summary>
        /// Minimum seconds between two accepted page changes.
        /// </summary>
        public const float moveTime= 0.5f;

        float lastClickTime;
        /// <summary>
        /// Page numbers start at 1 and run up to m_PageCnt.
        /// </summary>
        private int m_CurPageIndex = 1;
        private int m_PageCnt;
        private ChallengesParentView[] m_PageView;

        /// <summary>
        /// Local x positions for the previous, current and next slots.
        /// </summary>
        private float[] mPosX = new float[] { -1800, 0, 1800 };
        //页面中悬浮出来的信息
        List<ChallengesPageView> challengesPageList = new List<ChallengesPageView>();
        /// <summary>
        /// Init runs inside the constructor, so the child objects it looks up must already exist
        /// under _obj.
        /// </summary>
        public PanelCombatCardChallengesView(GameObject _obj)
        {
            RootObj = _obj;
            Init();
        }



        public override void Init()
        {
            //矩形
            mContent = RootObj.FindChildObj("root/ScrollView/Content").transform;
            //按钮
            mbtnLeft = RootObj.FindChildObj("root/left");
            mbtnRight = RootObj.FindChildObj("root/right");
            mObjContent = RootObj.FindChildObj("root/ScrollView");


            // Evaluates to half of the content's local x; for example, 200 gives 100.
            mMoveSpeed = mContent.localPosition.x - mContent.localPosition.x/2;

            InitText();
            InitPages();
        }
        void InitText()
        {
            InitEvent();
        }
        public override void InitEvent()
        {
            UGUIClickHandler.Get(mbtnLeft).onPointerClick += ShowPrePage;
            UGUIClickHandler.Get(mbtnRight).onPointerClick += ShowNextPage;
            UGUIDragHandler.Get(mObjContent).onDrag += OnRotateContent;
        }
        public override void OnShow()
        {
            base.OnShow();

            // The page count is read from the model again on each show; m_PageView keeps the
            // length set in InitPages.
            m_PageCnt = mModel.GetChallengesViewCount();
            ShowPage();
            Refresh();
        }
        void RemoveEvents()
        {
            UGUIClickHandler.Get(mbtnLeft).RemoveAllHandler(true);
            UGUIClickHandler.Get(mbtnRight).RemoveAllHandler(true);
        }
        bool mDisposed = false;
        public override void Dispose()
        {
            // The first call sets the flag, and later calls return early.
            if (!mDisposed) mDisposed = true;
            else return;
            base.Dispose();
            RemoveEvents();
        }
        #region PageView
        private void InitPages()
        {
            m_PageCnt = mModel.GetChallengesViewCount();
            m_PageView = new ChallengesParentView[m_PageCnt];
            string pageViewStr = "root/ScrollView/Content/BattleCardHomePageView{0}";
            for (int i = 0; i < m_PageCnt; i++)
            {
                //创建章节
                m_PageView[i] = new ChallengesParentView(RootObj.FindChildObj(string.Format(pageViewStr, i + 1)));
            }
        }
        #region page 滑动页面
        // 上一页按钮点击回调
        List<int> viewIndexs = new List<int>(3);
        private Stack<ChallengesParentView> unUsedView = new Stack<ChallengesParentView>();
        public bool ShowPrePage(GameObject obj, PointerEventData data)
        {
            // A click within moveTime of the last accepted one returns without changing the page;
            // the timestamp is set before the edge check, so a click at the first page still
            // restarts the window.
            if (Time.time - this.lastClickTime < moveTime)
                return true;

            this.lastClickTime = Time.time;

            if (m_CurPageIndex <= 1)
                return false;

            m_CurPageIndex--;
            ShowPage();
            return true;
        }

        // 下一页按钮点击回调
        public bool ShowNextPage(GameObject obj, PointerEventData data)
        {

            if (Time.time - this.lastClickTime < moveTime)
                return true;

            this.lastClickTime = Time.time;

            // At the last page, a next click only refreshes the timestamp.
            if (m_CurPageIndex >= m_PageCnt)
                return false;

            m_CurPageIndex++;

            ShowPage();
            return true;
        }
        void ShowPage()
        {
            // Start from the three wanted indices, previous, current and next; each view already
            // showing one of them is animated into its slot and crosses that index off, and any
            // other view is hidden and queued for reuse.
            viewIndexs.Clear();
            unUsedView.Clear();
            
            int lastIndex = m_CurPageIndex - 1;
            int nextIndex = m_CurPageIndex + 1;
            viewIndexs.Add(lastIndex);
            viewIndexs.Add(m_CurPageIndex);
            viewIndexs.Add(nextIndex);

            mbtnLeft.SetActive(m_CurPageIndex > 1);
            mbtnRight.SetActive(m_CurPageIndex < m_PageCnt);
            // Only the first three views are checked, or fewer if the array is shorter.
            for (int j = 0; j < 3 && j < m_PageView.Length; j++)
            {
                if (lastIndex == m_PageView[j].Index)
                {
                    m_PageView[j].SetPos(mPosX[0]);
                    viewIndexs.Remove(lastIndex);
                }
                else if (m_CurPageIndex == m_PageView[j].Index)
                {
                    m_PageView[j].SetPos(mPosX[1]);
                    viewIndexs.Remove(m_CurPageIndex);
                }
                else if (nextIndex == m_PageView[j].Index)
                {
                    m_PageView[j].SetPos(mPosX[2]);
                    viewIndexs.Remove(nextIndex);
                }
                else
                {
                    m_PageView[j].OnHide();
                    unUsedView.Push(m_PageView[j]);
                }
            }

            // Each index still uncovered that lies within 1..m_PageCnt gets a free view, which is
            // filled and snapped into its slot without animation; on page 1, index 0 is skipped.
            for (int i = 0; i < viewIndexs.Count; i++)
            {
                int curIndex = viewIndexs[i];
                if (curIndex >= 1 && curIndex <= m_PageCnt)
                {
                    // When the three views hold distinct indices, each match removes one index and
                    // each miss pushes one view, so the stack has a view for every index left.
                    var item = unUsedView.Pop();
                    item.SetInfo(curIndex);

                    if (curIndex == lastIndex)
                    {
                        item.SetPos2(mPosX[0]);
                    }
                    else if (curIndex == m_CurPageIndex)
                    {
                        item.SetPos2(mPosX[1]);
                    }
                    else if (curIndex == nextIndex)
                    {
                        item.SetPos2(mPosX[2]);
                    }
                }
            }
        }
        // 页面移动
        void OnRotateContent(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            //向左向右拖动均可翻页
            if (eventData.delta.x > 0)
            {
                // Any rightward drag goes back a page and any leftward drag goes forward; the
                // debounce in those methods allows at most one page per moveTime, and neither
                // method reads the null arguments.
                ShowPrePage(null, null);
            }
            else if (eventData.delta.x < 0)
            {
                ShowNextPage(null, null);
            }
        }
        #endregion
        
        #endregion
        /// <summary>
        /// Refreshes every page view, including views that are currently hidden.
        /// </summary>
        public void Refresh()
        {
            for (int i = 0; i < m_PageView.Length; i++)
            {
                m_PageView[i].Refresh();
            }
        }
    }
}
