/*
 * Drives the overhead HUD for one battle entity: a UI object under the shared life-bar parent that
 * follows the entity's head on screen and shows its HP bar, shield or energy gauge, stone count,
 * buffs, notes and a bouncing arrow. Init finds the fixed child widgets, starts hidden and
 * registers a late-timer handler and an HP-effect timer handler. The late handler builds the
 * model-dependent sub-widgets through ExecuteReallyInit once the descriptor, entity and model
 * exist. UpdateLifeBar then refreshes position and every sub-widget, reading figures from the
 * HeroUiInfo passed to SetHeroUiInfo. Dispose releases everything once and is also reached from
 * OnDestroy.
 */
using DataConfig;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBar : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Source of HP, shield, skill and offset figures for ShowShieldPower, ResetLifeBarPos,
        /// InitLifebarCell and GetCurrentLife. ShowShieldPower and GetCurrentLife read it without a
        /// null check, so SetHeroUiInfo must run before them.
        /// </summary>
        private HeroUiInfo mHeroUiInfo;
        /// <summary>
        /// When true, ResetLifeBarPos also adds the VMCache camera offset to the head position.
        /// </summary>
        public bool bPlayer;

        /// <summary>
        /// Descriptor of the tracked entity; Dispose clears its mLifeBar back-reference before
        /// dropping it.
        /// </summary>
        public DescInfo mDesc;
        /// <summary>
        /// Head attach point the bar follows on screen; Init sets it and ChangeHeadTrans replaces
        /// it.
        /// </summary>
        private Transform mEntityHeadTrans;
        public GameObject FillArea;
        public GameObject buffArea;
        public Image HpHelperImg;
        /// <summary>
        /// Hero table row for mHeroId, filled by TryGetValue in Init. It stays null when the id is
        /// not in the table, and GetHeroNameById reads its hero_name_e.
        /// </summary>
        TBL.X_Hero.Data.Values heroRecord;
        private Text mStoneTxt;
        public Sprite m_SpriteLineImage;
        private GameObject mArrow;
        /// <summary>
        /// Resting local position of the arrow, captured in Init; ShowArrow restarts the bounce
        /// from here.
        /// </summary>
        private Vector3 mArrowLocalPos;

        private GameObject mShieldObj;
        private GameObject mPlayerShield;
        private GameObject mFriendShield;
        private GameObject mEnemyShield;
        private GameObject mEnergyPower;

        private GameObject mLexFlag;
        private Image mLexFlagIcon;
        private Image mNormalSliderImage;
        private Image mRedSliderImage;
        /// <summary>
        /// Slider image currently being filled: the normal or low shield image, or the energy
        /// image.
        /// </summary>
        private Image mCurShieldPowerImage;
        private Image mEnergySliderImage;
        private Image mKingCrownBg;
        private Image mKingCrown;
        private LifeBarHpBar mHpBar;
        private LifeBarPowerBar mPowerBar;
        private LifeBarKillNote mKillNote;
        private PlayerTalentNote mTalentShower;
        private LifeBarBombCountNote mBombCountCountNoter;
        private LifeBarChatNote mChatNote;
        private LifeBarHpNote mHpNote;
        private LifeBarSkillTimeSlider mSkillTime;
        private LifeBarRightSideController mEnergyRightSide;
        private LifeBarBuffCounter mBuffCounter;
        private LifeBarBuffCounterForHML mBuffCounterForHML;
        private ShowHpNoteEffect mHpNoteEffect;
        private LifeBarSerisEffect mSerisEffect;
        private float mCurHpTotal = 0;
        private HeadBuffLogic buffLogic;
        private LifeBarDebuffSlider debuffShowLogic;

        /// <summary>
        /// Health amount per bar segment, taken from GetValuePer and truncated to int;
        /// InitLifebarCell uses it to place segment marks.
        /// </summary>
        private int mValuePerCeil;
        private bool bHideState;
        /// <summary>
        /// Set on the first Dispose so later calls, including the one from OnDestroy, return at
        /// once.
        /// </summary>
        private bool mDispose;

        /// <summary>
        /// Skill config rows for the hero, indexed like HeroUiInfo.SkillsInfo, so mShieldSkillIndex
        /// addresses both lists.
        /// </summary>
        private List<TBL.X_Skill.Data.Values> mSkillList = new List<TBL.X_Skill.Data.Values>();
        private int mHeroId;
        private ViewEntity mEntity;
        private bool bShowArrow;
        /// <summary>
        /// Variant of the HP bar in use; SetHpBarType returns early when asked for the same
        /// variant.
        /// </summary>
        private LifeBarHpBar.HpBarType mHpBarType;

        /// <summary>
        /// Cached delegate so the exact instance registered on the battle timer can be removed
        /// later; null means nothing is registered.
        /// </summary>
        private System.Func<float, bool> mOnDoHPEffect;

        /// <summary>
        /// Last screen position applied; ResetLifeBarPos moves the transform only when the new
        /// position differs from it.
        /// </summary>
        private Vector3 mLastPosition = Vector3.zero;

        /// <summary>
        /// Last stone count written to mStoneTxt. It starts at -1, so any other count read on the
        /// first pass is written.
        /// </summary>
        private int uiStoneCount = -1;

        /// <summary>
        /// Index in mSkillList of the skill that drives the shield gauge, or -1 when
        /// InitShieldPowerShower found none.
        /// </summary>
        private int mShieldSkillIndex = -1;
        
        private float mDeleteHpSpeed = 0.002f;

        public void SetHeroUiInfo(HeroUiInfo info)
        {
            mHeroUiInfo = info;
        }

        public void Dispose()
        {
            if (mDispose)
            {
                return;
            }
            mDispose = true;

            // Handlers are removed first, so timer and talk callbacks no longer reach sub-objects
            // that the following lines release.
            RemoveEvents();

            mHpBar = mHpBar.TryDispose();
            mPowerBar = mPowerBar.TryDispose();
            mSkillList = mSkillList.TryDispose();

            mEntityHeadTrans = mEntityHeadTrans.TryDispose();
            FillArea = FillArea.TryDispose();
            buffArea = buffArea.TryDispose();
            mArrow = mArrow.TryDispose();
            
            mShieldObj = mShieldObj.TryDispose();
            mPlayerShield = mPlayerShield.TryDispose();
            mFriendShield = mFriendShield.TryDispose();
            mEnemyShield = mEnemyShield.TryDispose();
            mEnergyPower = mEnergyPower.TryDispose();
            mNormalSliderImage = mNormalSliderImage.TryDispose();
            mRedSliderImage = mRedSliderImage.TryDispose();
            mCurShieldPowerImage = mCurShieldPowerImage.TryDispose();
            mEnergySliderImage = mEnergySliderImage.TryDispose();
            mHpNoteEffect = mHpNoteEffect.TryDispose();
            mSerisEffect = mSerisEffect.TryDispose();
            mKingCrownBg = mKingCrownBg.TryDispose();
            mKingCrown = mKingCrown.TryDispose();

            mLexFlag = mLexFlag.TryDispose();
            mLexFlagIcon = mLexFlagIcon.TryDispose();

            // Breaks the link from the descriptor back to this bar, then drops the descriptor
            // itself.
            if (mDesc != null)
            {
                mDesc.mLifeBar = null;
                mDesc = null;
            }

            mKillNote = mKillNote.TryDispose();
            mTalentShower = mTalentShower.TryDispose();
            mBombCountCountNoter = mBombCountCountNoter.TryDispose();
            mChatNote = mChatNote.TryDispose();
            mHpNote = mHpNote.TryDispose();
            mSkillTime = mSkillTime.TryDispose();
            mEnergyRightSide = mEnergyRightSide.TryDispose();
            mBuffCounter = mBuffCounter.TryDispose();
            mBuffCounterForHML = mBuffCounterForHML.TryDispose();
            buffLogic = buffLogic.TryDispose();
            debuffShowLogic = debuffShowLogic.TryDispose();
        }

        public void ChangeHeadTrans(DescInfo info)
        {
            // Repositions at once after switching head points, instead of leaving the bar at the
            // old point until the next update.
            mEntityHeadTrans = info.GetAttachPoint(E_AttachPoint.HEAD);
            ResetLifeBarPos();
        }

        private void SetIcon(int heroId, int myHeroId)
        {
            // Does nothing when heroId is not in the hero table or the minimap head asset has no
            // main asset, so the flag keeps its previous state.
            if (TBL.X_Hero.Data.map.ContainsKey(heroId))
            {

                string strSprite = TBL.X_Hero.Data.map[heroId].icon;
                ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(
                    "UI/MiniMap/MiniMapHead", false);

                if (null != loader.mMainAsset)
                {
                    // The sprite is looked up by the hero table's icon name among all assets of
                    // the loaded minimap head bundle.
                    mLexFlagIcon.sprite = loader.LoadAll().GetResFromVec<Sprite>(strSprite);
                    if (null != mLexFlagIcon.sprite && null != mLexFlag)
                    {
                        // The flag is shown only when the second id is 1018. For any other id it
                        // is hidden, but only after a sprite was found.
                        if(myHeroId == 1018)
                        {
                            mLexFlag.SetActive2(true);
                        }
                        else
                        {
                            mLexFlag.SetActive2(false);
                        }
                        
                    }
                }
            }
        }

        public void Init(DescInfo info, int heroId)
        {
            // Init must run before any update. It stores ids and references, reads configs,
            // parents the bar, finds fixed widgets and registers handlers.
            mHeroId = heroId;
            mDesc = info;
            mEntity = mDesc.viewEntity;

            TBL.X_Hero.Data.map.TryGetValue(heroId, out heroRecord);
            mSkillList = SimpleSingleton<VMCache>.Instance.ReadSkillConfigByHeroID(heroId);

            // GetValuePer switches on mDesc.EntityType, so mDesc has to be assigned before this
            // line.
            mValuePerCeil = (int)GetValuePer();
            mEntityHeadTrans = mDesc.GetAttachPoint(E_AttachPoint.HEAD);

            transform.SetParent(Uimanager.Ins.lifeBarParent);
            transform.localScale = Vector3.one;
            transform.localRotation = Quaternion.identity;
            // Moving the bar to the first sibling places it earliest in draw order among the
            // life-bar parent's children.
            transform.SetAsFirstSibling();

            mShieldObj = gameObject.FindChildObj("ShieldPower");
            mPlayerShield = mShieldObj.FindChildObj("player");
            mFriendShield = mShieldObj.FindChildObj("friend");
            mEnemyShield = mShieldObj.FindChildObj("enemy");

            mEnergyPower = gameObject.FindChildObj("EnergyPower");
            // The normal and low slider images live under ShieldPower, while the energy fill image
            // lives under EnergyPower; both groups start hidden.
            mNormalSliderImage = mShieldObj.GetChildUIScript<Image>("normal");
            mRedSliderImage = mShieldObj.GetChildUIScript<Image>("low");
            mEnergySliderImage = mEnergyPower.GetChildUIScript<Image>("fg");
            mShieldObj.SetActive2(false);
            mEnergyPower.SetActive2(false);

            mLexFlag = gameObject.FindChildObj("LexIcon");
            mLexFlagIcon = mLexFlag.GetChildUIScript<Image>("fg");
            mLexFlag.SetActive2(false);
            mKingCrownBg = gameObject.GetChildUIScript<Image>("king_crown_bg");
            mKingCrown = gameObject.GetChildUIScript<Image>("king_crown");
            mKingCrownBg.gameObject.SetActive2(false);
            mKingCrown.gameObject.SetActive2(false);

            mStoneTxt = gameObject.GetChildUIScript<Text>("StoneTxt");
            mStoneTxt.text = string.Empty;

            mArrow = gameObject.FindChildObj("Arrow");
            mArrow.SetActive2(false);
            // Captured only after the arrow is found; ShowArrow tweens relative to this position.
            mArrowLocalPos = mArrow.transform.localPosition;

            mBombCountCountNoter = new LifeBarBombCountNote(gameObject);
            
            // The bar starts inactive; only SetEnabled(true) activates it again.
            gameObject.SetActive2(false);
            bHideState = true;

            // Handlers are registered last, after every field they touch has been set.
            InitEvents();
        }

        private void UpdateHpBar()
        {
            // The variant is re-picked on each update from the entity's relation to the local
            // player: self, teammate, or anything else as enemy.
            if (mEntity.Model.IsPlayer())
            {
                SetHpBarType(LifeBarHpBar.HpBarType.Self);
            }
            else if (mEntity.Model.IsMyTeamate())
            {
                SetHpBarType(LifeBarHpBar.HpBarType.Teamate);
            }
            else
            {
                SetHpBarType(LifeBarHpBar.HpBarType.Enemy);
            }
            // mHpBar can be null when the pool returned no bar prefab for the chosen root.
            if (mHpBar != null)
            {
                mHpBar.UpdateHpBar(mEntity);
            }

            if (mEntity != null && mEntity.Model != null && mEntity.Model.UiInfo != null)
            {
                ShowLexHead();
            }
        }

        private void ShowLexHead()
        {
            if (VMConfig.HeroInfo == null)
                return;

            // Both uids are mapped to hero ids through Uid2HeroID: the uid stored in ShowEnemyIdex
            // gives the icon's hero, and the entity's own uid gives the id SetIcon tests.
            int idxShow = mEntity.Model.UiInfo.ShowEnemyIdex;
            int ShowUid = VMConfig.HeroInfo.Uid2HeroID[idxShow];
            int myselfUid = VMConfig.HeroInfo.Uid2HeroID[mEntity.Model.Uid];

            SetIcon(ShowUid, myselfUid);

        }

        private void SetHpBarType(LifeBarHpBar.HpBarType type)
        {
            if (mHpBarType == type)
            {
                return;
            }
            mHpBarType = type;

            // Only the chosen root keeps a pooled bar. It gets one from the pool if empty, the
            // other two roots return theirs to the pool, and only the chosen root stays active.
            // For example, going from Teamate to Enemy returns TeamateBar's child and attaches an
            // enemy bar.
            GameObject selfBarRoot = gameObject.FindChildObj("SelfBar");
            GameObject teamateBarRoot = gameObject.FindChildObj("TeamateBar");
            GameObject enemyBarRoot = gameObject.FindChildObj("EnemyBar");

            if(mHpBarType == LifeBarHpBar.HpBarType.Self)
            {
                // mHpBar is replaced only when a new bar is attached here. When the root already
                // had a child, mHpBar keeps its earlier reference.
                if(selfBarRoot.transform.childCount == 0)
                {
                    AttachChildGameObject(selfBarRoot, UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_SELFBAR);
                }
                Transform selfBarContainerTrans = selfBarRoot.transform.childCount > 0 ? selfBarRoot.transform.GetChild(0) : null;
                DetachChildGameObject(teamateBarRoot);
                DetachChildGameObject(enemyBarRoot);
                selfBarRoot.SetActive2(true);
                teamateBarRoot.SetActive2(false);
                enemyBarRoot.SetActive2(false);
            }
            else if(mHpBarType == LifeBarHpBar.HpBarType.Teamate)
            {
                if(teamateBarRoot.transform.childCount == 0)
                {
                    AttachChildGameObject(teamateBarRoot, UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_TEAMATEBAR);
                }
                Transform teamBarContainerTrans = teamateBarRoot.transform.childCount > 0 ? teamateBarRoot.transform.GetChild(0) : null;
                DetachChildGameObject(selfBarRoot);
                DetachChildGameObject(enemyBarRoot);
                selfBarRoot.SetActive2(false);
                teamateBarRoot.SetActive2(true);
                enemyBarRoot.SetActive2(false);
            }
            else if(mHpBarType == LifeBarHpBar.HpBarType.Enemy)
            {
                if(enemyBarRoot.transform.childCount == 0)
                {
                    AttachChildGameObject(enemyBarRoot, UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_ENEMYBAR);
                }
                Transform enemyBarContainerTrans = enemyBarRoot.transform.childCount > 0 ? enemyBarRoot.transform.GetChild(0) : null;
                DetachChildGameObject(selfBarRoot);
                DetachChildGameObject(teamateBarRoot);
                selfBarRoot.SetActive2(false);
                teamateBarRoot.SetActive2(false);
                enemyBarRoot.SetActive2(true);
            }
            // InitHpBar runs after the attach, so it configures the component that was just set.
            if (mHpBar != null)
            {
                mHpBar.InitHpBar(mEntity, mHeroId, type);
            }
        }

        private void InitDataUI()
        {
            // Only the local player gets a power bar and the right-side energy controller. The
            // power bar is a fresh instance of its prefab, not a pooled one.
            if (mEntity.Model.IsPlayer())
            {
                GameObject PowerBarRoot = gameObject.FindChildObj("PowerBar");
                if (PowerBarRoot != null)
                {
                    PowerBarRoot.SetActive2(true);
                    ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_POWERBAR, false);
                    GameObject bar = Instantiate(loader.mMainAsset ) as GameObject;
                    if (bar != null)
                    {
                        bar.transform.SetParent(PowerBarRoot.transform);
                        bar.SetActive2(true);
                        bar.transform.localPosition = Vector3.zero;
                        bar.transform.localScale = Vector3.one;
                        mPowerBar = bar.GetComponent<LifeBarPowerBar>();
                        mPowerBar.InitPowerBar(mEntity, mHeroId, m_SpriteLineImage);
                    }
                }    
                
                // The right-side controller and both buff counters are created only when their
                // fields are still null. The power bar and the hero notes below are built on every
                // call.
                if(mEnergyRightSide == null)
                {
                    mEnergyRightSide = new LifeBarRightSideController();
                    mEnergyRightSide.Init(mEntity, this.gameObject);
                }
            }
            HorizontalLayoutGroup pBuffCounter = gameObject.GetChildUIScript<HorizontalLayoutGroup>("BuffCounter");
            // A counter is built only when its layout group exists among the children.
            if (pBuffCounter != null && mBuffCounter==null)
            {
                mBuffCounter = new LifeBarBuffCounter();
                mBuffCounter.Init(mEntity, pBuffCounter);
            }
            HorizontalLayoutGroup pBuffCounterForHML = gameObject.GetChildUIScript<HorizontalLayoutGroup>("BuffCounterHML");
            if (pBuffCounterForHML != null && mBuffCounterForHML == null)
            {
                mBuffCounterForHML = new LifeBarBuffCounterForHML();
                mBuffCounterForHML.Init(mEntity, pBuffCounterForHML);
            }
            
            // Kill, chat, talent and skill-time notes exist only for heroes; the kill note's
            // position depends on the hero's skill list.
            if (mEntity.EntityType == E_KernalEntityType.HERO)
            {
                mKillNote = new LifeBarKillNote(mEntity, gameObject);
                mKillNote.InitLianshaNotePos(mSkillList);
                mChatNote = new LifeBarChatNote(mEntity, gameObject);
                mTalentShower = new PlayerTalentNote(mEntity, gameObject);
                mSkillTime = new LifeBarSkillTimeSlider();
                mSkillTime.Init(gameObject, mEntity);
            }
            else
            {
                // Non-hero entities hide the Talent child instead.
                gameObject.FindChildObj("Talent").SetActive2(false);
            }

            // Every entity gets an HP note, anchored to its head attach point.
            mHpNote = new LifeBarHpNote(mEntity, gameObject, mDesc.GetAttachPoint(E_AttachPoint.HEAD));

            // The crown pair follows IsElectedKing, shown or hidden together.
            if (mEntity.Model.UiInfo.IsElectedKing)
            {
                mKingCrownBg.gameObject.SetActive2(true);
                mKingCrown.gameObject.SetActive2(true);
            }
            else
            {
                mKingCrownBg.gameObject.SetActive2(false);
                mKingCrown.gameObject.SetActive2(false);
            }
        }

        void DetachChildGameObject(GameObject parentGO)
        {
            // Does nothing on an empty root. Otherwise only the first child is returned to the
            // VMCache pool, then unparented, its transform reset and deactivated.
            if(parentGO.transform.childCount == 0)
            {
                return;
            }
            Transform trans = parentGO.transform.GetChild(0);
            VMCache vmCache = SimpleSingleton<VMCache>.Instance;
            vmCache.PutToPool(trans.gameObject, false);
            trans.gameObject.transform.SetParent(null);
            trans.gameObject.transform.localPosition = Vector3.zero;
            trans.gameObject.transform.localScale = Vector3.one;
            trans.gameObject.SetActive2(false);
        }

        void AttachChildGameObject(GameObject parentGO, string baritem)
        {
            VMCache vmCache = SimpleSingleton<VMCache>.Instance;
            // When the pool returns null nothing is attached, and mHpBar keeps its previous value.
            GameObject go = vmCache.GetFromPool(baritem);
            if (go == null)
                return;
            go.transform.SetParent(parentGO.transform);
            go.SetActive2(true);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // The attached bar's LifeBarHpBar becomes the component that UpdateHpBar and Reset
            // drive.
            mHpBar = go.GetComponent<LifeBarHpBar>();
        }

        /// <summary>
        /// 真实开始生成整个HUD UI
        /// </summary>
        private void ExecuteReallyInit()
        {
            // Called from OnLateUpdate once the descriptor, entity and model exist; it builds
            // every widget that needs the live model and skill list.
            InitDataUI();
            InitBuffArea();
            InitDeBuffArea();
            InitShieldPowerShower();
            UpdateStoneInfo();
            InitHpNoteEffectShower();
            InitSerisEffect();
        }

        private void SetStoneText()
        {
            if(mEntity != null)
            {
                // Stone text is shown only for heroes and summons in GEMSTONE_FIGHT mode; for
                // everything else, including a null entity, it is cleared.
                if (mEntity.EntityType == E_KernalEntityType.HERO || 
                    mEntity.EntityType == E_KernalEntityType.SUMMON)
                {
                    int curGameMode = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
                    if (curGameMode == E_GAME_MODE.GEMSTONE_FIGHT)
                    {
                        UpdateStoneInfo();
                    }
                    else
                    {
                        mStoneTxt.text = string.Empty;
                    }
                }
                else
                {
                    mStoneTxt.text = string.Empty;
                }
            }
            else
            {
                mStoneTxt.text = string.Empty;
            }
        }

        private void InitHpNoteEffectShower()
        {
            // Only the local player gets the HP note effect and the serial effect, both attached
            // to the bar's parent rather than the bar itself.
            if (mEntity != null && mEntity.Model != null && mEntity.Model.IsPlayer())
            {
                mHpNoteEffect = new ShowHpNoteEffect(gameObject.transform.parent.gameObject, mEntity);
            }
        }

        private void InitSerisEffect()
        {
            if (mEntity != null && mEntity.Model != null && mEntity.Model.IsPlayer())
            {
                mSerisEffect = new LifeBarSerisEffect(gameObject.transform.parent.gameObject, mEntity);
            }
        }

        private void InitEvents()
        {
            // Each subscription here has a matching removal in RemoveEvents, which Dispose calls.
            PanelEvents.notifier.Regist("SHOW_PLAYER_TALK_IN_FIGHT_ON_HEAD", ShowTalkMsg);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnLateUpdate);

            SetUpdateDoHPEffect(true);
        }

        private void RemoveEvents()
        {
            // Each removal is skipped when the notifier or the BattleTimer instance does not
            // exist.
            if (null != PanelEvents.notifier)
            {
                PanelEvents.notifier.Remove("SHOW_PLAYER_TALK_IN_FIGHT_ON_HEAD", ShowTalkMsg);
            }

            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                BattleTimer.TryRemoveLateTimerHandler(OnLateUpdate);
            }

            SetUpdateDoHPEffect(false);
        }

        /// <summary>
        /// Late-timer callback. It returns true only after building the HUD, which needs the
        /// descriptor, entity and model to be present; otherwise it builds nothing and returns
        /// false.
        /// </summary>
        private bool OnLateUpdate(float t)
        {
            if (mDesc != null && mEntity != null && mEntity.Model != null)
            {
                ExecuteReallyInit();
                return true;
            }

            return false;
        }

        public void SetUpdateDoHPEffect(bool add)
        {
            if (add)
            {
                // Adding is idempotent: a delegate is created and registered only when none is
                // cached.
                if (mOnDoHPEffect == null)
                {
                    mOnDoHPEffect = DoHPEffect;
                    SimpleSingleton<BattleTimer>.Instance.Timer.AddUpdateHandler(mOnDoHPEffect);
                }
            }
            else
            {
                // The cache is cleared even when no BattleTimer instance exists, so a later add
                // registers a new delegate.
                if (SimpleSingleton<BattleTimer>.HasInstance() && mOnDoHPEffect != null)
                {
                    BattleTimer.TryRemoveTimerHandler(mOnDoHPEffect);
                }
                mOnDoHPEffect = null;
            }
        }

        private void ShowLianShaNote()
        {
            if (mKillNote != null)
            {
                // The kill note is told of a death with the current HeroUiInfo; it exists only for
                // heroes after ExecuteReallyInit.
                mKillNote.OnPlayerDead(mHeroUiInfo);
            }
        }

        private LFixed GetValuePer()
        {
            LFixed valuePer = LFixed.zero;
            // Pawns, summons and heroes share the hero value. Bastions, bosses and supplies each
            // have their own. Any other type gets zero, which makes mValuePerCeil zero.
            switch (mDesc.EntityType)
            {
                case E_KernalEntityType.PAWN:
                case E_KernalEntityType.SUMMON:
                case E_KernalEntityType.HERO:
                    {
                        valuePer = GameConfig.HERO_LIFEBAR_VALUE_PER_CEIL;
                        break;
                    }
                case E_KernalEntityType.BASTION:
                    {
                        valuePer = GameConfig.BASTION_LIFEBAR_VALUE_PER_CEIL;
                        break;
                    }
                case E_KernalEntityType.BOSS:
                    {
                        valuePer = GameConfig.BOSS_LIFEBAR_VALUE_PER_CEIL;
                        break;
                    }
                case E_KernalEntityType.SUPPLY:
                    {
                        valuePer = GameConfig.SUPPLY_LIFEBAR_VALUE_PER_CEIL;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return valuePer;
        }

        private void InitLifebarCell(Transform trans, int index)
        {
            // The x position of the mark after segment index is 3 + valuePerCeil × (index + 1) ×
            // maxLength / maxHp. For example, 1000 per cell, index 1, length 200 and max HP 5000
            // give 1000 × 2 × 200 / 5000 = 80, so x = 83.
            double pos = (double)(mValuePerCeil * (index + 1) * GameConfig.LIFEBAR_MAX_LENGTH / Fix.ToFix(mHeroUiInfo.MaxHp));
            trans.GetComponent<RectTransform>().SetAnchoredPosX(3 + (float)pos);
        }

        private void InitShieldPowerShower()
        {
            if(mHeroUiInfo != null)
            {
                // The index shared with HeroUiInfo is cleared first, so it stays -1 when no shield
                // skill is found.
                mHeroUiInfo.ShieldSkillIndex = -1;
            }

            if (mDesc == null)
                return;

            if (mEntity == null)
                return;

            if (mEntity.Model == null)
                return;

            int idxSkill = 0;
            int count = mSkillList.Count;
            while (idxSkill < count)
            {
                TBL.X_Skill.Data.Values theValue = mSkillList[idxSkill];
                if (mSkillList[idxSkill] == null)
                {
                    ++idxSkill;
                    continue;
                }

                // An entry with value 4 records its index, hides the shield gauge and shows the
                // energy gauge, and the scan goes on. The first other nonzero entry then overrides
                // the index and stops the scan, so that entry's index wins.
                if (theValue.show_shield_ui == 4)
                {
                    mShieldSkillIndex = idxSkill;
                    if (mHeroUiInfo != null)
                    {
                        mHeroUiInfo.ShieldSkillIndex = mShieldSkillIndex;
                    }
                    mShieldObj.SetActive2(false);
                    mEnergyPower.SetActive2(true);
                }
                else if (0 != theValue.show_shield_ui)
                {
                    mShieldSkillIndex = idxSkill;
                    if (mHeroUiInfo != null)
                    {
                        mHeroUiInfo.ShieldSkillIndex = mShieldSkillIndex;
                    }
                    // Only value 1 turns the shield root on here; other nonzero values leave it to
                    // ShowShieldPower.
                    if (theValue.show_shield_ui == 1)
                        mShieldObj.SetActive2(true);

                    mCurShieldPowerImage = mNormalSliderImage;
                    mCurShieldPowerImage.gameObject.SetActive2(true);

                    // The frame colour follows the relation: the local player, a teammate or an
                    // enemy.
                    ViewEntityModel model = mEntity.Model;
                    if (model.IsMyTeamate())
                    {
                        if (model.IsPlayer())
                        {
                            mPlayerShield.gameObject.SetActive2(true);
                        }
                        else
                        {
                            mFriendShield.gameObject.SetActive2(true);
                        }
                    }
                    else
                    {
                        mEnemyShield.gameObject.SetActive2(true);
                    }
                    break;
                }
                ++idxSkill;
            }
        }

        private void InitBuffArea()
        {
            // The buff logic is built only when the buffArea reference is assigned; the debuff
            // slider below uses the same check.
            if(buffArea != null)
            {
                buffLogic = new HeadBuffLogic(buffArea);
                buffLogic.SetData(mEntity);
            }
        }

        private void InitDeBuffArea()
        {
            if(buffArea != null)
            {
                debuffShowLogic = new LifeBarDebuffSlider();
                debuffShowLogic.Init(gameObject, mEntity);
            }
        }

        private string GetHeroNameById(int Uid)
        {
            // Returns an empty string when no match info exists for the uid.
            string result = string.Empty;
            var info = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(Uid);
            if (info != null)
            {
                if (VMConfig.NetworkMode)
                {
                    if (info != null && info.SvrInfo != null)
                    {
                        // Online, the name comes from the server match role.
                        result = info.SvrInfo.match_role.name;
                    }
                }
                else
                {
                    // Offline, the local player gets the stored player name. Anyone else gets the
                    // hero table name of this bar's own hero, whatever Uid was passed.
                    if (info.IsPlayer)
                    {
                        result = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMySelfName();
                    }
                    else
                    {
                        result = heroRecord.hero_name_e.GetStringById();
                    }
                }
            }
            return result;

        }
        /// <summary>
        /// 复用的时候，重置所有的数据状态
        /// </summary>
        public void Reset()
        {
            // Prepares a reused bar: hides the arrow, clears flags, scales to zero so it is
            // invisible while still active, hides the bomb note and resets the HP bar.
            HideArrow();
            bShowArrow = false;
            bHideState = false;
            gameObject.transform.localScale = Vector3.zero;

            HideBombCountNote();

            if(mHpBar != null)
            {
                mHpBar.ResetHpBar();
            }
            
        }

        private void OnDestroy()
        {
            // Destroying the object also disposes it; the mDispose flag makes a prior explicit
            // Dispose turn this into a no-op.
            Dispose();
        }

        public void UpdateLifeBar(ViewEntity entity)
        {
            // Per-frame entry point. The HP bar variant is settled first, then the position, the
            // gauges and each sub-widget. Sub-widgets that are still null before ExecuteReallyInit
            // are skipped.
            UpdateHpBar();

            if (mPowerBar != null)
            {
                mPowerBar.UpdatePowerBar(entity);
            }
            ResetLifeBarPos();
            ShowShieldPower();
            ShowSkillTime();
            ShowBombCountNote();
            UpdateStoneInfo();

            if (mHpNoteEffect != null)
            {
                mHpNoteEffect.Update();
            }

            if(mSerisEffect != null)
            {
                mSerisEffect.Update();
            }

            if(mTalentShower != null)
            {
                mTalentShower.Update();
            }

            if(buffLogic != null)
            {
                buffLogic.UpdateHeadbuffLogic();
            }

            if (debuffShowLogic != null)
            {
                debuffShowLogic.UpdateSliderBar();
            }

            if(mEnergyRightSide != null)
            {
                mEnergyRightSide.Update(entity);
            }

            if(mBuffCounter != null)
            {
                mBuffCounter.Update(entity);
            }

            if(mBuffCounterForHML != null)
            {
                mBuffCounterForHML.Update(entity);
            }
        }

        private void ShowSkillTime()
        {
            if (mSkillTime != null)
            {
                mSkillTime.LateUpate();
            }
        }

        private void ShowShieldPower()
        {
            float currentPower = 0;
            float max = 0;
            TBL.X_Skill.Data.Values skillConfig = null;
            // A live shield in HeroUiInfo (max > 0) takes priority, and its config comes from
            // ShieldSkillId. Otherwise the gauge reads the power of the shield skill at
            // mShieldSkillIndex, if SkillsInfo has that index.
            if (mHeroUiInfo.ShieldMaxHp > 0)
            {
                currentPower = mHeroUiInfo.ShieldCurrentHp;
                max = mHeroUiInfo.ShieldMaxHp;

                TBL.X_Skill.Data.map.TryGetValue(mHeroUiInfo.ShieldSkillId, out skillConfig);
            }
            else
            {
                if(mShieldSkillIndex != -1 && mHeroUiInfo.SkillsInfo.Count > mShieldSkillIndex)
                {
                    var psInfo = mHeroUiInfo.SkillsInfo[mShieldSkillIndex];
                    skillConfig = mSkillList[mShieldSkillIndex];
                    currentPower = psInfo.PowerCurrent;
                    max = psInfo.PowerMax;
                    // For these show modes the config is dropped unless the skill is firing or its
                    // shield is up, which hides the gauge below.
                    if (skillConfig.show_shield_ui == (int)UIShowShieldType.OnRuning)
                    {
                        if (!psInfo.Firing)
                        {
                            skillConfig = null;
                        }
                    }
                    else if (skillConfig.show_shield_ui == (int)UIShowShieldType.OnShield)
                    {
                        if (!psInfo.OnShield)
                        {
                            skillConfig = null;
                        }
                    }
                }
            }

            // Energy mode fills the energy image. Otherwise the low image is used when power is at
            // or below power_cost, and the normal image when above. For example, power 30, max 120
            // and cost 40 select the low image with fill 0.25.
            if (skillConfig != null && skillConfig.show_shield_ui > 0)
            {
                if (skillConfig.show_shield_ui == (int)UIShowShieldType.Energy)
                {
                    mCurShieldPowerImage = mEnergySliderImage;
                }
                else if (currentPower <= skillConfig.power_cost)
                {
                    // Images are swapped only when the target is not already active, so a steady
                    // state makes no toggles each frame.
                    if (!mRedSliderImage.gameObject.activeSelf)
                    {
                        mNormalSliderImage.gameObject.SetActive2(false);
                        mCurShieldPowerImage = mRedSliderImage;
                        mCurShieldPowerImage.gameObject.SetActive2(true);
                    }
                }
                else
                {
                    if (!mNormalSliderImage.gameObject.activeSelf)
                    {
                        mRedSliderImage.gameObject.SetActive2(false);
                        mCurShieldPowerImage = mNormalSliderImage;
                        mCurShieldPowerImage.gameObject.SetActive2(true);
                    }
                }
                float per = Mathf.Clamp(currentPower / max, 0f, 1f);
                mCurShieldPowerImage.SetFillAmount(per);
                mShieldObj.SetActive(true);
            }
            else
            {
                mShieldObj.SetActive2(false);
            }


        }

        /// <summary>
        /// 重置血量显示位置
        /// </summary>
        private void ResetLifeBarPos()
        {

            // Nothing moves when the UI camera, the head point or the game camera is missing.
            Camera cameraCanvas = UICanvasManager.Instance.CameraCanvas;

            if (null == cameraCanvas)
            {
                return;
            }

            if (mEntityHeadTrans != null && VCameraCtrl.GameCamera != null)
            {
                //获取实时头顶点的坐标
                Vector3 worldHeadPos = mEntityHeadTrans.position;
                if (mHeroUiInfo != null)
                {
                    // The per-hero offset is added in world space before projection; the player
                    // also gets the shared camera offset.
                    worldHeadPos += mHeroUiInfo.LifeBarOffset;
                    if (bPlayer)
                    {
                        worldHeadPos += SimpleSingleton<VMCache>.Instance.mCameraOffset;
                    }
                }
                Vector3 screenPos = VCameraCtrl.GameCamera.WorldToScreenPoint(worldHeadPos);
                // Squared distance under 0.0001 counts as no movement, so the conversion and the
                // write are skipped.
                if (Vector3.SqrMagnitude(mLastPosition - screenPos) > 0.0001f)
                {
                    mLastPosition = screenPos;

                    // The game camera's screen point is mapped into the UI camera's world space,
                    // and z is flattened to 0 for the canvas plane.
                    screenPos = cameraCanvas.ScreenToWorldPoint(screenPos);
                    screenPos.z = 0;
                    transform.position = screenPos;
                }

            }
        }

        private void UpdateStoneInfo()
        {
            if(mEntity != null)
            {
                ViewEntityModel mod = mEntity.Model;
                if(mod != null && mod.UiInfo != null)
                {
                    bool canShowStone = false;

                    // Heroes always show stones. A summon shows them only when its owner's hero id
                    // is 1007 and the owner is not a teammate.
                    if(mEntity.EntityType == E_KernalEntityType.HERO)
                    {
                        canShowStone = true;
                    }
                    else if(mEntity.EntityType == E_KernalEntityType.SUMMON)
                    {
                        ViewEntity owner = mEntity.OwnerOfSummon;
                        if(owner != null)
                        {
                            if (owner.Model != null && owner.Model.UiInfo != null &&
                                owner.Model.UiInfo.HeroId == 1007)
                            {
                                if (!owner.Model.IsMyTeamate())
                                {
                                    canShowStone = true;
                                }
                            }
                        }
                    }

                    if (canShowStone)
                    {
                        int tmpCount = mod.UiInfo.StoneCount;
                        // Text is rewritten only when the count changes. Zero clears it, and any
                        // other count fills text id 200001 with the number.
                        if(uiStoneCount == tmpCount)
                        {
                            return;
                        }
                        uiStoneCount = tmpCount;

                        if (tmpCount == 0)
                        {
                            mStoneTxt.text = string.Empty;
                        }
                        else
                        {
                            mStoneTxt.SetTextById(
                                200001,
                                new string[] { tmpCount.ToString() }
                                );
                        }
                    }
                    else
                    {
                        // When stones are not shown, the text is cleared on each call and
                        // uiStoneCount is left as it was.
                        mStoneTxt.text = string.Empty;
                    }
                }
            }
        }

        private void ShowTalkMsg(ref EventArguments e)
        {
            // Talk messages reach only heroes, since the chat note exists only for them.
            if(mChatNote != null)
            {
                mChatNote.ShowTalkMsg(ref e);
            }
        }

        public void ShowArrow()
        {
            // Repeat calls are ignored while bShowArrow is set; the flag is set even when no arrow
            // object exists.
            if(bShowArrow)
            {
                return;
            }
            bShowArrow = true;
            if (null != mArrow)
            {
                mArrow.transform.localPosition = mArrowLocalPos;
                // Running tweens are killed before the restart from the resting position, so
                // bounces never stack.
                mArrow.transform.DOKill();
                mArrow.SetActive2(true);
                // Endless linear yoyo 8 units up and back, 0.3 s each way.
                var t = mArrow.transform.DOLocalMoveY(mArrowLocalPos.y + 8, 0.3f, false);
                t.SetEase(DG.Tweening.Ease.Linear);
                t.SetLoops(-1, LoopType.Yoyo);
                // ArrowAppeared reflects the arrow being shown, so it stays false when the arrow
                // object is missing.
                ArrowAppeared = true;
            }
        }
        public bool ArrowAppeared { get; private set; }

        public void HideArrow()
        {
            // Mirrors ShowArrow: it runs only when the arrow was marked shown, kills the tween and
            // hides it.
            if(!bShowArrow)
            {
                return;
            }
            bShowArrow = false;
            if (null != mArrow)
            {
                mArrow.transform.DOKill();
                mArrow.SetActive2(false);
                ArrowAppeared = false;
            }
        }

        public void SetEnabled(bool value)
        {
            // Hiding keeps the object active and scales it to zero; showing activates it and
            // restores unit scale.
            bHideState = !value;

            if(!value && mPowerBar != null)
            {
                // Hiding also hides the power bar's reload display.
                mPowerBar.HideReloadBullte();
            }

            if (null != gameObject)
            {

                if (value)
                {
                    gameObject.SetActive2(value);
                    gameObject.transform.localScale = Vector3.one;
                }
                else
                {
                    gameObject.transform.localScale = Vector3.zero;
                }
            }

            if (!value)
            {
                // On hide, an inactive or dead entity also gets a full Reset, so the bar is clean
                // for reuse.
                ViewEntityModel entity = mEntity.Model;
                if (!mEntity.Active || (entity != null && entity.IsDead))
                {
                    Reset();
                }
                HideBombCountNote();
            }
        }

        public void ForceCleanNumberQueue()
        {
            // Forwards to the HP note, which exists only after ExecuteReallyInit.
            if (mHpNote != null)
            {
                mHpNote.ForceCleanNumberQueue();
            }
        }

        public void AddHpValue(int value,int defenderID, int attackerID, bool isCritical, float fireAngle)
        {
            if (mHpNote != null)
            {
                // Damage or heal numbers go to the HP note and are dropped when it does not exist
                // yet.
                mHpNote.AddHpValue(value, defenderID, attackerID,isCritical, fireAngle);
            }
        }


        private bool DoHPEffect(float t)
        {
            // Timer callback that returns the HP note's result, or false when there is no note.
            if (mHpNote != null)
            {
                return mHpNote.DoHPEffect(t);
            }
            return false;
        }

        public void ShowBombCountNote()
        {
            if(mEntity == null)
            {
                return;
            }

            if(mEntity.Model==null){
                return;
            }

            // UiInfo is read without a null check. A bomb count of zero hides the note, and any
            // other count shows current against max.
            HeroUiInfo ui = mEntity.Model.UiInfo;
            int cur = ui.BombCount;
            int max = ui.BombCountMax;
            if (mBombCountCountNoter != null)
            {
                if (cur == 0)
                {
                    mBombCountCountNoter.Hide();
                }
                else
                {
                    mBombCountCountNoter.ShowNote(cur,max);
                }
            }
        }

        public void HideBombCountNote()
        {
            if(mBombCountCountNoter != null)
            {
                mBombCountCountNoter.Hide();
            }
        }

        public int GetCurrentLife()
        {
            // The current HP from HeroUiInfo is cast to int.
            return (int)mHeroUiInfo.CurHp;
        }
    }
}
