/*
 * A pooled record of one queued health change. Get takes an instance from a shared static pool and
 * clears it; Release puts it back.
 */
namespace DRALEBEX
{
    public class LifeBarHpNoteDatas
    {
        public int Value;
        public int DefenderID;
        public int AttackerID;
        public bool IsCritical;
        public BattleNumberText.ENumberTextType Dir;

        static readonly XPool<LifeBarHpNoteDatas> sPool = new XPool<LifeBarHpNoteDatas>();

        public void Release()
        {
            sPool.Put(this);
        }

        /// <summary>
        /// Clears every field except Dir; AddHpValue assigns Dir on each use.
        /// </summary>
        public void Reset()
        {
            Value = 0;
            DefenderID = 0;
            AttackerID = 0;
            IsCritical = false;
        }

        public static LifeBarHpNoteDatas Get()
        {
            LifeBarHpNoteDatas ret = sPool.Get();
            ret.Reset();
            return ret;
        }
    }
}
