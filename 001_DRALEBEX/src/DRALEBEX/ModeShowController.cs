/*
 * Loads a hero's show prefab for a skin, places it under the scene's character anchor, attaches
 * its per-animation effects, and drives an animation cycle with matching voice lines and camera
 * shakes. ShowHeroMode derives the resource path and starts LoadHeroModeAsync. That coroutine
 * replaces the previous model and calls PlayShowHeroModeAnimation. From there, timeouts on the
 * global timer chain the clips: Show hands over to Idle1, Idle1 schedules Idle2 or Idle3, and each
 * of those schedules Idle1 again. Clip lengths come from a shared dictionary keyed by model and
 * skin index, and DetoryHeroShowMode removes the cycle's timeouts before a new model is built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TBL;
using X_Hero = TBL.X_Hero;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
/// <summary>
/// Show部分动画管理类.
/// </summary>
    public class ModeShowController : IDisposable
    {
        /// <summary>
        /// These values pick the first clip in PlayShowHeroModeAnimation; only SHOW goes through
        /// the entry animation and the finish callback, while the idle values start the cycle
        /// directly.
        /// </summary>
        public class FirstAniType
        {
            public const int IDLE1 = 0;
            public const int IDLE2 = 1;
            public const int IDLE3 = 2;
            public const int SHOW = 3;
        }

        /// <summary>
        /// Caller-filled request for ShowHeroMode; skinId modulo 100 picks the model variant, with
        /// a remainder of 0 treated as 1.
        /// </summary>
        public class ShowHeroParam
        {
            public X_Hero.Data.Values data;
            public int skinId;
            public int weaponId;
            public int fristActionType = FirstAniType.SHOW;

            /// <summary>
            /// Selects the position and rotation passed to the main scene in SetHeroModeParent;
            /// Offset_Main and unlisted values give zero vectors.
            /// </summary>
            public uint showPos = (uint)GameConst4Show.ShowHeroPos.Offset_SelectHeroView;

            /// <summary>
            /// When false, no follow-up idle timeouts are scheduled, so the model stays on the
            /// first clip it played.
            /// </summary>
            public bool playOtherAnimaiton = true;

            /// <summary>
            /// Invoked from PlayShowAnimationOver, which is only scheduled when the first action is
            /// SHOW.
            /// </summary>
            public Action callBack;

            /// <summary>
            /// Receives the new instance right after it is created, even when no anchor object was
            /// found and nothing was played.
            /// </summary>
            public Action<GameObject> LoadResOverCallBack;
        }

        private UIGlobalFunction uf = UIGlobalFunction.Instance;

        private ResManager rm = SimpleSingleton<ResManager>.Instance;

        private DataManager dm = SimpleSingleton<DataManager>.Instance;

        /// <summary>
        /// Holds the components of the last record processed in StartTimeHandler; each idle start
        /// reactivates them before the new clip's schedules are set.
        /// </summary>
        private XList<GameObject> mListNeedToOperationalObjs = new XList<GameObject>();
        public ModeShowController()
        {

        }

        #region 成员变量

        private Animator animator;

        private Action callBackAction;

        private Action<GameObject> LoadModeOverCallback;

        /// <summary>
        /// Clip lengths by action name for the current model, used both to test whether a clip
        /// exists and as the delay before the next clip.
        /// </summary>
        private AnimationTimeInfo mAnimationTimeInfo;

        private GameObject heroModle;

        private GameObject PopheroModle;

        private GameObject weapon;

        private Vector3 position;

        private Quaternion rotation;

        private bool mPlayOtherAni;

        private ModeShowEffectsDesc effectModeContainer;

        private ModeShowCameraShakeInfo mCameraShakeInfo;

        private int mCurShakeType;

        private ModeShowCameraShakeCtrl mCameraShakeCtrl;
        // 相机震动的计时器
        private TimeoutInfo mTimeOut;

        private List<GameObject> EffectsForAnimationShow = new List<GameObject>();

        private List<GameObject> EffectsForAnimationIdle1 = new List<GameObject>();

        private List<GameObject> EffectsForAnimationIdle2 = new List<GameObject>();

        private List<GameObject> EffectsForAnimationIdle3 = new List<GameObject>();

        private List<GameObject> EffectsForAnimationAll = new List<GameObject>();

        private X_Hero.Data.Values curHeroData;

        private int mCurModeShowAudio = 0;

        private int mCurSkinId;

        /// <summary>
        /// Resource paths loaded since the last purge; at most three distinct paths are kept before
        /// the show resources are purged.
        /// </summary>
        private List<string> mCacheLoadSkinID = new List<string>();

        /// <summary>
        /// Handle of the running load, kept so a newer request can stop it and only the latest load
        /// finishes.
        /// </summary>
        private IDisposable mLoadHeroShowModeCoroutine;

        private Animator mAnimatorDescObj;

        /// <summary>
        /// Makes the first Idle2 after creation or Dispose come within 7 to 8 seconds instead of
        /// the usual 7 to 15.
        /// </summary>
        private bool isFirstPlayIdle2 = true;

        private bool mDisposed;

        #endregion 角色展示界面


        #region 角色展示界面英雄资源加载
        /// <summary>
        /// 在英雄选择界面中显示英雄.
        /// </summary>
        /// <param name="param">显示参数.</param>
        public void ShowHeroMode(ShowHeroParam param)
        {
            curHeroData = param.data;
           
            callBackAction = param.callBack;
            
            LoadModeOverCallback = param.LoadResOverCallBack;

            mPlayOtherAni = param.playOtherAnimaiton;

            // Example: skinId 10203 gives index 3, and 10200 gives 0, which becomes 1.
            int index = param.skinId % 100;

            if (index == 0)
            {
                index = 1;
            }

            mCurSkinId = param.skinId;

            // With show_model "Hero" and index 2 this yields
            // "Character_Show/Hero_2/Prefab/Hero_Show_H_V2".
            string heroResPath = string.Format("Character_Show/{0}_{1}/Prefab/{2}_Show_H_V{3}",
                curHeroData.show_model, index, curHeroData.show_model, index
            );

            // A fourth distinct path drops the cached references and purges all show resources
            // first; after A, B and C, loading D leaves the list as just D, while repeating A, B
            // or C adds nothing.
            if(!mCacheLoadSkinID.Contains(heroResPath))
            {
                if(mCacheLoadSkinID.Count >= 3)
                {
                    animator = null;
                    PopheroModle = null;
                    weapon = null;
                    effectModeContainer = null;
                    ResManager.PurgeShowHeroRes();
                    mCacheLoadSkinID.Clear();
                }

                mCacheLoadSkinID.Add(heroResPath);
            }
            
            // Skin sets are tested in order and the first match picks background 1, 2 or 3; any
            // other skin sends 0.
            if(GameConfig.WorldCupSkins.Contains(param.skinId))
            {
                PanelEvents.notifier.DispatchCmdInt("CHANGE_MAIN_SCENE_BG", 1);
            }
	        else if(GameConfig.SummerSkins.Contains(param.skinId))
            {
                PanelEvents.notifier.DispatchCmdInt("CHANGE_MAIN_SCENE_BG", 2);
            }
			else if(GameConfig.MusicSkins.Contains(param.skinId))
            {
                PanelEvents.notifier.DispatchCmdInt("CHANGE_MAIN_SCENE_BG", 3);
            }
	        else{
	            PanelEvents.notifier.DispatchCmdInt("CHANGE_MAIN_SCENE_BG", 0);
	        }

            // Stopping the previous load keeps an older request from replacing the model after a
            // newer one was asked for.
            if(mLoadHeroShowModeCoroutine != null)
            {
                CommonCoroutine.DestroyCorountine(mLoadHeroShowModeCoroutine);
            }

            // dm is null after Dispose, so a disposed controller starts no load.
            if(dm != null)
            {
                mLoadHeroShowModeCoroutine = CommonCoroutine.RunCorountine2(LoadHeroModeAsync(heroResPath, param));
            }
        }

        private void LoadAnimator()
        {
            string heroAnimatorPath = string.Format("{0}/{1}_{2}/Animator/AnimatorObj",
                    "Character_Show", curHeroData.show_model, 1
                );
        }
        /// <summary>
        /// 在英雄选择界面加载英雄模型.
        /// </summary>
        /// <returns>英雄模型加载资源</returns>
        /// <param name="heroResPath">Hero res path.</param>
        /// <param name="param">显示参数.</param>
        private IEnumerator LoadHeroModeAsync(string heroResPath, ShowHeroParam param)
        {
            var request = rm.LoadShowHeroResourcesAsync(heroResPath, false);

            // Polls once per frame until the request finishes; a null request skips the wait and
            // the check below ends the coroutine.
            while (request.mResourceRequest != null && !request.mResourceRequest.isDone)
            {

                yield return null;
            }

            if(request.mResourceRequest != null && dm != null)
            {
                GameObject heroObj = (request.mResourceRequest.asset as GameObject);

                if(heroObj != null)
                {
                    // The prefab asset itself is deactivated and its Animator disabled before
                    // cloning, so the instance starts hidden and still until
                    // PlayShowHeroModeAnimation enables it.
                    heroObj.SetActive2(false);

                    // This Animator belongs to the asset; PlayShowHeroModeAnimation replaces it
                    // with the instance's own.
                    animator = heroObj.GetComponent<Animator>();

                    animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

                    animator.enabled = false;

                    // Destroys the previous instance and removes its idle and shake timeouts
                    // before the new one is created, so old timers cannot drive the new model.
                    DetoryHeroShowMode();

                    heroModle = GameObject.Instantiate(heroObj);

                    // The anchor lookup by name is cached on the global data and repeated only
                    // while it is missing.
                    if(null == dm.GlobalData.HeroShowModeParent)
                    {
                        dm.GlobalData.HeroShowModeParent = GameObject.Find("character_position");
                    }

                    if(dm.GlobalData.HeroShowModeParent != null)
                    {
                        heroModle.transform.SetParent(dm.GlobalData.HeroShowModeParent.transform);
                        heroModle.transform.localPosition = Vector3.zero;
                        heroModle.transform.localScale = Vector3.one;

                        effectModeContainer = heroModle.GetComponent<ModeShowEffectsDesc>();

                        mCameraShakeInfo = heroModle.GetComponent<ModeShowCameraShakeInfo>();

                        // Order matters: the effect and shake components are read before effects
                        // are loaded and before the first clip starts, and that clip uses
                        // mCameraShakeInfo.
                        SetHeroModeParent(param.showPos, curHeroData.show_model);

                        StartLoadEffect();

                        // Uses the same skin index rule as ShowHeroMode; it selects which
                        // clip-length entry PlayShowHeroModeAnimation looks for.
                        int tempSkinIndex = param.skinId % 100;

                        if (tempSkinIndex == 0)
                        {
                            tempSkinIndex = 1;
                        }

                        PlayShowHeroModeAnimation(param.fristActionType, tempSkinIndex);
                    }

                    if (LoadModeOverCallback != null)
                    {
                        LoadModeOverCallback(heroModle);
                    }
                }
            }
        }

        private void StartLoadEffect()
        {
            // Without a ModeShowEffectsDesc on the model, the effect lists stay as
            // DetoryHeroShowMode left them, empty.
            if (null != effectModeContainer)
            {
                LoadEffect(EffectsForAnimationAll, effectModeContainer.CommonEffect);
                LoadEffect(EffectsForAnimationShow, effectModeContainer.ShowEffect);
                LoadEffect(EffectsForAnimationIdle1, effectModeContainer.Idle1Effect);
                LoadEffect(EffectsForAnimationIdle2, effectModeContainer.Idle2Effect);
                LoadEffect(EffectsForAnimationIdle3, effectModeContainer.Idle3Effect);
            }
        }

        /// <summary>
        /// Rebuilds one list: null entries are skipped, and each effect point yields either a new
        /// hidden effect instance under it or, when nothing could be loaded, the point itself,
        /// which is then deactivated.
        /// </summary>
        private void LoadEffect(List<GameObject> list, List<GameObject> effects)
        {
            if (list != null)
            {
                list.Clear();

                foreach (var item in effects)
                {
                    if (null != item)
                    {
                        var effect = LoadEffect(item);
                        effect.gameObject.SetActive2(false);
                        list.Add(effect);
                    }
                }
            }
        }
        /// <summary>
        /// 销毁英雄选择模型.
        /// </summary>
        public void DetoryHeroShowMode()
        {
            if(heroModle != null)
            {
                // DestroyImmediate removes the instance in the same frame, so the model created
                // right after in LoadHeroModeAsync never shares the anchor with it.
                GameObject.DestroyImmediate(heroModle);

                heroModle = null;
            }

            CancelTimeout();

            mCurModeShowAudio = 0;

            // Only the lists are emptied here; StartLoadEffect refills them for the next model.
            EffectsForAnimationIdle2.Clear();
            EffectsForAnimationAll.Clear();
            EffectsForAnimationIdle1.Clear();
            EffectsForAnimationShow.Clear();
            EffectsForAnimationIdle3.Clear();

            // These four timeouts form the Show and idle cycle, and removing them stops it.
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle1);
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle2);
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle3);
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayShowAnimationOver);
            mAnimatorDescObj = null;
        }
        #endregion 角色展示界面英雄资源加载

        #region Show模型设置、动画播放
        // 模型位置(赋0位置无用)
        private void SetHeroModeParent(uint showModePos, string heroName)
        {
            // Both vectors stay zero for Offset_Main and any unlisted value, and are then passed
            // on unchanged.
            Vector3 heroShowModelPos = Vector3.zero;

            Vector3 heroShowModelRotation = Vector3.zero;

            switch (showModePos)
            {
                // 游戏主界面3D中的显示位置
                case (uint)GameConst4Show.ShowHeroPos.Offset_Main:
                    break;
                // 物品选择界面的显示位置
                case (uint)GameConst4Show.ShowHeroPos.Offset_SelectHeroView:
                    heroShowModelPos = GameConfig.PosForShowModeInSelectHeroView;
                    heroShowModelRotation = GameConfig.RotationForShowModeInSelectHeroView;
                    
                    break;
                // 英雄信息界面英雄显示位置
                case (uint)GameConst4Show.ShowHeroPos.Offset_HeroInfo:
                    heroShowModelPos = GameConfig.PosForShowModeInHeroInfoView;
                    heroShowModelRotation = GameConfig.RotationForShowModeInHeroInfoView;
                    break;
                default:
                    break;
            }

            SimpleSingleton<GlobalFunction>.Instance.SetMainSceneState(heroShowModelPos, heroShowModelRotation);
        }

        /// <summary>
        /// 播放Show模型动作。
        /// </summary>
        /// <param name="animationType">动作类型.</param>
        private void PlayShowHeroModeAnimation(int animationType,int skinId=1)
        {
            // Reads the Animator from the instance; a model without one is left inactive and
            // nothing plays.
            animator = heroModle.GetComponent<Animator>();

            if (null == animator)
            {
                return;
            }

            // Example: show_model "Hero" with skin index 3 looks up "Hero_3" and falls back to
            // "Hero_1". When neither entry has clip lengths, the method returns with the model
            // still hidden.
            var aniName = curHeroData.show_model + "_" + skinId;

            if (!dm.GlobalData.mDicShowModeAnimationTimeInfo.ContainsKey(aniName))
            {
                aniName = curHeroData.show_model + "_" + 1;

                if (!dm.GlobalData.mDicShowModeAnimationTimeInfo.ContainsKey(aniName))
                {
                    return;
                }
            }

            heroModle.SetActive2(true);

            ShowModelHide showModelHide1 = heroModle.GetComponent<ShowModelHide>();

            // ShowModelHide is enabled on every start and disabled again after an idle start, so
            // it stays active only when Show is the first clip.
            if (showModelHide1 != null)
            {
                showModelHide1.enabled = true;
            }

            animator.enabled = true;
            
            mAnimationTimeInfo = dm.GlobalData.mDicShowModeAnimationTimeInfo[aniName];
            
            // 相机震动
            if (null != mCameraShakeInfo && null == mCameraShakeCtrl && null != Camera.main)
            {
                // The shake controller is added to the main camera once and reused for later
                // models; it is only created when the model carries shake info.
                mCameraShakeCtrl = ExtensionMethods.AddMissingComponent<ModeShowCameraShakeCtrl>(Camera.main.gameObject);
            }
            
            // An unlisted animationType leaves the model shown with its Animator on, but no clip
            // or timers are started.
            switch (animationType)
            {
                case FirstAniType.SHOW:
                    
                    PlayShowAnimation(curHeroData);
                    
                    break;
                case FirstAniType.IDLE1:
                    
                    PlayIdle1(null);

                    DisableHideModel();
                    
                    break;
                case FirstAniType.IDLE2:
                   
                    PlayIdle2(null);

                    DisableHideModel();
                    
                    break;
                case FirstAniType.IDLE3:
                    
                    PlayIdle3(null);

                    DisableHideModel();

                    break;               
            }
        }

        protected void DisableHideModel()
        {
            var showModelHide1 = heroModle.GetComponent<ShowModelHide>();

            if (showModelHide1 != null)
            {
                showModelHide1.enabled = false;
            }
        }
        /// <summary>
        /// 设置成就特效激活规定
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="mode"></param>
        /// <param name="aniName"></param>
        public void SetTimerHandler(int heroId, GameObject mode, string aniName)
        {
            // Each missing piece (model, component, records for this clip) ends the call, leaving
            // earlier schedules on gTimer in place.
            if (null == mode)
            {
                return;
            }

            // 添加上英雄动画对GameObject上的控制
            ModeShowComponentActiveDesc modeShowComponentActiveDesc = mode.GetComponent<ModeShowComponentActiveDesc>();
            if (null == modeShowComponentActiveDesc)
            {
                return;
            }

            // Records are looked up by clip name, so each clip has its own show/hide plan.
            ModeShowComponentActiveDesc.TimeHanlderRecords[] records = modeShowComponentActiveDesc.GetRecords(aniName);
            if (records == null)
            {
                return;
            }

            StartTimeHandler(records);
        }
        void ShowChildObj(TimeoutInfo t)
        {
            // The timeout carries the array given to SetTimeout; any other payload does nothing.
            GameObject[] objs = t.objValue as GameObject[];
            if (objs != null)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    objs[i].SetActive2(true);
                }
            }
        }
        void HideChildObj(TimeoutInfo t)
        {
            GameObject[] objs = t.objValue as GameObject[];
            if (objs != null)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    objs[i].SetActive2(false);
                }
            }
        }
        void StartTimeHandler(ModeShowComponentActiveDesc.TimeHanlderRecords[] records)
        {
            // Cancels every pending show and hide from an earlier clip, since a clip change starts
            // a fresh plan.
            GlobalLogic.gTimer.RemoveTimeout(ShowChildObj);
            GlobalLogic.gTimer.RemoveTimeout(HideChildObj);

            for (int i = 0; i < records.Length; i++)
            {
                ModeShowComponentActiveDesc.TimeHanlderRecords record = records[i];
                if (record == null || record.Components == null)
                {
                    continue;
                }
                GameObject[] gameObject = record.Components;

                // The list is cleared per record, so after the loop it holds only the last
                // record's components.
                mListNeedToOperationalObjs.Clear();
                mListNeedToOperationalObjs.AddRange(gameObject);

                for (int j = 0; j < record.TimerCount.Length; j++)
                {
                    ModeShowComponentActiveDesc.TimerRecord value = record.TimerCount[j];
                    if (value == null)
                    {
                        continue;
                    }
                    // Positive delays schedule the change, zero applies it at once, and negative
                    // values skip it; for example show 0 and hide 2 turns the objects on now and
                    // off after 2 timer units.
                    if (value.ShowTimeDelay > 0)
                    {
                        GlobalLogic.gTimer.SetTimeout(ShowChildObj, value.ShowTimeDelay, gameObject);
                    }
                    else if (value.ShowTimeDelay == 0)
                    {
                        for (int z = 0, max = gameObject.Length; z < max; z++)
                        {
                            gameObject[z].SetActive2(true);
                        }
                    }

                    if (value.UnShowTimeDelay > 0)
                    {
                        GlobalLogic.gTimer.SetTimeout(HideChildObj, value.UnShowTimeDelay, gameObject);
                    }
                    else if (value.UnShowTimeDelay == 0)
                    {
                        for (int z = 0, max = gameObject.Length; z < max; z++)
                        {
                            gameObject[z].SetActive2(false);
                        }
                    }
                }
            }
        }

        private void SetAllNeedTooperationalObjsActive()
        {
            // Turns back on whatever an earlier clip's plan may have hidden, so each idle starts
            // with those objects visible; null entries are skipped.
            for (int i = 0; i < mListNeedToOperationalObjs.Count; i++)
            {
                GameObject child = mListNeedToOperationalObjs[i];

                if (null != child)
                {
                    child.SetActive2(true);
                }
            }
        }

        #region 播放show动作
        /// <summary>
        /// 播放待机哎1动作.
        /// </summary>
        private void PlayIdle1(TimeoutInfo t)
        {

            // Without an Idle entry in the clip table nothing happens, not even rescheduling, so
            // the cycle stops here.
            if (null == animator || null == heroModle ||
                !mAnimationTimeInfo.HasAction("Idle"))
            {
                return;
            }

            // Objects are reactivated and the voice started before the pending Idle2 and finish
            // timeouts are removed and the crossfade begins.
            SetAllNeedTooperationalObjsActive();

            PlayModeAnimationAudioByAniName(curHeroData, "Idle");
            // 移除其他需要播放的动作.
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle2);
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayShowAnimationOver);
            //播放Idle1动作
            animator.CrossFadeInFixedTime("Idle", 0.2f);
            // 激活Idle1的成就特效
            ActiveIdle1Effect();
            // 添加上英雄动画对GameObject上的控制
            SetTimerHandler(curHeroData.id, heroModle, "Idle");

            // 播放Idle1之后开启计时器间隔播放Idle2或者Idle3.
            if (mPlayOtherAni)
            {
                // The delay is drawn from 7 to 15, so the time > 4 test always passes and Idle3 is
                // scheduled whenever the table has it; Idle2 is scheduled only for models without
                // Idle3.
                float time = UnityEngine.Random.Range(7f, 15f);

                if (time > 4 && mAnimationTimeInfo.HasAction("Idle3"))
                {
                    GlobalLogic.gGlobalTimer.SetTimeout(PlayIdle3, time);
                }
                else if (mAnimationTimeInfo.HasAction("Idle2"))
                {
                    if (isFirstPlayIdle2)
                    {
                        // Until some Idle2 has played, the first one waits only 7 to 8 seconds.
                        GlobalLogic.gGlobalTimer.SetTimeout(PlayIdle2, UnityEngine.Random.Range(7f, 8f));
                    }
                    else
                    {
                        GlobalLogic.gGlobalTimer.SetTimeout(PlayIdle2, time);
                    }
                }
            }

            // 添加摄像机震动播放
            if (null != mCameraShakeInfo && mCameraShakeInfo.Idel1.ShakeType > 0)
            {
                // Cancelling first keeps a single pending shake, so a quick clip change cannot
                // fire the previous clip's shake.
                CancelTimeout();

                mTimeOut = GlobalLogic.gTimer.SetTimeout((TimeoutInfo t1) =>
                {
                    PlayCameraShakeAnimation(mCameraShakeInfo.Idel1.ShakeType);
                }, mCameraShakeInfo.Idel1.Delay);

            }
        }

        /// <summary>
        /// 播放待机哎2动作.
        /// </summary>
        public void PlayIdle2(TimeoutInfo t)
        {
            // A timeout that lands on a model without Idle2 ends the cycle here.
            if (null == animator || null == heroModle || !mAnimationTimeInfo.HasAction("Idle2"))
            {
                return;
            }

            SetAllNeedTooperationalObjsActive();

            PlayModeAnimationAudioByAniName(curHeroData, "Idle2");
            // 移除其他需要播放的动作.
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle2);
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle1);
            //播放动作
            animator.CrossFadeInFixedTime("Idle2", 0.2f);
            // 激活成就特效
            ActiveIdle2Effect();
            // 添加上英雄动画对GameObject上的控制
            SetTimerHandler(curHeroData.id, heroModle, "Idle2");

            // 播放Idle2之后开启计时器播放Idle1.
            if (mPlayOtherAni)
            {
                // Idle1 returns after exactly the Idle2 clip length from the table, closing the
                // Idle1 to Idle2 to Idle1 loop.
                GlobalLogic.gGlobalTimer.SetTimeout(PlayIdle1, (float)mAnimationTimeInfo["Idle2"]);
            }

            // 添加摄像机震动播放
            if (null != mCameraShakeInfo && mCameraShakeInfo.Idel2.ShakeType > 0)
            {
                CancelTimeout();

                mTimeOut = GlobalLogic.gTimer.SetTimeout((TimeoutInfo t1) =>
                {
                    PlayCameraShakeAnimation(mCameraShakeInfo.Idel2.ShakeType);
                }, mCameraShakeInfo.Idel2.Delay);
            }

            // Set even when mPlayOtherAni is false, so every later Idle2 wait uses the 7 to 15
            // second range.
            isFirstPlayIdle2 = false;

        }

        /// <summary>
        /// 播放待机哎3动作.
        /// </summary>
        public void PlayIdle3(TimeoutInfo t)
        {
            if (null == animator || null == heroModle || !mAnimationTimeInfo.HasAction("Idle3"))
            {
                return;
            }

            SetAllNeedTooperationalObjsActive();

            PlayModeAnimationAudioByAniName(curHeroData, "Idle3");
            // 移除其他需要播放的动作.
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle2);
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayIdle1);
            //播放动作
            animator.CrossFadeInFixedTime("Idle3", 0.2f);
            // 激活成就特效
            ActiveIdle3Effect();
           // 添加上英雄动画对GameObject上的控制
            SetTimerHandler(curHeroData.id, heroModle, "Idle3");

            // 播放Idle3之后开启计时器播放Idle1.
            if (mPlayOtherAni)
            {
                // Idle1 returns after the Idle3 clip length from the table.
                GlobalLogic.gGlobalTimer.SetTimeout(PlayIdle1, (float)mAnimationTimeInfo["Idle3"]);
            }

            // 添加摄像机播放
            if (null != mCameraShakeInfo && mCameraShakeInfo.Idel3.ShakeType > 0)
            {
                CancelTimeout();

                mTimeOut = GlobalLogic.gTimer.SetTimeout((TimeoutInfo t1) =>
                {
                    PlayCameraShakeAnimation(mCameraShakeInfo.Idel3.ShakeType);
                }, mCameraShakeInfo.Idel3.Delay);
            }
        }
        #endregion 播放show动作

        #endregion

        #region 成就特效激活相关

        /// <summary>
        /// 播放Show动画时播放成就特效.
        /// </summary>
        private void ActiveShowEffect()
        {
            // Each Active*Effect method restarts its own clip's effects and then the common list,
            // so common effects restart on every clip change.
            ShowEffect(EffectsForAnimationShow);
            ShowCommonEffect();
        }

        /// <summary>
        /// 播放Idle1动作时播放成就特效
        /// </summary>
        private void ActiveIdle1Effect()
        {
            ShowEffect(EffectsForAnimationIdle1);
            ShowCommonEffect();
        }

        /// <summary>
        /// 播放Idel2动作时播放成就特效
        /// </summary>
        private void ActiveIdle2Effect()
        {
            ShowEffect(EffectsForAnimationIdle2);
            ShowCommonEffect();
        }

        /// <summary>
        /// 播放Idle3动作时播放成就特效
        /// </summary>
        private void ActiveIdle3Effect()
        {
            ShowEffect(EffectsForAnimationIdle3);
            ShowCommonEffect();
        }

        private void ShowCommonEffect()
        {
            ShowEffect(EffectsForAnimationAll);
        }

        private void ShowEffect(List<GameObject> effects)
        {
            // Turning each object off and then on re-runs its enable logic even if it was already
            // active, so the effects restart along with the clip.
            if (effects == null)
            {
                return;
            }

            foreach (var value in effects)
            {
                if (null != value)
                {
                    value.SetActive2(false);
                    value.SetActive2(true);
                }
            }
        }

        private string GetAssetPath(GameObject obj)
        {
            string path = string.Empty;
            if (null != obj)
            {
                // Example: an instance named "Hero_Show_H_V2(Clone)" gives "Hero", and the path
                // becomes Effect_SHOW/Hero/Prefab/ followed by the effect point's name.
                string heroID = heroModle.name.Replace("(Clone)", string.Empty);
                heroID = heroID.Split('_')[0];
                path = StringTools.Format("{0}/{1}/Prefab/{2}", UIPanelPrefabPathConfig.Effect_SHOW, heroID, obj.name);
            }
            return path;
        }

        private string GetPopAssetPath(GameObject obj)
        {
            string path = string.Empty;
            if (null != obj)
            {
                string heroID = PopheroModle.name.Replace("(Clone)", string.Empty);
                heroID = heroID.Split('_')[0];
                path = StringTools.Format("{0}/{1}/Prefab/{2}", UIPanelPrefabPathConfig.Effect_SHOW, heroID, obj.name);
            }
            return path;
        }
        /// <summary>
        /// 加载成就特效.
        /// </summary>
        /// <returns>加载成就特效.</returns>
        /// <param name="effectPoint">Effect point.</param>
        private GameObject LoadEffect(GameObject effectPoint)
        {
            string path = GetAssetPath(effectPoint);
            // path is empty for a null point; both that case and a failed load return the point
            // itself, which callers then treat as the effect.
            if (effectPoint == null || !path.Filled())
            {
                return effectPoint;
            }

            // 加载成就特效

            ResLoader containResLoader = rm.LoadShowHero(path);

            // 初始化成就特效
            if (containResLoader == null || containResLoader.mMainAsset == null)
            {
                return effectPoint;
            }

            // The instance is placed at the point with identity rotation and unit scale and
            // returned hidden; ShowEffect turns it on when its clip plays.
            GameObject effect = (UnityEngine.Object.Instantiate(containResLoader.mMainAsset)) as GameObject;
            effect.transform.parent = effectPoint.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            effect.transform.localRotation = Quaternion.identity;
            effect.SetActive2(false);
            return effect;
        }
        #endregion

        #region 播放对应动画的声音
        private void PlayModeAnimationAudioByAniName(X_Hero.Data.Values data, string AnimationName)
        {
            // No voice is played while PanelMainView is open.
            if (UIPanelManager.IsOpen("PanelMainView"))
            {
                return;
            }

            int audioID = 0;

            // A missing skin id is replaced by the hero's default skin and kept, so later clips
            // reuse it.
            mCurSkinId = mCurSkinId <= 0 ? uf.GetHeroDefaultSkinId(data.id) : mCurSkinId;    
            audioID = GetAudioIdBySkinIdAndAniName(mCurSkinId, AnimationName);

            // An id of 0 means no entry, and the previously chosen audio is left untouched.
            if (audioID != 0)
            {
                mCurModeShowAudio = audioID;

                PlayHeroShowActionAudio();
            }
        }


        /// <summary>
        /// 播放英雄选择时，英雄模型对应声音.
        /// </summary>
        private void PlayHeroShowActionAudio()
        {
            // Running UIHUMAN voices are stopped before the new one plays.
            SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(E_MAudioType.UIHUMAN);
            SimpleSingleton<MAudioManager>.Instance.Play(mCurModeShowAudio, GameLogic.Instance.transform);
        }

        /// <summary>
        /// 获取对应角色动作表情语音
        /// </summary>
        /// <param name="skinId">无皮肤时根据默认皮肤ID</param>
        /// <param name="AniName">动作名称</param>
        /// <returns></returns>
        private int GetAudioIdBySkinIdAndAniName(int skinId, string AniName)
        {
            int audioId = 0;
            X_Skin.Data.Values valuse;
            if (X_Skin.Data.map.TryGetValue(skinId, out valuse))
            {
                // Animation and Audio_id are parallel arrays: Animation ["Show","Idle"] with
                // Audio_id [501,502] gives 502 for "Idle". The result is 0 when the name is absent
                // or has no matching audio slot.
                List<string> animationlist = new List<string>(valuse.Animation);
                int index = animationlist.FindIndex(item => item == AniName);
                if (index >= 0 && index < valuse.Audio_id.Length)
                {
                    audioId = valuse.Audio_id[index];
                }
            }
            return audioId;
        }

        #endregion

        #region 播放Show动画

        /// <summary>
        /// 播放英雄的出现动画.
        /// </summary>
        private void PlayShowAnimation(X_Hero.Data.Values data)
        {
            // Removes a pending finish timeout so that replaying Show cannot trigger the idle
            // handover twice.
            GlobalLogic.gGlobalTimer.RemoveTimeout(PlayShowAnimationOver);

            if (data == null)
            {
                return;
            }

            string aniName = string.Empty;
            // "Show" is preferred, with the lowercase name as fallback.
            if (mAnimationTimeInfo.HasAction("Show")){
                aniName = "Show";
            }
            else if (mAnimationTimeInfo.HasAction("show")){
                aniName = "show";
            }

            PlayModeAnimationAudioByAniName(data, aniName);

            // Layer -1 and normalized time 0 restart the clip from its beginning instead of
            // crossfading into it as the idle clips do.
            animator.Play(aniName, -1, 0);
            // 激活成就播放特效
            ActiveShowEffect();
            // 添加上英雄动画对GameObject上的控制
            SetTimerHandler(curHeroData.id, heroModle, aniName);
            // 出现动画结束之后播放待机1.
            GlobalLogic.gGlobalTimer.SetTimeout(PlayShowAnimationOver, (float)mAnimationTimeInfo[aniName]);

            // 添加摄像机震动播放
            if (null != mCameraShakeInfo && mCameraShakeInfo.Show.ShakeType > 0)
            {
                CancelTimeout();

                mTimeOut = GlobalLogic.gTimer.SetTimeout((TimeoutInfo t1) =>
                {
                    PlayCameraShakeAnimation(mCameraShakeInfo.Show.ShakeType);
                }, mCameraShakeInfo.Show.Delay);
            }
        }

        /// <summary>
        /// 播放相机震动动画
        /// </summary>
        private void PlayCameraShakeAnimation(int aniType)
        {
            if (null != mCameraShakeCtrl)
            {
                mCameraShakeCtrl.PlayShake(aniType);
            }
        }
        /// <summary>
        /// 在播放出现动画之后的回调.
        /// </summary>
        private void PlayShowAnimationOver(TimeoutInfo t)
        {
            // The callback runs before Idle1 starts, so it sees the model at the end of Show.
            if (callBackAction != null)
            {
                callBackAction();
            }
            // 播放Idle1
            PlayIdle1(t);
        }
#endregion 播放Show动画


        /// <summary>
        /// 取消计时器
        /// </summary>
        private void CancelTimeout()
        {
            // Only the pending camera shake is cancelled here; the animation timeouts live on the
            // global timer and are removed separately.
            if (mTimeOut != null)
            {
                mTimeOut.Cancel();
                mTimeOut = null;
            }
        }

        public void Dispose()
        {
            // Repeated calls return here, so teardown runs once.
            if(!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            CancelTimeout();

            mCacheLoadSkinID.Clear();

            // With dm null, ShowHeroMode no longer starts loads.
            uf = null;
            rm = null;
            dm = null;

            animator = animator.TryDispose();
            callBackAction = callBackAction.TryDispose();

            mAnimationTimeInfo = null;
            curHeroData = null;

            heroModle = heroModle.TryDispose();

            PopheroModle = PopheroModle.TryDispose();
            weapon = weapon.TryDispose();

            effectModeContainer = effectModeContainer.TryDispose();

            mListNeedToOperationalObjs = mListNeedToOperationalObjs.TryDispose();
            EffectsForAnimationShow = EffectsForAnimationShow.TryDispose();
            EffectsForAnimationIdle1 = EffectsForAnimationIdle1.TryDispose();
            EffectsForAnimationIdle2 = EffectsForAnimationIdle2.TryDispose();
            EffectsForAnimationIdle3 = EffectsForAnimationIdle3.TryDispose();
            EffectsForAnimationAll = EffectsForAnimationAll.TryDispose();

            isFirstPlayIdle2 = true;
        }
    }
}
