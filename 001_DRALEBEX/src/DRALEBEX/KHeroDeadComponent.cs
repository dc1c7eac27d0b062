/*
 * Runs a hero's death steps before handing over to the base dead component: it dispatches a
 * notifier command, force-stops and resets the defender's skills except those in
 * VMConfig.DeadRestFilterSkill, and plays the death sound from the defender's skin config.
 * Entities of type VISION return false without reaching the base logic.
 */
using System;
using TBL;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    public class KHeroDeadComponent : KBaseDeadComponent
    {
        private const string NAME = "HeroDeadComponent";

        public KHeroDeadComponent()
        {
        }

        public override string ToString()
        {
            return NAME;
        }

        /// <summary>
        /// The type check uses this component's entity, while every later step acts on the
        /// defender. The steps run in order: notify, stop skills, voice, then the base StartDead.
        /// </summary>
        public override bool StartDead(KernalEntity defender, KSkillInfo skillInfo)
        {
            if (this.Entity.EntityType == E_KernalEntityType.VISION)
                return false;

            defender.KNotifier.DispatchCmd("1");
            this.StopAllSkills(defender);
            this.PlayDeadVoice(defender);
            return base.StartDead(defender, skillInfo);
        }

        /// <summary>
        /// Each remaining skill is force-stopped and then has its cast and cooldown state reset, so
        /// the hero returns with its skills ready; null slots are skipped.
        /// </summary>
        private void StopAllSkills(KernalEntity en)
        {
            if (en != null && en.Model != null && en.Model.SkillStatusInfo != null)
            {
                var list = en.Model.SkillStatusInfo.mSkillInfos;
                for (int i = 0, max = list.Length; i < max; i++)
                {
                    var skill = list[i];
                    if (skill != null)
                    {
                        //死亡过程中不能停止的技能，需要排除，例如：boss动态秒杀技能
                        if (VMConfig.DeadRestFilterSkill.Contains(skill.SkillID))
                        {
                            continue;
                        }

                        //技能状态，英雄死亡的时候，需要强制重置所有技能状态
                        //发送强制瞬间停止所有技能指令
                        skill.ForceStopSkill(true);
                        // 重置所有释放状态和CD状态
                        skill.ResetSkillState();
                    }
                }
            }

        }

        /// <summary>
        /// Plays the skin's dead_audio as a skill sound through the defender's display component; a
        /// skin ID missing from the table plays nothing.
        /// </summary>
        private void PlayDeadVoice(KernalEntity en)
        {
            if (en != null)
            {
                int skinId = en.Model.SkinID;
                X_Skin.Data.Values skinCfg = null;
                if (X_Skin.Data.map.TryGetValue(skinId, out skinCfg))
                {
                    en.KDisplay.PlayAudio(skinCfg.dead_audio, AudioType.Skill);
                }
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }
    }
}
