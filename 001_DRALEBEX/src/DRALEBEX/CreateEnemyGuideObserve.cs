/*
 * Spawns a guide enemy at a named scene object, after an optional delay on the battle timer. It
 * registers a match record built from hero_inst and hero_other and asks VCreateHeroList to create
 * the entity. On success it polls each late tick until the entity's UI info exists, then sets its
 * AI state, adds buff 9005 and ends. If any step of the spawn fails, the guide ends at once.
 */
using UnityEngine;
using TBL;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class CreateEnemyGuideObserve : InstantGuideObserve
    {
        /// <summary>
        /// Pending delayed spawn; cancelled in EndGuide so that no spawn happens after the step has
        /// ended.
        /// </summary>
        TimeoutInfo mTI;
        /// <summary>
        /// Parsed hero_other lists cached by their raw string.
        /// </summary>
        private Dictionary<string, List<int>> Dic_List_Int = new Dictionary<string, List<int>>();
        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            BattleTimer.TryRemoveLateTimerHandler(OnInitUpdates);
            if (mTI != null)
            {
                mTI.Cancel();
                mTI = null;
            }
        }

        protected override void DoGuide()
        {
            if (mConfig.delay_time > 0)
            {
                mTI = SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(CreateEnemy, mConfig.delay_time);
            }
            else
            {
                CreateEnemy(null);
            }
        }

        private void CreateEnemy(TimeoutInfo ti)
        {
            // The timeout has fired, so it is not kept for EndGuide to cancel.
            mTI = null;
            bool rectOK = false;
            GameObject createPos = GetGuideItem();
            if (null != createPos)
            {
                VGameScene vs = SimpleSingleton<VMCache>.Instance.CurScene;
                if (vs != null)
                {
                    VCreateHeroList vList = vs.Get<VCreateHeroList>(E_VGameSceneComponent.VCreateHeroList);
                    if (vList != null)
                    {
                        MatchHeroInfo.Record record = new MatchHeroInfo.Record();
                        record.ID = mConfig.hero_inst;
                        record.LogicTeamID = 1;
                        proto.PbBattleGameRole tRole = new proto.PbBattleGameRole();
                        tRole.sid = (uint)mConfig.hero_inst;
                        string hid = mConfig.hero_other;
                        List<int> tList = new List<int>();
                        // A null hero_other leaves the list empty.
                        if (hid != null)  //传入的数据不能为空
                        {
                            tList = GetListInt(hid);
                        }

                        // Only the first number of hero_other becomes the hero id; any others are
                        // ignored here.
                        tRole.hero_id = (uint)tList[0];
                        tRole.skin_id = 0;
                        record.BattleInfo = tRole;
                        MatchHeroInfo tHeroInfo = VMConfig.HeroInfo;
                        if (tHeroInfo != null)
                        {
                            tHeroInfo.TempRecord = record;
                            tHeroInfo.AddOtherRecord(record);
                        }
                        ViewEntity target = vList.CreateGuideEnemy(createPos.transform);
                        if (target != null)
                        {
                            if (target.mVEffectCtrl != null)
                            {
                                target.mVEffectCtrl.PlayEffect("Scene/Effects/Prefab/ruchang_effect", false);
                            }
                            VExtUtils.SendCreateGuideEnemy(createPos.transform.position);
                            rectOK = true;
                        }
                    }
                }
            }

            if (rectOK)
            {
                // Success does not end the step yet; the late tick below waits until the new
                // entity is ready.
                SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnInitUpdates);
            }
            else
            {
                EndGuide(true);
            }
        }
        /// <summary>
        /// For example, "3,,7" gives [3, 7] because empty parts are skipped; non-numeric parts make
        /// int.Parse throw. The cache is keyed by the string only, so the first splitKey used for a
        /// key decides the cached result, and every caller gets the same list instance.
        /// </summary>
        public List<int> GetListInt(string key, char splitKey = ',')
        {
            if (!Dic_List_Int.ContainsKey(key))
            {
                List<int> list = new List<int>();
                string[] strs = key.Split(splitKey);
                for(int i = 0, c = strs.Length; i < c; i++)
                {
                    string s = strs[i];
                    if(s.Filled())
                    {
                        list.Add(int.Parse (s));
                    }
                }
                Dic_List_Int.Add(key, list);
            }
            return Dic_List_Int[key];
        }
        /// <summary>
        /// Returns true only after ExecuteCreateSuccess has run. It keeps returning false while the
        /// entity or its UiInfo is missing.
        /// </summary>
        private bool OnInitUpdates(float t)
        {
            GameViewData data = SimpleSingleton<VMCache>.Instance.ViewData;
            if (data != null)
            {
                ViewEntity target = data.GetViewEntity(mConfig.hero_inst);
                if (target != null && target.Model != null)
                {
                    if (target.Model.UiInfo == null)
                    {
                        //逻辑未初始化完成不能进行下一步
                    }
                    else
                    {
                        ExecuteCreateSuccess();
                        return true;
                    }
                }
            }
            return false;
        }

        private void ExecuteCreateSuccess()
        {
            // SendStopTargetAI gets false when use_ai is 1 and true for any other value.
            if (mConfig.use_ai == 1)
            {
                VExtUtils.SendStopTargetAI(mConfig.hero_inst, false);
            }
            else
            {
                VExtUtils.SendStopTargetAI(mConfig.hero_inst, true);
            }
            VExtUtils.AddOrRemoveBuff(mConfig.hero_inst, 9005, true);
            EndGuide(true);
        }
    }
}
