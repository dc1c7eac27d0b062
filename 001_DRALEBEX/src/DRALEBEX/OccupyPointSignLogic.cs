/*
 * Places the A/B/C marker prefab under an occupy point's transform and shows one colour variant of
 * that point's letter. The constructor loads the prefab, picks the white, blue and red children
 * for the point's index, and hides them. After that, UpdateSelf switches the visible child to
 * match the point's current effect type. When the camera is mirrored, the prefab is flipped on x
 * and z, and indices 0 and 2 swap so the letter matches the flipped view.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 占领点三角形逻辑
    /// </summary>
    public class OccupyPointSignLogic
    {
        /// <summary>
        /// Resource path of the marker prefab; its children named A_/B_/C_ plus white/blue/red are
        /// found by InitContent.
        /// </summary>
        private const string RES_PATH = "UI/Common/Prefab/SanLuTuiTa_ABC";

        /// <summary>
        /// The point whose transform parents the marker and whose Index and CurShowEffectType
        /// choose what is shown.
        /// </summary>
        private OccupyPointLogic mPoint;
        private GameObject mParent;
        private GameObject mWhiteObj;
        private GameObject mBlueObj;
        private GameObject mRedObj;

        public OccupyPointSignLogic(OccupyPointLogic point)
        {
            this.mPoint = point;
            // Order matters: InitContent needs mParent from InitView, and HideAll needs the three
            // references InitContent sets.
            this.InitView();
            this.InitContent();
            this.HideAll();
        }

        void InitView()
        {
            var resLoader = SimpleSingleton<ResManager>.Instance.Load(RES_PATH, false);
            mParent = GameObject.Instantiate(resLoader.mMainAsset) as GameObject;
            mParent.transform.SetParent(mPoint.transform);
            mParent.transform.localPosition = Vector3.zero;
            if(GameConfig.MirroredCamera)
            {
                // Negative x and z scale flips the marker to match the mirrored camera; y stays
                // upright.
                mParent.transform.localScale = new Vector3(-1, 1, -1);
            }
            else
            {
                mParent.transform.localScale = Vector3.one;
            }
        }

        void InitContent()
        {
            var tr = mParent.transform;
            int count = tr.childCount;
            
            // Every child is switched off first, so letters not picked below stay hidden for good.
            for (int i = 0; i < count; i++)
            {
                tr.GetChild(i).gameObject.SetActive2(false);
            }

            int pointIndex = mPoint.Index;
            // With a mirrored camera, index 0 shows the C set and 2 shows the A set; index 1 keeps
            // B.
            if(GameConfig.MirroredCamera)
            {
                if(pointIndex == 0)
                {
                    pointIndex = 2;
                }
                else if(pointIndex == 2)
                {
                    pointIndex = 0;
                }
            }

            switch (pointIndex)
            {
                case 0:
                    mWhiteObj = tr.Find("A_white").gameObject;
                    mBlueObj = tr.Find("A_blue").gameObject;
                    mRedObj = tr.Find("A_red").gameObject;
                    break;
                case 1:
                    mWhiteObj = tr.Find("B_white").gameObject;
                    mBlueObj = tr.Find("B_blue").gameObject;
                    mRedObj = tr.Find("B_red").gameObject;
                    break;
                case 2:
                    mWhiteObj = tr.Find("C_white").gameObject;
                    mBlueObj = tr.Find("C_blue").gameObject;
                    mRedObj = tr.Find("C_red").gameObject;
                    break;
            }
        }

        public void UpdateSelf()
        {
            if(this.mPoint != null)
            {
                // Hides all three first, so at most one colour is visible after each call; effect
                // types other than the three cases leave all hidden.
                HideAll();
                switch (this.mPoint.CurShowEffectType)
                {
                    case OccupyPointLogic.E_PointEffectType.WHITE:
                        this.mWhiteObj.gameObject.SetActive2(true);
                        break;
                    case OccupyPointLogic.E_PointEffectType.BLUE:
                        this.mBlueObj.gameObject.SetActive2(true);
                        break;
                    case OccupyPointLogic.E_PointEffectType.RED:
                        this.mRedObj.gameObject.SetActive2(true);
                        break;
                }
            }
        }

        public void HideAll()
        {
            // Needs the three references from InitContent; it is also called once at the end of
            // construction.
            this.mWhiteObj.gameObject.SetActive2(false);
            this.mBlueObj.gameObject.SetActive2(false);
            this.mRedObj.gameObject.SetActive2(false);
        }
    }
}
