/*
 * Stops the caster's skills by ID, then runs mHandler and returns true. IDs in mForceStopSkills
 * are stopped unconditionally, IDs in mStopSkills only when that skill reports CanForceStop; both
 * lists start empty and are filled by the caller. The firing skill itself is stopped too if
 * listed, and a skill in both lists can get a second ForceStopSkill call.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
    public class KCommonStop : IKCommonAction {
        public readonly List<int> mStopSkills = new List<int>();
        public readonly List<int> mForceStopSkills = new List<int>();

        public KCommonStop() {
        }

        public Action<KBaseSkillAction, CmdSkillCtrl> mHandler { get; set; }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd) {
            KSkillInfo[] skillList = action.mSkillInfo.mParent.mSkillInfos;

            for (int i = 0, iMax = skillList.Length; i < iMax; i++) {
                KSkillInfo other = skillList[i];

                //暴力强停
                for (int j = 0, jMax = mForceStopSkills.Count; j < jMax; j++) {
                    int tid = mForceStopSkills[j];
                    // Each skill is compared against every listed ID, so a duplicate ID stops it
                    // once per copy.
                    if (other.SkillID == tid) {
                        other.ForceStopSkill();
                    }
                }
                //温和强制停止
                for (int j = 0, jMax = mStopSkills.Count; j < jMax; j++) {
                    int tid = mStopSkills[j];
                    if (other.SkillID == tid && other.CanForceStop) {
                        other.ForceStopSkill();
                    }
                }

            }

            if (mHandler != null)
                mHandler(action, cmd);
            return true;
        }
    }
}
