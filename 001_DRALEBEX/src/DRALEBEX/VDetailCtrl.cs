
/*
 * Drives one entity's life bar and its floating combat numbers. Init creates the life bar through
 * Uimanager and initialises it with the hero id mapped from the entity's Uid. OnEventRecv turns
 * blood events into damage or heal numbers, or into life-bar updates, and turns some experience
 * events into numbers. Update decides each frame whether the bar is visible, using line of sight,
 * smoke or flashbang state and building ids, then sets the arrow and refreshes the bar. Release
 * hands the instance back to VDetailCtrlPool.
 */
namespace DRALEBEX
{
    public class VDetailCtrl : VComponent
    {
        protected override void Init()
        {
            // bPlayer is set only when the bar was created for the local player entity.
            LifeBar lifeBar = Uimanager.Ins.AddLifeBar(Entity.Desc);
            if(Entity==ViewEntity.Player && lifeBar!=null)
            {
                lifeBar.bPlayer = true;
            }
            // The hero id comes from the Uid lookup in the hero info map and is passed to the life
            // bar's own Init.
            int heroId = VMConfig.HeroInfo.Uid2HeroID[Entity.Uid];
            Entity.Desc.mLifeBar.Init(Entity.Desc,heroId);
        }
        public override void OnEventRecv(EventData ed)
        {
            if (ed is BloodEntityModel)
            {
                BloodEntityModel bloodModel = ed as BloodEntityModel;
                int blood = bloodModel.Val;
                // A zero-valued blood change shows nothing.
                if (blood == 0)
                    return;
                var model = Entity.Model;
                if (model == null)
                    return;
                var bePlayer = VMCache.Instance.GetPlayer();
                // Numbers and bar changes appear only for entities the local player can currently
                // see.
                if (bePlayer.CanSee(Entity,true))
                {
                    // ValType 0 shows a number only for hits dealt by the local player or taken by
                    // the player entity. ValType 3 shows only on the player entity. Any other
                    // value goes to the life bar. The third ShowNumber argument differs per case:
                    // 1 here, 3 for ValType 3, and 2 for experience.
                    if(bloodModel.ValType == 0)
                    {
                        var playerId = bePlayer.Model.Uid;
                        //伤害显示仅播放自己，或者自动选择结束
                        if (bloodModel.AttackerEntityID == playerId || Entity.Model.IsPlayer())
                        {
                            var showType = BattleNumberText.ENumberTextType.UP;
                            var go = VMCache.Instance.GetFromPool(UIPanelPrefabPathConfig.UI_NUM_RES);
                            if (go != null)
                            {
                                var battleNumberText = go.GetComponent<BattleNumberText>();
                                battleNumberText.TextMoveType = showType;
                                battleNumberText.ShowNumber(blood, Entity.Desc.transform, 1, 0.1f, 0.6f, false);
                            }
                        }
                    }
                    else if(bloodModel.ValType == 3)
                    {
                        if(Entity.Model.IsPlayer())
                        {
                            var showType = BattleNumberText.ENumberTextType.UP;
                            var go = VMCache.Instance.GetFromPool(UIPanelPrefabPathConfig.UI_NUM_RES);
                            if (go != null)
                            {
                                var battleNumberText = go.GetComponent<BattleNumberText>();
                                battleNumberText.TextMoveType = showType;
                                battleNumberText.ShowNumber(blood, Entity.Desc.transform, 3, 0.2f, 0.6f, false);
                            }
                        }
                    }
                    else
                    {
                        // Only ValType 2 counts as a heal, so ValType 1 gives isHeal false. The
                        // update is skipped unless Desc, the life bar and AngleInfo are all
                        // present.
                        bool isHeal = bloodModel.ValType == 2;
                        if (null != Entity.Desc && null != Entity.Desc.mLifeBar && model.AngleInfo != null)
                            Entity.Desc.mLifeBar.AddHpValue(blood, bloodModel.EntityId, bloodModel.AttackerEntityID, isHeal, model.AngleInfo.FireAngle);
                    }
                }
            }
            else if (ed is KVExpChangedData)
            {
                KVExpChangedData expData = ed as KVExpChangedData;
                int addExpMode = expData.AddExpMode;
                // Experience notes appear only for the living player entity, and only for the four
                // modes below. Every other mode is ignored.
                if (Entity.Model.IsPlayer() && !Entity.Model.IsDead)
                {
                    switch (addExpMode)
                    {
                        case E_Promotion_Game_Exp_Mode.KILL_HERO:
                        case E_Promotion_Game_Exp_Mode.HELP_KILL:
                        case E_Promotion_Game_Exp_Mode.KILL_BOSS:
                        case E_Promotion_Game_Exp_Mode.DESTROY_SUPPLY_POINT:
                            ShowExpChangeNote(expData.Exp);
                            break;
                    }
                }
            }
        }
        private void ShowExpChangeNote(int addExp)
        {
            var showType = BattleNumberText.ENumberTextType.UP;
            var go = VMCache.Instance.GetFromPool(UIPanelPrefabPathConfig.UI_NUM_RES);
            if (go != null)
            {
                var battleNumberText = go.GetComponent<BattleNumberText>();
                battleNumberText.TextMoveType = showType;
                battleNumberText.ShowNumber(addExp, Entity.Desc.transform, 2, 0.06f, 1f);
            }
        }
        protected override void OnDispose()
        {
            base.OnDispose();
        }
        public override void Release()
        {
            base.Release();
            // base.Release has already reset the component and cleared Entity, so the pooled
            // instance holds no entity.
            Cache.VDetailCtrlPool.Put(this);
        }

        public override void Update(float t)
        {
            if (Entity.Model == null)
                return;
            if (!Entity.UpdateActive)
                return;
            var model = Entity.Model;
            LifeBar lifeBar = Entity.Desc.mLifeBar;
            var bePlayer = VMCache.Instance.GetPlayer();
            // Starts from the model's own flag. Every later step can only keep it or clear it,
            // because each assignment of true happens inside the if (showLifeBar) branch.
            var showLifeBar = model.ShowLifeBar;
            if (!bePlayer.CanSee(Entity,true))
            {
                showLifeBar = false;
            }
            else
            {
                if (Entity != bePlayer)
                {
					// Other entities' bars are hidden while the local player is smoked or
					// flash-banged. The player's own bar is not affected by this.
					if(bePlayer.Model.UiInfo.IsSmokeState || bePlayer.Model.UiInfo.IsFlashBangState)
					{
						showLifeBar = false;
					}
                }
            }
            if (showLifeBar)
            {
                // The building rule applies only when the two building ids differ. Player 5 and
                // other 5: shown. Player 5 and other 0: shown. Player 0 and other 7: hidden.
                // Player 5 and other 7: hidden. An entity with null HideInfo keeps its flag.
                var beBuildingId = bePlayer.Model.HideInfo.BuildingID;
                if (Entity != bePlayer)
                {
                    if (model.HideInfo != null)
                    {
                        var activeBuildingId = model.HideInfo.BuildingID;
                        if (beBuildingId != activeBuildingId)
                        {
                            if (beBuildingId > 0 && activeBuildingId > 0)
                            {
                                showLifeBar = false;
                            }
                            else if (beBuildingId > 0 && activeBuildingId == 0)
                            {
                                showLifeBar = true;
                            }
                            else
                            {
                                showLifeBar = false;
                            }
                        }
                    }
                }
                else
                {
                    showLifeBar = true;
                }
            }
            if (lifeBar != null)
            {
                lifeBar.SetEnabled(showLifeBar);
                // Bit 1 governs teammates and bit 2 governs enemies. For example, ShowLifeBarArrow
                // 2 shows the arrow on enemies only, and 3 shows it on both.
                int selfArrow = model.ShowLifeBarArrow & 1;
                int enemyArrow = model.ShowLifeBarArrow & 2;
                if (model.IsMyTeamate())
                {
                    if (selfArrow > 0)
                        lifeBar.ShowArrow();
                    else
                        lifeBar.HideArrow();
                }
                else
                {
                    if (enemyArrow > 0)
                        lifeBar.ShowArrow();
                    else
                        lifeBar.HideArrow();
                }
                // UI info and the bar contents are refreshed every frame, even when the bar is
                // hidden.
                lifeBar.SetHeroUiInfo(model.UiInfo);
                lifeBar.UpdateLifeBar(Entity);
            }
        }

        /// <summary>
        /// Refreshes only the bar's contents and skips the visibility logic. It does nothing once
        /// disposed or disabled, or when the entity or model is missing.
        /// </summary>
        public override void FlushImmediately()
        {
            if (mDisposed)
                return;
            if (!Enabled)
                return;
            if (Entity == null)
                return;
            var model = Entity.Model;
            if (model == null)
                return;

            LifeBar lifeBar = Entity.Desc.mLifeBar;
            if (lifeBar != null)
            {
                lifeBar.UpdateLifeBar(Entity);
            }
        }

        /// <summary>
        /// Disabling also hides the life bar at once. Enabling does not show it; Update decides
        /// that on the next frame.
        /// </summary>
        public override void SetEnabled(bool val)
        {
            base.SetEnabled(val);
            if (!val)
            {
                LifeBar lifeBar = Entity.Desc.mLifeBar;
                if (lifeBar != null)
                {
                    lifeBar.SetEnabled(false);
                }
            }
        }
    }
}
