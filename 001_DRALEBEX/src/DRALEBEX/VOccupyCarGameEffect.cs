/*
 * Plays the end-of-battle effects for the occupy-car mode and calls OnBattleEnd once they finish.
 * mEndType records how the battle ended: 0 while it is still running, 1 when there is no active
 * car and the camera goes to the first occupy point, 2 when an active car exists and the camera
 * goes to the car. After the camera move, OnMoveToTarget plays the point effect, or hides the car
 * and plays an explosion when the winning team owns the car. Each effect schedules
 * OnPlayWinEffectEnd on the late timer, which ends the battle only once mEndType is non-zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WWW = UnityEngine.WWW;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace DRALEBEX
{
    public class VOccupyCarGameEffect : VBaseGameEffect
    {
        public VOccupyCarGameEffect()
        {

        }

        protected override void InitEvents()
        {
            base.InitEvents();
            E_BattleEvent.sNotifier.Regist("GAME_OCCUPY_RESULT", this.OnOccupySuccess);
        }

        protected override void RemoveEvents()
        {
            base.RemoveEvents();
            E_BattleEvent.sNotifier.Remove("GAME_OCCUPY_RESULT", this.OnOccupySuccess);
        }

        /// <summary>
        /// 0 means the battle has not ended; DoBattleEndAction sets 1 or 2, and Dispose puts it
        /// back to 0.
        /// </summary>
        int mEndType = 0;
        OccupyPointLogic mPoint = null;
        /// <summary>
        /// Reacts to GAME_OCCUPY_RESULT only before the battle ends. The effect it plays still
        /// schedules OnPlayWinEffectEnd, which does nothing while mEndType is 0.
        /// </summary>
        void OnOccupySuccess(ref EventArguments e)
        {
            if (mEndType != 0) return;
            var occupyPoints = OccupyPoints.Current;
            if (occupyPoints != null && occupyPoints.PointsList.Count > 0)
            {
                mPoint = occupyPoints.PointsList[0];
                PlayWinEffect(mPoint.transform);
            }
        }

        protected override void DoBattleEndAction()
        {
            // Case 2 of OnMoveToTarget reads the car without a null check. That works because 2 is
            // chosen here only when the car is non-null and active.
            var car = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            if (car != null && car.Active)
            {
                mEndType = 2;
                MoveCameraToTarget(car.mTransform);
            }
            else
            {
                mEndType = 1;
                var occupyPoints = OccupyPoints.Current;
                if (occupyPoints != null && occupyPoints.PointsList.Count > 0)
                {
                    mPoint = occupyPoints.PointsList[0];
                    MoveCameraToTarget(mPoint.transform);
                }
                else
                {
                    // With neither an active car nor any occupy point there is nothing to show, so
                    // the battle ends at once.
                    this.OnBattleEnd();
                }
            }
        }

        /// <summary>
        /// Stops the car's updates and deactivates it before the explosion plays at its position
        /// and rotation, so the car is gone when the effect appears.
        /// </summary>
        private void PlayWinEffectEnd(Transform parent)
        {
            var effect = SimpleSingleton<VMCache>.Instance.GetPlayer().mVEffectCtrl;
            string skillEffect = "Scene/Effects/Prefab/car_boom";
            var car = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            if (car != null)
            {
                car.UpdateActive = false;
                car.SetActive(false);
            }
            var win = effect.PlayEffectAtPosition(skillEffect, parent.position, parent.rotation, false);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnPlayWinEffectEnd, win);
        }

        private void PlayWinEffect(Transform parent)
        {
            var effect = SimpleSingleton<VMCache>.Instance.GetPlayer().mVEffectCtrl;
            string skillEffect = "Scene/Effects/Prefab/map03_occupied_end";
            var win = effect.PlayEffectAtTransform(skillEffect, parent, false);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnPlayWinEffectEnd, win);
        }

        private void OnPlayWinEffectEnd(TimeoutInfo ti)
        {
            if (mEndType != 0)
            {
                this.OnBattleEnd();
            }
        }

        /// <summary>
        /// Case 1 first cancels any timeout still pending from an earlier OnOccupySuccess, so only
        /// the replayed effect's timeout ends the battle. Case 2 converts the winning team to the
        /// client-side team id and compares it with the car's team; on a mismatch the battle ends
        /// with no effect.
        /// </summary>
        protected override void OnMoveToTarget()
        {
            base.OnMoveToTarget();
            switch (mEndType)
            {
                case 1:
                    if (mPoint != null)
                    {
                        RemoveWinEffect();
                        PlayWinEffect(mPoint.transform);
                    }
                    else
                    {
                        this.OnBattleEnd();
                    }
                    break;
                case 2:
                    RemoveWinEffect();
                    int winTeam = (int)SimpleSingleton<DataManager>.Instance.GlobalData.WinTeam;
                    int realTeam = TeamUtils.GetClientTeamID(winTeam);
                    
                    var car = SimpleSingleton<VMCache>.Instance.ViewData.Car;
                    if (realTeam == car.Model.TeamId)
	                {
		                PlayWinEffectEnd(car.mTransform);
	                }
                    else
                    {
                        this.OnBattleEnd();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Removes only the pending OnPlayWinEffectEnd timeout; an effect already playing is not
        /// touched here.
        /// </summary>
        void RemoveWinEffect()
        {
            BattleTimer.TryRemoveTimerTimeOut(this.OnPlayWinEffectEnd);
        }
        public override void Dispose()
        {
            base.Dispose();
            this.RemoveWinEffect();
            mEndType = 0;
        }
    }
}
