/*
 * Hides the skill buttons of the current skill sender and then ends the step. The touch sender and
 * the PC sender are handled in separate checks.
 */
using UnityEngine;
using TBL;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class CloseAllSkillGuideObserve : InstantGuideObserve
    {
        protected override void DoGuide()
        {
            if (SkillSenderBase.Current != null && SkillSenderBase.Current is SkillSender)
            {
                List<SkillBtnLogic> skillBtnList = SkillSenderBase.Current.CtrlBtns;
                // Indices run from 0 to BTN_KEY_CODE.Count - 2, so with a Count of 6, buttons 0 to
                // 4 are hidden and the last one is left as it is.
                for (int key = 0; key < SkillSender.BTN_KEY_CODE.Count - 1; key++)
                {
                    skillBtnList[key].gameObject.SetActive2(false);
                }
            }

            // For the PC sender, every non-null button is hidden. The bullet skill button is moved
            // under RawImage_Bg, a child of the sender's parent, and that container is hidden with
            // it.
            if (SkillSenderBase.Current != null && SkillSenderBase.Current  is PCSkillSender )
            {
                List<SkillBtnLogic> skillBtnList = SkillSenderBase.Current.CtrlBtns;
                int len = skillBtnList.Count;
                for (int key = 0; key < len; key++)
                {
                    if (null != skillBtnList[key])
                    {
                        skillBtnList[key].gameObject.SetActive2(false);
                    }
                }
                MonoBehaviour mono = SkillSenderBase.Current;
                Transform pcGuideSkill = mono.transform.parent.Find2("RawImage_Bg");
                (SkillSenderBase.Current  as PCSkillSender).mBtnSkillBullet.transform.SetParent(pcGuideSkill);
                pcGuideSkill.gameObject.SetActive2(false);
            }

            EndGuide(true);
        }
    }
}
