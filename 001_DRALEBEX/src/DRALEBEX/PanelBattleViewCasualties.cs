/*
 * Turns battle death messages into kill notes shown one at a time in the battle panel's kill-info
 * area. ShowCasualtiesNote fills a pooled item with the attacker, victim, assists and a
 * priority-chosen X_KillNote text. When a whole team dies within a reset window it also builds a
 * team-wipe item, and both go into mReadyQueue. While the panel is shown, a LateTimer update
 * handler dequeues an item only when none is on screen, animates it in, plays its audio and
 * schedules HideKillNote, whose scale-out returns the item to the pool. Nothing appears until
 * OnShow registers that handler, and Dispose or OnDestroy removes the handler and the timers.
 */
namespace DRALEBEX
{
    using TBL;
    using DG.Tweening;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using X_Hero = TBL.X_Hero;
    using X_KillNote = TBL.X_KillNote;

    /// <summary>
    /// A plain IDisposable helper, not a MonoBehaviour. All its UI comes from the parent view's
    /// hierarchy and its timers live on BattleTimer, so teardown runs through Dispose or OnDestroy
    /// rather than through Unity.
    /// </summary>
    public class PanelBattleViewCasualties : IDisposable
    {
        private PanelBattleView mParentView;
        private GameObject mItem;
        private GameObject mItemContainer;
        /// <summary>
        /// Pool of note GameObjects built by CreateItem. Every Get runs RsetItem, so callers always
        /// receive an item with its parts hidden and its flags cleared, and SetItemInvisible puts
        /// items back.
        /// </summary>
        private XPool<GameObject> mItemPool;
        private Queue<CasualtiesItem> mUpdateQueue;
        /// <summary>
        /// Items waiting to be shown, in arrival order. ShowKillNote takes one at a time, so a
        /// burst of deaths is shown in sequence rather than stacked.
        /// </summary>
        private Queue<CasualtiesItem> mReadyQueue;
        private GameObject mNoteTextBackEffect;
        private CanvasGroup mCanvasGroupmNoteText;
        private GameObject mNoteTextObj;
        /// <summary>
        /// The note now on screen. While it is non-null, ShowKillNote will not dequeue another;
        /// SetItemInvisible clears it.
        /// </summary>
        private CasualtiesItem mCurKillNote;
        private MAudio mNoteAudio;
        /// <summary>
        /// Hero uids credited with assists on the latest death. AssitsInfo rebuilds it and
        /// SetAssitsInfo reads it by index.
        /// </summary>
        private List<int> mAssistsId = new List<int>();
        private HeroUiInfo mLastDeadMsgHeroUIInfo;
        /// <summary>
        /// The delegate registered with LateTimer, kept so that the same instance can be removed
        /// later. Null means no handler is registered.
        /// </summary>
        private Func<float, bool> mUpdate;
        /// <summary>
        /// Lazily created cache of multi-kill sprites, keyed by the clamped kill count.
        /// </summary>
        private Dictionary<int, Sprite> mMultiKillIcons;
        private const string multi_kill_icon_name = "kill_prompt_";
        private CasualtiesItem mShowMultiKillItem;
        private Sequence mShowMultiKillSeq;
        /// <summary>
        /// True until a hero death reaches a type 0 row in GetNoteId; ResetData sets it back.
        /// </summary>
        private bool mKillFirstEnemy = true;
        /// <summary>
        /// Uids of own-team entities that died since the first death of the current window. A uid
        /// is never added twice.
        /// </summary>
        private List<int> mMyTeamDeadList = new List<int>();
        private List<int> mOtherTeamDeadList = new List<int>();
        /// <summary>
        /// Window length passed to LateTimer.SetTimeout when a team's first death is recorded. It
        /// is read once, when the object is built.
        /// </summary>
        private int mAllKillResetTime = E_ConstantValue.GetIntValue(0x834);
        /// <summary>
        /// Set by the first Dispose so that later calls return at once.
        /// </summary>
        private bool mDispose;

        /// <summary>
        /// Init looks up child objects through mParentView, so the view must be stored before Init
        /// runs.
        /// </summary>
        public PanelBattleViewCasualties(PanelBattleView view)
        {
            this.mParentView = view;
            this.Init();
        }

        private void AddEvent()
        {
        }

        /// <summary>
        /// Records the victim in its team's death list and queues a team-wipe note when that list
        /// reaches FriendlyArmyCount. Example with FriendlyArmyCount 3: the first enemy death
        /// starts the reset timer, two more distinct enemy deaths before it fires bring the count
        /// to 3, the list is cleared, the timer is cancelled and a note is queued. If the timer
        /// fires first, the list empties and counting starts over. A count of 1 would make every
        /// death a wipe, so that case is skipped entirely.
        /// </summary>
        private void AllKillItem(DeadMsg deadMsg)
        {
            if (deadMsg != null)
            {
                if (SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount != 1)
                {
                    GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
                    if (viewData != null)
                    {
                        ViewEntity entity = viewData.GetViewEntity(deadMsg.DeaderID);
                        if (entity != null)
                        {
                            ViewEntityModel model = entity.Model;
                            if (model.IsMyTeamate())
                            {
                                // A second death message for the same uid within the window is not
                                // counted again.
                                if (!this.mMyTeamDeadList.Contains(model.Uid))
                                {
                                    // Only the first death of a window starts the timer, so the
                                    // window is measured from that death and later deaths do not
                                    // extend it. Removing any pending callback first means only
                                    // one reset timer per team is ever pending.
                                    if (this.mMyTeamDeadList.Count == 0)
                                    {
                                        BattleTimer.TryRemoveLateTimerTimeOut(new Action<TimeoutInfo>(this.ResetMyTeamAllDeadRecord));
                                        SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(new Action<TimeoutInfo>(this.ResetMyTeamAllDeadRecord), (float) this.mAllKillResetTime);
                                    }
                                    this.mMyTeamDeadList.Add(model.Uid);
                                }
                            }
                            else if (!this.mOtherTeamDeadList.Contains(model.Uid))
                            {
                                if (this.mOtherTeamDeadList.Count == 0)
                                {
                                    BattleTimer.TryRemoveLateTimerTimeOut(new Action<TimeoutInfo>(this.ResetOtherTeamAllDeadRecord));
                                    SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(new Action<TimeoutInfo>(this.ResetOtherTeamAllDeadRecord), (float) this.mAllKillResetTime);
                                }
                                this.mOtherTeamDeadList.Add(model.Uid);
                            }
                            bool teamWiped = false;
                            bool myTeamWiped = false;
                            // Clearing the list and cancelling its timer here makes the next wipe
                            // count start from zero.
                            if (this.mMyTeamDeadList.Count >= SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount)
                            {
                                BattleTimer.TryRemoveLateTimerTimeOut(new Action<TimeoutInfo>(this.ResetMyTeamAllDeadRecord));
                                this.mMyTeamDeadList.Clear();
                                teamWiped = true;
                                myTeamWiped = true;
                            }
                            // When both teams hit the count on the same death, this block runs
                            // last and myTeamWiped ends false, so only one wipe note is made.
                            if (this.mOtherTeamDeadList.Count >= SimpleSingleton<DataManager>.Instance.GlobalData.FriendlyArmyCount)
                            {
                                BattleTimer.TryRemoveLateTimerTimeOut(new Action<TimeoutInfo>(this.ResetOtherTeamAllDeadRecord));
                                this.mOtherTeamDeadList.Clear();
                                teamWiped = true;
                                myTeamWiped = false;
                            }
                            if (teamWiped)
                            {
                                // The wipe note is a separate pooled item. It is queued after the
                                // kill note that InitItem already queued for the same death, so it
                                // is shown right after that note.
                                GameObject noteObj = this.mItemPool.Get();
                                CasualtiesItem component = noteObj.GetComponent<CasualtiesItem>();
                                // myTeamWiped true means my team was wiped, so the note is styled as the
                                // other team's success and IsMyTeam is false.
                                component.IsMyTeam = !myTeamWiped;
                                Vector3 one = Vector3.one;
                                Vector3 zero = Vector3.zero;
                                // Exactly one of the two wipe backgrounds is scaled up; the other
                                // stays at the zero scale that RsetItem set.
                                component.AllKillOtherTeamNoteBg.transform.localScale = myTeamWiped ? one : zero;
                                component.AllKillMyTeamNoteBg.transform.localScale = !myTeamWiped ? one : zero;
                                component.mKillNoteText.SetColor(myTeamWiped ? 0xFFA7B1FFu : 0xB0D0FBFFu);
                                component.mKillNoteText.transform.localScale = one;
                                // This flag makes ShowItemAniamtion and HideKillNote skip their
                                // particle effects for this item.
                                component.IsTeamerAllBeKilled = true;
                                this.AddAllKillNote(component, noteObj);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a team-wipe item from the X_KillNote row of type 5 and queues it. The loop does
        /// not stop at a match, so if several rows have type 5 the last one wins. If there is none,
        /// both ids stay 0.
        /// </summary>
        private void AddAllKillNote(CasualtiesItem item, GameObject obj)
        {
            int note_id = 0;
            int audio_id = 0;
            List<X_KillNote.Data.Values> list = X_KillNote.Data.list;
            for (int j = 0; j < list.Count; j++)
            {
                X_KillNote.Data.Values values2 = list[j];
                if (values2.type == 5)
                {
                    note_id = values2.note_id;
                    audio_id = values2.audio_id;
                }
            }
            // Both sizes are larger than the 28 that RsetItem sets: Steam UI mode uses 40, every
            // other mode 50.
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                item.mKillNoteText.fontSize = 40;
            }
            else
            {
                item.mKillNoteText.fontSize = 50;
            }
            item.mKillNoteText.SetTextById(note_id);
            item.AuidoId = audio_id;
            obj.transform.SetParent(this.mItemContainer.transform);
            item.rectTrans.SetAnchoredPos(Vector2.zero);
            this.mReadyQueue.Enqueue(item);
        }

        /// <summary>
        /// The ordinary kill note is built and queued before the wipe check, so it precedes any
        /// wipe note the same death triggers. With a null pool, as after OnDestroy, nothing
        /// happens.
        /// </summary>
        private void Add(DeadMsg deadMsg)
        {
            if ((this.mItemPool != null) && (deadMsg != null))
            {
                this.InitItem(deadMsg);
                this.AllKillItem(deadMsg);
            }
        }

        /// <summary>
        /// Collects assisters from the victim's OffensiveIds. An id counts only if it is still in
        /// mViewEntities, belongs to a hero and differs from LastAttacker, and a negative
        /// LastAttacker yields no assists at all. Example: OffensiveIds [7, 9, 12] with
        /// LastAttacker 9, where 12 is not a hero, gives [7]. A repeated id is added once per
        /// occurrence. The list is stored in the field before SetAndExeOnInit runs, because
        /// SetAssitsInfo reads it by index.
        /// </summary>
        private void AssitsInfo(CasualtiesItem item, ViewEntityModel model)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                XDictionary<int, ViewEntity> mViewEntities = viewData.mViewEntities;
                ViewEntity entity;
                List<int> offensiveIds = model.OffensiveIds;
                int lastAttacker = model.LastAttacker;
                this.mAssistsId = new List<int>();
                int index = 0;
                int count = offensiveIds.Count;
                while (index < count)
                {
                    int attackerId = offensiveIds[index];
                    if ((mViewEntities.TryGetValue(attackerId, out entity) && ((lastAttacker >= 0) && (attackerId != lastAttacker))) && (entity.Model.EntityType == EntityType.EntityType_Hero))
                    {
                        this.mAssistsId.Add(attackerId);
                    }
                    index++;
                }
                if (this.mAssistsId != null)
                {
                    int assistCount = this.mAssistsId.Count;
                    // The assist row is hidden by zero scale when nobody assisted.
                    item.AssistNoteObj.transform.localScale = (assistCount <= 0) ? Vector3.zero : Vector3.one;
                    MultplyItem mItemPool = item.AssistItemCreater;
                    if (null != mItemPool)
                    {
                        // assistCount is passed on, and SetAssitsInfo is run with an index, which
                        // it uses to read mAssistsId.
                        mItemPool.SetAndExeOnInit(assistCount, new UnityAction<Transform, int>(this.SetAssitsInfo));
                    }
                }
            }
        }

        /// <summary>
        /// Pool factory. It clones the template found at KillInfo/Item and activates the clone and
        /// every descendant, so the children are active whatever their state in the template.
        /// </summary>
        private GameObject CreateItem()
        {
            GameObject rootObject = null;
            rootObject = UnityEngine.Object.Instantiate<GameObject>(this.mItem);
            rootObject.gameObject.SetActive(true);
            this.SetGameObjectActiveRecursively(rootObject, true);
            return rootObject;
        }

        /// <summary>
        /// Called only from Dispose. It ends the multi-kill sequence and releases the item
        /// reference and the cached sprites.
        /// </summary>
        private void DisposeMultiKillRes()
        {
            this.mShowMultiKillSeq = this.mShowMultiKillSeq.TryDispose<Sequence>();
            this.mShowMultiKillItem = this.mShowMultiKillItem.TryDispose<CasualtiesItem>();
            this.mMultiKillIcons = this.mMultiKillIcons.TryDispose<Dictionary<int, Sprite>>();
        }

        /// <summary>
        /// Loads the sprite named kill_prompt_ followed by the index from the multi-kill icon atlas
        /// on first request and caches it, so each index is loaded only once.
        /// </summary>
        private Sprite GetMultiKillIcons(int index)
        {
            if (this.mMultiKillIcons == null)
            {
                this.mMultiKillIcons = new Dictionary<int, Sprite>();
            }
            Sprite sprite = null;
            if (!this.mMultiKillIcons.TryGetValue(index, out sprite))
            {
                sprite = UIGlobalFunction.Instance.GetSpriteByName(UIPanelPrefabPathConfig.UI_MULTI_KILL_ICON, "kill_prompt_" + index, true);
                this.mMultiKillIcons.Add(index, sprite);
            }
            return sprite;
        }

        /// <summary>
        /// Hides the whole kill-info container without touching the queue or the timers. While the
        /// update handler stays registered, queued notes keep being processed behind it.
        /// </summary>
        public void HideNote()
        {
            if (((null != this.mItemContainer) && this.mItemContainer.activeSelf) && this.mItemContainer.gameObject.activeSelf)
            {
                this.mItemContainer.SetActive2(false);
            }
        }

        /// <summary>
        /// Timer callback scheduled by ShowKillNote. It stops the item's effects and plays the
        /// team-coloured hide effect, except for team-wipe notes. It then shrinks the Y scale to 0
        /// over 0.3 s after a 0.1 s delay, and SetItemInvisible runs on completion. DOKill first
        /// stops any show tween still running, so the two tweens never compete for the scale.
        /// </summary>
        private void HideKillNote(TimeoutInfo f)
        {
            if (this.mCurKillNote != null)
            {
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(this.mCurKillNote.gameObject.transform);
                eUIEffectType type = eUIEffectType.PanelBattleMyTeamKillNoteHideEffect;
                if (!this.mCurKillNote.IsMyTeam)
                {
                    type = eUIEffectType.PanelBattleOhterTeamKillNoteHideEffect;
                }
                if (!this.mCurKillNote.IsTeamerAllBeKilled)
                {
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(type, this.mCurKillNote.gameObject.transform, new Vector3(), new Vector3(), new Vector3(), string.Empty, true, false, true);
                }
                Transform mCurKillNote = this.mCurKillNote.transform;
                mCurKillNote.DOKill(false);
                mCurKillNote.DOScaleY(0f, 0.3f).OnComplete(new TweenCallback(this.SetItemInvisible)).SetDelay(0.1f);
            }
        }

        /// <summary>
        /// Creating the pool before the template lookup works because CreateItem reads mItem only
        /// when Get first runs. InitComponent reads mItem, so it must come after the FindChildObj
        /// calls.
        /// </summary>
        private void Init()
        {
            this.mItemPool = new XPool<GameObject>(new Func<GameObject>(this.CreateItem));
            this.mItemPool.mGetHandler = new Action<GameObject>(this.RsetItem);
            this.mUpdateQueue = new Queue<CasualtiesItem>();
            this.mReadyQueue = new Queue<CasualtiesItem>();
            this.mItem = this.mParentView.FindChildObj("KillInfo/Item");
            this.mItemContainer = this.mParentView.FindChildObj("KillInfo");
            this.mNoteTextBackEffect = this.mParentView.FindChildObj("Note/Success");
            this.mCanvasGroupmNoteText = this.mParentView.GetChildUIScript<CanvasGroup>("Note/Text");
            this.mNoteTextObj = this.mParentView.FindChildObj("Note");
            this.AddEvent();
            this.InitComponent();
        }

        /// <summary>
        /// Sets the shared texts on the template, so every clone CreateItem makes afterwards starts
        /// with them.
        /// </summary>
        private void InitComponent()
        {
            CasualtiesItem component = this.mItem.GetComponent<CasualtiesItem>();
            component.mKillNoteText.SetTextByUpperChar(30058, false);
            component.AssistNote.SetTextByUpperChar(30059, false);
        }

        /// <summary>
        /// Builds an ordinary kill note. The attacker side comes first because it sets IsMyTeam and
        /// the border sprites for both heads; the victim (with its assists) follows, then the note
        /// text and audio id. If an entity is missing from the view data, its parts keep the hidden
        /// state from RsetItem, but the item is still queued.
        /// </summary>
        private void InitItem(DeadMsg deadMsg)
        {
            if (deadMsg != null)
            {
                GameObject item = this.mItemPool.Get();
                CasualtiesItem component = item.GetComponent<CasualtiesItem>();
                this.SetAttackerData(component, deadMsg);
                this.SetDefenderData(component, deadMsg);
                this.SetKillNoteMsg(component, deadMsg);
                this.mReadyQueue.Enqueue(component);
            }
        }

        /// <summary>
        /// Cancels every LateTimer callback this class schedules, so none is left pending after
        /// teardown.
        /// </summary>
        private void RemoveEvent()
        {
            BattleTimer.TryRemoveLateTimerTimeOut(new Action<TimeoutInfo>(this.HideKillNote));
            BattleTimer.TryRemoveLateTimerTimeOut(new Action<TimeoutInfo>(this.ResetMyTeamAllDeadRecord));
            BattleTimer.TryRemoveLateTimerTimeOut(new Action<TimeoutInfo>(this.ResetOtherTeamAllDeadRecord));
        }

        private void RemoveUpdate()
        {
            this.SetUpdate(false);
        }

        /// <summary>
        /// Timer callback that ends my team's wipe window by forgetting its recorded deaths.
        /// </summary>
        private void ResetMyTeamAllDeadRecord(TimeoutInfo t)
        {
            this.mMyTeamDeadList.Clear();
        }

        /// <summary>
        /// Timer callback that ends the other team's wipe window by forgetting its recorded deaths.
        /// </summary>
        private void ResetOtherTeamAllDeadRecord(TimeoutInfo t)
        {
            this.mOtherTeamDeadList.Clear();
        }

        /// <summary>
        /// Pool get handler. It hides every part by zero scale, restores the font size 28 and
        /// clears both flags. It also re-parents the item to the container and collapses it to Y
        /// scale 0, so a reused item carries none of the visibility, wipe or team state of its
        /// previous use.
        /// </summary>
        private void RsetItem(GameObject ret)
        {
            CasualtiesItem component = ret.GetComponent<CasualtiesItem>();
            component.TeamerKillNoteBg.transform.localScale = Vector3.zero;
            component.OtherTeamerKillNoteBg.transform.localScale = Vector3.zero;
            component.AllKillMyTeamNoteBg.transform.localScale = Vector3.zero;
            component.AllKillOtherTeamNoteBg.transform.localScale = Vector3.zero;
            component.mAttackerIcon.gameObject.transform.localScale = Vector3.zero;
            component.mDefenderIcon.gameObject.transform.localScale = Vector3.zero;
            component.mAttakerBorder.gameObject.transform.localScale = Vector3.zero;
            component.mDefenderBorder.gameObject.transform.localScale = Vector3.zero;
            component.mKillNoteText.gameObject.transform.localScale = Vector3.zero;
            component.mKillNoteText.fontSize = 0x1c;
            component.AssistNoteObj.transform.localScale = Vector3.zero;
            component.IsTeamerAllBeKilled = false;
            component.IsMyTeam = false;
            component.transform.SetParent(this.mItemContainer.transform);
            component.transform.localScale = new Vector3(1f, 0f, 1f);
            component.GetComponent<RectTransform>().SetAnchoredPos(Vector2.zero);
        }

        /// <summary>
        /// Timers and the update handler are removed before references are nulled, because their
        /// callbacks read these fields.
        /// </summary>
        public void OnDestroy()
        {
            this.RemoveEvent();
            this.RemoveUpdate();
            if (null != this.mCanvasGroupmNoteText)
            {
                this.mCanvasGroupmNoteText.DOKill(false);
            }
            this.mParentView = null;
            this.mItem = null;
            this.mItemContainer = null;
            this.mItemPool = null;
            this.mUpdateQueue = null;
            this.mReadyQueue = null;
            this.mCanvasGroupmNoteText = null;
            this.mNoteTextObj = null;
            this.mNoteAudio.DoDestroy();
        }

        /// <summary>
        /// Stops dequeuing. Queued items wait until OnShow, while a note already on screen still
        /// hides through its pending timer.
        /// </summary>
        public void OnHide()
        {
            this.SetUpdate(false);
        }

        /// <summary>
        /// Registers the update handler. Notes can queue up before this, but none is shown until it
        /// runs.
        /// </summary>
        public void OnShow()
        {
            this.SetUpdate(true);
        }

        public void RemoveHandleOnDeatroy()
        {
        }

        /// <summary>
        /// Re-arms the first-kill note, so the next hero death can again match a type 0 row.
        /// </summary>
        public void ResetData()
        {
            this.mKillFirstEnemy = true;
        }

        /// <summary>
        /// Callback from SetAndExeOnInit for each assist child; index must be below
        /// mAssistsId.Count. It puts the hero head on the child's Image and sets a blue border for
        /// teammates or a red one otherwise. Heroes missing from X_Hero are left unchanged.
        /// </summary>
        private void SetAssitsInfo(Transform tran, int index)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                int key = this.mAssistsId[index];
                XDictionary<int, ViewEntity> mViewEntities = viewData.mViewEntities;
                ViewEntity entity;
                if (mViewEntities.TryGetValue(key, out entity))
                {
                    ViewEntityModel model = entity.Model;
                    if (X_Hero.Data.map.ContainsKey(model.UiInfo.HeroId))
                    {
                        tran.GetComponent<Image>().sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint) model.UiInfo.HeroId, 0);
                        string spriteName = "battle_head_red";
                        if (entity.Model.IsMyTeamate())
                        {
                            spriteName = "battle_head_blue";
                        }
                        Sprite sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, spriteName);
                        tran.gameObject.GetChildUIScript<Image>("Image").sprite = sprite;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the attacker head, border and note text and picks the colour scheme from the
        /// attacker's side. A teammate gets the team background, a blue attacker border and a red
        /// victim border; anyone else gets the opposite. The IsMyTeam value set here later selects
        /// the show and hide effects.
        /// </summary>
        private void SetAttackerData(CasualtiesItem item, DeadMsg deadMsg)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                ViewEntity entity = viewData.GetViewEntity(deadMsg.AttackerID);
                if (entity != null)
                {
                    ViewEntityModel model = entity.Model;
                    item.mKillNoteText.transform.localScale = Vector3.one;
                    item.mAttackerIcon.transform.localScale = Vector3.one;
                    item.mAttakerBorder.transform.localScale = Vector3.one;
                    if (model.IsMyTeamate())
                    {
                        item.IsMyTeam = true;
                        item.TeamerKillNoteBg.transform.localScale = Vector3.one;
                        item.mAttakerBorder.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "battle_head_blue");
                        item.mDefenderBorder.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "battle_head_red");
                    }
                    else
                    {
                        item.IsMyTeam = false;
                        item.OtherTeamerKillNoteBg.transform.localScale = Vector3.one;
                        item.mAttakerBorder.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "battle_head_red");
                        item.mDefenderBorder.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "battle_head_blue");
                    }
                    int heroId = model.UiInfo.HeroId;
                    item.mAttackerIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint) heroId, 0);
                }
            }
        }

        /// <summary>
        /// Fills the victim's head according to entity type. Monsters, AI and robots use the icon
        /// name from the X_Hero row, while heroes load by id. Example: a robot whose icon name is n
        /// gets n_1 on my team and n_2 otherwise. If the hero id is not in X_Hero, or the type is
        /// none of these four, the head is shown with whatever sprite it already holds.
        /// </summary>
        private void SetDefenderData(CasualtiesItem item, DeadMsg deadMsg)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                ViewEntity entity = viewData.GetViewEntity(deadMsg.DeaderID);
                if (entity != null)
                {
                    string str;
                    item.mDefenderIcon.transform.localScale = Vector3.one;
                    item.mDefenderBorder.transform.localScale = Vector3.one;
                    ViewEntityModel model = entity.Model;
                    // Assists are filled before the X_Hero check, so they show even when the
                    // victim's icon cannot be resolved.
                    this.SetAssistantInfo(item, model);
                    int heroId = model.UiInfo.HeroId;
                    if (X_Hero.Data.map.ContainsKey(heroId))
                    {
                        X_Hero.Data.Values values = X_Hero.Data.map[heroId];
                        str = values.icon;
                        switch (model.EntityType)
                        {
                            case EntityType.EntityType_Monster:
                            case EntityType.EntityType_AI:
                                item.mDefenderIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByHeadIconName(str);
                                break;

                            case EntityType.EntityType_Robot:
                                if (model.IsMyTeamate())
                                {
                                    str = str + "_1";
                                }
                                else
                                {
                                    str = str + "_2";
                                }
                                item.mDefenderIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByHeadIconName(str);
                                break;

                            case EntityType.EntityType_Hero:
                                item.mDefenderIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint) heroId, 0);
                                break;
                        }
                    }
                }
            }
        }

        private void SetAssistantInfo(CasualtiesItem item, ViewEntityModel deadMsgModel)
        {
            this.AssitsInfo(item, deadMsgModel);
        }

        /// <summary>
        /// Depth-first walk that gives every descendant the same active state; a null root is
        /// ignored.
        /// </summary>
        private void SetGameObjectActiveRecursively(GameObject rootObject, bool isActive)
        {
            if (!(rootObject == null))
            {
                rootObject.SetActive(isActive);
                Transform transform = rootObject.transform;
                if (transform.childCount != 0)
                {
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        Transform child = transform.GetChild(i);
                        this.SetGameObjectActiveRecursively(child.gameObject, isActive);
                    }
                }
            }
        }

        /// <summary>
        /// Completion callback of the hide tween. It stops effects on the item and on its victim
        /// head, hides the item and returns it to the pool. Clearing mCurKillNote is what lets
        /// ShowKillNote take the next queued item.
        /// </summary>
        private void SetItemInvisible()
        {
            if (null != this.mCurKillNote)
            {
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(this.mCurKillNote.gameObject.transform);
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(this.mCurKillNote.mDefenderIcon.transform);
                this.mCurKillNote.transform.localScale = Vector3.zero;
                this.mItemPool.Put(this.mCurKillNote.gameObject);
                this.mCurKillNote = null;
            }
        }

        /// <summary>
        /// When the attacker has a match record, the text is reset to white and GetNoteId chooses
        /// the note; otherwise the type 4 row is used directly. The text goes through
        /// SetTextByUpperChar, whereas the wipe note uses SetTextById.
        /// </summary>
        private void SetKillNoteMsg(CasualtiesItem item, DeadMsg deadMsg)
        {
            if (((null != item) && (null != item.mKillNoteText)) && (deadMsg != null))
            {
                int note_id = 0;
                int audio_id = 0;
                MatchHeroInfo.Record matchHeroInfoByUid = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(deadMsg.AttackerID);
                if (matchHeroInfoByUid != null)
                {
                    item.mKillNoteText.color = Color.white;
                    this.GetNoteId(ref note_id, ref audio_id, deadMsg);
                }
                else
                {
                    List<X_KillNote.Data.Values> list = X_KillNote.Data.list;
                    X_KillNote.Data.Values values3 = list.Find(killNoteItem => killNoteItem.type == 4);
                    note_id = values3.note_id;
                    audio_id = values3.audio_id;
                }
                item.mKillNoteText.SetTextByUpperChar(note_id, false);
                item.AuidoId = audio_id;
            }
        }

        /// <summary>
        /// Clamps the self multi-kill count to the five icons: 3 gives kill_prompt_3, while 5, 6 or
        /// more all give kill_prompt_5. A count of 0 or less shows nothing.
        /// </summary>
        private void SetMyMultiKillInfo(CasualtiesItem item, DeadMsg deadMsg)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if ((viewData != null) && (deadMsg.SelfMultiKillCount > 0))
            {
                int index = (deadMsg.SelfMultiKillCount >= 5) ? 5 : deadMsg.SelfMultiKillCount;
                item.mMultiKillIcon.sprite = this.GetMultiKillIcons(index);
                this.ShowMyMultiKillEffect(item);
            }
        }

        /// <summary>
        /// Existing tweens are killed and the Y scale is set to 0, then the item grows to full
        /// height over 0.3 s after a 0.5 s delay. The team-coloured show effect, and the effect on
        /// the victim's head offset 40 units to the right, are skipped for team-wipe notes.
        /// </summary>
        private void ShowItemAniamtion(CasualtiesItem item)
        {
            GameObject gameObject = item.gameObject;
            gameObject.transform.DOKill(false);
            gameObject.transform.localScale = new Vector3(1f, 0f, 1f);
            gameObject.transform.DOScaleY(0f, 0f);
            gameObject.transform.DOScaleY(1f, 0.3f).SetDelay(0.5f);
            eUIEffectType type = eUIEffectType.PanelBattleMyTeamKillNoteShowEffect;
            if (!item.IsMyTeam)
            {
                type = eUIEffectType.PanelBattleOhterTeamKillNoteShowEffect;
            }
            if (!item.IsTeamerAllBeKilled)
            {
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(type, gameObject.transform, new Vector3(), new Vector3(), new Vector3(), string.Empty, true, false, true);
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelBattleKilledPlayerEffect, item.mDefenderIcon.transform, (40f * Vector3.right), new Vector3(), new Vector3(), string.Empty, true, false, true);
            }
        }

        /// <summary>
        /// Runs on every update tick. It shows at most one item, and only when no note is current,
        /// so notes appear one after another. The hide timer is scheduled only when LateTimer
        /// exists, but the item becomes current either way. The item's audio id plays on
        /// GameLogic's transform as the note appears.
        /// </summary>
        private void ShowKillNote()
        {
            if ((null == this.mCurKillNote) && ((this.mReadyQueue != null) && (this.mReadyQueue.Count > 0)))
            {
                CasualtiesItem item = this.mReadyQueue.Dequeue();
                if (null != item)
                {
                    this.mCurKillNote = item;
                    this.ShowItemAniamtion(item);
                    if (SimpleSingleton<BattleTimer>.Instance.LateTimer != null)
                    {
                        SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(new Action<TimeoutInfo>(this.HideKillNote), 2f);
                    }
                    SimpleSingleton<MAudioManager>.Instance.Play(item.AuidoId, GameLogic.Instance.transform, null);
                }
            }
        }

        /// <summary>
        /// Reactivates the container only when it is inactive.
        /// </summary>
        public void ShowNote()
        {
            if (((null != this.mItemContainer) && !this.mItemContainer.activeSelf) && !this.mItemContainer.gameObject.activeSelf)
            {
                this.mItemContainer.SetActive2(true);
            }
        }

        /// <summary>
        /// Any earlier sequence is killed first, so only the newest multi-kill animation runs.
        /// Alpha and scale are reset because a previous fade leaves the icon transparent. The
        /// sequence scales the icon to twice its size over 0.25 s, waits 1 s, fades it out over 0.5
        /// s and then calls HideMyMultiKillEffect.
        /// </summary>
        private void ShowMyMultiKillEffect(CasualtiesItem item)
        {
            if (this.mShowMultiKillSeq != null)
            {
                this.mShowMultiKillSeq.Kill(false);
            }
            Color color = item.mMultiKillIcon.color;
            color.a = 1f;
            item.mMultiKillIcon.color = color;
            item.mMultiKillIcon.transform.localScale = Vector3.one;
            item.MyMultiKillInfo.transform.localScale = Vector3.one;
            Sequence s = DOTween.Sequence();
            s.Append(item.mMultiKillIcon.transform.DOScale((Vector3) (Vector3.one * 2f), 0.25f));
            s.Append(item.mMultiKillIcon.DOFade(0f, 0.5f).SetDelay(1f));
            s.AppendCallback(new TweenCallback(this.HideMyMultiKillEffect));
            this.mShowMultiKillSeq = s;
            this.mShowMultiKillItem = item;
        }

        /// <summary>
        /// Collapses the multi-kill panel of the item that started the sequence and clears both
        /// references, so the next call starts fresh.
        /// </summary>
        private void HideMyMultiKillEffect()
        {
            if (this.mShowMultiKillItem != null)
            {
                this.mShowMultiKillItem.MyMultiKillInfo.transform.localScale = Vector3.zero;
                this.mShowMultiKillItem = null;
            }
            this.mShowMultiKillSeq = null;
        }

        /// <summary>
        /// Public entry point for each death message. It only queues notes; they appear later
        /// through the update handler.
        /// </summary>
        public void ShowCasualtiesNote(DeadMsg deadMsg)
        {
            this.Add(deadMsg);
        }

        /// <summary>
        /// Drives ShowKillNote from the LateTimer update handler and returns false on every tick.
        /// </summary>
        private bool Update(float t)
        {
            this.ShowKillNote();
            return false;
        }

        /// <summary>
        /// Adding never registers twice, because the handler is only created when mUpdate is null.
        /// Removal skips the timer call when the BattleTimer singleton is gone but still clears
        /// mUpdate, so a later OnShow registers again.
        /// </summary>
        private void SetUpdate(bool add)
        {
            if (add)
            {
                if (this.mUpdate == null)
                {
                    this.mUpdate = new Func<float, bool>(this.Update);
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(this.mUpdate);
                }
            }
            else
            {
                if (SimpleSingleton<BattleTimer>.HasInstance() && (this.mUpdate != null))
                {
                    BattleTimer.TryRemoveLateTimerHandler(this.mUpdate);
                }
                this.mUpdate = null;
            }
        }

        /// <summary>
        /// Keeps the candidate when its priority is less than or equal to the best so far. The
        /// smallest priority value therefore wins, and on a tie the row seen later replaces the
        /// earlier one. Example: starting from 2147483647, a row with priority 10 is taken, a row
        /// with 5 replaces it, and a row with 8 is then ignored.
        /// </summary>
        private void GetConfigData(X_KillNote.Data.Values data, ref int priorsity, ref X_KillNote.Data.Values configData)
        {
            if (priorsity >= data.priority)
            {
                configData = data;
                priorsity = data.priority;
            }
        }

        /// <summary>
        /// Picks the note for a death by scanning X_KillNote and keeping the matching row with the
        /// lowest priority value. A non-hero victim considers only the type 4 row. For a hero
        /// victim: type 0 matches once per ResetData, type 1 needs MultiplyKillCount equal to
        /// kill_count, type 2 needs ContinueKillCount of at least kill_count, type 3 needs
        /// Shutdown, and type 4 always matches. If the victim is missing from the view data, noteId
        /// and audioId keep their incoming values.
        /// </summary>
        private void GetNoteId(ref int noteId, ref int audioId, DeadMsg deadMsg)
        {
            int bestPriority = 0x7fffffff;
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                if (deadMsg != null)
                {
                    X_KillNote.Data.Values configData = null;
                    List<X_KillNote.Data.Values> list = X_KillNote.Data.list;
                    ViewEntity entity = viewData.GetViewEntity(deadMsg.DeaderID);
                    if (entity != null)
                    {
                        if (entity.Model.EntityType != EntityType.EntityType_Hero)
                        {
                            X_KillNote.Data.Values values = list.Find(item => item.type == 4);
                            this.GetConfigData(values, ref bestPriority, ref configData);
                        }
                        else
                        {
                            int count = list.Count;
                            for (int index = 0; index < count; index++)
                            {
                                X_KillNote.Data.Values row = list[index];
                                switch (row.type)
                                {
                                    case 0:
                                        // The flag is cleared at the first type 0 row even if
                                        // another row wins on priority, so only the first type 0
                                        // row can ever match.
                                        if (this.mKillFirstEnemy)
                                        {
                                            this.mKillFirstEnemy = false;
                                            this.GetConfigData(row, ref bestPriority, ref configData);
                                        }
                                        break;

                                    case 1:
                                        if (deadMsg.MultiplyKillCount == row.kill_count)
                                        {
                                            this.GetConfigData(row, ref bestPriority, ref configData);
                                        }
                                        break;

                                    case 2:
                                        // Example: rows with kill_count 3 and 5 both match a
                                        // ContinueKillCount of 6, and priority decides between
                                        // them.
                                        if (deadMsg.ContinueKillCount >= row.kill_count)
                                        {
                                            this.GetConfigData(row, ref bestPriority, ref configData);
                                        }
                                        break;

                                    case 3:
                                        if (deadMsg.Shutdown)
                                        {
                                            this.GetConfigData(row, ref bestPriority, ref configData);
                                        }
                                        break;

                                    case 4:
                                        this.GetConfigData(row, ref bestPriority, ref configData);
                                        break;
                                }
                            }
                        }
                        noteId = configData.note_id;
                        audioId = configData.audio_id;
                    }
                }
            }
        }

        /// <summary>
        /// Guarded by mDispose, so repeated calls do nothing. Timers and the update handler are
        /// removed first, since their callbacks read the fields released afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.mDispose)
            {
                this.mDispose = true;
                this.RemoveEvent();
                this.RemoveUpdate();
                this.mParentView = this.mParentView.TryDispose<PanelBattleView>();
                this.mItem = this.mItem.TryDispose<GameObject>();
                this.mItemContainer = this.mItemContainer.TryDispose<GameObject>();
                this.mUpdateQueue = this.mUpdateQueue.TryDispose<Queue<CasualtiesItem>>();
                this.mReadyQueue = this.mReadyQueue.TryDispose<Queue<CasualtiesItem>>();
                this.mNoteTextBackEffect = this.mNoteTextBackEffect.TryDispose<GameObject>();
                this.mCanvasGroupmNoteText = this.mCanvasGroupmNoteText.TryDispose<CanvasGroup>();
                this.mNoteTextObj = this.mNoteTextObj.TryDispose<GameObject>();
                this.DisposeMultiKillRes();
            }
        }

        /// <summary>
        /// Names for the type values of X_KillNote rows. GetNoteId, SetKillNoteMsg and
        /// AddAllKillNote compare against the numbers directly rather than through these constants.
        /// </summary>
        private class KillType
        {
            public const int FRIST_KILL = 0;
            public const int TYPE_MULKILL = 1;
            public const int TYPE_LIANSHA = 2;
            public const int TYPE_END = 3;
            public const int TYPE_KILL = 4;
            public const int TYPE_ALL_KILL = 5;
        }
    }
}
