/*
 * Snapshots the state of a car-escort match into a serializable view model and moves it over a
 * binary stream. CopyFrom fills the base scene fields first. Then, only when the given mode is a
 * KOccupyGameMode, it copies countdown, round and score state from that mode's model, the shared
 * occupy-point state from the kernel, and path progress from the cached car entity. Encode and
 * Decode write and read the same fields in the same order, with the nested occupy-point block
 * between the round state and the scores, so a new field must go into both at the same spot. Reset
 * returns every field to zero or its default, and Release runs it after the base release.
 */
using System.IO;
using UnityEngine;
namespace DRALEBEX
{
    public sealed class VMCarSceneData : VMSceneData
    {
        public int BattleBeginCD;
        public bool IsCarModeEnd;
        public int WinTeamId;
        public int NextRoundRemain;
        public E_OCCUPY_LINK_TYPE CurMode;
        public int Point_TeamA_Score;
        public int Point_TeamB_Score;
        //路线数据
        public int CarTeamId;
        public int CurPathIdx;
        public float CurPathRatio;
        public int AttackerCount;
        public int DefenderCount;
        public float PathResidue;
        public float AdditionalTime;
        public float SingleDistance;
        public float TotalDistance;
        public int PathCount;
        public VMOccupyPointsData OccupyPointsData = new VMOccupyPointsData();

        /// <summary>
        /// Game mode id 4 tags this view model; SetGameMode only stores the number.
        /// </summary>
        public VMCarSceneData() { SetGameMode(4); }

        public override VMOccupyPointsData GetOccupyPointsData(){ return OccupyPointsData; }

        public override void CopyFrom(KBaseGameMode gamemode)
        {
            base.CopyFrom(gamemode);
            // When the mode is not a KOccupyGameMode the method returns right after the base copy,
            // so every car-specific field keeps whatever value it held before.
            KOccupyGameMode koccupyMode = gamemode as KOccupyGameMode;
            if (null == koccupyMode)
                return;

            VMCarSceneData info = this;

            //设置时间
            this.BattleBeginCD = (int)koccupyMode.mBeginBattleCD;
            // The countdown above is refreshed even when mModel is null; only this block is
            // skipped, leaving the previous round and score values in place.
            KOccupyGameSceneModel model = koccupyMode.mModel;
            if (null != model)
            {
                //刷新阵地状态
                this.IsCarModeEnd = model.mIsCarModeEnd;
                this.WinTeamId = model.WinTeamId;
                // The int cast truncates the remaining round time, e.g. 12.9 becomes 12.
                this.NextRoundRemain = (int)model.mNextRoundRemain;
                this.CurMode = model.CurLinkType;
                this.Point_TeamA_Score = model.mTeamAScore;
                this.Point_TeamB_Score = model.mTeamBScore;
            }

            if(OccupyPointsData != null)
            {
                OccupyPointsData.CopyFromKernal();
                // CarTeamId copies Occupy_Team_ID only after CopyFromKernal has refreshed it; with
                // no current occupy-point logic that value is left over from the last refresh, or
                // is -1 on a fresh or reset object.
                this.CarTeamId = OccupyPointsData.Occupy_Team_ID;
            }

            // Path progress comes from the globally cached car entity, not from the mode passed
            // in; with no car, no model, or a CarData that is not a KCarData, the path fields keep
            // their last values.
            KernalEntity carEntity = KernalCache.Instance.CarEntity;
            if(null != carEntity && null != carEntity.Model)
            {
                KCarData carData = carEntity.Model.CarData as KCarData;
                if (null != carData)
                {
                    info.CurPathIdx = carData.mCurPathIdx;
                    info.CurPathRatio = (float)carData.CurPathRatio;
                    // Only the sizes of the attacker and defender lists are kept, not their
                    // members.
                    info.AttackerCount = carData.AttackerList.Count;
                    info.DefenderCount = carData.DefenderList.Count;
                    info.PathResidue = (float)carData.mPathResidue;
                    info.AdditionalTime = (float)carData.mAdditionalTime;
                    info.SingleDistance = (float)carData.mCurPathDistance;
                    info.TotalDistance = (float)carData.mTotalPathDistance;
                }
            }
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            BattleBeginCD = In.ReadInt32();
            IsCarModeEnd = In.ReadBoolean();
            WinTeamId = In.ReadInt32();
            NextRoundRemain = In.ReadInt32();
            // CurMode travels as a single byte, so its enum values must fit in 0 to 255 for the
            // round trip to hold.
            CurMode = (E_OCCUPY_LINK_TYPE)In.ReadByte();

            // The occupy-point block sits in the middle of the stream; reading it anywhere else
            // would shift every later field.
            OccupyPointsData.Decode(In);

            Point_TeamA_Score = In.ReadInt32();
            Point_TeamB_Score = In.ReadInt32();
            CarTeamId = In.ReadInt32();
            CurPathIdx = In.ReadInt32();
            CurPathRatio = In.ReadSingle();
            AttackerCount = In.ReadInt32();
            DefenderCount = In.ReadInt32();
            PathResidue = In.ReadSingle();
            AdditionalTime = In.ReadSingle();
            SingleDistance = In.ReadSingle();
            TotalDistance = In.ReadSingle();
            PathCount = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(BattleBeginCD);
            Out.Write(IsCarModeEnd);
            Out.Write(WinTeamId);
            Out.Write(NextRoundRemain);
            Out.Write((byte)CurMode);

            OccupyPointsData.Encode(Out);

            Out.Write(Point_TeamA_Score);
            Out.Write(Point_TeamB_Score);
            Out.Write(CarTeamId);
            Out.Write(CurPathIdx);
            Out.Write(CurPathRatio);
            Out.Write(AttackerCount);
            Out.Write(DefenderCount);
            Out.Write(PathResidue);
            Out.Write(AdditionalTime);
            Out.Write(SingleDistance);
            Out.Write(TotalDistance);
            Out.Write(PathCount);
        }

        public override void Release()
        {
            // The base release runs first, then this object's own fields are cleared through
            // Reset.
            base.Release();
            Reset();
        }

        public override void Reset()
        {
            base.Reset(); 
            BattleBeginCD = 0;
            IsCarModeEnd = false;
            WinTeamId = 0;
            NextRoundRemain = 0;
            // OCCUPY_POINT is the link type a reset object reports.
            CurMode = E_OCCUPY_LINK_TYPE.OCCUPY_POINT;

            OccupyPointsData.Reset();

            Point_TeamA_Score = 0;
            Point_TeamB_Score = 0;
            CarTeamId = 0;
            CurPathIdx = 0;
            CurPathRatio = 0f;
            AttackerCount = 0;
            DefenderCount = 0;
            PathResidue = 0f;
            AdditionalTime = 0f;
            SingleDistance = 0f;
            TotalDistance = 0f;
            PathCount = 0;
        }
    }
}
