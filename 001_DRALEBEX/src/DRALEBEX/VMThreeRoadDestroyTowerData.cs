/*
 * Snapshot of a KThreeRoadDestroyTowerMode's state. CopyFrom reads its tower, gate and power-point
 * state, Encode and Decode move that state after the base VMSceneData fields, and Reset puts the
 * scalar fields back to their defaults. VmAutoGatesData holds one open flag per gate and is nested
 * inside the stream at a fixed position. The field orders of both classes must stay in step so
 * that Decode reads what Encode wrote.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
namespace DRALEBEX
{
    public class VMThreeRoadDestroyTowerData : VMSceneData
    {
        public int gameBeginCountDown;
        public LFixed teamAMainTowerHpRatio;
        public LFixed teamBMainTowerHpRatio;
        /// <summary>
        /// Created once and reused; CopyFromKernal and Decode clear and refill its list rather than
        /// replacing the object.
        /// </summary>
        public VmAutoGatesData mAutoGatesData = new VmAutoGatesData();
        public bool isTeamASubTowerAllDestroyed;
        public bool isTeamBSubTowerAllDestroyed;
        public LFixed createPowerPointCountDown;
        public bool isPowerPointExist;
        public bool isPowerPointDestroyed;
        public int destroyPowerPointTeamId;
        public int powerPointBuffIncreasedHpValue;
        public int powerPointBuffIncreasedDamageValue;
        public int powerPointBuffIncreasedDamageToTowerValue;
        public VMThreeRoadDestroyTowerData()
        {
            SetGameMode(14);
            // Both tower HP ratios start at one, the same value Reset uses.
            teamAMainTowerHpRatio = LFixed.one;
            teamBMainTowerHpRatio = LFixed.one;
        }

        public override VmAutoGatesData GetAutoGatesData()
        {
            return mAutoGatesData;
        }
        public override void CopyFrom(KBaseGameMode gamemode)
        {
            base.CopyFrom(gamemode);
            var mode = gamemode as KThreeRoadDestroyTowerMode;
            // For any other mode type, only the base fields are copied and these stay unchanged.
            if (mode != null)
            {
                gameBeginCountDown = (int)mode.gameBeginCountDown;

                mAutoGatesData.CopyFromKernal(mode.mAutoGates);

                teamAMainTowerHpRatio = mode.MainTowerAHpRatio;
                teamBMainTowerHpRatio = mode.MainTowerBHpRatio;
                isTeamASubTowerAllDestroyed = mode.isTeamASubTowerAllDestroyed;
                isTeamBSubTowerAllDestroyed = mode.isTeamBSubTowerAllDestroyed;
                createPowerPointCountDown = mode.createPowerPointCountDown;
                isPowerPointExist = mode.isPowerPointExist;
                isPowerPointDestroyed = mode.isPowerPointDestroyed;
                destroyPowerPointTeamId = mode.destroyPowerPointTeamId;
                powerPointBuffIncreasedHpValue = mode.powerPointBuffIncreasedHpValue;
                powerPointBuffIncreasedDamageValue = mode.powerPointBuffIncreasedDamageValue;
                powerPointBuffIncreasedDamageToTowerValue = mode.powerPointBuffIncreasedDamageToTowerValue;
            }
        }
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);

            gameBeginCountDown = In.ReadInt32();
            // The gate flags sit between the countdown and the HP ratios, matching Encode.
            mAutoGatesData.Decode(In);
            teamAMainTowerHpRatio = Fix.ReadFixed(In);
            teamBMainTowerHpRatio = Fix.ReadFixed(In);
            isTeamASubTowerAllDestroyed = In.ReadBoolean();
            isTeamBSubTowerAllDestroyed = In.ReadBoolean();
            createPowerPointCountDown = Fix.ReadFixed(In);
            isPowerPointExist = In.ReadBoolean();
            isPowerPointDestroyed = In.ReadBoolean();
            destroyPowerPointTeamId = In.ReadInt32();
            powerPointBuffIncreasedHpValue = In.ReadInt32();
            powerPointBuffIncreasedDamageValue = In.ReadInt32();
            powerPointBuffIncreasedDamageToTowerValue = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(gameBeginCountDown);
            // Written in the middle, so any change in VmAutoGatesData's layout shifts every field
            // after it.
            mAutoGatesData.Encode(Out);
            Fix.WriteFixed(Out, teamAMainTowerHpRatio);
            Fix.WriteFixed(Out, teamBMainTowerHpRatio);
            Out.Write(isTeamASubTowerAllDestroyed);
            Out.Write(isTeamBSubTowerAllDestroyed);
            Fix.WriteFixed(Out, createPowerPointCountDown);
            Out.Write(isPowerPointExist);
            Out.Write(isPowerPointDestroyed);
            Out.Write(destroyPowerPointTeamId);
            Out.Write(powerPointBuffIncreasedHpValue);
            Out.Write(powerPointBuffIncreasedDamageValue);
            Out.Write(powerPointBuffIncreasedDamageToTowerValue);
        }

        public override void Reset()
        {
            base.Reset();

            gameBeginCountDown = 0;
            teamAMainTowerHpRatio = LFixed.one;
            teamBMainTowerHpRatio = LFixed.one;

            isTeamASubTowerAllDestroyed = false;
            isTeamBSubTowerAllDestroyed = false;
            // Unlike the zero of a new instance, the power-point countdown and the destroying team
            // ID go to -1 here, the countdown in fixed-point form.
            createPowerPointCountDown = -(Fix.ToFix(1));
            isPowerPointExist = false;
            isPowerPointDestroyed = false;
            destroyPowerPointTeamId = -1;
            powerPointBuffIncreasedHpValue = 0;
            powerPointBuffIncreasedDamageValue = 0;
            powerPointBuffIncreasedDamageToTowerValue = 0;


        }
        public override void Release()
        {
            Reset();
        }

    }


    /// <summary>
    /// Holds one open flag per gate, by index, in the order of the KAutoGates mGateLogics list. As
    /// an EventData, it runs the base Encode and Decode before handling its own list.
    /// </summary>
    public class VmAutoGatesData : EventData
    {
        public List<bool> Open_Status = new List<bool>();

        public VmAutoGatesData()
        {
        }
        public void CopyFromKernal(global::DRALEBEX.KAutoGates logic)
        {
            // Clearing first keeps the list length equal to the gate count; with no gates, the
            // list ends up empty.
            Open_Status.Clear();
            for (int i = 0, count = logic.mGateLogics.Count; i < count; i++)
            {
                Open_Status.Add(logic.mGateLogics[i].mIsOpen);
            }
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            Open_Status.Clear();
            // A single byte gives the count, so at most 255 flags travel; Decode reads exactly as
            // many booleans as that byte says.
            byte count = In.ReadByte();
            for (int i = 0; i < count; i++)
            {
                Open_Status.Add(In.ReadBoolean());
            }
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);

            // The cast keeps only the low eight bits: 300 gates would write a count of 44 and then
            // only the first 44 flags, which is still what Decode expects.
            byte count = (byte)Open_Status.Count;
            Out.Write(count);
            for (int i = 0; i < count; i++)
            {
                Out.Write(Open_Status[i]);
            }
        }
        public override void Reset()
        {
            base.Reset();
            // Clears the flags so a reused object starts with no gates.
            Open_Status.Clear();
        }
    }
}
