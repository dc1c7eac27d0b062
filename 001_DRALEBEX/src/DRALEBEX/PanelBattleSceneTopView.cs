/*
 * Runs the top bar of the battle scene and hands most of its work to a mode object picked from the
 * current scene mode type. Each OnShow creates that mode if none exists, calls its Init, stores
 * its OnHide as the hide callback and then calls its StartShow. The menu button dispatches the
 * command that opens the system settings. OnDestroy releases the mode so the next show builds a
 * fresh one, and Dispose unhooks the button handlers and disposes the cached table row, the
 * callback and the mode.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelBattleSceneTopView : BasePanel
    {
        private GameObject mMenuBtn;

        /// <summary>
        /// Set in InitPanel to the current mode's OnHide and called from this panel's OnHide.
        /// </summary>
        private System.Action OnHideCallback;

        private IntefaceGameMode mCurMode;
        private TrainedMode mTrainedMode;

        private float mBeginBattleCD = GameConfig.BATTLE_BEGIN_CD;
        private float mBattleCd = GameConfig.BATTLE_CD;
        private TBL.X_Mode.Data.Values sceneData;

        public PanelBattleSceneTopView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLE_SCENE_TOP);
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.PanelBattleSceneTopView;
        }

        public override void Init()
        {
            mMenuBtn = FindChildObj("MainMenuBtn");
        }

        public override void InitEvent()
        {
            // A click opens the system settings; pointer down and up both go to ClickBtn, which
            // does nothing.
            UGUIClickHandler.Get(mMenuBtn).onPointerClick += OnShowMainMenu;

            UGUIUpDownHandler.Get(mMenuBtn).onPointerDown += ClickBtn;
            UGUIUpDownHandler.Get(mMenuBtn).onPointerUp += ClickBtn;
        }

        void RemoveEvents()
        {
            UGUIClickHandler.Get(mMenuBtn).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mMenuBtn).RemoveAllHandler(true);
        }

        void ClickBtn(GameObject obj, PointerEventData data)
        {
        }

        bool OnShowMainMenu(GameObject obj, PointerEventData data)
        {
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_SYSTEM_SETTING");
            return true;
        }

        public override void OnShow()
        {
            // Order matters: InitPanel must set mCurMode before StartShow calls into it.
            Reset();
            InitPanel();
            StartShow();   
        }

        public void StartShow()
        {
            mCurMode.StartShow();
        }

        /// <summary>
        /// 初始化面板
        /// </summary>
        void InitPanel()
        {
            //如果模式还未初始化，则初始化该模式
            if (mCurMode == null)
            {
                // Several scene modes share one mode class: the domination, pro and video variants
                // all use OccupyMode, and both rechallenge types use ThreeTowerMode. A scene mode
                // type not listed here leaves mCurMode null.
                switch (DataManager.Instance.GlobalData.CurSceneModeType)
                {
                    case (int)eSceneMode.Fight:
                        mCurMode = new FightMode(this);
                        break;
                    case (int)eSceneMode.Trained:
                        mCurMode = new TrainedMode(this);
                        break;
                    case (int)eSceneMode.RankingTrackTwo:
                        mCurMode = new CarMode(this);
                        break;
                    case (int)eSceneMode.RankingDomination: //统治战 多兵线观摩
                    case (int)eSceneMode.RankingDominationBB: //统治战 多兵线观摩
                    case (int)eSceneMode.VideoDomination:
                    case (int)eSceneMode.RankingProMode:
                    case (int)eSceneMode.VideoProMode:
                        mCurMode = new OccupyMode(this);
                        break;
                    case (int)eSceneMode.RankingFortress:
                        mCurMode = new OccupyTowerMode(this);
                        break;
                    case (int)eSceneMode.Rechallenge:
                    case (int)eSceneMode.OldRechallenge:
                        mCurMode = new ThreeTowerMode(this);
                        break;
                    case (int)eSceneMode.TwoLanes:
                        mCurMode = new GemStoneMode(this);
                        break;
                    case (int)eSceneMode.King:
                        mCurMode = new KingMode(this);
                        break;
                    case (int)eSceneMode.ThreeLanes:
                        mCurMode = new ThreeRoadDestroyTowerMode(this);
                        break;
                }
            }

            // Init runs on every show, even when the mode object was kept from an earlier show.
            if (mCurMode != null)
            {
                mCurMode.Init();
            }

            OnHideCallback = mCurMode.OnHide;
        }

        public TBL.X_Mode.Data.Values GetData()
        {
            // The row is looked up once and then cached; later calls return it even if
            // CurSceneModeType has changed since.
            if (sceneData != null)
            {
                return sceneData;
            }
            
            int sceneMode = DataManager.Instance.GlobalData.CurSceneModeType;
            // Rows are keyed by the scene mode type; when none matches, TryGetValue leaves
            // sceneData null and null is returned, so the next call looks it up again.
            if (TBL.X_Mode.Data.map.TryGetValue(sceneMode, out sceneData))
            {
                return sceneData;
            }

            return sceneData;
        }

        void Reset()
        {
        }

        public override void OnHide()
        {
            if (OnHideCallback != null)
            {
                OnHideCallback();
            }               

            if (mCurMode != null)
            {
                mCurMode.OnHide();
            }
        }

        public override void OnBack()
        {
        }
        public override void OnDestroy()
        {
            if (mCurMode != null)
            {
                mCurMode.OnDestroy();
            }         

            // Dropping the mode makes the next InitPanel build a new one for whatever scene mode
            // is current then.
            mCurMode = null;
        }
        public override void Update()
        {
        }

        bool mDispose = false;

        public override void Dispose()
        {
            // The flag makes repeat calls no-ops.
            if (mDispose)
            {
                return;
            }

            mDispose = true;

            base.Dispose();

            RemoveEvents();
            // Each field is replaced by what TryDispose returns.
            sceneData = sceneData.TryDispose();
            OnHideCallback = OnHideCallback.TryDispose();
            mCurMode = mCurMode.TryDispose();
        }
    }
}
