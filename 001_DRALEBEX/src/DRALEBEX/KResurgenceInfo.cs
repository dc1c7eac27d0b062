/*
 * Holds revive state for one entity: whether it may revive, in general and in king mode, and its
 * waiting and rebirth times. Its alive and dead queries read the hp info passed to the
 * constructor.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 复活信息
    /// </summary>
    public class KResurgenceInfo : KProperty
    {
        KHpInfo mHP;

        public bool CanRelive;
        public LFixed WaitBornTime;
        public LFixed BornTime;
        public bool Deading;

        public KResurgenceInfo(KHpInfo hp)
        {
            mHP = hp;
            this.CanRelive = true;
            this.CanReliveInKingMode = true;
        }

        public bool CanReliveInKingMode { get;private set; }

        public void SetCanReliveInKingMode(bool b)
        {
            this.CanReliveInKingMode = b;
        }

        public void SetCanRelive(bool b)
        {

            this.CanRelive = b;
        }

        public void SetWaitBornTime(LFixed val)
        {
            this.WaitBornTime = val;
        }

        public void SetBornTime( LFixed val)
        {
            this.BornTime = val;
            return;
        }

        public bool IsAlive
        {
            get
            {
                return !mHP.IsDead;
            }
        }

        public bool IsInReborn
        {
            get
            {
                // True once hp reports a real death and the wait time has run down to zero or
                // below.
                return mHP.IsRealDead && (this.WaitBornTime <= LFixed.zero);
            }
        }
        public bool IsDead
        {
            get
            {
                return mHP.IsDead;
            }
        }
    }
}
