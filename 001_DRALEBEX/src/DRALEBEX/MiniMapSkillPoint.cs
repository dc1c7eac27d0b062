/*
 * Shows a skill marker at an entity's position, marked as friendly or other-team against the local
 * player and turned to match the entity's heading. SetData caches the local player from VMCache
 * and shows the matching child. Start registers OnLateUpdate with the battle late timer.
 * OnLateUpdate drives Update each late frame and releases the point once the entity, its model,
 * transform or GameObject is gone. UpdatePos shows the marker only when CheckVisionField passes
 * and the entity's object is active, and updates its rotation either way.
 */
using System.Collections.Generic;
using UnityEngine;


namespace DRALEBEX
{
    /// <summary>
    /// 小地图技能提示点
    /// </summary>
    public class MiniMapSkillPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapSkillPoint";

        private GameObject mMyTeamSkill;
        private GameObject mOtherTeamSkill;

        /// <summary>
        /// The local player, read again on each SetData and cleared on Release.
        /// </summary>
        private ViewEntity player;
        bool mDisposed;

        protected override void Init()
        {
            mMyTeamSkill = mObj.FindChildObj("MyTeam");
            mOtherTeamSkill = mObj.FindChildObj("OtherTeam");
        }
        public override void SetData(ViewEntity entity)
        {
            base.SetData(entity);
            player = VMCache.Instance.GetPlayer();

            // Team is decided by comparing team ids, so the entity's model and the cached player
            // with its model must exist at this point.
            if(mEntity.Model.TeamId==player.Model.TeamId)
            {
                mMyTeamSkill.SetActive2(true);
				mOtherTeamSkill.SetActive2(false);

            }
            else
            {
                mOtherTeamSkill.SetActive2(true);
				mMyTeamSkill.SetActive2(false);
            }
        }

        public override void Start()
        {
            base.Start();

            BattleTimer.Instance.LateTimer.AddUpdateHandler(OnLateUpdate);
        }

        private bool OnLateUpdate(float t)
        {
            // Any missing piece of the entity releases the point and ends this frame's work. Only
            // this case returns true.
            if (mEntity == null || mEntity.Model == null ||
                mEntity.mTransform == null || mEntity.mGameObject == null)
            {
                Release();
                return true;
            }

            Update();
            return false;
        }

        public override void UpdatePos()
        {
            if (mObj != null && mEntity != null)
            {
                if (MapConfigData.mapInfo != null)
                {
                    // The marker hides when it is outside the team's vision or the entity's own
                    // object is inactive.
                    if (CheckVisionField() && mEntity.mGameObject.activeSelf)
                    {
                        mObj.SetActive2(true);
                        mObj.transform.localPosition = MapConfigData.GetMiniMapPos(mEntity.mTransform.position);
                    }
                    else
                    {
                        mObj.SetActive2(false);
                    }

                    // Rotation is updated even while the marker is hidden.
                    UpdateRotation();
                }
            }
        }

        private void UpdateRotation()
        {
            Quaternion quat = mEntity.mTransform.rotation;
            float eulerY = quat.eulerAngles.y;

            if (GameConfig.MirroredCamera)
            {
                // Example: a heading of 30 degrees becomes 210 under a mirrored camera, and the
                // marker is then turned -210 degrees around z.
                eulerY += 180f;
            }

            // 反向转动，这个隔了层小地图掩模形状图，所以需要反向转动
            // 因为UI和3D场景是反着的，这样UI这里才能和三维坐标对齐
            quat = Quaternion.Euler(0f, 0f, -eulerY);
            mObj.transform.localRotation = quat;
        }

        // 这个点在我方玩家的视野范围内
        protected override bool CheckVisionField()
        {
            if (mEntity == null || mEntity.Model == null || player == null)
            {
                return false;
            }

            if (player.Model != null && player.Model.UiInfo != null)
            {
                // Smoke or flashbang on the local player hides every marker, including teammates',
                // because this check comes before the teammate check.
                if (player.Model.UiInfo.IsSmokeState||player.Model.UiInfo.IsFlashBangState)
                {
                    return false;
                }
            }

            // Teammates' markers are always within vision from here on.
            if (mEntity.Model.IsMyTeamate())
            {
                return true;
            }

            Vector3 onepos = mEntity.mTransform.position;
            // Heights are zeroed so only horizontal distance counts. Example: entity at (10,5,0)
            // and teammate at (4,0,8) give a distance of 10, which is visible if the teammate's
            // BaseVisionRange is 10 or more.
            onepos.y = 0;

            XList<KeyValuePair<int, ViewEntity>> entityList = VMCache.Instance.ViewData.mViewEntities.GetList();
            for (int n = 0, entityCount = entityList.Count; n < entityCount; n++)
            {
                ViewEntity ve = entityList[n].Value;
                // VISION entities are skipped, so their range never reveals a marker.
                if (ve.EntityType == E_KernalEntityType.VISION) //烟雾类型的视野不能生效
                {
                    continue;
                }

                if (ve != null)
                {
                    ViewEntityModel veModel = ve.Model;
                    if (veModel != null && veModel.IsMyTeamate())
                    {
                        HeroUiInfo info = veModel.UiInfo;
                        if (info != null)
                        {
                            float visionRange = info.BaseVisionRange;
                            Vector3 nowpos = ve.mTransform.position;
                            nowpos.y = 0;
                            float dist = Vector3.Distance(onepos, nowpos);
                            // The first teammate in range is enough, and the loop stops there.
                            if (dist <= visionRange)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override void Release()
        {
            base.Release();
            sPool.Put(this);
            // The cached player is dropped after the instance is pooled. The next SetData reads it
            // again.
            player = null;
        }

        public static readonly XPool<MiniMapSkillPoint> sPool = new XPool<MiniMapSkillPoint>();

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            base.Dispose();
            // Dispose removes the late-update handler, which Release does not do.
            BattleTimer.TryRemoveLateTimerHandler(OnLateUpdate);
            mMyTeamSkill = mMyTeamSkill.TryDispose();
            mOtherTeamSkill = mOtherTeamSkill.TryDispose();
            player = null;
        }
    }
}
