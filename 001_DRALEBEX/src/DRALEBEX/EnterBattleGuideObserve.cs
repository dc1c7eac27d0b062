/*
 * Starts a scripted PVE battle for a guide step and ends the step once the player's view entity
 * exists, hiding that entity. Setup sets global guide flags. DoGuide picks the battle size from
 * the hero_other list, registers for ENTER_BATTLE_PVE and starts the battle. The event handler
 * removes itself and adds a late-timer poll that waits for the player model. EndGuide removes both
 * the event registration and the poll, so it can run at any stage.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary> 进入战斗引导 </summary>
    public class EnterBattleGuideObserve : BaseViewGuideObserve
    {
        /// <summary>
        /// Parsed id lists keyed by the raw config string; entries are never removed, so each
        /// distinct string is parsed once per instance.
        /// </summary>
        private Dictionary<string, List<int>> Dic_List_Int = new Dictionary<string, List<int>>();

        public EnterBattleGuideObserve()
            : base()
        {
        }

        public override void Setup(TBL.X_NewGuide.Data.Values data)
        {
            base.Setup(data);
            SimpleSingleton<GuideManager>.Instance.IsInBattleGuide = true;
            VMConfig.PreliminaryDisplay = false;
            SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount = 5;
        }

        public override void StartGuide()
        {
            ForceUseGuide();
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            E_GameEvent.sNotifier.Remove("ENTER_BATTLE_PVE", OnEnterBattle);
            BattleTimer.TryRemoveLateTimerHandler(OnInitUpdates);
        }

        protected override void DoGuide()
        {
            int mode = mConfig.battle_mode;
            string heroOther = mConfig.hero_other;
            // battle_mode 9 turns GuideTime off; any other mode turns it on.
            if (mode == 9)
            {
                VMConfig.GuideTime = false;
            }
            else
            {
                VMConfig.GuideTime = true;
            }
            VMConfig.GuideMode = true;
            SimpleSingleton<GuideManager>.Instance.CheckTriggerGuide();
            List<int> otherHeroList = new List<int>();
            // A null hero_other leaves the empty list, which takes the smaller-battle branch
            // below.
            if (heroOther != null)
            {
                otherHeroList = GetListInt(heroOther);
            }
            // Registered before the battle is started, so the handler is already in place when
            // ENTER_BATTLE_PVE is raised.
            E_GameEvent.sNotifier.Regist("ENTER_BATTLE_PVE", OnEnterBattle);
            // Two or more ids give a 5 v 5 match, e.g. "101,102"; one id or none gives 1 v 0, e.g.
            // "101" or a null hero_other.
            if (otherHeroList.Count > 1)
            {
                SimpleSingleton<DataManager>.Instance.CreateMatchSucData(5, 5);
                SimpleSingleton<DataManager>.Instance.StartPVEBattle(otherHeroList, mode, 5, 5);
            }
            else
            {
                SimpleSingleton<DataManager>.Instance.CreateMatchSucData(1, 0);
                SimpleSingleton<DataManager>.Instance.StartPVEBattle(otherHeroList, mode, 1, 0);
            }
        }

        public List<int> GetListInt(string key, char splitKey = ',')
        {
            // Lists are parsed with splitKey, and entries that StringExt.Filled rejects are
            // skipped; int.Parse throws on a non-numeric entry. The same list instance is returned
            // on every later call with that key.
            if (!Dic_List_Int.ContainsKey(key))
            {
                List<int> value = new List<int>();
                string[] strList = key.Split(splitKey);
                for (int i = 0, imax = strList.Length; i < imax; ++i)
                {
                    string str = strList[i];
                    if (StringExt.Filled(str))
                    {
                        value.Add(int.Parse(str));
                    }
                }
                Dic_List_Int.Add(key, value);
            }
            return Dic_List_Int[key];
        }

        private void OnEnterBattle(ref EventArguments e)
        {
            // Handled once: the registration is dropped before the polling handler is added.
            E_GameEvent.sNotifier.Remove("ENTER_BATTLE_PVE", OnEnterBattle);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnInitUpdates);
        }

        private bool OnInitUpdates(float t)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            // Returns false while the view data, player or model is missing, and true once
            // ExecuteReallyInited has run.
            if (viewData != null && viewData.Player != null && viewData.Player.Model != null)
            {
                ExecuteReallyInited();
                return true;
            }
            return false;
        }

        private void ExecuteReallyInited()
        {
            VMConfig.GmAIStopSelf = true;
            ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            player.UpdateActive = false;
            player.mGameObject.SetActive2(false);
            EndGuide();
        }
    }
}
