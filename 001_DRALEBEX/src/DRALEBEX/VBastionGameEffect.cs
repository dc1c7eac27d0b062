/*
 * Adds castle effects to the base battle staging. On BATTLE_BEGIN each castle plays its birth
 * effect, then after the returned duration it switches to a looping idle effect. At battle end the
 * losing castle is chosen, the camera pans to it, and the castle is hidden while its death effect
 * plays; the end callback fires shortly before that effect finishes. On GAME_BOSS_START_CREATE,
 * after 0.8 seconds, an occupied-end effect plays on an occupy point. The extra events are
 * registered and removed alongside the base ones.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
    public class VBastionGameEffect : VBaseGameEffect
    {
        /// <summary>
        /// Losing castle, chosen in PlayBastionDestroy and used after the camera has panned to it.
        /// </summary>
        private ViewEntity mDeadBastion;

        #region Init

        protected override void InitEvents()
        {
            base.InitEvents();
            E_BattleEvent.sNotifier.Regist("BATTLE_BEGIN", this.OnBattleBegin);
            E_BattleEvent.sNotifier.Regist("GAME_BOSS_START_CREATE", this.OnPointSuccess);
        }

        protected override void RemoveEvents()
        {
            base.RemoveEvents();

            E_BattleEvent.sNotifier.Remove("BATTLE_BEGIN", this.OnBattleBegin);
            E_BattleEvent.sNotifier.Remove("GAME_BOSS_START_CREATE", this.OnPointSuccess);
        }

        #endregion

        #region 开场

        private void OnBattleBegin(ref EventArguments e)
        {
            //播放基地特效
            float time = 0;

            List<ViewEntity> vecCastles = SimpleSingleton<VMCache>.Instance.ViewData.VecCastles;

            if (null != vecCastles)
            {
                for (int i = 0, len = vecCastles.Count; i < len; i++)
                {
                    ViewEntity entity = vecCastles[i];

                    if (entity != null)
                    {
                        VEffectCtrl effectCtrl = entity.mVEffectCtrl;
                        if (effectCtrl != null)
                        {
                            time = effectCtrl.PlayEffect(effectCtrl.BornEffectResPath1, false);
                        }
                    }
                }
            }

            // time is the duration returned by the last castle with an effect controller; a value
            // of 0 or less schedules no idle effect.
            if (time > 0)
            {
                SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(this.OnPlayBornEffectEnd, time);
            }
        }

        private void OnPlayBornEffectEnd(TimeoutInfo ti)
        {
            //播放持续特效
            List<ViewEntity> vecCastles = SimpleSingleton<VMCache>.Instance.ViewData.VecCastles;
            if (null != vecCastles)
            {
                for (int i = 0, len = vecCastles.Count; i < len; i++)
                {
                    ViewEntity entity = vecCastles[i];

                    if (entity != null)
                    {
                        VEffectCtrl effectCtrl = entity.mVEffectCtrl;
                        if (effectCtrl != null)
                        {
                            // Switches each castle to its looping idle effect.
                            effectCtrl.PlayEffect(effectCtrl.IdleEffectResPath1, true);
                        }
                    }
                }
            }
        }

        #endregion

        #region 结束

        protected override void DoBattleEndAction()
        {
            DataGlobal globalData = SimpleSingleton<DataManager>.Instance.GlobalData;
            if (null != globalData)
            {
                int winTeamID = (int)globalData.WinTeam;
                // The win team is converted to its client-side ID before it is compared with
                // castle team IDs; without global data the battle ends at once.
                int clientTeamID = TeamUtils.GetClientTeamID(winTeamID);
                this.PlayBastionDestroy(clientTeamID);
            }
            else
            {
                this.OnBattleEnd();
            }
        }

        private void PlayBastionDestroy(int winTeamID)
        {
            List<ViewEntity> vEntity = SimpleSingleton<VMCache>.Instance.ViewData.VecCastles;

            if (null == vEntity)
            {
                this.OnBattleEnd();
                return;
            }
            for (int i = 0, len = vEntity.Count; i < len; i++)
            {
                ViewEntity vE = vEntity[i];
                if (vE != null)
                {
                    ViewEntityModel vModel = vE.Model;
                    // The first castle whose team differs from the winner counts as destroyed; if
                    // none is found, the camera stays put and the callback fires immediately.
                    if (vModel != null && vModel.TeamId != winTeamID)
                    {
                        this.mDeadBastion = vE;
                        break;
                    }
                }
            }
            if (this.mDeadBastion != null)
            {
                this.MoveCameraToTarget(this.mDeadBastion.mTransform);
            }
            else
            {
                this.OnBattleEnd();
            }
        }

        protected override void OnMoveToTarget()
        {
            base.OnMoveToTarget();
            if (this.mDeadBastion != null)
            {
                // The castle model is hidden, and its death effect plays at the same position and
                // rotation.
                this.mDeadBastion.UpdateActive = false;
                this.mDeadBastion.mGameObject.SetActive2(false);
                VEffectCtrl effectCtrl = mDeadBastion.mVEffectCtrl;

                string resPath = effectCtrl.DeadEffectResPath1;
                Transform viewTransform = this.mDeadBastion.mTransform;
                float time = effectCtrl.PlayEffectAtPosition(resPath, viewTransform.position, viewTransform.rotation, false);

                // The end callback fires two seconds before the death effect finishes, so a
                // 5-second effect ends the battle after 3 seconds.
                time -= 2f;

                SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(this.OnPlayWinEffectEnd, time);
            }
            else
            {
                this.OnBattleEnd();
            }
        }

        private void OnPlayWinEffectEnd(TimeoutInfo ti)
        {
            this.OnBattleEnd();
        }

        #endregion

        #region 占领点

        private void OnOccupySuccess(TimeoutInfo t)
        {
            if (null != OccupyPoints.Current)
            {
                List<OccupyPointLogic> pointList = OccupyPoints.Current.PointsList;
                OccupyPointLogic cirlce = null;
                // With more than one occupy point the effect goes on the second one; otherwise it
                // goes on the first.
                if (pointList.Count > 1)
                {
                    cirlce = pointList[1];
                }
                else
                {
                    cirlce = pointList[0];
                }
                this.PlayOccupyEndEffect(cirlce.transform);
            }
        }

        private void OnPointSuccess(ref EventArguments e)
        {
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(this.OnOccupySuccess, 0.8f);
        }

        private void PlayOccupyEndEffect(Transform parent)
        {
            // The local player's effect controller plays the effect, parented to the chosen point.
            VEffectCtrl effectCtrl = SimpleSingleton<VMCache>.Instance.GetPlayer().mVEffectCtrl;
            effectCtrl.PlayEffectAtTransform("Scene/Effects/Prefab/map03_occupied_end", parent, false);
        }

        #endregion

        public override void Dispose()
        {
            base.Dispose();
            // Cleared after base cleanup so the castle entity is no longer referenced.
            this.mDeadBastion = null;
        }
    }
}
