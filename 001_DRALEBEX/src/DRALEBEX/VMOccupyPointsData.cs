/*
 * Holds the occupy-point state shared by the scene view models: the objective's owner, each team's
 * progress and point count, flags for setup and end, and a per-point owner and progress.
 * CopyFromKernal fills it from the current kernel occupy-point logic. Owning scene data calls it
 * from its own CopyFrom and nests this object's Encode and Decode inside its own stream.
 * PointLastTeamList and PointProgressList are parallel: entry i of each describes the same point.
 */
using System.Collections.Generic;
using System.IO;
namespace DRALEBEX
{
    public sealed class VMOccupyPointsData : EventData
    {
        //归属和进度
        public int Occupy_Team_ID = -1;
        public float Point_TeamA_P;
        public float Point_TeamB_P;
        public int Point_TeamA_Count;
        public int Point_TeamB_Count;
        public bool Set_Up;
        public bool IsOccupyEnd;
        public List<int> PointLastTeamList = new List<int>();
        public List<float> PointProgressList = new List<float>();
        public float OccupyAdditionalTime;


        public VMOccupyPointsData()
        {
        }

        public void CopyFromKernal()
        {
            // The lists are cleared before the null check, so with no current occupy-point logic
            // they end up empty while the scalar fields keep their previous values.
            PointLastTeamList.Clear();
            PointProgressList.Clear();

            KOccupyPoints dataCng = KOccupyPoints.Current;
            if(null != dataCng)
            {
                Occupy_Team_ID = dataCng.WinTeamID;
                Point_TeamA_P = (float)dataCng.TeamARatio;
                Point_TeamB_P = (float)dataCng.TeamBRatio;
                Point_TeamA_Count = dataCng.Point_TeamA_Count;
                Point_TeamB_Count = dataCng.Point_TeamB_Count;
                Set_Up = dataCng.mIsSetUp;
                IsOccupyEnd = dataCng.mOccupyIsOver;

                int pListCount = dataCng.PointsList.Count;
                // Points are taken in the kernel's list order and each adds one entry to both
                // lists, e.g. three points give three owners and three progress values.
                for (int i = 0, length = pListCount; i < length; ++i)
                {
                    KOccupyPointLogic point = dataCng.PointsList[i];
                    PointLastTeamList.Add(point.OccupyTeamID);
                    PointProgressList.Add(point.Progress.ToRoundFloat());
                }

                OccupyAdditionalTime = (float)dataCng.OccupyAdditionalTime;
            }
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            Occupy_Team_ID = In.ReadInt32();
            Point_TeamA_P = In.ReadSingle();
            Point_TeamB_P = In.ReadSingle();
            Point_TeamA_Count = In.ReadInt32();
            Point_TeamB_Count = In.ReadInt32();
            Set_Up = In.ReadBoolean();
            IsOccupyEnd = In.ReadBoolean();

            PointLastTeamList.Clear();
            PointProgressList.Clear();

            // The point count is one byte, followed by an owner id and a progress value per point,
            // interleaved.
            byte byCount = In.ReadByte();
            for(byte i = 0;i<byCount;++i)
            {
                PointLastTeamList.Add(In.ReadInt32());
                PointProgressList.Add(In.ReadSingle());
            }
            OccupyAdditionalTime = In.ReadSingle();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);

            Out.Write(Occupy_Team_ID);
            Out.Write(Point_TeamA_P);
            Out.Write(Point_TeamB_P);
            Out.Write(Point_TeamA_Count);
            Out.Write(Point_TeamB_Count);
            Out.Write(Set_Up);
            Out.Write(IsOccupyEnd);

            // The count is cast to one byte, so the stream carries at most 255 points;
            // PointProgressList must have at least as many entries as PointLastTeamList.
            byte byCount = (byte)PointLastTeamList.Count;
            Out.Write(byCount);
            for (byte i = 0; i < byCount; ++i)
            {
                Out.Write(PointLastTeamList[i]);
                Out.Write(PointProgressList[i]);
            }

            Out.Write(OccupyAdditionalTime);
        }

        public override void Reset()
        {
            base.Reset();
            // -1 matches the field's initial value at construction.
            Occupy_Team_ID = -1;
            Point_TeamA_P = 0;
            Point_TeamB_P = 0;
            Point_TeamA_Count = 0;
            Point_TeamB_Count = 0;
            Set_Up = false;
            IsOccupyEnd = false;
            PointLastTeamList.Clear();
            PointProgressList.Clear();
            OccupyAdditionalTime = 0;
        }
    }
}
