/*
 * Plays pooled visual effects for one view entity and drives the player-only screen effects.
 * Effect objects are cached by path in mEffectDic; on first use each path is resolved through the
 * current scene's SkillResData at the view quality and pulled from the VMCache pool. A non-looping
 * play schedules a LateTimer timeout that returns the object to the pool and drops it from the
 * cache. Init registers a death listener that plays the death effect, and Update toggles the smoke
 * mask and the flashbang effect on state changes. OnDispose unregisters the listener, returns
 * every cached effect and disposes the flashbang effect.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class VEffectCtrl : VComponent
    {
        /// <summary>
        /// 记录播放过的effect的path
        /// </summary>
        private XDictionary<string, GameObject> mEffectDic = new XDictionary<string, GameObject>();//value is gameobject

        /// <summary>
        /// Built once in the constructor, so the same delegate instance is passed to every
        /// SetTimeout call.
        /// </summary>
        private Action<TimeoutInfo> mTimeoutFunc;
        /// <summary>
        /// Tracks whether the mask is currently shown, so ShowSwitMask and HideSwitMask fire only
        /// on transitions.
        /// </summary>
        private bool mHideOthers = false;
        //眩光效果
        private StrixFlashBangEffect flashbangEffect = null;
		//是否正处于眩光状态
		private bool isFlash = false;

        //内部属性，缓存大厅选择的英雄额外配表记录
        private TBL.X_HeroResExt.Data.Values mExtRecord;

        public VEffectCtrl()
        {
            mTimeoutFunc = new Action<TimeoutInfo>(OnPlayEffectTimeout);
        }

        protected override void Init()
        {
            base.Init();
            // The listener stays registered until OnDispose removes it.
            PanelEvents.notifier.Regist("ENTITY_PLAYER_DEAD", OnEntityDead);
        }
        private void OnEntityDead(ref EventArguments e)
        {
            var msg = e.param as DeadMsg;
            // Every component receives the broadcast and keeps only the message whose DeaderID
            // matches its own entity. Camera shake is stopped only for the player entity.
            if (msg.DeaderID == Entity.Uid)
            {
                PlayEffect("Skill/Common/hero_death");
				if (Entity.Model != null && Entity.Model.IsPlayer () && Entity.mVCameraCtrl != null) {
					Entity.mVCameraCtrl.StopShake ();
				}
            }
        }
        public override void Update(float t)
        {
			// The flashbang tick runs even when the entity has no model.
			if (Entity != null) 
			{
				var model = Entity.Model;
				if(model != null)
				{
					UpdateSmokeState(model);
					UpdateFlashBangEffect(model);
				}
				
                //眩光效果的逐帧衰减
                if(flashbangEffect != null)
                {
                    flashbangEffect.OnUpdates(t);
                }
			}
           
        }

        /// <summary>
        /// 显示隐藏其他元素（烟雾）
        /// </summary>
        /// <param name="model"></param>
        private void UpdateSmokeState(ViewEntityModel model)
        {

            // Only the player entity with UiInfo is handled. The mask is shown once on entering
            // smoke and hidden once on leaving it.
            if (model.IsPlayer() && model.UiInfo != null)
            {
                if (model.UiInfo.IsSmokeState)
                {
                    if (!mHideOthers)
                    {
                        mHideOthers = true;
                        UIGlobalFunction.Instance.ShowSwitMask();
                    }
                }
                else
                {
                    if (mHideOthers)
                    {
                        mHideOthers = false;
						UIGlobalFunction.Instance.HideSwitMask();
                    }
                }
            }
        }

		/// <summary>
		/// 眩光
		/// </summary>
		/// <param name="model"></param>
		public void UpdateFlashBangEffect(ViewEntityModel model)
		{
			if (model.IsPlayer() && model.UiInfo != null)
			{		
				
				if(model.UiInfo.IsFlashBangState)
				{	
					// isFlash flips only when flashbangEffect exists. If the state arrives before
					// OnReceiveFlashbangEffect has created the effect, the enable is retried each
					// frame until it exists.
					if(! isFlash)
					{
                        if (flashbangEffect != null)
                        {
                            isFlash = true;
                            flashbangEffect.EnableEffect();
                        }
						
					}	
				}
				else
				{
					//未处于眩光状态
					if(isFlash)
					{
                        if (flashbangEffect != null)
                        {
                            isFlash = false;
                            flashbangEffect.DisableEffect();
                        }
						
					}
				}
			}
		}
        /// <summary>
        /// Toggles the active state of every other view entity in ViewData and leaves this
        /// component's own entity untouched.
        /// </summary>
        private void SetSmokeShellEffectVisible(bool value)
        {
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                var allKV = viewData.mViewEntities.GetList();
                for (int i = 0, max = allKV.Count; i < max; ++i)
                {
                    var kv = allKV[i];
                    ViewEntity ve = kv.Value;
                    if (ve != Entity)
                    {
                        ve.SetActive(value);
                    }
                }
            }
        }
        /// <summary>
        /// On a cache miss the path is resolved with ViewQuality + 1 and the pooled object is
        /// stored under that path. Later plays of the same path then reuse that one object instead
        /// of pulling another.
        /// </summary>
        private GameObject GetEffectObject(string effectPath)
        {
            GameObject go = null;
            if (mEffectDic.ContainsKey(effectPath))
            {
                go = mEffectDic[effectPath];
            }
            else
            {
                VGameScene curScene = SimpleSingleton<VMCache>.Instance.CurScene;
                string _prefabPath = curScene.SkillResData.GetSkillResPath(effectPath, 1, curScene.ViewQuality + 1, 1);
                go = SimpleSingleton<VMCache>.Instance.GetFromPool(_prefabPath);
                mEffectDic[effectPath] = go;
            }
            return go;
        }
        /// <summary>
        /// 播放一个特效，并绑定到一个Transform，返回特效的播放时间
        /// </summary>
        /// <param name="effectPath"></param>
        /// <param name="parent"></param>
        /// <param name="loop"></param>
        public float PlayEffectAtTransform(string effectPath, Transform parent, bool loop = false)
        {
            // Replaying a path reuses the same object: it is re-parented, reactivated and given a
            // further timeout.
            GameObject go = GetEffectObject(effectPath);
            float effectTime = 0;
            if (go != null)
            {
                Transform trans = go.transform;
                trans.SetParent(parent);
                trans.localPosition = Vector3.zero;
                trans.localScale = Vector3.one;
                go.SetActive2(true);

                // A looping effect returns 0 and schedules no timeout, so it stays until
                // HideEffect is called. A non-looping effect is released by OnPlayEffectTimeout
                // after effectTime.
                if (!loop)
                {
                    effectTime = SimpleSingleton<VMCache>.Instance.GetEffectTime(effectPath);
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(mTimeoutFunc, effectTime, effectPath);
                }
            }
            return effectTime;
        }
        /// <summary>
        /// 播放一个特效，使用世界坐标和旋转，返回特效的播放时间
        /// </summary>
        /// <param name="effectPath"></param>
        /// <param name="position"></param>
        /// <param name="rot"></param>
        /// <param name="loop"></param>
        public float PlayEffectAtPosition(string effectPath, Vector3 position, Quaternion rot, bool loop = false)
        {
            GameObject go = GetEffectObject(effectPath);
            float effectTime = 0;
            if (go != null)
            {
                Transform trans = go.transform;
                // Detaching to the scene root makes position and rotation world-space values.
                // Unlike the other two play methods, the timeout is scheduled only when a
                // BattleTimer instance exists.
                trans.SetParent(null);
                trans.position = position;
                trans.rotation = rot;
                trans.localScale = Vector3.one;
                go.SetActive2(true);
                if (!loop)
                {
                    effectTime = SimpleSingleton<VMCache>.Instance.GetEffectTime(effectPath);
                    if (SimpleSingleton<BattleTimer>.HasInstance())
                        SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(mTimeoutFunc, effectTime, effectPath);
                }
            }
            return effectTime;
        }
        /// <summary>
        /// 播放一个特效，并跟随entity，返回特效的播放时间
        /// </summary>
        /// <param name="effectPath"></param>
        /// <param name="loop"></param>
        public float PlayEffect(string effectPath, bool loop = false)
        {
            GameObject go = GetEffectObject(effectPath);
            float effectTime = 0;
            if (go != null)
            {
                Transform trans = go.transform;
                // Parented to the entity's transform at its origin, so the effect follows the
                // entity.
                trans.SetParent(Entity.mTransform);
                trans.localPosition = Vector3.zero;
                trans.localScale = Vector3.one;
                go.SetActive2(true);

                if (!loop)
                {
                    effectTime = SimpleSingleton<VMCache>.Instance.GetEffectTime(effectPath);
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(mTimeoutFunc, effectTime, effectPath);
                }
            }
            return effectTime;
        }
        /// <summary>
        /// 隐藏一个特效
        /// </summary>
        /// <param name="effectPath"></param>
        /// <param name="isRemove">是否回收特效资源</param>
        public void HideEffect(string effectPath, bool isRemove)
        {
            // isRemove true returns the object to the pool and drops the cache entry. False only
            // deactivates it and keeps it cached for reuse.
            if (isRemove)
            {
                ReleaseEffect(effectPath);
            }
            else
            {
                if (mEffectDic.ContainsKey(effectPath))
                {
                    GameObject go = mEffectDic[effectPath];
                    go.SetActive2(false);
                }
            }
        }

        private void OnPlayEffectTimeout(TimeoutInfo ti)
        {
            // Recovers the path that PlayEffect* passed as the timeout's value, then releases that
            // effect.
            string effectPath = ti.objValue as string;
            HideEffect(effectPath, true);
        }
        /// <summary>
        /// OnDispose passes false for removeFromMap while it loops over the entries, and then
        /// clears the whole map after the loop.
        /// </summary>
        private void ReleaseEffect(string effectPath, bool removeFromMap = true)
        {
            if (mEffectDic.ContainsKey(effectPath))
            {
                GameObject go = mEffectDic[effectPath];
                if (removeFromMap)
                {
                    mEffectDic.Remove(effectPath);
                }
                if (go != null)
                {
                    SimpleSingleton<VMCache>.Instance.PutToPool(go, false);
                }
            }
        }

		/// <summary>
		/// The effect is created once, from the first event's parameters. Later events are ignored
		/// while it exists.
		/// </summary>
		public void OnReceiveFlashbangEffect(EventData ed)
		{
			FlashbangEffectData flashEef = ed as FlashbangEffectData;
            if (flashEef != null)
            {
                if (flashbangEffect == null)
                {
                    flashbangEffect = new StrixFlashBangEffect();
                    flashbangEffect.SetParams(flashEef.maxBrightness, flashEef.maxAlpha,
                        flashEef.fadeinTime, flashEef.brightDuration,
                        flashEef.fadeoutTime);
                }
            }
		}

        /// <summary>
        /// Acts only on the player entity. It enables the black camera and picks one of two panels
        /// by whether the attacker's team equals the entity's team.
        /// </summary>
        public void OnReceiveMaeveEffect(EventData ed)
        {
            MaeveCameraEffectData maeveEef = ed as MaeveCameraEffectData;
            if(maeveEef!=null
               && Entity!=null
               && Entity.Model!=null
               && Entity.Model.IsPlayer())
            {
                UICanvasManager.Instance.EnableBlackCamera(true);
                if (maeveEef.AttackerTeamID == Entity.Model.TeamId)
                {
					UIPanelManager.ShowPanelByBlackCanvas("PanelWuYeJiangLin1");
                }
                else
                {
					UIPanelManager.ShowPanelByBlackCanvas("PanelWuYeJiangLin2");
                    
                }
            }
        }

        /// <summary>
        /// 英雄额外配表记录
        /// </summary>
        private TBL.X_HeroResExt.Data.Values HeroExtRecord
        {
            get
            {
                // Lazily resolves the record in three steps: Uid to hero id, hero id to hero
                // record, and game_model to the extension record. Any miss returns null and leaves
                // mExtRecord null, so the next access tries the lookups again.
                if (mExtRecord == null)
                {
                    if (VMConfig.HeroInfo != null)
                    {
                        int heroid = 0;
                        //找到额外记录
                        if (VMConfig.HeroInfo.Uid2HeroID.TryGetValue(Entity.Uid, out heroid))
                        {
                            TBL.X_Hero.Data.Values heroRecord = null;
                            if (TBL.X_Hero.Data.map.TryGetValue(heroid, out heroRecord))
                            {
                                if (TBL.X_HeroResExt.Data.map.TryGetValue(heroRecord.game_model, out mExtRecord))
                                {
                                    return mExtRecord;
                                }
                            }
                        }
                    }

                    return null;
                }
                else
                {
                    return mExtRecord;
                }
            }
        }

        /// <summary>
        /// 出生特效完整路径
        /// </summary>
        public string BornEffectResPath1
        {
            get
            {
                // Each path property returns an empty string when there is no extension record;
                // otherwise it combines the record name with the matching field.
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.born_effect1);
                }
                return string.Empty;
            }
        }

        public string BornEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.born_effect2);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 待机特效路径
        /// </summary>
        public string IdleEffectResPath1
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.idle_effect1);
                }
                return string.Empty;
            }
        }

        public string IdleEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.idle_effect2);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 死亡特效路径
        /// </summary>
        public string DeadEffectResPath1
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.dead_effect1);
                }
                return string.Empty;
            }
        }

        public string DeadEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.dead_effect2);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 复活特效完整路径
        /// </summary>
        public string ReliveEffectResPath1
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.relive_effect1);
                }
                return string.Empty;
            }
        }

        public string ReliveEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.relive_effect2);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 无敌特效完整路径
        /// </summary>
        public string InvincibleEffectResPath1
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.Invincible_effect1);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// A second guard on top of the base mDisposed flag, so the cleanup below runs only once.
        /// </summary>
        private bool mIsDisposed = false;
        protected override void OnDispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            base.OnDispose();
            PanelEvents.notifier.Remove("ENTITY_PLAYER_DEAD", OnEntityDead);
            // Every cached object is returned to the pool while the map is left intact during the
            // loop, and the map is cleared afterwards.
            var allEffects = mEffectDic.GetList();
            for (int i = 0, max = allEffects.Count; i < max; ++i)
            {
                ReleaseEffect(allEffects[i].Key, false);
            }
            mEffectDic.Clear();
            // The flashbang effect is disposed and nulled, so a later OnReceiveFlashbangEffect
            // would create a new one.
            if(flashbangEffect != null)
            {
                flashbangEffect.Dispose();
                flashbangEffect = null;
            }

        }
    }
}
