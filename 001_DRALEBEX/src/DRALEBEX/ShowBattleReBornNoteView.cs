/*
 * Shows the respawn panel while the local player is dead. Init caches the UI children and map
 * outline points, then registers a per-tick update that polls the player model. On the first dead
 * frame it fills the killer block and up to two assist slots, fades in a gray mask and plays a
 * sound. It then keeps refreshing the countdown until the player is alive again. While the panel
 * is up, camera follow is off and dragging on the mask pans the camera, limited to the quad of the
 * first four outline points. OnHide unregisters the update; OnDestroy or Dispose release the
 * references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class ShowBattleReBornNoteView : System.IDisposable
    {
        private PanelBattleView mParentView;

        /// <summary>
        /// The assist arrays are indexed 0 and 1 and are filled from the children Bottom/Assists1
        /// and Bottom/Assists2; AssitsInfo shows at most these two slots.
        /// </summary>
        private Image[] mAssistsIcon = new Image[2];
        private Text[] mAssistsNote = new Text[2];
        private Text[] mAssistsHeroName = new Text[2];
        private Text[] mAssistsPlayerName = new Text[2];
        private GameObject[] mAssistsObj = new GameObject[2];

        /// <summary>
        /// World positions of the map outline points, captured once in Init; OnDragScreen uses only
        /// the first four, as the corners of the area the camera may look at.
        /// </summary>
        private List<Vector3> mapOutLines;

        private Text mLeftTime;      //倒计时
        private Text mResurectionNote;   
        private Image mKillerIcon;     //击杀者图标
        private Text mKillerNote;      //击杀者
        private Text mKillerHeroName;   //击杀者的英雄名字角色
        private Text mKillerPlayerName;    //击杀者的玩家名字
        private Text mAssitText1;
        private Text mAssitText2;

        private GameObject mKillObj;
        private GameObject mResurectionObj;
        private Image mGrayMask;

        private GameViewData viewData;

        private float mCurReBornLeftTime;
        private float mTimer1;
        /// <summary>
        /// Turned on once the death panel has been shown; OnDragScreen ignores drags until then.
        /// </summary>
        private bool mCanDragMainCamera = false;
        /// <summary>
        /// Set on the first dead frame so the panel is built only once per death; OnUpdate clears
        /// it while the player is alive, which lets the next death rebuild it.
        /// </summary>
        private bool haveShowDeadNoteUI = false;
        private bool mDispose;

        public ShowBattleReBornNoteView(PanelBattleView view)
        {
            mParentView = view;
            // Cached once here; OnUpdate, OnDragScreen and ShowResurrectionView read through this
            // reference, while the assist methods fetch ViewData afresh.
            viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            Init();
        }

        public void Init()
        {
            // Every lookup below assumes the panel has these children, since the results are used
            // right away.
            mLeftTime = mParentView.GetChildUIScript<Text>("Bottom/LeftTime");
            mResurectionNote = mParentView.GetChildUIScript<Text>("Bottom/Note");
            mKillerNote = mParentView.GetChildUIScript<Text>("Bottom/Killer/KillerNote");
            mKillerIcon = mParentView.GetChildUIScript<Image>("Bottom/Killer/KillerIcon");
            mKillerHeroName = mParentView.GetChildUIScript<Text>("Bottom/Killer/KillerHeroName");
            mKillerPlayerName = mParentView.GetChildUIScript<Text>("Bottom/Killer/KillerPlayerName");
            mKillObj = mParentView.FindChildObj("Bottom/Killer");
            mAssitText1 = mParentView.GetChildUIScript<Text>("Bottom/Assists1/KillerNote");
            mAssitText2 = mParentView.GetChildUIScript<Text>("Bottom/Assists2/KillerNote");
            mResurectionObj = mParentView.FindChildObj("Bottom");

            mKillerNote.SetTextById(984);
            mAssitText1.SetTextById(985);
            mAssitText2.SetTextById(985);

            // The whole Bottom panel and its gray mask start hidden and are only shown by
            // ShowResurrectionView and CrossFadeGrayMask.
            mResurectionObj.SetActive2(false);
            mGrayMask = mParentView.GetChildUIScript<Image>("Bottom/GrayMask");
            mGrayMask.gameObject.SetActive2(false);

            mResurectionNote.SetText(199.GetStringById());

            //基地掩体地图边框线
            mapOutLines = new List<Vector3>();
            // Missing outline points are skipped, so the list may be shorter than outLinePoints;
            // with fewer than four entries, camera dragging has no effect.
            if (null != MapOutlinePoints.Current)
            {
                List<Transform> listPoints = MapOutlinePoints.Current.outLinePoints;
                for (int i = 0, icount = listPoints.Count; i < icount; ++i)
                {
                    Transform point = listPoints[i];
                    if (null != point)
                        mapOutLines.Add(point.position);
                }
            }



            //助攻英雄
            for (int i = 1; i <= 2; ++i)
            {
                string childPath = string.Format("Bottom/Assists{0}/KillerIcon", i);
                mAssistsIcon[i - 1] = mParentView.GetChildUIScript<Image>(childPath);
                childPath = string.Format("Bottom/Assists{0}/KillerNote", i);
                mAssistsNote[i - 1] = mParentView.GetChildUIScript<Text>(childPath);
                childPath = string.Format("Bottom/Assists{0}/KillerHeroName", i);
                mAssistsHeroName[i - 1] = mParentView.GetChildUIScript<Text>(childPath);
                childPath = string.Format("Bottom/Assists{0}/KillerPlayerName", i);
                mAssistsPlayerName[i - 1] = mParentView.GetChildUIScript<Text>(childPath);

                childPath = string.Format("Bottom/Assists{0}", i);
                mAssistsObj[i - 1] = mParentView.FindChildObj(childPath);
            }

            // Drag handlers are hooked to the gray mask, which is the object shown over the screen
            // while dead.
            AddEvent();
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdate);
        }

        private void AddEvent()
        {
            UGUIDragHandler.Get(mGrayMask.gameObject).onBeginDrag += OnBeginDragScreen;
            UGUIDragHandler.Get(mGrayMask.gameObject).onDrag += OnDragScreen;
            UGUIDragHandler.Get(mGrayMask.gameObject).onEndDrag += OnEndDragScreen;
        }

        private void RemoveEvent()
        {
            UGUIDragHandler.Get(mGrayMask.gameObject).RemoveAllHandler(true);
        }

        /// <summary>
        /// Runs every late tick. The panel is shown only when the player is dead and WaitRebornTime
        /// has run out, and in that state PlayerDead runs every frame to refresh the countdown. Any
        /// other state, including a dead player still in its wait time, clears the shown flag,
        /// hides the panel and turns camera follow back on.
        /// </summary>
        private bool OnUpdate(float t)
        {
            if (viewData != null)
            {
                ViewEntity viewEntity = viewData.Player;
                if (viewEntity != null && viewEntity.Model != null)
                {
                    ViewEntityModel model = viewEntity.Model;
                    var cameraCtrl = viewEntity.mVCameraCtrl;
                    if (model.IsDead && model.UiInfo.WaitRebornTime <= 0)
                    {
                        PlayerDead(model);
                        if (cameraCtrl != null) cameraCtrl.SetCameraFollowTheLens(false, CameraCtrl.CameraFollowType.RebornNoteView);
                    }
                    else
                    {
                        haveShowDeadNoteUI = false;
                        HideReBornNote();
                        if (cameraCtrl != null) cameraCtrl.SetCameraFollowTheLens(true, CameraCtrl.CameraFollowType.RebornNoteView);
                    }
                } 
            }

            return false;
        }

        #region 主镜头拖动

        private void OnBeginDragScreen(GameObject obj, PointerEventData data)
        {
        }

        private void OnDragScreen(GameObject obj, PointerEventData data)
        {
            if (mCanDragMainCamera && viewData != null && viewData.Player != null && viewData.Player.mVCameraCtrl != null)
            {
                VCameraCtrl vm = viewData.Player.mVCameraCtrl;
                var currentPos = vm.GetLookAtPos();
                // Each pixel of drag moves the look-at point 0.03 world units against the drag on
                // X and Z, with Y unchanged. For example, a delta of (100, -50) moves it by -3 on
                // X and +1.5 on Z.
                Vector3 targetPos = new Vector3(currentPos.x - data.delta.x * 0.03f, currentPos.y, currentPos.z - data.delta.y * 0.03f);

                // The move is applied only when the new point lies inside the quad of the first
                // four outline points. Otherwise that drag step is dropped, so the camera stops at
                // the border rather than sliding along it.
                if (mapOutLines.Count > 3)
                {
                    Vec3 pointA = mapOutLines[0];
                    Vec3 pointB = mapOutLines[1];
                    Vec3 pointC = mapOutLines[2];
                    Vec3 pointD = mapOutLines[3];
                    Vec3 playerPos = targetPos;

                    if (MyPhys.InQuad(pointA, pointB, pointC, pointD, playerPos))
                    {
                        vm.SetLookAtPos(targetPos);
                    }
                }

            }
        }

        private void OnEndDragScreen(GameObject obj, PointerEventData data)
        {
        }
        #endregion

        #region 复活界面显示

        /// <summary>
        /// Called every frame while the panel should be up. The countdown updates on each call; the
        /// panel, assists, drag permission and sound happen once, until haveShowDeadNoteUI is
        /// cleared.
        /// </summary>
        public void PlayerDead(ViewEntityModel model)
        {
            UpdateRebornLeftTime(model);
            if (!haveShowDeadNoteUI)
            {
                haveShowDeadNoteUI = true;
                ShowResurrectionView(model);
                AssitsInfo(model);
                mCanDragMainCamera = true;

                //播放死亡界面ui音效
                SimpleSingleton<MAudioManager>.Instance.Play(300028, GameLogic.Instance.transform);
            }
        }

        private void UpdateRebornLeftTime(ViewEntityModel model)
        {
            mCurReBornLeftTime = model.UiInfo.ReBornTime;
            // Rounds up so the label reads whole seconds left: 2.3 shows "3", 0.2 shows "1", and
            // only 0 or less shows "0".
            int downSecond = Mathf.CeilToInt(mCurReBornLeftTime);
            mLeftTime.SetText(downSecond.ToString());

            // When both timers are spent the panel is hidden here. haveShowDeadNoteUI stays set,
            // so the panel is not rebuilt while the model still reports dead.
            if (mCurReBornLeftTime <= 0f && model.UiInfo.WaitRebornTime <= 0)
            {
                HideReBornNote();
            }
        }

        private void ShowResurrectionView(ViewEntityModel model)
        {
            if (model == null) return;
            // The mask is activated before the killer lookup, so it stays visible even when the
            // method returns early for a missing killer; in that case Bottom itself stays hidden.
            CrossFadeGrayMask();
           
            UILogicController logicCtrl = GameLogic.Instance.mUILogic;
            //具体复活界面区分显示，放在gray后
            Uimanager.Ins.ExChangePanelIndex(logicCtrl.mMiniMap.mView.transform, mParentView.mPersonalBattle.transform);
            Uimanager.Ins.ExChangePanelIndex(logicCtrl.mBattleSceneTop.mView.transform, mParentView.mPersonalBattle.transform);

            ViewEntity killer = null;
            // A self-kill uses the local player as the killer; any other attacker id is looked up
            // among the view entities and may be null.
            if (model.LastAttacker == VMConfig.KilledBySelf)
                killer = viewData.Player;
            else
                killer = viewData.GetViewEntity(model.LastAttacker);

            if (killer == null) return;

            ViewEntityModel killerModel = killer.Model;
            int heroId = killerModel.UiInfo.HeroId;

            // If the killer's hero id is missing from the hero table, the icon and names keep
            // their previous contents, but the panel is still shown below.
            if (TBL.X_Hero.Data.map.ContainsKey(heroId))
            {
                var hero = TBL.X_Hero.Data.map[heroId];
              
                mKillerIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)hero.id, killerModel.SkinId);

                string  playerName = string.Empty;
                string  heroName = string.Empty;
                // Player and the two black hole types show the hero name in both labels. For
                // robots, the player label comes from the local player on a self-kill, otherwise
                // from the attacker's match record. Other entity types leave both strings empty.
                switch (killerModel.EntityType)
                {
                    case (int)ViewEntityType.Player:
                    case (int)ViewEntityType.BlackHole:
                    case (int)ViewEntityType.BHBlackHole:
                        playerName = UIGlobalFunction.Instance.GetHeroName(hero.id);
                        heroName = playerName;
                        break;
                    case (int)ViewEntityType.Robot:
                        if (model.LastAttacker == VMConfig.KilledBySelf)
                            playerName = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
                        else
                        {
                            var record = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(model.LastAttacker);
                            if (null != record)
                            playerName = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetPlayerNameById(record.ID);
                        }
                        heroName = UIGlobalFunction.Instance.GetHeroName(hero.id);
                        break;
                }
                string robot = 30024.GetStringById();
                // An empty player name falls back to the text for id 30024.
                mKillerPlayerName.SetText(string.IsNullOrEmpty(playerName) ? robot : playerName);
                mKillerHeroName.SetText(heroName);
            }

            mResurectionObj.SetActive2(true);
        }

        private void HideReBornNote()
        {
            // This runs every frame while the player is alive. The revive command is sent only
            // while the panel or mask is still visible, so it fires once per return to alive
            // rather than on every tick.
            if ((null != mResurectionObj) && (null != mGrayMask))
            {
                if (mResurectionObj.activeSelf || mGrayMask.gameObject.activeSelf)
                {
                    PanelEvents.notifier.DispatchCmd("ENTITY_PLAYER_REVIVE");
                    mResurectionObj.SetActive2(false);
                    mGrayMask.gameObject.SetActive2(false);
                }
            }
        }

        public void CrossFadeGrayMask()
        {
            mGrayMask.gameObject.SetActive2(true);
            // The first call snaps alpha to 0 with zero duration, then the second fades to 0.5
            // over one second; both ignore time scale.
            mGrayMask.CrossFadeAlpha(0f, 0f, true);
            mGrayMask.CrossFadeAlpha(0.5f, 1f, true);
        }

        #endregion

        #region 击杀助攻
        /// <summary>
        /// Both slots are hidden first, so a death with fewer assists never shows names left from
        /// an earlier death.
        /// </summary>
        private void  AssitsInfo(ViewEntityModel model)
        {
            var gData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gData == null) return;

            for (int i = 0; i < mAssistsObj.Length; i++)
            {
                mAssistsObj[i].SetActive2(false);
            }

            List<int> allAssits = model.OffensiveIds;
            int killerId = model.LastAttacker;

            // The killer is removed and the remaining ids keep their order; duplicates stay. For
            // example, OffensiveIds [7, 3, 9, 4] with killer 3 gives [7, 9, 4], and only 7 and 9
            // fill the two slots.
            List<int> retList = new List<int>();
            for (int i = 0, icount = allAssits.Count; i < icount; ++i)
            {
                int tid = allAssits[i];
                if (tid != killerId)
                    retList.Add(tid);
            }

            if (retList.Count > 0)
            {
                SetAssitsPos(true);

                int count = retList.Count > 2 ? 2 : retList.Count;
                for (int i = 0; i < count; i++)
                {
                    SetAssitsInfo(i, retList[i]);
                }
            }
            else
            {
                SetAssitsPos(false);
            }
        }

        private void SetAssitsPos(bool isHaveassit)
        {
            // The killer block moves left to x -332 to make room for the assist slots, or sits at
            // x 180 when there are none.
            if (isHaveassit)
            {
                mKillObj.transform.SetAnchoridPosition(new Vector3(-332,6.6f));
            }
            else
            {
                mKillObj.transform.SetAnchoridPosition(new Vector3(180, 6.6f));
            }
        }

        private void SetAssitsInfo(int idx, int id)
        {
            var gData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gData == null) return;
            XDictionary<int, ViewEntity> dic = gData.mViewEntities;
            ViewEntity ve;
            // An id with no view entity, or an entity that is not a robot, leaves its slot hidden.
            // The next id still fills its own slot, so slot 0 can be empty while slot 1 is shown.
            if (dic.TryGetValue(id, out ve))
            {
                ViewEntityModel model = ve.Model;
                int type = ve.EntityType;
                switch (type)
                {
                    case (int)ViewEntityType.Robot:
                        DoAssitsLogic(idx, model);
                        break;
                    }
            }
        }

        private void DoAssitsLogic(int idx,ViewEntityModel model )
        {
            // The slot becomes visible only when the hero id is in the table; an empty player name
            // falls back to the text for id 63108.
            if (TBL.X_Hero.Data.map.ContainsKey(model.UiInfo.HeroId))
            {
                var hero = TBL.X_Hero.Data.map[model.UiInfo.HeroId];
                string heroName = UIGlobalFunction.Instance.GetHeroName(hero);
                var record = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(model.Uid);
                string playerName = string.Empty;
                if (null != record)
                {
                    int playerId = record.ID;
                    playerName = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetPlayerNameById(playerId);
                }
                string robot = 63108.GetStringById();
                playerName = string.IsNullOrEmpty(playerName) ? robot : playerName;

                mAssistsObj[idx].SetActive2(true);
                mAssistsIcon[idx].sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)hero.id, model.SkinId);
                mAssistsPlayerName[idx].SetText(playerName);
                mAssistsHeroName[idx].SetText(heroName);
            }
        }
        #endregion

        /// <summary>
        /// Zeroes the countdown fields and hides both assist slots; haveShowDeadNoteUI and
        /// mCanDragMainCamera keep their values.
        /// </summary>
        public void ResetData()
        {
            mCurReBornLeftTime = (float)LFixed.zero;
            mTimer1 = (float)LFixed.zero;

            for (int i = 0, icount = mAssistsObj.Length; i < icount; ++i)
            {
                GameObject parent = mAssistsObj[i];
                parent.SetActive2(false);
            }
        }

        public void OnHide()
        {
            // Undoes the handler registration made in Init, so OnUpdate stops running.
            BattleTimer.TryRemoveLateTimerHandler(OnUpdate);
        }

        /// <summary>
        /// Removes the mask's drag handlers, then drops every cached reference by setting it to
        /// null without disposing it.
        /// </summary>
        public void OnDestroy()
        {
            RemoveEvent();
            mParentView = null;
            mapOutLines = null;
            mAssistsIcon = null;
            mAssistsNote = null;
            mAssistsHeroName = null;
            mAssistsPlayerName = null;
            mAssistsObj = null;
            mLeftTime = null;
            mResurectionNote = null;
            mKillerIcon = null;
            mKillerNote = null;
            mKillerHeroName = null;
            mKillerPlayerName = null;
            mAssitText1 = null;
            mAssitText2 = null;
            mKillObj = null;
            mResurectionObj = null;
            mGrayMask = null;

        }

        public virtual void Dispose()
        {
            // The mDispose flag makes repeated calls do nothing. The drag handlers are removed
            // while mGrayMask is still set, and each field is then replaced by the value
            // TryDispose returns.
            if (mDispose) { return; } else { mDispose = true; }
            RemoveEvent();
            mParentView = mParentView.TryDispose();
            mapOutLines = null;
            mAssistsIcon = mAssistsIcon.TryDispose();
            mAssistsNote = mAssistsNote.TryDispose();
            mAssistsHeroName = mAssistsHeroName.TryDispose();
            mAssistsPlayerName = mAssistsPlayerName.TryDispose();
            mAssistsObj = mAssistsObj.TryDispose();
            mLeftTime = mLeftTime.TryDispose();
            mResurectionNote = mResurectionNote.TryDispose();
            mKillerIcon = mKillerIcon.TryDispose();
            mKillerNote = mKillerNote.TryDispose();
            mKillerHeroName = mKillerHeroName.TryDispose();
            mKillerPlayerName = mKillerPlayerName.TryDispose();
            mAssitText1 = mAssitText1.TryDispose();
            mAssitText2 = mAssitText2.TryDispose();
            mKillObj = mKillObj.TryDispose();
            mResurectionObj = mResurectionObj.TryDispose();
            mGrayMask = mGrayMask.TryDispose();
        }
    }
}
