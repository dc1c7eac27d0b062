/*
 * Holds talent state: a learned level, five selection records and up to ten learned talent IDs.
 * CopyFrom fills them, HasLearnedTalent checks them, and Encode and Decode move them with a length
 * byte before each array. Instances are pooled in the KernalCache or the VMCache, picked by the
 * isKernal argument.
 */
using System.IO;

namespace DRALEBEX
{
    public class VTalentInfo : IEncodable
    {
        public int HasLearndLevel { get; private set; }
        /// <summary>
        /// Fixed sizes: Encode writes these lengths, 5 and 10, and Decode fills the arrays in place
        /// without resizing them.
        /// </summary>
        public int[] TalentLearnedRecord = new int[5];
        public int[] TalentLearnedID = new int[10];
        public VTalentInfo()
        {

        }

        public bool HasLearnedTalent(int TalentID)
        {
            for (int i = 0; i < TalentLearnedID.Length; i++)
            {
                // Empty slots hold 0, so asking for ID 0 returns true whenever any slot is still
                // unset.
                if (TalentLearnedID[i] == TalentID)
                    return true;
            }

            return false;
        }

        public void CopyFrom(KPromotionInfo talentInfo, KTalentList talentList)
        {
            HasLearndLevel = talentInfo.HasLearndLevel;
            int[] recordList = talentInfo.mSelection;
            for (int i = 0, length = TalentLearnedRecord.Length; i < length; i++)
            {
                // Takes mSelection entries 2 to 6: slot 0 gets recordList[2] and slot 4 gets
                // recordList[6], so mSelection needs at least seven entries.
                TalentLearnedRecord[i] = recordList[i + 2];
            }

            for (int i = 0, count = talentList.LearnedList.Count; i < count; i++)
            {
                // IDs are stored from slot 0 in LearnedList order; ten is the array's capacity.
                TalentLearnedID[i] = talentList.LearnedList[i].ID;
            }
        }

        #region IEncodable interface

        public void Encode(BinaryWriter Out)
        {
            Out.Write(HasLearndLevel);
            byte recordLength = (byte)TalentLearnedRecord.Length;
            Out.Write(recordLength);
            for (int i = 0; i < recordLength; i++)
            {
                Out.Write(TalentLearnedRecord[i]);
            }
            byte idLength = (byte)TalentLearnedID.Length;
            Out.Write(idLength);
            for (int i = 0; i < idLength; i++)
            {
                Out.Write(TalentLearnedID[i]);
            }
        }

        public void Decode(BinaryReader In)
        {
            HasLearndLevel = In.ReadInt32();
            byte recordLength = In.ReadByte();
            // The length byte drives the loop, so a stream written by Encode fills all five
            // records and, below, all ten IDs.
            for (int i = 0; i < recordLength; i++)
            {
                TalentLearnedRecord[i] = In.ReadInt32();
            }
            byte idLength = In.ReadByte();
            for (int i = 0; i < idLength; i++)
            {
                TalentLearnedID[i] = In.ReadInt32();
            }
        }
        #endregion

        #region IResetable interface

        public void Reset()
        {
            // A reset level is 1 rather than 0, while every record and ID slot goes to 0.
            HasLearndLevel = 1;
            for (int i = 0; i < TalentLearnedRecord.Length; i++)
            {
                TalentLearnedRecord[i] = 0;
            }

            for (int i = 0; i < TalentLearnedID.Length; i++)
            {
                TalentLearnedID[i] = 0;
            }
        }
        #endregion

        public static VTalentInfo Get(bool isKernal)
        {
            if (isKernal)
            {
                return KernalCache.Instance.DataPool.VTalentInfo_Pool.Get();
            }
            else
            {
                return SimpleSingleton<VMCache>.Instance.DataPool.VTalentInfo_Pool.Get();
            }
        }

        public void Release(bool isKernal)
        {
            XPool<VTalentInfo> pool = null;
            if (isKernal)
            {
                if (KernalCache.Instance.DataPool != null)
                {
                    pool = KernalCache.Instance.DataPool.VTalentInfo_Pool;
                }
            }
            else
            {
                if (SimpleSingleton<VMCache>.Instance.DataPool != null)
                {
                    pool = SimpleSingleton<VMCache>.Instance.DataPool.VTalentInfo_Pool;
                }
            }

            // When the chosen cache has no DataPool, the object is dropped instead of being
            // pooled.
            if (pool != null)
            {
                pool.Put(this);
            }
        }


    }
}
