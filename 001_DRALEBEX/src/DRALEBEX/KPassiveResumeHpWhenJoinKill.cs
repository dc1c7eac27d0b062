/*
 * Heals the talent's owner each time the owner entity's notifier delivers message "19". The heal
 * amount is the owner's base total HP times the talent's LValue. It is applied by adding buff
 * 30008 with that amount as its target value, and it is also sent to the battle report when the
 * owner is alive and not at full HP. The constructor registers with the notifier, and Dispose
 * unregisters only once.
 */
namespace DRALEBEX
{
    public class KPassiveResumeHpWhenJoinKill : IObserver
    {
        bool mDisposed;
        KTalentInfo mParent;

        LFixed mKillAddHpValue = LFixed.zero;
        public KPassiveResumeHpWhenJoinKill(KTalentInfo ti)
        {
            mParent = ti;

            FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
            Notifier.Regist("19", this);
        }

        public void Dispose()
        {
            if (mDisposed == false)
            {
                mDisposed = true;
                FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                Notifier.Remove("19", this);

            }
        }

        void OnKillSomeone(ref EventArgumentsF e)
        {
            KernalEntityModel taskParentData = mParent.Parent;
            KHpInfo tpCurrentHp = taskParentData.HP;
            LFixed tpCurrentHpValue = tpCurrentHp.Current;

            // This is set before the buff is added because KillSomeoneAddBuffHandle reads this
            // field; base total 2000 with LValue 0.05 gives 100.
            mKillAddHpValue = tpCurrentHp.GetBaseTotal() * mParent.LValue;

            taskParentData.AllBuffs.AddBuffWithoutSkillInfo(30008, KillSomeoneAddBuffHandle);

            KGameScene processor = KGameScene.Current;
            // These checks only decide whether the report is sent; the buff above has been added
            // regardless.
            if (processor != null && processor.mBattleReport != null && taskParentData != null)
            {
                KResurgenceInfo resurgenceInfo = taskParentData.ResurgenceInfo;
                if (resurgenceInfo.IsDead)
                {
                    return;
                }
                if (taskParentData.HP.IsFull)
                {
                    return;
                }
                processor.mBattleReport.CureTalentReport(taskParentData.ID, (int)mKillAddHpValue);
            }
        }

        void KillSomeoneAddBuffHandle(KOpBuff buff)
        {
            buff.IsUseTargetValue = true;
            buff.TargetValue = (int)mKillAddHpValue;
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            OnKillSomeone(ref e);
        }
    }
}
