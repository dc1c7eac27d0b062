using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// End-of-battle effect for the car escort mode: moves the camera to the car and, when the
    /// car's team won, blows it up before the battle ends.
    /// </summary>
    public class VEscortCarGameEffect : VBaseGameEffect
    {
        private ViewEntity mCar;

        protected override void DoBattleEndAction()
        {
            var car = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            // A missing or inactive car ends the battle at once, with no camera move.
            if (car != null && car.Active)
            {
                mCar = car;
                MoveCameraToTarget(car.mTransform);
            }
            else
            {
                this.OnBattleEnd();
            }
        }

        protected override void OnMoveToTarget()
        {
            base.OnMoveToTarget();
            int winTeam = (int)SimpleSingleton<DataManager>.Instance.GlobalData.WinTeam;
            // The win team is mapped to the client's team numbering before it is compared with the
            // car's team.
            int realTeam = TeamUtils.GetClientTeamID(winTeam);
            if (mCar != null && realTeam == mCar.Model.TeamId)
            {
                Transform parent = mCar.mTransform;
                mCar.UpdateActive = false;
                mCar.SetActive(false);
                var effect = SimpleSingleton<VMCache>.Instance.GetPlayer().mVEffectCtrl;
                var win = effect.PlayEffectAtPosition("Scene/Effects/Prefab/car_boom", parent.position, parent.rotation, false);
                SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnPlayWinEffectEnd, win);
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

        public override void Dispose()
        {
            base.Dispose();
            // Drops a pending blast timer so OnBattleEnd does not run after disposal.
            BattleTimer.TryRemoveTimerTimeOut(this.OnPlayWinEffectEnd);
            mCar = null;
        }
    }
}
