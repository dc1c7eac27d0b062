/*
 * Drives the kill-count note on the player's life bar. The constructor finds the note's label,
 * count text, container and CanvasGroup under the life bar and hides the container.
 * InitLianshaNotePos shifts the note sideways according to the skill list. OnPlayerDead copies the
 * hero kill count, then shows or refreshes the note with a rise-and-fade animation. HideKillNote
 * and Dispose stand apart from that flow.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;
    using DG.Tweening;

    public class LifeBarKillNote : System.IDisposable
    {
        private ViewEntity mPlayerEntity;

        private GameObject mLifebar;
        private GameObject mAchievementsObj;
        private Text mAchievementsNoteText;
        private Text mAchievementsNoteCount;
        private CanvasGroup mCanvasGroupAchievements;
        private int mKillCount = 0;

        public LifeBarKillNote(ViewEntity playerEntity,GameObject lifebar)
        {
            mLifebar = lifebar;
            mPlayerEntity = playerEntity;
            Init();
        }

       private void Init()
       {
            // Paths are relative to the life bar. The container is the label's parent, which also
            // holds the CanvasGroup and the Count text.
            mAchievementsNoteText = mLifebar.GetChildUIScript<Text>("LianShaNote/Note");
            mAchievementsNoteText.SetTextById(206);
            mAchievementsObj = mAchievementsNoteText.transform.parent.gameObject;
            mAchievementsObj.SetActive2(false);
            mCanvasGroupAchievements = mAchievementsObj.GetComponent<CanvasGroup>();
            mAchievementsNoteCount = mLifebar.GetChildUIScript<Text>("LianShaNote/Count");

       }

        /// <summary>
        /// Any skill with a nonzero show_shield_ui moves the note to x 222, otherwise it goes to
        /// 174. Null entries in the list are skipped.
        /// </summary>
        public void InitLianshaNotePos(List<TBL.X_Skill.Data.Values> skillList)
        {
            bool isRevive = false;
            foreach(TBL.X_Skill.Data.Values v in skillList)
            {
                if(v != null && v.show_shield_ui != 0)
                {
                    isRevive = true;
                }
            }
            float positionX = isRevive ? 222f : 174f;
            mAchievementsNoteText.transform.parent.SetLocalPositionX(positionX);
        }
           

        public void HideKillNote()
        {
            mCanvasGroupAchievements.gameObject.SetActive2(false);
        }
            

        /// <summary>
        /// Only a hero player entity with a non-null uiInfo updates the count; a null player entity
        /// does nothing.
        /// </summary>
        public void OnPlayerDead(HeroUiInfo uiInfo)
        {
            if(mPlayerEntity != null)
            {
                if (mPlayerEntity.EntityType != E_KernalEntityType.HERO || uiInfo == null)
                {
                    return;
                }
                mKillCount = uiInfo.KillHeroCount;

                //杀敌成就提示
                AchievementsNote();
            }
        }

        /// <summary>
        /// 杀敌成就提示
        /// </summary>
        private void AchievementsNote()
        {
            // A zero count hides the note instead of showing 0.
            if (mKillCount == 0)
            {
                mAchievementsObj.SetActive2(false);
                return;
            }

            mAchievementsNoteCount.SetText(mKillCount.ToString());

            // The slide and fade only start when the note becomes visible or has faded out; later
            // kills just update the number.
            if (!mAchievementsObj.activeSelf || mCanvasGroupAchievements.alpha <= 0f)
            {
                mAchievementsObj.SetActive2(true);
                mCanvasGroupAchievements.alpha = 1f;
                mAchievementsObj.transform.SetLocalPositionY(0);
                // The note restarts from local y 0 and rises to 50 over half a second while the
                // CanvasGroup fades.
                mAchievementsObj.transform.DOLocalMoveY(50, 0.5f);
                mCanvasGroupAchievements.DOFade(0, 1f, 0.5f);
            }
        }

        bool mDispose = false;
        public virtual void Dispose()
        {
            // Repeat calls return early. Each part is then replaced by what TryDispose returns.
            if (mDispose) return; mDispose = true;

            mPlayerEntity = null;

            mLifebar = null;
            mAchievementsObj = mAchievementsObj.TryDispose();
            mAchievementsNoteCount = mAchievementsNoteCount.TryDispose();
            mCanvasGroupAchievements = mCanvasGroupAchievements.TryDispose();
        }

    }
}
