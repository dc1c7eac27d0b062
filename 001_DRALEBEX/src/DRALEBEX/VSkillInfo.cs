/*
 * A flat copy of one skill's state. CopyFrom converts the KSkillInfo and its cooldown logic into
 * plain floats, flags and a filter list. Encode and Decode move every field in one fixed order
 * with no framing. Instances come from and go back to one of two XPool caches, chosen by the
 * isKernal argument, and Release resets the object before putting it back.
 */
using System.IO;
using System.Collections.Generic;
namespace DRALEBEX
{
    public class VSkillInfo : IEncodable
    {
        public int SkillID;
        /// <summary>
        /// The skill's position within its owner, passed in by the caller of CopyFrom rather than
        /// read from the skill.
        /// </summary>
        public byte SkillIndex;
        public bool Firing;
        public bool OnShield;
        public bool FireStateUI;
        public bool SettingDir;
        public float CD;
        public float LeftTime;
        public float CDPercent;
        public float PowerCurrent;
        public float PowerCost;
        public float PowerMax;
        public bool ReLoading;
        public float ReloadPercents;
        public int SkillType;
        public bool ShowBorder;
        public bool ShowBorderWithCD;
        public float PhaseRemainTime;
        public float PhaseTotalTime;
        public int PhaseRemainCount;
        public float RemainSkillTime;
        public float TotalSkillTime;
        public bool UseMark;
        public bool GrayMode;
        public bool SkillEnabled;

        public float FireRadius;
        public float OffsetRadius;
        public int SelectTypeIdx;
        public float SelectRadius;
        public float SelectWidth;
        public bool UseAdaptiveFiltList;
        /// <summary>
        /// Reused across copies and decodes, and cleared before each refill.
        /// </summary>
        public List<byte> AdaptiveFiltList = new List<byte>();


        public VSkillInfo()
        {

        }

        /// <summary>
        /// Overwrites every field from the kernal skill, so a pooled instance can be reused for any
        /// skill without calling Reset first.
        /// </summary>
        public void CopyFrom(KSkillInfo skill, KSkillCDLogic cdLogic, byte skillIndex)
        {
            // skill, cdLogic, skill.PhaseInfo and skill.UserInfo are dereferenced without checks,
            // so none may be null; only skill.Power is allowed to be missing.
            KSkillPhaseInfo phaseInfo = skill.PhaseInfo;
            KSkillPowerInfo powerInfo = skill.Power;
            SkillID = skill.SkillID;
            SkillIndex = skillIndex;
            Firing = skill.mFiring;
            OnShield = skill.mOnShield;
            FireStateUI = skill.mFireStateUI;
            SettingDir = skill.mSettingDir;
            // Each source value is converted with ToRoundFloat before being stored, so this object
            // holds only floats.
            CD = cdLogic.mCD.ToRoundFloat();
            LeftTime = cdLogic.LeftTime.ToRoundFloat();
            CDPercent = cdLogic.Percent.ToRoundFloat();
            // A skill without a power component reports zero for every power field and no reload,
            // so a pooled object keeps no leftovers from a previous skill.
            if (powerInfo != null)
            {
                PowerCurrent = powerInfo.Current.ToRoundFloat();
                PowerCost = skill.PowerCost.ToRoundFloat();
                PowerMax = powerInfo.Max.ToRoundFloat();
                ReLoading = powerInfo.Reloading;
                ReloadPercents = powerInfo.ReloadPercents.ToRoundFloat();
            }
            else
            {
                PowerCurrent = 0f;
                PowerCost = 0f;
                PowerMax = 0;
                ReLoading = false;
                ReloadPercents = 0f;
            }
            SkillType = skill.mUIType;
            ShowBorder = skill.UserInfo.ShowBorder;
            ShowBorderWithCD = skill.UserInfo.ShowBorderWithCD;
            PhaseRemainTime = phaseInfo.RemainTime.ToRoundFloat();
            PhaseTotalTime = phaseInfo.TotalTime.ToRoundFloat();
            RemainSkillTime = skill.RemainSkillTime.ToRoundFloat();
            TotalSkillTime = skill.TotalSkillTime.ToRoundFloat();
            PhaseRemainCount = phaseInfo.RemainCount;
            UseMark = skill.mUseMark;

            GrayMode = skill.GrayMode;

            SkillEnabled = skill.SkillEnabled;


            FireRadius = skill.FireRadius.ToRoundFloat();
            OffsetRadius = skill.OffsetRadius.ToRoundFloat();
            SelectTypeIdx = skill.SelectTypeIdx;
            SelectRadius = skill.SelectRadius.ToRoundFloat();
            SelectWidth = skill.SelectWidth.ToRoundFloat();
            UseAdaptiveFiltList = skill.UseAdaptiveFiltList;
            // The list is cleared even when the flag is off, so a reused object never carries
            // another skill's filters.
            AdaptiveFiltList.Clear();
            if (UseAdaptiveFiltList)
            {
                for (int i = 0, count = skill.AdaptiveFiltList.Count; i < count; i++)
                {
                    AdaptiveFiltList.Add(skill.AdaptiveFiltList[i]);
                }
            }
        }

        #region IEncodable interface

        /// <summary>
        /// The field order here is the wire format; Decode must read the same types in the same
        /// order, because nothing marks where a field starts.
        /// </summary>
        public void Encode(BinaryWriter Out)
        {
            Out.Write(SkillID);
            Out.Write(SkillIndex);
            Out.Write(Firing);
            Out.Write(OnShield);
            Out.Write(FireStateUI);
            Out.Write(SettingDir);
            Out.Write(CD);
            Out.Write(LeftTime);
            Out.Write(CDPercent);
            Out.Write(PowerCurrent);
            Out.Write(PowerCost);
            Out.Write(PowerMax);
            Out.Write(ReLoading);
            Out.Write(ReloadPercents);
            Out.Write(SkillType);
            Out.Write(ShowBorder);
            Out.Write(ShowBorderWithCD);
            Out.Write(PhaseRemainTime);
            Out.Write(PhaseTotalTime);
            Out.Write(PhaseRemainCount);
            Out.Write(RemainSkillTime);
            Out.Write(TotalSkillTime);
            Out.Write(UseMark);

            Out.Write(GrayMode);
            Out.Write(SkillEnabled);

            Out.Write(FireRadius);
            Out.Write(OffsetRadius);
            Out.Write(SelectTypeIdx);
            Out.Write(SelectRadius);
            Out.Write(SelectWidth);
            Out.Write(UseAdaptiveFiltList);
            // The count is cast to a byte, so a list of 300 entries would write 44 and then only
            // its first 44 bytes, which keeps Decode in step.
            byte filtCount = (byte)AdaptiveFiltList.Count;
            Out.Write(filtCount);
            // A byte index is enough, since filtCount never exceeds 255.
            for (byte i = 0; i < filtCount; i++)
            {
                Out.Write(AdaptiveFiltList[i]);
            }
            
        }

        public void Decode(BinaryReader In)
        {
            SkillID = In.ReadInt32();
            SkillIndex = In.ReadByte();
            Firing = In.ReadBoolean();
            OnShield = In.ReadBoolean();
            FireStateUI = In.ReadBoolean();
            SettingDir = In.ReadBoolean();
            CD = In.ReadSingle();
            LeftTime = In.ReadSingle();
            CDPercent = In.ReadSingle();
            PowerCurrent = In.ReadSingle();
            PowerCost = In.ReadSingle();
            PowerMax = In.ReadSingle();
            ReLoading = In.ReadBoolean();
            ReloadPercents = In.ReadSingle();
            SkillType = In.ReadInt32();
            ShowBorder = In.ReadBoolean();
            ShowBorderWithCD = In.ReadBoolean();
            PhaseRemainTime = In.ReadSingle();
            PhaseTotalTime = In.ReadSingle();
            PhaseRemainCount = In.ReadInt32();
            RemainSkillTime = In.ReadSingle();
            TotalSkillTime = In.ReadSingle();
            UseMark = In.ReadBoolean();
            GrayMode = In.ReadBoolean();
            SkillEnabled = In.ReadBoolean();

            FireRadius = In.ReadSingle();
            OffsetRadius = In.ReadSingle();
            SelectTypeIdx = In.ReadInt32();
            SelectRadius = In.ReadSingle();
            SelectWidth = In.ReadSingle();
            // The flag and the list are read separately; when the writer was CopyFrom's output,
            // the list is non-empty only if the flag was on.
            UseAdaptiveFiltList = In.ReadBoolean();
            AdaptiveFiltList.Clear();
            // Reads as many bytes as the count byte says; zero means an empty list.
            byte filtCount = In.ReadByte();
            for (byte i = 0; i < filtCount; i++)
            {
                AdaptiveFiltList.Add(In.ReadByte());
            }

            

        }
        #endregion

        #region IResetable interface

        /// <summary>
        /// Zeroes the state before the object goes back to its pool; on reuse, CopyFrom and Decode
        /// overwrite each field and clear the filter list.
        /// </summary>
        public void Reset()
        {
            SkillID = 0;
            SkillIndex = 0;
            Firing = false;
            OnShield = false;
            FireStateUI = false;
            SettingDir = false;
            CD = 0;
            LeftTime = 0;
            CDPercent = 0;
            PowerCurrent = 0;
            PowerCost = 0;
            PowerMax = 0;
            ReLoading = false;
            ReloadPercents = 0;
            SkillType = 0;
            ShowBorder = false;
            ShowBorderWithCD = false;
            PhaseRemainTime = 0;
            PhaseTotalTime = 0;
            PhaseRemainCount = 0;
            RemainSkillTime = 0;
            UseMark = false;
            GrayMode = false;
            SkillEnabled = false;

            FireRadius = 0;
            OffsetRadius = 0;
            SelectTypeIdx = 0;
            SelectRadius = 0;
            SelectWidth = 0;
        }
        #endregion

        /// <summary>
        /// isKernal picks the KernalCache pool or the VMCache one; pass the same value to Release
        /// so the object returns to where it came from.
        /// </summary>
        public static VSkillInfo Get(bool isKernal)
        {
            XPool<VSkillInfo> pool = null;
            if (isKernal)
            {
                pool = KernalCache.Instance.DataPool.VSkillInfo_Pool;
            }
            else
            {
                pool = SimpleSingleton<VMCache>.Instance.DataPool.VSkillInfo_Pool;
            }

            return pool.Get();
        }

        public void Release(bool isKernal)
        {
            XPool<VSkillInfo> pool = null;
            if (isKernal)
            {
                pool = KernalCache.Instance.DataPool.VSkillInfo_Pool;
            }
            else
            {
                pool = SimpleSingleton<VMCache>.Instance.DataPool.VSkillInfo_Pool;
            }

            // Reset runs before Put, so the next Get hands out zeroed values.
            Reset();
            pool.Put(this);
        }


    }
}
