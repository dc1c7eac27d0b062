/*
 * Stops one audio clip on the skill's entity, picking the clip from Model.mAudioOpSkinInfoList by
 * skin: the parent entity's skin when Model.IsSummon is set, the entity's own skin otherwise.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using DG.Tweening;

    public class KOpStopAudio : KInstantAction
    {
        public StopAudioActionInfo Model;
        private KernalEntity mAttacker;


        public KOpStopAudio()
        {
            Model = new StopAudioActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStopAudio>(E_ActionType.A_STOP_AUDIO,"停止音效");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StopAudioActionInfo;
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            mAttacker = SkillInfo.Entity;
            // Returns without stopping anything when the entity has no model or no list is
            // configured.
            if (mAttacker.Model == null)
                return ;
            if (Model.mAudioOpSkinInfoList == null)
                return;
            AudioOpSkinInfo info;
            if (Model.IsSummon)
            {
                info = Model.mAudioOpSkinInfoList.Find(mAttacker.ParentEntity.Lock().Model.SkinID);
            }
            else
            {
                info = Model.mAudioOpSkinInfoList.Find(mAttacker.Model.SkinID);
            }
            // When no entry matches the skin, the first entry in the list serves as the default.
            if (info == null)
            {
                info = Model.mAudioOpSkinInfoList[0];
            }
            int AudioID = info.AudioId;

            mAttacker.KDisplay.StopAudio(AudioID);
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override void OnBeforeReset()
        {

        }

    }
}
