/*
 * Plays the king mode ending. The KING_GAME_END event stores the destroyed bastion's entity. At
 * battle end, game time and the battle timer run at half speed, and the camera moves to that
 * bastion if one was stored. On arrival, or at once when none was stored, a 0.8 second timeout
 * calls OnBattleEnd, restores normal speed and disposes the battle timer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace DRALEBEX
{
    public class VKingGameEffect : VBaseGameEffect
    {
        private ViewEntity mDeadBastion;
        /// <summary>
        /// Holds the scheduled callback so a pending timeout can be removed before rescheduling and
        /// on Dispose, keeping at most one pending.
        /// </summary>
        private Action<TimeoutInfo> mPlayEndEffect;

        protected override void InitEvents()
        {
            base.InitEvents();
            E_BattleEvent.sNotifier.Regist("KING_GAME_END", OnBattleOver);
        }

        protected override void RemoveEvents()
        {
            base.RemoveEvents();
            E_BattleEvent.sNotifier.Remove("KING_GAME_END", OnBattleOver);
        }

        void OnBattleOver(ref EventArguments e)
        {
            // The as cast leaves null when the event carries no ViewEntity, and the ending then
            // skips the camera move.
            mDeadBastion = e.param as ViewEntity;
        }

        protected override void DoBattleEndAction()
        {
            Time.timeScale = (float)LFixed._05;
            SimpleSingleton<BattleTimer>.Instance.Timer.TimeScale = (float)LFixed._05;
            if (mDeadBastion != null)
            {
                MoveCameraToTarget(mDeadBastion.mTransform);
            }
            else
            {
                GlobalLogic.gTimer.RemoveTimeout(mPlayEndEffect);
                mPlayEndEffect = OnTimeoutToPlayEndEffect;
                GlobalLogic.gTimer.SetTimeout(mPlayEndEffect, 0.8F);
            }
        }

        protected override void OnMoveToTarget()
        {
            base.OnMoveToTarget();

            GlobalLogic.gTimer.RemoveTimeout(mPlayEndEffect);
            mPlayEndEffect = OnTimeoutToPlayEndEffect;
            GlobalLogic.gTimer.SetTimeout(mPlayEndEffect, 0.8F);
        }

        /// <summary>
        /// The BattleTimer check is needed because the timer may already be gone, for example after
        /// VGameScene.ExecuteBattleEnd disposed it.
        /// </summary>
        private void OnTimeoutToPlayEndEffect(TimeoutInfo time)
        {
            OnBattleEnd();
            Time.timeScale = (float)LFixed.one;
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                SimpleSingleton<BattleTimer>.Instance.Dispose();
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            mDeadBastion = mDeadBastion.TryDispose();
            GlobalLogic.gTimer.RemoveTimeout(mPlayEndEffect);
        }
    }
}
