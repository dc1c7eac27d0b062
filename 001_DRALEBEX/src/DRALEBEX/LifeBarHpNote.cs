/*
 * Queues health-change numbers for one entity's life bar and shows them as floating text, at most
 * one per five DoHPEffect calls. AddHpValue fills a pooled LifeBarHpNoteDatas and enqueues it.
 * DoHPEffect, called repeatedly, dequeues one entry and maps summons to their caster. It then
 * either schedules ShowAddHpNote on the battle timer or releases the entry. ShowAddHpNote picks an
 * offset from the entry's direction, fills a pooled BattleNumberText and returns the entry to its
 * pool; Dispose clears the queue without releasing entries.
 */
namespace DRALEBEX
{
    using SimpleFramework;
    using System.Collections.Generic;
    using UnityEngine;

    public class LifeBarHpNote : System.IDisposable
    {
        private ViewEntity mTarget;
        private GameViewData mViewData;

        private GameObject mLifeBar;
        private Transform mParent;

        private TimeoutInfo mTimeInfo;

        /// <summary>
        /// Minimum number of DoHPEffect calls between two shown numbers.
        /// </summary>
        const int HP_INTERVAL_FRAME = 5;

        /// <summary>
        /// Counts DoHPEffect calls since the last dequeue. It keeps climbing while the queue is
        /// empty, so a number added after a quiet spell shows on the very next call.
        /// </summary>
        private uint mHpCurFrame = 0;
        /// <summary>
        /// Pending entries in arrival order, owned here until dequeued or cleaned.
        /// </summary>
        private Queue<LifeBarHpNoteDatas> mHPNumbers = new Queue<LifeBarHpNoteDatas>();

        public LifeBarHpNote(ViewEntity target, GameObject lifeBar, Transform parent)
        {
            mTarget = target;
            mLifeBar = lifeBar;
            mParent = parent;

            // The player uid is captured once here; DoHPEffect compares defender and attacker ids
            // against it.
            mViewData = VMCache.Instance.ViewData;
            mPlayerId = mViewData.Player.Uid;
        }

        /// <summary>
        /// Returns every pending entry to its pool and leaves the queue empty.
        /// </summary>
        public void ForceCleanNumberQueue()
        {
            while(this.mHPNumbers.Count > 0)
            {
                this.mHPNumbers.Dequeue().Release();
            }
        }

        /// <summary>
        /// Zero changes and targets without a model are dropped before a pooled entry is taken.
        /// Direction comes from fireAngle in degrees: only values strictly between 0 and 180 give
        /// RIGHT, so 90 is RIGHT while 0, 180, 270 or a negative angle give LEFT.
        /// </summary>
        public void AddHpValue(int value,int defenderID,int attackerID,bool isCritical,float fireAngle)
        {
            if(this.mTarget == null || this.mTarget.Model == null || value == 0)
            {
                return;
            }

            LifeBarHpNoteDatas t = LifeBarHpNoteDatas.Get();
            t.Value = value;
            t.DefenderID = defenderID;
            t.AttackerID = attackerID;
            t.IsCritical = isCritical;
            if(fireAngle > 0 && fireAngle < 180)
            {
                t.Dir = BattleNumberText.ENumberTextType.RIGHT;
            }
            else
            {
                t.Dir = BattleNumberText.ENumberTextType.LEFT;
            }
            this.mHPNumbers.Enqueue(t);
        }

        /// <summary>
        /// Stays -1 until the constructor copies the player's Uid.
        /// </summary>
        private int mPlayerId = -1;

        /// <summary>
        /// The parameter t is not read, and the method always returns false. Example: with three
        /// entries queued from a fresh counter, the first is handled on the fifth call, the second
        /// on the tenth, the third on the fifteenth.
        /// </summary>
        public bool DoHPEffect(float t)
        {
            if(this.mTarget != null && this.mTarget.Model != null)
            {
                mHpCurFrame++;
                if (mHpCurFrame >= HP_INTERVAL_FRAME)
                {
                    if (mHPNumbers.Count > 0)
                    {
                        // The counter resets only when an entry is actually taken, so an empty
                        // queue never delays the next number.
                        mHpCurFrame = 0;

                        LifeBarHpNoteDatas d = mHPNumbers.Dequeue();

                        int defenderID = d.DefenderID;
                        int attackerID = d.AttackerID;

                        // A summoned defender or attacker counts as its caster, so hits by or on
                        // the player's summons pass the player test below.
                        ViewEntity defender = this.mViewData.GetViewEntity(defenderID);
                        if(defender != null && defender.Model != null)
                        {
                            if (defender.Model.SummonCasterId != -1)
                            {
                                defenderID = defender.Model.SummonCasterId;
                            }
                        }
                        ViewEntity attacker = this.mViewData.GetViewEntity(attackerID);
                        if (attacker != null && attacker.Model != null)
                        {
                            if (attacker.Model.SummonCasterId != -1)
                            {
                                attackerID = attacker.Model.SummonCasterId;
                            }
                        }

                        // Shows the number if the player is on either side, or if the attacker id
                        // equals a camp value: any MONSTER attacker, PLAYER against MONSTER, or
                        // MONSTER_OF_PLAYER against MONSTER. Every other entry goes straight back
                        // to the pool.
                        if (defenderID == mPlayerId || attackerID == mPlayerId || attackerID == (int)ECampType.MONSTER || (attackerID == (int)ECampType.PLAYER && defenderID == (int)ECampType.MONSTER) || (attackerID == (int)ECampType.MONSTER_OF_PLAYER && defenderID == (int)ECampType.MONSTER))
                        { 
                            // Ownership of d passes to the timer here; ShowAddHpNote releases it
                            // after use.
                            SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(ShowAddHpNote, LFixed._01, d);
                        }
                        else
                        {
                            d.Release();
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Timer callback; the entry arrives as the timeout's objValue.
        /// </summary>
        private void ShowAddHpNote(TimeoutInfo t)
        {
            if(t == null)
            {
                return;
            }

            LifeBarHpNoteDatas info = t.objValue as LifeBarHpNoteDatas;

            // UP and any other direction keep a zero offset, so the text starts at the parent.
            Vector3 offsetPos = Vector3.zero;
            switch (info.Dir)
            {
                case BattleNumberText.ENumberTextType.LEFT:
                    offsetPos = new Vector3(-40, -20, 0);
                    break;
                case BattleNumberText.ENumberTextType.RIGHT:
                    offsetPos = new Vector3(40, -20, 0);
                    break;
                case BattleNumberText.ENumberTextType.UP:
                default:
                    break;
            }

            // Random.Range with int bounds excludes the top one, giving 0 to 89; the side offset
            // is scaled by the sine of that integer.
            int random = UnityEngine.Random.Range(0, 90);
            offsetPos *= Mathf.Sin(random);

            // If the pool returns no object, nothing is shown, but the entry is still released
            // below.
            GameObject go = VMCache.Instance.GetFromPool(UIPanelPrefabPathConfig.UI_NUM_RES);
            if (go != null)
            {
                var script = go.GetComponent<BattleNumberText>();
                script.TextMoveType = info.Dir;
                script.SetOffsetPos = offsetPos;
                // Critical hits pass 0 and 0.8 where normal hits pass 1 and 0.6, along with the
                // critical flag.
                if (info.IsCritical)
                {
                    script.ShowNumber(info.Value, mParent, 0, 0.2f, 0.8f, info.IsCritical);
                }
                else
                {
                    script.ShowNumber(info.Value, mParent, 1, 0.2f, 0.6f, info.IsCritical);
                }
            }

            // Returns the entry to the pool, so info must not be used after this line.
            info.Release();
        }

        bool mDispose = false;
        public void Dispose()
        {
            // The flag turns repeat Dispose calls into no-ops.
            if (mDispose) return; mDispose = true;

            if (mTimeInfo != null)
            {
                mTimeInfo = mTimeInfo.TryDispose();
            }

            mTarget = null;
            mLifeBar = null;
            mParent = null;
            // Pending entries are dropped here without Release. Because mTarget was nulled above,
            // AddHpValue and DoHPEffect return before reaching the nulled queue.
            mHPNumbers.Clear();
            mHPNumbers = null;
        }
    }
}
