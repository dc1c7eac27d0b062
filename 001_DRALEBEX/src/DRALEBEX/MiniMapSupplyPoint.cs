/*
 * Shows a supply point on the minimap with a friendly or enemy icon and, when a friendly minion
 * can see it, its countdown or ready state. SetData fixes the flattened position, the Uid and the
 * icon for the entity's team. While the entity's HP is above zero, Update looks up the point's
 * Vector3 by Uid in the three-escort-tower scene data. It then draws either the detailed view or
 * the bare icon, depending on whether a teammate minion is in vision range. The teammate list is
 * built on the first vision check and cleared on Release, so a reused instance builds it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class MiniMapSupplyPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapSupplyPoint";
        /// <summary>
        /// A countdown at or below this many seconds is shown as a number instead of the icon.
        /// </summary>
        public const float SHOW_COUNT_DOWN_TIME = 9f;   //显示倒计时时间

        private Image myTeamIcon;
        private Image enemyIcon;
        /// <summary>
        /// Points at whichever of the two team icons SetData activated.
        /// </summary>
        private Image icon;

        private Text remainTxt;
        /// <summary>
        /// Captured once in SetData with y set to 0, so UpdatePos does not follow later movement of
        /// the entity.
        /// </summary>
        private Vector3 buffPos;

        /// <summary>
        /// Holds only the teammate minions present at the first check. Minions that appear later
        /// are not added until the list is rebuilt after Release.
        /// </summary>
        private List<ViewEntity> MyTeamList;

        private int supplyID;

        private GameViewData viewData;
        public static readonly XPool<MiniMapSupplyPoint> sPool = new XPool<MiniMapSupplyPoint>();
        bool mDisposed;

        protected override void Init()
        {
            myTeamIcon = mObj.GetChildUIScript<Image>("MyTeamIcon");
            enemyIcon = mObj.GetChildUIScript<Image>("EnemyIcon");
            remainTxt = mObj.GetChildUIScript<Text>("CountDownTxt");
        }

        public override void SetData(ViewEntity entity)
        {
            base.SetData(entity);
            viewData = SimpleSingleton<VMCache>.Instance.ViewData;

            buffPos = mEntity.mTransform.position;
            buffPos.y = 0;

            supplyID = mEntity.Model.Uid;

            if (mEntity.Model.IsMyTeamate())
            {
                myTeamIcon.gameObject.SetActive2(true);
                enemyIcon.gameObject.SetActive2(false);
                icon = myTeamIcon;
            }
            else
            {
                myTeamIcon.gameObject.SetActive2(false);
                enemyIcon.gameObject.SetActive2(true);
                icon = enemyIcon;
            }
        }

        public override void Update()
        {
            if (mEntity.Model.UiInfo.CurHp > 0)
            {
                // With any other scene data type, or no entry for this Uid, nothing changes this
                // frame.
                VMThreeEscortTowerSceneData data = viewData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;
                if (data != null && data.SupplyDataList.ContainsKey(supplyID))
                {
                    Vector3 showinfo = data.SupplyDataList[supplyID];
                    // Outside vision, only the icon shows. It has no countdown and keeps its last
                    // colour.
                    if (IsInMyTeamVisionRange())
                        OnSimpleUpdate(showinfo);
                    else
                        OnSpecialUpdate(showinfo);
                }
            }
            else
            {
                // At zero or negative HP, the icon and the countdown are both hidden.
                icon.gameObject.SetActive2(false);
                remainTxt.gameObject.SetActive2(false);
            }
        }

        private bool IsInMyTeamVisionRange()
        {
            if (MyTeamList == null)
                InitMyTeamList();

            foreach (ViewEntity one in MyTeamList)
            {
                // Entries missing a transform, model or UI info are skipped instead of ending the
                // search.
                if (one == null || one.mTransform == null || one.Model == null || one.Model.UiInfo == null)
                    continue;
                Vector3 onepos = one.mTransform.position;
                onepos.y = 0;
                float visionRange = one.Model.UiInfo.BaseVisionRange;

                // buffPos is already flattened, so this compares horizontal distance.
                if (Vector3.Distance(onepos, buffPos) <= visionRange)
                {
                    return true;
                }
            }

            return false;
        }

        private void InitMyTeamList()
        {
            MyTeamList = new List<ViewEntity>();
            XList<KeyValuePair<int, ViewEntity>> allshowdata = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities.GetList();
            if (allshowdata != null)
            {
                for (int i = 0, max = allshowdata.Count; i < max; i++)
                {
                    ViewEntity one = allshowdata[i].Value;
                    // Only PAWN entities on the local team count as watchers.
                    if (one.EntityType == E_KernalEntityType.PAWN && one.Model != null && one.Model.IsMyTeamate())
                    {
                        MyTeamList.Add(one);
                    }
                }
            }
        }

        private void OnSpecialUpdate(Vector3 data)
        {
            icon.gameObject.SetActive2(true);
            remainTxt.gameObject.SetActive2(false);
        }

        private void OnSimpleUpdate(Vector3 data)
        {
            // When x is 0, z minus y is treated as the seconds remaining. Any other x shows the
            // white icon.
            if (data.x == 0)
            {
                // Example: z=20 and y=8 leave 12 seconds, above 9, so the black icon shows. z=20
                // and y=13.8 leave 6.2, which is shown as "7" because CeilToInt rounds up.
                float remainCD = (data.z - data.y);
                if (remainCD > SHOW_COUNT_DOWN_TIME)
                {
                    icon.color = Color.black;
                    icon.gameObject.SetActive2(true);
                    remainTxt.gameObject.SetActive2(false);
                }
                else
                {
                    remainTxt.text = Mathf.CeilToInt(remainCD).ToString();
                    icon.gameObject.SetActive2(false);
                    remainTxt.gameObject.SetActive2(true);
                }
            }
            else
            {
                icon.color = Color.white;
                icon.gameObject.SetActive2(true);
                remainTxt.gameObject.SetActive2(false);
            }
        }

        public override void UpdatePos()
        {
            if (mObj != null && MapConfigData.mapInfo != null)
            {
                mObj.transform.localPosition = MapConfigData.GetMiniMapPos(buffPos);
            }
        }

        public override void Release()
        {
            base.Release();
            sPool.Put(this);
            MyTeamList = null;
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            base.Dispose();
            myTeamIcon = myTeamIcon.TryDispose();
            enemyIcon = enemyIcon.TryDispose();
            icon = icon.TryDispose();
            remainTxt = remainTxt.TryDispose();
            MyTeamList = null;
        }
    }
}
