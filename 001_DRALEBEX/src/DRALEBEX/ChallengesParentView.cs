/*
 * Positions one container of two challenge pages in a horizontal strip and fills both pages.
 * SetInfo places the container by its index and sets the left and right ChallengesPageView;
 * Refresh refills them only after SetInfo has run, because OnHide and Reset put Index back to
 * -100.
 */
using DG.Tweening;
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class ChallengesParentView : BasePanelSubPageView
    {
        /// <summary>
        /// -100 marks a container with no page assigned; Refresh does nothing while it holds.
        /// </summary>
        public int Index = -100;

        BattleCardModel m_Model;
        
        /// <summary>
        /// Width of one container in the strip, used by GetPagePos.
        /// </summary>
        float PageSize = 1800;
        float StartOffset = -900;
        float mCurPos;

        ChallengesPageView m_LeftView;
        ChallengesPageView m_RightView;

        proto.PbChallenge m_ServerData;

        public ChallengesParentView(GameObject pObj)
        {
            RootObj = pObj;
            Index = -100;
            
            Init();
        }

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

        public override void OnHide()
        {
            base.OnHide();
            Reset();
        }

        public override void Init()
        {

        }

        public override void OnShow()
        {
        }

        /// <summary>
        /// Moves horizontally over 0.5 seconds with a DOTween tween, while SetPos2 jumps at once.
        /// </summary>
        public void SetPos(float Pos)
        {
            RootObj.transform.DOLocalMove(new Vector3(Pos, 0, 0), 0.5f);
        }

        public void SetPos2(float pPos)
        {
            RootObj.transform.localPosition = new Vector3(pPos, 0, 0);
        }

        /// <summary>
        /// Reset runs first and Index is set after it, so the sentinel is cleared only once a real
        /// index arrives.
        /// </summary>
        public void SetInfo(int pIndex)
        {
            Reset();
            RootObj.SetActive2(true);
            Index = pIndex;
            RootObj.name = $"BattleCardHomePageView{pIndex}";
            mCurPos = StartOffset;
            RootObj.transform.localPosition = GetPagePos(pIndex);

            SetPagesInfo();
        }

        /// <summary>
        /// Container 1 sits at x 0, container 2 at 1800, container 3 at 3600.
        /// </summary>
        Vector3 GetPagePos(int pIndex)
        {
            return new Vector3(PageSize * (pIndex - 1), 0, 0);
        }

        void SetPagesInfo()
        {

            // Container n shows pages 2n-1 and 2n, e.g. container 3 shows pages 5 and 6.
            int RightIndex = 2 * Index;
            int LeftIndex = RightIndex - 1;

            m_LeftView = RootObj.GetChildUIScript<ChallengesPageView>("ChallengesPageView1");
            m_RightView = RootObj.GetChildUIScript<ChallengesPageView>("ChallengesPageView2");

            m_LeftView.SetInfo(LeftIndex);
            m_RightView.SetInfo(RightIndex);
        }

        void Reset()
        {
            Index = -100;
        }

        public void Refresh()
        {
            if (Index == -100)
                return;

            SetPagesInfo();
        }
    }
}
