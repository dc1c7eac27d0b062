/*
 * Shows the respawn screen while the local player is dead, with a countdown, who made the kill, up
 * to two assisting heroes, and a gray overlay that can be dragged to pan the camera. OnShow
 * registers OnUpdate with the battle late timer, and OnHide removes it. Each tick, OnUpdate checks
 * the player model. While the model reports it is reborning, PlayerDead refreshes the countdown
 * and, once per showing, fills the killer and assist rows, fades in the mask and enables dragging.
 * Once the reborn state ends, camera following is restored and the panel hides itself, which
 * resets the once-per-showing flag.
 */
namespace DRALEBEX
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelReBornView : BasePanel
    {
        /// <summary>
        /// World positions of the current map's outline transforms, captured once in Init.
        /// OnDragScreen uses only the first four as the corners of the quad that bounds camera
        /// panning, so with fewer than four points a drag never moves the camera.
        /// </summary>
        private List<Vector3> mapOutLines;

        private Text mLeftTime;
        private Text mResurectionNote;
        private Image mKillerIcon;
        private Text mKillerNote;
        private Text mKillerHeroName;
        private Text mKillerPlayerName;

        private Text mAssitText1;
        private Text mAssitText2;

        private GameObject mKillObj;
        private Image mGrayMask;

        /// <summary>
        /// Each of these arrays has one slot per assist row, for the Assists1 and Assists2
        /// children, so AssitsInfo can show at most two assists.
        /// </summary>
        private Image[] mAssistsIcon = new Image[2];
        private Text[] mAssistsNote = new Text[2];
        private Text[] mAssistsHeroName = new Text[2];
        private Text[] mAssistsPlayerName = new Text[2];
        private GameObject[] mAssistsObj = new GameObject[2];

        /// <summary>
        /// Shown in place of a player name whenever the name lookup gives null or an empty string,
        /// for both the killer and the assist rows.
        /// </summary>
        private string mDefaultName = string.Empty;

        public PanelReBornView()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_REBORN_VIEW);
        }

        public override void Init()
        {
            // OnUpdate and the drag handlers read this cached field, while AssitsInfo and
            // SetAssitsInfo fetch ViewData from VMCache again on each call.
            this.viewData = SimpleSingleton<VMCache>.Instance.ViewData;

            mLeftTime = GetChildUIScript<Text>("LeftTime");
            mTimeBg = FindChildObj("TimeBg");
            mResurectionNote = this.GetChildUIScript<Text>("Note");
            mKillerNote = this.GetChildUIScript<Text>("Killer/KillerNote");
            mKillerIcon = this.GetChildUIScript<Image>("Killer/KillerIcon");
            mKillerHeroName = this.GetChildUIScript<Text>("Killer/KillerHeroName");
            mKillerPlayerName = this.GetChildUIScript<Text>("Killer/KillerPlayerName");
            mKillObj = this.FindChildObj("Killer");

            //补助刀
            mAssitText1 = this.GetChildUIScript<Text>("Assists1/KillerNote");
            mAssitText2 = this.GetChildUIScript<Text>("Assists2/KillerNote");
            mKillerNote.SetTextById(984);
            mAssitText1.SetTextById(985);
            mAssitText2.SetTextById(985);

            mGrayMask = this.GetChildUIScript<Image>("GrayMask");
            mResurectionNote.SetText( ExtensionMethods.GetStringById( 199 ) );

            mDefaultName = ExtensionMethods.GetStringById(30024);
            // Null transforms are skipped, so the quad corners used in OnDragScreen are the first
            // four non-null outline points, in list order.
            this.mapOutLines = new List<Vector3>();
            if (MapOutlinePoints.Current != null)
            {
                var list = MapOutlinePoints.Current.outLinePoints;
                for (int i = 0, length = list.Count; i < length; i++)
                {
                    Transform t = list[i];
                    if (t != null)
                    {
                        mapOutLines.Add(t.position);
                    }
                }
            }

            // i runs from 1 to 2 to match the child names, for example "Assists2/KillerIcon", and
            // i - 1 stores each result into the zero-based arrays.
            for (int i = 1; i <= 2; i++)
            {
                string str = string.Format("Assists{0}/KillerIcon", i);
                mAssistsIcon[i - 1] = GetChildUIScript<Image>(str);

                str = string.Format("Assists{0}/KillerNote", i);
                mAssistsNote[i - 1] = GetChildUIScript<Text>(str);

                str = string.Format("Assists{0}/KillerHeroName", i);
                mAssistsHeroName[i - 1] = GetChildUIScript<Text>(str);

                str = string.Format("Assists{0}/KillerPlayerName", i);
                mAssistsPlayerName[i - 1] = GetChildUIScript<Text>(str);

                str = string.Format("Assists{0}", i);
                mAssistsObj[i - 1] = FindChildObj(str);
            }

            // Must run after mGrayMask has been looked up, because AddEvent dereferences it.
            AddEvent();
        }
        private void AddEvent()
        {
            // Drags on the gray mask drive camera panning. The three handlers added here are all
            // removed together by RemoveEvent.
            UGUIDragHandler.Get(mGrayMask.gameObject).onBeginDrag += OnBeginDragScreen;
            UGUIDragHandler.Get(mGrayMask.gameObject).onDrag += OnDragScreen;
            UGUIDragHandler.Get(mGrayMask.gameObject).onEndDrag += OnEndDragScreen;
        }
        private void RemoveEvent()
        {
            UGUIDragHandler.Get(this.mGrayMask.gameObject).RemoveAllHandler(true);
        }
        /// <summary>
        /// Polled on every late-timer tick. While IsInReborn is set, PlayerDead runs each tick.
        /// Otherwise the camera goes back to following the player before the panel is taken off the
        /// stack. Nothing happens while viewData, the player or its model is null.
        /// </summary>
        private bool OnUpdate(float t)
        {
            if (viewData != null)
            {
                ViewEntity viewEntity = viewData.Player;
                if (viewEntity != null && viewEntity.Model != null)
                {
                    VCameraCtrl cameraCtrl = viewEntity.mVCameraCtrl;
                    if (viewEntity.Model.UiInfo.IsInReborn)
                    {
                        PlayerDead(viewEntity.Model);
                    }
                    else
                    {
                        if (cameraCtrl != null)
                        {
                            cameraCtrl.SetCameraFollowTheLens(true, CameraCtrl.CameraFollowType.RebornView);
                        }
                        UIPanelManager.HidePanelByTypeFromStack(this, true);
                    }
                }
            }
            return false;
        }
        private void OnBeginDragScreen(GameObject obj, PointerEventData data)
        {
            // Turning lens follow off when a drag starts lets OnDragScreen move the look-at point
            // freely. OnUpdate turns following back on when the reborn state ends.
            VCameraCtrl cameraCtrl = this.viewData.Player.mVCameraCtrl;
            cameraCtrl.SetCameraFollowTheLens(false, CameraCtrl.CameraFollowType.RebornView);
        }
        private void OnDragScreen(GameObject obj, PointerEventData data)
        {
            // mCanDragMainCamera only becomes true on the first PlayerDead call, so drags before
            // that leave the look-at point unchanged.
            if (mCanDragMainCamera && viewData != null 
                && viewData.Player != null
                && viewData.Player.mVCameraCtrl != null)
            {
                VCameraCtrl cameraCtrl = viewData.Player.mVCameraCtrl;
                var point = cameraCtrl.GetLookAtPos();
                // The screen delta is scaled by 0.03 and subtracted, so the view moves against the
                // finger, and screen y maps to world z. For example, look-at (5, 0, 5) and delta
                // (10, -20) give (4.7, 0, 5.6).
                var point2 = new Vector3(point.x - data.delta.x * 0.03f, point.y, point.z - data.delta.y * 0.03f);
                if (mapOutLines.Count > 3)
                {
                    var p0 = (Vec3)mapOutLines[0];
                    var p1 = (Vec3)mapOutLines[1];
                    var p2 = (Vec3)mapOutLines[2];
                    var p3 = (Vec3)mapOutLines[3];
                    var p = (Vec3)point2;
                    // A step that would leave the quad is dropped rather than clamped, so the
                    // camera stays at its last point inside the quad.
                    if (MyPhys.InQuad(p0, p1, p2, p3, p))
                    {
                        cameraCtrl.SetLookAtPos(point2);
                    }
                }
            }
        }
        private void OnEndDragScreen(GameObject obj, PointerEventData data)
        {

        }
        /// <summary>
        /// Called on every tick of the reborn state, so the countdown is refreshed each time. The
        /// killer info, assists, mask fade, drag enable and sound run once per showing, guarded by
        /// haveShowDeadNoteUI, which OnHide clears.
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
                SimpleSingleton<MAudioManager>.Instance.Play(300028, GameLogic.Instance.transform, null);
            }
        }
        private void UpdateRebornLeftTime(ViewEntityModel model)
        {
            mCurReBornLeftTime = model.UiInfo.ReBornTime;
            // Rounds up, so 2.1 seconds left shows "3" and exactly 0 shows "0".
            var second = Mathf.CeilToInt(mCurReBornLeftTime);

            mLeftTime.gameObject.SetActive2(true);
            var kingSceneData = viewData.CurFrameBuffer.mSceneData as VMKingSceneData;
            if (kingSceneData != null)
            {
                // Team 0 is checked against king A and team 1 against king B. When that king is
                // dead, the countdown is blanked and its background hidden. Any other team id, or
                // a scene that is not king scene data, shows the number.
                if ((model.TeamId == 0 && kingSceneData.IsTeamAKingDead)
                    || (model.TeamId == 1 && kingSceneData.IsTeamBKingDead))
                {
                    this.mLeftTime.SetText(string.Empty);
                    mTimeBg.SetActive2(false);
                }
                else
                {
                    this.mLeftTime.SetText(second.ToString());
                    mTimeBg.SetActive2(true);
                }
            }
            else
            {
                this.mLeftTime.SetText(second.ToString());
                mTimeBg.SetActive2(true);
            }
        }

        private void ShowResurrectionView(ViewEntityModel model)
        {
            // A null model returns before the mask fade, so the overlay stays as it was.
            if (model == null)
            {
                return;
            }

            CrossFadeGrayMask();

            ViewEntity attacker = null;
            // The KilledBySelf sentinel resolves to the local player. Any other id is looked up
            // among the view entities, and an unknown id returns with the killer fields untouched.
            if (model.LastAttacker == VMConfig.KilledBySelf)
            {
                attacker = viewData.Player;
            }
            else
            {
                attacker = viewData.GetViewEntity(model.LastAttacker);
            }

            if (attacker == null)
            {
                return;
            }

            ViewEntityModel attackerModel = attacker.Model;

            int heroId = attackerModel.UiInfo.HeroId;
            // If the attacker's hero id has no table row, the killer icon and names are left
            // unchanged.
            if (TBL.X_Hero.Data.map.ContainsKey(heroId))
            {
                TBL.X_Hero.Data.Values heroValue = TBL.X_Hero.Data.map[heroId];
                mKillerIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)heroValue.id, 0);

                string playerName = string.Empty;
                string heroName = string.Empty;
                // Hero falls through to the Monster and Soldier branch, so all three show the hero
                // name in both text fields. BattleHero looks up a real player name: the local
                // player's own name for a self kill, otherwise through the match record. Any other
                // entity type leaves both strings empty, so the player name shows mDefaultName and
                // the hero name is blank.
                switch (attackerModel.EntityType)
                {
                    case VMConfig.EntityType.Hero:

                    case VMConfig.EntityType.Monster:
                    case VMConfig.EntityType.Soldier:
                        playerName = UIGlobalFunction.Instance.GetHeroName(heroValue.id);
                        heroName = playerName;
                        break;
                    case VMConfig.EntityType.BattleHero:

                        if (model.LastAttacker == VMConfig.KilledBySelf)
                        {
                            playerName = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
                        }
                        else
                        {
                            MatchHeroInfo.Record recordInfo = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(model.LastAttacker);
                            if (recordInfo != null)
                            {
                                playerName = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetPlayerNameById(recordInfo.ID);
                            }
                        }
                        heroName = UIGlobalFunction.Instance.GetHeroName(heroValue.id);
                        break;
                }

                this.mKillerPlayerName.SetText(string.IsNullOrEmpty(playerName)?mDefaultName:playerName);
                this.mKillerHeroName.SetText(heroName);
            }
        }

        public void CrossFadeGrayMask()
        {
            this.mGrayMask.gameObject.SetActive2(true);
            // Snaps the alpha to 0 at once, then fades it to 0.5 over one second. The true
            // argument makes both fades ignore the time scale.
            this.mGrayMask.CrossFadeAlpha(0.0f, 0f, true);
            this.mGrayMask.CrossFadeAlpha(0.5f, 1f, true);
        }

        private void AssitsInfo(ViewEntityModel model)
        {
            //关闭助攻
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData == null)
            {
                return;
            }
            // Both rows are hidden first so a row from an earlier death does not stay visible.
            // DoAssitsLogic turns a row back on only when it fills it.
            for (int i = 0; i < mAssistsObj.Length; i++)
            {
                mAssistsObj[i].SetActive2(false);
            }

            var list = model.OffensiveIds;
            int killer = model.LastAttacker;
            List<int> assistIds = new List<int>();
            // Every attacker id except the killer counts as an assist. For example, OffensiveIds
            // [7, 3, 9, 4] with LastAttacker 3 gives [7, 9, 4], and only 7 and 9 get rows.
            for (int i = 0, length = list.Count; i < length; i++)
            {
                int t = list[i];
                if (t != killer)
                {
                    assistIds.Add(t);
                }
            }
            // The killer block moves left whenever there is an assist id, even if no row ends up
            // shown.
            if (assistIds.Count > 0)
            {
                SetAssitsPos(true);
                int length = assistIds.Count > 2 ? 2 : assistIds.Count;
                for (int i=0;i< length;i++)
                {
                    SetAssitsInfo(i, assistIds[i]);
                }
            }
            else
            {
                SetAssitsPos(false);
            }
        }

        private void SetAssitsPos(bool isHaveassit)
        {
            if (isHaveassit)
            {
                // Moves the killer block to x = -332 to make room for the assist rows. Without
                // assists it sits at x = 180, and y stays 6.6 in both cases.
                mKillObj.transform.SetAnchoridPosition(new Vector3(-332.0f, 6.6f));
            }
            else
            {
                mKillObj.transform.SetAnchoridPosition(new Vector3(180f, 6.6f));
            }
        }

        private void SetAssitsInfo(int idx, int id)
        {
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData == null)
            {
                return;
            }

            var viewEntities = viewData.mViewEntities;
            ViewEntity entity;
            // Only a BattleHero found in mViewEntities fills a row. An unknown id or any other
            // type leaves the row hidden, as AssitsInfo left it.
            if (viewEntities.TryGetValue(id, out entity))
            {
                ViewEntityModel model = entity.Model;
                var type = entity.EntityType;
                switch (type)
                {
                    case VMConfig.EntityType.BattleHero:
                        DoAssitsLogic(idx, model);
                        break;
                    default:
                        break;
                }
            }
        }

        private void DoAssitsLogic(int idx, ViewEntityModel model)
        {
            // A hero id missing from the table leaves this assist row hidden.
            if (TBL.X_Hero.Data.map.ContainsKey(model.UiInfo.HeroId))
            {
                TBL.X_Hero.Data.Values heroValue = TBL.X_Hero.Data.map[model.UiInfo.HeroId];
                string heroName = UIGlobalFunction.Instance.GetHeroName(heroValue);

                // The match record may be missing, as on the killer path in
                // ShowResurrectionView.
                var recordInfo = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(model.Uid);
                string playerName = string.Empty;
                if (recordInfo != null)
                {
                    int pid = recordInfo.ID;
                    playerName = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetPlayerNameById(pid);
                }
                playerName = string.IsNullOrEmpty(playerName) ? mDefaultName : playerName;

                mAssistsObj[idx].SetActive2(true);
                mAssistsIcon[idx].sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)heroValue.id, 0);
                mAssistsPlayerName[idx].SetText( playerName );
                mAssistsHeroName[idx].SetText( heroName );
            }
        }

        public void ResetData()
        {
            // Zeroes both timers and hides the assist rows. It does not touch the killer texts,
            // the mask or haveShowDeadNoteUI.
            mCurReBornLeftTime = (float)LFixed.zero;
            mTimer1 = (float)LFixed.zero;

            for (int i = 0, length = mAssistsObj.Length; i < length; i++)
            {
                var go = mAssistsObj[i];
                go.SetActive2(false);
            }
        }

        public override void OnHide()
        {
            // Dispatches the revive command and clears the once-per-showing flag so the next death
            // fills the panel again. It also removes the timer handler added in OnShow.
            PanelEvents.notifier.DispatchCmd("ENTITY_PLAYER_REVIVE", null);
            haveShowDeadNoteUI = false;
            BattleTimer.TryRemoveLateTimerHandler(OnUpdate);
        }

        public override void OnDestroy()
        {
            // Runs before mGrayMask is set to null, because RemoveEvent reads it. Of all the
            // fields, only mTimeBg goes through TryDispose here.
            RemoveEvent();
            mapOutLines = null;
            this.mAssistsIcon = null;
            this.mAssistsNote = null;
            this.mAssistsHeroName = null;
            this.mAssistsPlayerName = null;
            this.mAssistsObj = null;

            this.mLeftTime = null;
            this.mResurectionNote = null;
            this.mKillerIcon = null;
            this.mKillerNote = null;
            this.mKillerHeroName = null;
            this.mKillerPlayerName = null;

            this.mAssitText1 = null;
            this.mAssitText2 = null;

            this.mKillObj = null;
            this.mGrayMask = null;

            mTimeBg = mTimeBg.TryDispose();
        }

        private GameViewData viewData;

        private GameObject mTimeBg;

        private float mCurReBornLeftTime;
        private float mTimer1;

        private bool mCanDragMainCamera;
        private bool haveShowDeadNoteUI;
        private bool mDispose = false;
        public override void Dispose()
        {
            // The mDispose flag makes a second Dispose call return at once.
            if (!mDispose)
            {
                this.mDispose = true;
            }
            else
            {
                return;
            }

            // OnHide runs first, so the revive command is dispatched and the timer handler removed
            // before the widgets are released. RemoveEvent also comes before mGrayMask is
            // disposed. Each field is then replaced by the value TryDispose returns.
            OnHide();
            RemoveEvent();
            mapOutLines = null;
            this.mAssistsIcon = mAssistsIcon.TryDispose();
            this.mAssistsNote = mAssistsNote.TryDispose();
            this.mAssistsHeroName = mAssistsHeroName.TryDispose();
            this.mAssistsPlayerName = mAssistsPlayerName.TryDispose();
            this.mAssistsObj = mAssistsObj.TryDispose();

            this.mLeftTime = this.mLeftTime.TryDispose();
            this.mResurectionNote = this.mResurectionNote.TryDispose();
            this.mKillerIcon = this.mKillerIcon.TryDispose();
            this.mKillerNote = this.mKillerNote.TryDispose();
            this.mKillerHeroName = this.mKillerHeroName.TryDispose();
            this.mKillerPlayerName = this.mKillerPlayerName.TryDispose();

            this.mAssitText1 = this.mAssitText1.TryDispose();
            this.mAssitText2 = this.mAssitText2.TryDispose();

            this.mKillObj = this.mKillObj.TryDispose();
            this.mGrayMask = this.mGrayMask.TryDispose();
        }

        public override void InitEvent()
        {
            
        }

        public override void OnBack()
        {
            
        }

        public override void OnShow()
        {
            // Pairs with the removal in OnHide. Without it, OnUpdate never runs, so neither the
            // countdown nor the self-hide happens.
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(this.OnUpdate);
        }

        public override void Update()
        {
            
        }
    }
}
