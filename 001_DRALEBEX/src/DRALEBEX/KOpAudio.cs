/*
 * Plays one sound chosen for the caster's skin, either on the caster or on the hit target taken
 * from the previous node. It waits out an optional delay and passes a percent roll first. Start
 * reads the target for the Hit type, then plays now or schedules a timer. PlayActionVoice sets
 * isDelete, which UpdateSelf turns into FINISHED on the next update. On force stop the last chosen
 * sound ID can be stopped, and OnBeforeReset removes a pending timer.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 音效原子
    /// </summary>
    public class KOpAudio : KBaseAction
    {

        public bool isDelete;
        KernalEntity mAttacker = null;
        KernalEntity mBulletTarget = null;//子弹受击者

        Vec3 SkillOwnPosition;
        Vec3 SkillTargetPosition;
 
        private const string sKillOwnPosition = "1";
        private const string sBulletTarget = "12";
        public AudioActionInfo audioActionInfo = new AudioActionInfo();

        public KOpAudio()
        {
            SetEditorInfo(audioActionInfo);
            mDelayPlayActionVoice = DelayPlayActionVoice;
        }


        public static void SetUp(KActionReflector reflector)
        {
			reflector.Regist<KOpAudio>(1050, "音效原子");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            audioActionInfo = EditorInfo as AudioActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            mAttacker = SkillInfo.Entity;
            isDelete = false;

            if (audioActionInfo.AudioType == E_AudioType.Hit)
            {
                // For hit sounds the receiver is read from the previous node's parameter named by
                // sBulletTarget. Skill sounds ignore it.
                this.SetParamValue<KernalEntity>(prevNode, sBulletTarget, out mBulletTarget);
            }

            // A delay shorter than one frame plays at once. Anything longer goes through a timer.
            if (audioActionInfo.DelayTime < GameConfig.FTime)
            {
                PlayActionVoice();
            }
            else
            {
                mDelayPlayActionVoiceID = SetTimeout(mDelayPlayActionVoice, audioActionInfo.DelayTime);
            }
        }

        int mDelayPlayActionVoiceID = 0;
        System.Action<ITimerContext> mDelayPlayActionVoice = null;


        private void DelayPlayActionVoice(ITimerContext ti)
        {
            // Marks the timer as fired, so the removal in OnBeforeReset has nothing pending.
            this.mDelayPlayActionVoiceID = -1;
            this.PlayActionVoice();
        }

        int mAudioId = 0;
        private void PlayActionVoice()
        {
            // Range(0, 101) is taken to give 0..100; randomInt works as a percent chance, so 100
            // always plays and 0 plays only on a draw of 0.
            // Set first, even when nothing plays, so the action still finishes on its next update.
            isDelete = true;
            int tempNum = KernalCache.Instance.Random.Range(0, 101);
            if (tempNum > audioActionInfo.randomInt)
                return;

            // The roll happens before these checks, so a missing model or skin list still consumes
            // the roll and finishes the action silently.
            if (mAttacker.Model == null) { return; }
            if (audioActionInfo.mAudioOpSkinInfoList == null) { return; }
            //找到皮肤的ID的配置结构
            AudioOpSkinInfo audioOpSkin;
            // Summoned units use their parent entity's skin for the lookup.
            if (audioActionInfo.IsSummon)
            {
                audioOpSkin = audioActionInfo.mAudioOpSkinInfoList.Find(mAttacker.ParentEntity.Lock().Model.SkinID);
            }
            else
            {
                audioOpSkin = audioActionInfo.mAudioOpSkinInfoList.Find(mAttacker.Model.SkinID);
            }

            // With no entry for the skin, the first entry of the list is used.
            if (audioOpSkin == null)
            {
                audioOpSkin = audioActionInfo.mAudioOpSkinInfoList[0];
            }
            mAudioId = audioOpSkin.AudioId;

            // Skill sounds play on the caster and Hit sounds on the stored receiver. A missing
            // receiver plays nothing.
            if (audioActionInfo.AudioType == E_AudioType.Skill)
            {
                if (mAttacker != null)
                {
                    mAttacker.KDisplay.PlayAudio(mAudioId, (int)E_ActionSoundType.PlayStart);
                }
            }
            else if (audioActionInfo.AudioType == E_AudioType.Hit)
            {
                if (mBulletTarget != null)
                {
                    mBulletTarget.KDisplay.PlayAudio(mAudioId, (int)E_ActionSoundType.PlayStart);
                }
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            // Always returns a default parameter, so children get nothing specific from this
            // action.
            CommonActionParam param = new CommonActionParam();
            return param;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
            // Stops mAudioId, the last chosen sound, which stays 0 when nothing was chosen during
            // this run.
            if (audioActionInfo.IsAutoStop)
            {
                if (audioActionInfo.AudioType == E_AudioType.Skill)
                {
                    if (mAttacker != null)
                    {
                        mAttacker.KDisplay.StopAudio(mAudioId);
                    }
                }
                else if (audioActionInfo.AudioType == E_AudioType.Hit)
                {
                    if (mBulletTarget != null)
                    {
                        mBulletTarget.KDisplay.StopAudio(mAudioId);
                    }
                }
            }
        }

        protected override void Reset()
        {
            base.Reset();
            // Clearing the flag lets the next Start run the action again instead of finishing at
            // once.
            isDelete = false;
        }

        protected override void OnBeforeReset()
        {
            RemoveTimeout(mDelayPlayActionVoiceID);
        }

        protected override KActionResult UpdateSelf()
        {
            if (isDelete)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }
    }
}
