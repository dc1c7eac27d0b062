/*
 * Shows a pooled minimap marker for a hero, with a self, teammate or enemy border and the hero's
 * head icon. SetData caches the local player from VMCache, and CheckVisionField compares against
 * that player to decide whether the marker counts as seen. Smoke or flashbang on the player hides
 * every marker, while teammates and lock-target buff holders are always seen. With fog of war on,
 * CanSee decides; otherwise the hero must pass CanSee and lie within some teammate's vision range.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class MiniMapHeroPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapHeroPoint";
        public static readonly XPool<MiniMapHeroPoint> sPool = new XPool<MiniMapHeroPoint>();

        Image border_self;
        Image border_temmate;
        Image border_enemy;
        Image icon;
        /// <summary>
        /// The local player is cached at SetData and cleared on Release and Dispose;
        /// CheckVisionField returns false while it is null.
        /// </summary>
        ViewEntity player;

        protected override void Init()
        {
            border_self = mObj.GetChildUIScript<Image>("Border_Self");
            border_temmate = mObj.GetChildUIScript<Image>("Border_Teammate");
            border_enemy = mObj.GetChildUIScript<Image>("Border_Enemy");
            icon = mObj.GetChildUIScript<Image>("Icon");
        }

        public override void SetData(ViewEntity entity)
        {
            base.SetData(entity);

            player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            SetBorder();
            SetIcon();
        }

        void SetBorder()
        {
            if (mEntity == null || mEntity.Model == null)
            {
                return;
            }

            // The self border wins over the IsEnemy check, and the teammate border covers the
            // remaining case, so exactly one of the three is active.
            if (mEntity.Model.IsPlayer())
            {
                border_self.gameObject.SetActive2(true);
                border_temmate.gameObject.SetActive2( false);
                border_enemy.gameObject.SetActive2( false);
            }
            else if (IsEnemy)
            {
                border_self.gameObject.SetActive2(false);
                border_temmate.gameObject.SetActive2( false);
                border_enemy.gameObject.SetActive2( true);
            }
            else
            {
                border_self.gameObject.SetActive2(false);
                border_temmate.gameObject.SetActive2( true);
                border_enemy.gameObject.SetActive2(false);
            }
        }

        void SetIcon ()
        {
            if (mEntity != null)
            {
                int heroId = mEntity.Model.UiInfo.HeroId; 
                if (TBL.X_Hero.Data.map.ContainsKey(heroId))
                {
                    string nickname = TBL.X_Hero.Data.map[heroId].icon;

                    ResLoader loader = SimpleSingleton<ResManager>.Instance.Load("UI/MiniMap/MiniMapHead");
                    // Without a main asset, the icon keeps its existing sprite.
                    if (loader.mMainAsset != null)
                    {
                        icon.sprite = loader.LoadAll().GetResFromVec<Sprite>(nickname);
                    }
                }
            }
        }        

        /// <summary>
        /// Overrides the base visibility test; each rule below returns as soon as it decides, so
        /// their order sets priority.
        /// </summary>
        protected override bool CheckVisionField()
        {
            if (mEntity == null || null == player)
            {
                return false;
            }
            var entityModel = mEntity.Model;
            if (entityModel == null)
            {
                return false;
            }

            if (player.Model != null && player.Model.UiInfo != null)
            {
                // This is checked before the teammate rule, so while the local player is blinded
                // no hero marker passes, friendly ones included.
                if (player.Model.UiInfo.IsSmokeState || player.Model.UiInfo.IsFlashBangState)
                {
                    return false;
                }
            }

            if (entityModel.IsMyTeamate()) // 是友人,放行
            {
                return true;
            }

            if (entityModel.HideInfo != null && entityModel.HideInfo.HasLockTargetBuff)
            {
                return true;
            }
                
            // With fog of war enabled, its CanSee answer is final and the teammate range scan
            // below is skipped.
            if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable)
            {
                return ViewEntityExtends.CanSee(player, mEntity, true);

            }
            if (ViewEntityExtends.CanSee(player, mEntity, true) == false) // 视野都看不见,放弃
            {
                return false;
            }
            // Height is dropped so that vision ranges compare horizontal distance only.
            var pos1 = mEntity.mTransform.position;
            pos1.y = 0;

            // 队友视野包含他,放行
            XList<KeyValuePair<int, ViewEntity>> entitydic = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities.GetList();
            for (int i = 0, len = entitydic.Count; i < len; i++)
            {
                var one = entitydic[i].Value;
                // Pawns are skipped; other teammate entities, not only heroes, can lend vision
                // here.
                if (one.EntityType == E_KernalEntityType.PAWN)
                {
                    continue;
                }
                if (one != null )
                {
                    var teamInfo = one.Model;
                    if (teamInfo != null && teamInfo.IsMyTeamate() && teamInfo.UiInfo != null)
                    {
                        var visionDistance = teamInfo.UiInfo.BaseVisionRange;
                        var pos2 = one.mTransform.position;
                        pos2.y = 0;
                        // For example, an enemy at (10, 0, 0) and a teammate at (4, 0, 0) are 6
                        // apart, so a BaseVisionRange of 8 makes the marker visible and a range of
                        // 5 does not.
                        var distance = Vector3.Distance(pos1, pos2);
                        if (distance <= visionDistance)
                        {
                            return true;
                        }
                    }
                }
            }
                
                
            return false;
        }

        public override void Release()
        {
            base.Release();
            // Dropping the player here means the next SetData fetches it afresh from VMCache.
            sPool.Put(this);
            player = null;
        }

        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            base.Dispose();

            border_self = border_self.TryDispose();
            border_temmate = border_temmate.TryDispose();
            border_enemy = border_enemy.TryDispose();
            icon = icon.TryDispose();

            player = null;
        }
    }
}
