/*
 * Drives one on-screen skill button. Each DriverUpdate call reads the player's per-skill state and
 * redraws the cooldown mask, energy ring, charge count, phase icons and icon tint. Pointer input
 * goes either to a skill sender or, on PC, to a control object chosen by PcSkillType. InitBtn must
 * run before the update and input paths, because it sets Record, SkillId, the sender and the
 * control object that those paths read; ChangeBtnSkill later swaps the record and id in place.
 * Strength skills go through PowerSkillUpdate and other skills through CDSkillUpdate, and both
 * share helpers that toggle Mask, MaskLine and UltimateImageCd and set the transparent tint.
 */
namespace DRALEBEX
{
    using System;
    using DG.Tweening;
    using TBL;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using X_Skill = TBL.X_Skill;

    /// <summary>
    /// Implements the drag and pointer handler interfaces so Unity's EventSystem routes presses on
    /// this button's graphic here. IDisposable lets owners release it explicitly; OnDestroy also
    /// calls Dispose.
    /// </summary>
    public class SkillBtnLogic : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler, IDisposable
    {
        /// <summary>
        /// Filled lazily by the Player property when left unassigned.
        /// </summary>
        public ViewEntity mPlayer;
        /// <summary>
        /// Cleared while a preparation-type skill is cooling down and set again when the cooldown
        /// ends, so ShowCDOverEffect plays once per cooldown rather than every tick.
        /// </summary>
        private bool mIsPrepare = true;
        public const int FERNADO_SHIELD_ID = 7;
        public RectTransform RectTrans;
        public KeyCode KEY;
        public Image Mask;
        public Image MaskLine;
        public Image MaskLine2;
        public GameObject AttackImage;
        public GameObject EffectCdOver;
        public Text TimeLabel;
        public Image PhaseCdImage;
        /// <summary>
        /// Created in InitBtn from the record's btn_down_cd; ChangeBtnSkill retimes it from the new
        /// record and resets it.
        /// </summary>
        public CD DownCD;
        /// <summary>
        /// Exists only when TimeLabel is assigned in Awake, so every use is null-checked. The float
        /// argument carries cooldown seconds and the int carries an energy percent;
        /// CreateTimeString picks which one to show.
        /// </summary>
        private TextFlushTool<float, int> TimeLabelTool;

        /// <summary>
        /// Used when a disabled skill is in gray mode, or when a strength skill's energy is exactly
        /// zero.
        /// </summary>
        private static Color GrayColor = new Color(0.5137255f, 0.5137255f, 0.5137255f);
        /// <summary>
        /// Applied through SetIconColorToTransparent while a cooldown or charge is still in
        /// progress.
        /// </summary>
        private static Color TransparentColor = new Color(0.6039216f, 0.6039216f, 0.6039216f, 0.3058824f);
        [HideInInspector]
        private PCSkillType mPcSkillType = PCSkillType.NoTarget;
        private SkillSenderBase mSkillSender;
        public Transform UltimateCdEffectTf;
        public Image MultiImageBg;
        public Image UltimateImageCd;
        public float UltimateRadius = 69f;
        public Text KeyText;
        /// <summary>
        /// Each update path sets this before calling TimeLabelTool.SetValue, so the text format
        /// matches the value being pushed.
        /// </summary>
        private TimeLabelType timelabelType;
        /// <summary>
        /// Mirrors the last SetIconColorToTransparent call; SkillEnabledHandle reads it to pick the
        /// icon color.
        /// </summary>
        private bool IsTransparentState;
        public Text CountLabel;
        /// <summary>
        /// Overwritten on every SkillEnabledHandle call with the skill's enabled flag. The previous
        /// value is kept in isPreSkillActive so a false-to-true edge can be detected.
        /// </summary>
        public bool isSkillActive = true;
        private bool mIsSkillActive;
        /// <summary>
        /// Changed only through SetSkillID, which also flips mIsOriginSkill.
        /// </summary>
        public int SkillId;
        [HideInInspector]
        public X_Skill.Data.Values Record;
        private PCCtrlBase ctrlBase;
        public Image skillIcon;
        public Image CircelIcon;
        /// <summary>
        /// Flips each time SkillId moves from one nonzero id to a different id. For example, ids 5
        /// then 8 then 5 give true, false, true.
        /// </summary>
        private bool mIsOriginSkill = true;
        public Transform powerSliderFrefab;
        /// <summary>
        /// Latch that lets POWER_SKILL_NOT_ENOUGH be dispatched only once until
        /// ResetSendLowPowerMsgTag clears it.
        /// </summary>
        private bool sendLowPowerMsg;
        public SkillStopIconShower mStopIcon;
        /// <summary>
        /// Instantiated at most once by InitMultistageUI; ShowMultistageUI shows or hides it.
        /// </summary>
        private SkillStopIconShower mMultistageIcon;
        /// <summary>
        /// Instantiated on first need by UpdateStrengthEffect and destroyed in Dispose.
        /// </summary>
        private GameObject mStrengthEffect;
        private bool isPreSkillActive;
        /// <summary>
        /// Set by PowerFullHandle and cleared by PowerNoFullHandle, so full-power handling runs
        /// once per full period.
        /// </summary>
        private bool mHasHandleFullPower;
        /// <summary>
        /// Makes Dispose run its body only once, even though both OnDestroy and outside callers can
        /// invoke it.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Selects the label format. With ShowCD_GT_1, 3.6 becomes "4s"; with ShowCD_LT_1, 0.46
        /// becomes "0.5s"; ShowEnergy ignores the float and formats the int instead.
        /// </summary>
        private enum TimeLabelType
        {
            ShowCD_GT_1 = 0,
            ShowCD_LT_1 = 1,
            ShowEnergy = 2,
        }

        /// <summary>
        /// Fetches the player from VMCache only while mPlayer is null, and caches the first
        /// non-null result. A null result is fetched again on the next access.
        /// </summary>
        private ViewEntity Player
        {
            get
            {
                if (this.mPlayer == null)
                {
                    this.mPlayer = SimpleSingleton<VMCache>.Instance.GetPlayer();
                }
                return this.mPlayer;
            }
        }

        /// <summary>
        /// Formatter handed to TextFlushTool. It reads timelabelType at the moment the text is
        /// built, not when the value was set.
        /// </summary>
        private string CreateTimeString(float fValue, int iValue)
        {
            if (this.timelabelType == TimeLabelType.ShowCD_GT_1)
            {
                return ((fValue)).ToString("0") + "s";
            }
            else if (this.timelabelType == TimeLabelType.ShowCD_LT_1)
            {
                return ((fValue)).ToString("0.0") + "s";
            }
            else
            {
                // Passes iValue as the only argument to GetStringById for string id 7010.
                return ExtensionMethods.GetStringById(7010, new string[] { iValue.ToString() });
            }
        }

        public PCSkillType PcSkillType
        {
            get
            {
                return this.mPcSkillType;
            }
            set
            {
                this.mPcSkillType = value;
            }
        }

        public PCCtrlBase CtrlBase
        {
            get
            {
                return this.ctrlBase;
            }
        }

        public bool IsOriginSkill
        {
            get
            {
                return this.mIsOriginSkill;
            }
        }

        /// <summary>
        /// Creates the label tool early so it is ready before InitBtn and the update methods push
        /// values into it.
        /// </summary>
        private void Awake()
        {
            if (TimeLabel != null)
            {
                TimeLabelTool = new TextFlushTool<float, int>(
                    TimeLabel,
                    this.CreateTimeString,
                    false);
            }
        }

        /// <summary>
        /// Returns true unconditionally in TestMode. Otherwise it returns false as soon as the
        /// player, model, UI info or skill info is missing. It returns true only when LeftTime is
        /// exactly 0 and PowerCurrent reaches power_cost; for example, LeftTime 0 with PowerCurrent
        /// 40 and power_cost 50 gives false.
        /// </summary>
        public bool CheckCanUse()
        {
            if (VMConfig.TestMode)
            {
                return true;
            }

            if (this.Player == null)
            {
                return false;
            }

            ViewEntityModel model = this.Player.Model;
            if (model == null)
            {
                return false;
            }

            HeroUiInfo uiInfo = model.UiInfo;
            if (uiInfo == null)
            {
                return false;
            }

            VSkillInfo skillInfo = uiInfo.GetVSKillInfo(this.SkillId);
            if (skillInfo == null)
            {
                return false;
            }

            bool isCdReady = skillInfo.LeftTime == 0;
            bool isPowerEnough = skillInfo.PowerCurrent >= this.Record.power_cost;

            return isCdReady && isPowerEnough;
        }

        /// <summary>
        /// SetSkillID must come first, because the skill-info lookup uses SkillId. Record is
        /// assigned before the icon, multistage and controller setup, which all read it. Strength
        /// skills get their energy UI drawn here at once instead of waiting for the first
        /// DriverUpdate.
        /// </summary>
        public void InitBtn(X_Skill.Data.Values record, KeyCode key, SkillSenderBase skillSender)
        {
            SetSkillID(record.id);
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(this.SkillId);
            int skillType = skillInfo.SkillType;
            this.Record = record;
            // When no CDTool.Current exists, DownCD keeps whatever value it already had.
            if (CDTool.Current != null)
            {
                this.DownCD = CDTool.Current.Create((float)Fix.ToFix(this.Record.btn_down_cd), true);
            }
            this.KeyChange(key);
            this.mSkillSender = skillSender;
            InitSkillIcon();
            InitMultistageUI();
            // For ultimate strength skills, InitUltimatePowerUI first shows an empty ring with a 0
            // label; PowerSkillUpdate then overwrites it with the real energy.
            if (skillType == (int)SkillType.StrengthSkill)
            {
                if (this.Record.skill_style == (int)SkillStyle.UltimateSkill)
                {
                    InitUltimatePowerUI();
                }

                PowerSkillUpdate(skillInfo);
            }

            if (AttackImage)
            {
                AttackImage.SetActive2(true);
            }

            // The controller is only built on PC. Update and the pointer handlers check ctrlBase
            // for null, so on other platforms input falls through to the sender.
            if (InputHelper.IsInPC)
            {
                InitCtrlBase();
            }
        }

        /// <summary>
        /// Builds the PC controller for the current PcSkillType, and each variant receives this
        /// button and the sender. Under NormalAtk, record ids 11, 86 and 91 get CtrlNormalDownAtk
        /// and every other id gets CtrlNormalAtk; unlisted types also default to CtrlNormalAtk.
        /// </summary>
        private void InitCtrlBase()
        {
            switch (mPcSkillType)
            {
                case PCSkillType.NormalAtk:
                    if (this.Record != null && (this.Record.id == 11 || this.Record.id == 86 || this.Record.id == 91))
                    {
                        this.ctrlBase = new CtrlNormalDownAtk(this, this.mSkillSender);
                    }
                    else
                    {
                        this.ctrlBase = new CtrlNormalAtk(this, this.mSkillSender);
                    }
                    break;
                case PCSkillType.NoTarget:
                    this.ctrlBase = new CtrlNoTarget(this, this.mSkillSender);
                    break;
                case PCSkillType.SelectDir:
                    this.ctrlBase = new CtrlSelectDir(this, this.mSkillSender);
                    break;
                case PCSkillType.SelectRange:
                    this.ctrlBase = new CtrlSelectRange(this, this.mSkillSender);
                    break;
                case PCSkillType.RotateSkill:
                    this.ctrlBase = new CtrlRotateSkill(this, this.mSkillSender);
                    break;
                default:
                    this.ctrlBase = new CtrlNormalAtk(this, this.mSkillSender);
                    break;
            }
        }

        /// <summary>
        /// Stores the key and refreshes the key caption from InputHelper's text for it, when a
        /// caption is assigned.
        /// </summary>
        public void KeyChange(KeyCode key)
        {
            this.KEY = key;
            if (this.KeyText != null)
            {
                this.KeyText.text = InputHelper.GetKeyCodeStr(this.KEY);
            }
        }

        /// <summary>
        /// A null record is ignored entirely. Record is replaced before SkillId, so
        /// UpdateStrengthEffect compares the new record id against the old SkillId. For example,
        /// with an old id of 20 and a new record id of 21, the strength effect is shown. SetSkillID
        /// then updates the id and origin flag, the icon and multistage UI are rebuilt, and the
        /// sender's UI state is reset last.
        /// </summary>
        public void ChangeBtnSkill(X_Skill.Data.Values record, int skillId)
        {
            if (record == null)
            {
                return;
            }

            this.Record = record;
            if (DownCD != null)
            {
                // Retimes the press cooldown to the new record's btn_down_cd and resets it, so a
                // leftover timer from the previous skill does not carry over.
                this.DownCD.SetCDTime(Record.btn_down_cd);
                this.DownCD.Reset();
            }

            // The strength effect is only managed for the SkillSender sender type.
            if (this.mSkillSender != null && this.mSkillSender is SkillSender)
            {
                UpdateStrengthEffect(this.SkillId);
            }

            SetSkillID(skillId);
            InitSkillIcon();
            InitMultistageUI();
            if (this.AttackImage != null)
            {
                this.AttackImage.SetActive2(true);
            }

            if (this.mSkillSender != null)
            {
                this.mSkillSender.ResetUIState();
            }
        }

        /// <summary>
        /// Acts only when the record's input_key is 1. A record id above oldSkillId shows the
        /// effect, creating it first when needed; an equal or lower id hides it.
        /// </summary>
        private void UpdateStrengthEffect(int oldSkillId)
        {
            if (this.Record.input_key == 1)
            {
                if (this.Record.id > oldSkillId)
                {
                    if (this.mStrengthEffect == null)
                    {
                        this.mStrengthEffect = CreateStrengthEffect();
                        // Parented under the button with identity local scale, position and
                        // rotation so it sits exactly over the button.
                        this.mStrengthEffect.transform.SetParent(this.transform);
                        this.mStrengthEffect.transform.localScale = Vector3.one;
                        this.mStrengthEffect.transform.localPosition = Vector3.zero;
                        this.mStrengthEffect.transform.localRotation = Quaternion.identity;
                    }
                    this.mStrengthEffect.SetActive2(true);
                }
                else
                {
                    this.mStrengthEffect.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// Hides the strength effect for records whose input_key is 1.
        /// </summary>
        public void DisableStrengthEffect()
        {
            if (this.Record.input_key == 1)
            {
                this.mStrengthEffect.SetActive2(false);
            }
        }

        /// <summary>
        /// Loads the effect prefab through ResManager and instantiates it. Returns null when the
        /// loader or its main asset is missing.
        /// </summary>
        private GameObject CreateStrengthEffect()
        {
            ResLoader resLoader = SimpleSingleton<ResManager>.Instance.Load("UI/Common/Prefab/Tx_prefab/ui25_str_skill01", false);
            if (resLoader != null && resLoader.mMainAsset != null)
            {
                GameObject go = UnityEngine.Object.Instantiate(resLoader.mMainAsset) as GameObject;
                return go;
            }
            return null;
        }

        /// <summary>
        /// The zero check keeps the first assignment from the default 0 from flipping
        /// mIsOriginSkill. Setting the same id again also leaves it unchanged.
        /// </summary>
        private void SetSkillID(int skillID)
        {
            if (this.SkillId != skillID && this.SkillId != 0)
            {
                this.mIsOriginSkill = !this.mIsOriginSkill;
            }
            this.SkillId = skillID;
        }

        /// <summary>
        /// Writes the color only when it differs from the current one.
        /// </summary>
        private void SetIconColor(Color color)
        {
            if (skillIcon != null)
            {
                if (this.skillIcon.color != color)
                {
                    this.skillIcon.color = color;
                }
            }
        }

        /// <summary>
        /// Same compare-then-write pattern as SetIconColor, applied to the circle background.
        /// </summary>
        private void SetCirleIconBg(Color color)
        {
            if (CircelIcon != null)
            {
                if (this.CircelIcon.color != color)
                {
                    this.CircelIcon.color = color;
                }
            }
        }

        /// <summary>
        /// Creates the stop-effect icon only for multistage records and only once per button, so
        /// later record changes reuse it. It starts hidden, and ShowMultistageUI drives its
        /// visibility.
        /// </summary>
        private void InitMultistageUI()
        {
            if (this.IsMultistageSkill() && this.mMultistageIcon == null)
            {
                ResLoader resLoader = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.SKILL_STOP_EFFECT_UI, false);
                if (resLoader != null)
                {
                    GameObject go = UnityEngine.Object.Instantiate(resLoader.mMainAsset) as GameObject;
                    if (null != go)
                    {
                        go.transform.SetParent(this.transform);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        this.mMultistageIcon = go.GetComponent<SkillStopIconShower>();
                        this.mMultistageIcon.ShowOrHide(false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs every frame only on PC, only while InputHelper allows skills, and only while the
        /// button is active in the hierarchy. It lets the controller poll key input.
        /// </summary>
        private void Update()
        {
            if (!InputHelper.IsInPC)
            {
                return;
            }

            if (!InputHelper.CanUseSkill)
            {
                return;
            }

            if (this.ctrlBase != null && this.gameObject.activeInHierarchy)
            {
                this.ctrlBase.OnUpdate();
            }
        }

        /// <summary>
        /// Per-tick refresh called from outside; it always returns false. Click-style records skip
        /// the cooldown, energy, stop-icon and multistage visuals, but every record still goes
        /// through SkillEnabledHandle.
        /// </summary>
        public bool DriverUpdate()
        {
            VSkillInfo skillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);

            if (this.Record != null && Record.skill_style != (int)SkillStyle.ClickSkill)
            {
                if (skillInfo.SkillType == (int)SkillType.StrengthSkill)
                {
                    PowerSkillUpdate(skillInfo);
                }
                else
                {
                    CDSkillUpdate(skillInfo);
                }

                ShowAndHideStopIcon();
                ShowMultistageUI();
            }

            SkillEnabledHandle();
            return false;
        }

        /// <summary>
        /// A PhaseRemainTime above 999 is treated as having no timed phase, so only the border
        /// flags drive the stop icon. Otherwise the phase image stays visible while
        /// PhaseRemainCount is positive, with fill equal to remaining time over total time. For
        /// example, 1.5 of 6 gives 0.25. The stop icon changes only when no phase is running; it is
        /// shown when either border flag is set.
        /// </summary>
        private void ShowAndHideStopIcon()
        {
            if (this.mStopIcon != null)
            {
                VSkillInfo vSkillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);
                if (vSkillInfo.PhaseRemainTime > 999f)
                {
                    if (this.mStopIcon.gameObject.activeSelf != vSkillInfo.ShowBorder || this.mStopIcon.gameObject.activeSelf != vSkillInfo.ShowBorderWithCD)
                    {
                        this.mStopIcon.ShowOrHide(vSkillInfo.ShowBorder || vSkillInfo.ShowBorderWithCD);
                    }
                }
                else
                {
                    if (this.PhaseCdImage != null)
                    {
                        this.PhaseCdImage.gameObject.SetActive2(vSkillInfo.PhaseRemainCount > 0);
                    }
                    if (vSkillInfo.PhaseRemainCount > 0 && vSkillInfo.PhaseRemainTime > 0f)
                    {
                        float per = vSkillInfo.PhaseRemainTime / vSkillInfo.PhaseTotalTime;
                        SetPhaseRemainTime(per);
                    }
                    else if (this.mStopIcon.gameObject.activeSelf != vSkillInfo.ShowBorder || this.mStopIcon.gameObject.activeSelf != vSkillInfo.ShowBorderWithCD)
                    {
                        this.mStopIcon.ShowOrHide(vSkillInfo.ShowBorder || vSkillInfo.ShowBorderWithCD);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the multistage icon only while both PhaseRemainCount and PhaseRemainTime are
        /// positive.
        /// </summary>
        private void ShowMultistageUI()
        {
            if (this.mMultistageIcon != null)
            {
                VSkillInfo vSkillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);
                if (vSkillInfo.PhaseRemainCount > 0 && vSkillInfo.PhaseRemainTime > 0f)
                {
                    this.mMultistageIcon.ShowOrHide(true);
                }
                else
                {
                    this.mMultistageIcon.ShowOrHide(false);
                }
            }
        }

        /// <summary>
        /// Looks up the sprite by the player's hero id and the record's icon name. Nothing changes
        /// when Record is null.
        /// </summary>
        private void InitSkillIcon()
        {
            if (Record != null)
            {
                int heroId = Player.Model.UiInfo.HeroId;
                Sprite image = UIGlobalFunction.Instance.GetSkillSpriteByName(heroId, Record.icon);
                if (this.skillIcon != null)
                {
                    this.skillIcon.sprite = image;
                    this.skillIcon.gameObject.SetActive2(true);
                }
            }
        }

        /// <summary>
        /// Transparent state takes priority, then gray, then white. A disabled skill in gray mode
        /// is grayed at once. On the false-to-true edge, the chosen color is applied, which is
        /// white or transparent. A disabled skill without gray mode keeps its current color.
        /// </summary>
        private void SkillEnabledHandle()
        {
            VSkillInfo skillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);
            if (skillInfo == null)
            {
                return;
            }

            this.isPreSkillActive = this.isSkillActive;
            this.isSkillActive = skillInfo.SkillEnabled;
            Color iconColor = Color.white;
            if (this.IsTransparentState)
            {
                iconColor = SkillBtnLogic.TransparentColor;
            }
            else if (this.isSkillActive == false && skillInfo.GrayMode)
            {
                iconColor = SkillBtnLogic.GrayColor;
                this.SetIconColor(iconColor);
            }

            if (this.isSkillActive && this.isPreSkillActive != this.isSkillActive)
            {
                this.SetIconColor(iconColor);
            }
        }

        /// <summary>
        /// While cooldown remains, with ShowBorder set but not ShowBorderWithCD, the mask and timer
        /// are hidden and the icon turns white. Otherwise the timer counts down, for example 2.4 as
        /// "2s" and 0.8 as "0.8s", and the mask is filled from the remaining fraction. Once the
        /// cooldown is over, or in TestMode, the mask is closed out and the timer label is hidden.
        /// </summary>
        private void CDSkillUpdate(VSkillInfo skillInfo)
        {
            float cdLeftTime = skillInfo.LeftTime;
            if (!VMConfig.TestMode && cdLeftTime > 0)
            {
                if (skillInfo.ShowBorder && !skillInfo.ShowBorderWithCD)
                {
                    this.Mask.gameObject.SetActive2(false);
                    this.Mask.fillAmount = 1f;
                    this.MaskLine.gameObject.SetActive2(false);
                    this.SetIconColorToTransparent(false);
                    if (TimeLabelTool != null)
                    {
                        TimeLabelTool.ResetValue();
                    }
                }
                else
                {
                    if (skillInfo.SkillType == (int)SkillType.PreparationSkill)
                    {
                        // Remembers that this preparation skill entered cooldown, so the finish
                        // branch below can play the cd-over effect once.
                        this.mIsPrepare = false;
                    }

                    if (cdLeftTime > 1)
                    {
                        this.timelabelType = TimeLabelType.ShowCD_GT_1;
                    }
                    else
                    {
                        this.timelabelType = TimeLabelType.ShowCD_LT_1;
                    }
                    if (TimeLabelTool != null)
                    {
                        if (TimeLabel != null)
                        {
                            TimeLabel.gameObject.SetActive2(true);
                        }
                        TimeLabelTool.SetValue(cdLeftTime, -1);
                    }

                    this.OnValueUpdate((float)LFixed.one - skillInfo.CDPercent);
                }
            }
            else
            {
                // The activeSelf check makes this cleanup run once, on the first tick after the
                // cooldown ends, rather than on every idle tick. Records with cd 0 never run it.
                if (this.Mask != null && this.Mask.gameObject != null && this.Mask.gameObject.activeSelf && this.Record.cd > 0)
                {
                    if (skillInfo.SkillType == (int)SkillType.PreparationSkill)
                    {
                        if (!this.mIsPrepare)
                        {
                            this.mIsPrepare = true;
                            ShowCDOverEffect();
                        }
                    }

                    this.Mask.gameObject.SetActive2(false);
                    this.Mask.fillAmount = 1f;
                    this.SetIconColorToTransparent(false);

                    // Multistage skills keep MaskLine, because OnValueUpdateNotMask uses it to
                    // show a partial charge.
                    if (!IsMultistageSkill())
                    {
                        this.MaskLine.gameObject.SetActive2(false);
                    }

                    if (TimeLabelTool != null)
                    {
                        TimeLabelTool.ResetValue();
                    }
                }

                if (TimeLabel != null)
                {
                    TimeLabel.gameObject.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// Clearing mHasHandleFullPower re-arms PowerFullHandle for the next time energy fills.
        /// There are three cases: ultimates, multistage strength skills that are not ultimates, and
        /// other active strength skills, which only get a tint change.
        /// </summary>
        private void PowerNoFullHandle()
        {
            VSkillInfo skillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);
            if (skillInfo == null)
            {
                return;
            }

            this.mHasHandleFullPower = false;
            if (this.Record.skill_style == (int)SkillStyle.UltimateSkill)
            {
                // Single-charge ultimates land here: either not multistage, or multistage with a
                // cost equal to the maximum. The ring fill is PowerCurrent over PowerMax. For
                // example, 30 of 120 gives 0.25 and a label of 25. ULTIMAT_SKILL_DISABLE is
                // dispatched on every call while not full, and the charge count UI is hidden.
                if (!IsMultistageSkill() || (IsMultistageSkill() && skillInfo.SkillType == (int)SkillType.StrengthSkill && skillInfo.PowerCost == skillInfo.PowerMax))
                {
                    double skillRatio = skillInfo.PowerCurrent / skillInfo.PowerMax;
                    this.timelabelType = TimeLabelType.ShowEnergy;
                    if (this.TimeLabelTool != null)
                    {
                        this.TimeLabelTool.SetValue(0f, (int)(skillRatio * 100));
                    }
                    this.OnUltimateValueUpdate((float)skillRatio);

                    PanelEvents.notifier.DispatchCmd("ULTIMAT_SKILL_DISABLE", null);
                    if (this.MultiImageBg != null)
                    {
                        this.MultiImageBg.gameObject.SetActive2(false);
                    }
                    if (this.CountLabel != null)
                    {
                        this.CountLabel.gameObject.SetActive2(false);
                        this.CountLabel.transform.parent.gameObject.SetActive2(false);
                    }
                }
                else
                {
                    // Energy beyond whole charges drives the ring. For example, PowerCurrent 250
                    // and PowerCost 100 give remainder 50, a ratio of 0.5 (shown as 50) and a charge
                    // count of 2.
                    double remainder = skillInfo.PowerCurrent % skillInfo.PowerCost;
                    double skillRatio = remainder / skillInfo.PowerCost;
                    this.timelabelType = TimeLabelType.ShowEnergy;

                    if (this.TimeLabelTool != null)
                    {
                        this.TimeLabelTool.SetValue(0f, (int)(skillRatio * 100));
                    }


                    // Whole charges available. When none is ready, ULTIMAT_SKILL_DISABLE is
                    // dispatched and the ring tint follows the partial ratio.
                    float count = skillInfo.PowerCurrent / skillInfo.PowerCost;
                    int intCount = Mathf.FloorToInt(count);
                    this.OnUltimateValueUpdate((float)skillRatio, intCount);

                    if (intCount == 0)
                    {
                        PanelEvents.notifier.DispatchCmd("ULTIMAT_SKILL_DISABLE", null);
                    }

                    if (this.MultiImageBg != null)
                    {
                        this.MultiImageBg.gameObject.SetActive2(true);
                    }
                    if (this.CountLabel != null)
                    {
                        this.CountLabel.text = intCount.ToString();
                        this.CountLabel.gameObject.SetActive2(true);
                        this.CountLabel.transform.parent.gameObject.SetActive2(true);
                    }
                }
            }
            else if (IsMultistageSkill() && skillInfo.SkillType == (int)SkillType.StrengthSkill)
            {
                float count = skillInfo.PowerCurrent / skillInfo.PowerCost;
                int intCount = Mathf.FloorToInt(count); ;

                if (this.MultiImageBg != null)
                {
                    this.MultiImageBg.gameObject.SetActive2(true);
                }
                if (this.CountLabel != null)
                {
                    this.CountLabel.text = intCount.ToString();
                    this.CountLabel.gameObject.SetActive2(true);
                    this.CountLabel.transform.parent.gameObject.SetActive2(true);
                }

                if (this.TimeLabelTool != null)
                {
                    this.TimeLabelTool.ResetValue();
                }

                if (intCount == 0)
                {
                    this.OnValueUpdate(1f - count);
                }
                else
                {
                    this.OnValueUpdateNotMask(1f - (count - intCount));
                }
            }
            else if (this.isSkillActive)
            {
                if (skillInfo.PowerCurrent == 0f)
                {
                    this.SetIconColor(SkillBtnLogic.GrayColor);
                }
                else if (skillInfo.PowerCurrent >= skillInfo.PowerCost)
                {
                    this.SetIconColorToTransparent(false);
                }
            }
        }

        /// <summary>
        /// Draws the empty-energy starting state. Label is 0 and the mask is full. A value of 1
        /// also sets the icon white through OnValueUpdate.
        /// </summary>
        private void InitUltimatePowerUI()
        {
            this.timelabelType = TimeLabelType.ShowEnergy;
            if (this.TimeLabelTool != null)
            {
                this.TimeLabelTool.SetValue(0f, 0);
            }
            this.OnValueUpdate(1f);
        }

        /// <summary>
        /// False when no record is assigned, so callers need no separate null check.
        /// </summary>
        private bool IsMultistageSkill()
        {
            return Record != null ? this.Record.is_multistage == 1 : false;
        }

        /// <summary>
        /// Called on every update while energy is at maximum. For multistage strength skills, it
        /// hides the count UI when cost equals the maximum, and otherwise shows the count.
        /// Ultimates also reset their ring and announce the full state. All skills then play the
        /// cd-over effect, hide the mask and line, turn white, and clear the label.
        /// </summary>
        private void PowerFullHandle()
        {
            // Runs only once per full-power period. PowerNoFullHandle clears this flag when energy
            // drops, and this method sets it, so it does not repeat while power stays full.
            if (this.mHasHandleFullPower)
            {
                return;
            }
            this.mHasHandleFullPower = true;
            VSkillInfo skillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);
            if (IsMultistageSkill() && skillInfo.SkillType == (int)SkillType.StrengthSkill)
            {
                float count = skillInfo.PowerCurrent / skillInfo.PowerCost;
                int intCount = Mathf.FloorToInt(count);

                if (this.Record.skill_style == (int)SkillStyle.UltimateSkill && skillInfo.PowerCost == skillInfo.PowerMax)
                {
                    if (this.MultiImageBg != null)
                    {
                        this.MultiImageBg.gameObject.SetActive2(false);
                    }
                    if (this.CountLabel != null)
                    {
                        this.CountLabel.gameObject.SetActive2(false);
                        this.CountLabel.transform.parent.gameObject.SetActive2(false);
                    }
                }
                else
                {
                    if (this.MultiImageBg != null)
                    {
                        this.MultiImageBg.gameObject.SetActive2(true);
                    }
                    if (this.CountLabel != null)
                    {
                        this.CountLabel.text = intCount.ToString();
                        this.CountLabel.gameObject.SetActive2(true);
                        this.CountLabel.transform.parent.gameObject.SetActive2(true);
                    }
                }
            }
            // Only ultimates touch UltimateImageCd and dispatch ULTIMAT_SKILL_ACTIVE, which
            // carries RectTrans.
            if (this.Record.skill_style == (int)SkillStyle.UltimateSkill)
            {
                // 重置UltimateImageCd，清除UltimateCdEffectAimation在上一个cd进度金黄色特效显示
                if (this.UltimateImageCd != null && this.UltimateImageCd.fillAmount != 1)
                {
                    this.UltimateImageCd.fillAmount = 1;
                    this.UltimateCdEffectAimation(1f);
                    this.UltimateCdEffectTf.gameObject.SetActive2(false);
                }

                // 这是大招满能量转圈圈特效
                PanelEvents.notifier.DispatchCmd("ULTIMAT_SKILL_ACTIVE", RectTrans);
            }
            ShowCDOverEffect();
            if (this.Mask != null)
            {
                this.Mask.gameObject.SetActive2(false);
                this.Mask.fillAmount = 1f;
            }
            if (this.MaskLine != null)
            {
                this.MaskLine.gameObject.SetActive2(false);
            }

            this.SetIconColorToTransparent(false);
            if (TimeLabelTool != null)
            {
                this.TimeLabelTool.ResetValue();
            }
        }

        /// <summary>
        /// Routes to the not-full or full handler by comparing PowerCurrent with PowerMax. The
        /// low-power message fires once per latch. Records with shield UI fire it at zero or less;
        /// others fire it below one cost. For example, cost 50 and current 40 fires it for a record
        /// without shield UI. Null info does nothing.
        /// </summary>
        private void PowerSkillUpdate(VSkillInfo skillInfo)
        {
            if (skillInfo != null)
            {
                if (skillInfo.PowerCurrent < skillInfo.PowerMax)
                {
                    this.PowerNoFullHandle();
                }
                else
                {
                    this.PowerFullHandle();
                }

                if (sendLowPowerMsg == false)
                {
                    if (this.Record.show_shield_ui > 0)
                    {
                        if (skillInfo.PowerCurrent <= 0f)
                        {
                            this.sendLowPowerMsg = true;
                            PanelEvents.notifier.DispatchCmd("POWER_SKILL_NOT_ENOUGH", null);
                        }
                    }
                    else
                    {
                        if (skillInfo.PowerCurrent < skillInfo.PowerCost)
                        {
                            this.sendLowPowerMsg = true;
                            PanelEvents.notifier.DispatchCmd("POWER_SKILL_NOT_ENOUGH", null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the phase image fill to the remaining-time fraction; does nothing when no image is
        /// assigned.
        /// </summary>
        private void SetPhaseRemainTime(float value)
        {
            if (this.PhaseCdImage != null)
            {
                this.PhaseCdImage.fillAmount = value;
            }
        }

        private void HidePhaseImage()
        {
            this.PhaseCdImage.gameObject.SetActive2(false);
        }

        /// <summary>
        /// Called after a cast. It spawns the press effect and, when the skill has a positive CD,
        /// shows the mask, turns the icon transparent and seeds the label with the full CD in whole
        /// seconds. CDSkillUpdate later replaces that value with LeftTime.
        /// </summary>
        public void UsedSkillEnd()
        {
            if (this.AttackImage != null)
            {
                this.AttackImage.SetActive2(true);
            }

            this.timelabelType = TimeLabelType.ShowCD_GT_1;
            VSkillInfo skillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);
            this.ShowEffect();
            if (skillInfo != null && skillInfo.CD > 0)
            {
                if (this.Mask != null)
                {
                    this.Mask.gameObject.SetActive2(true);
                }
                this.SetIconColorToTransparent(true);
                if (this.TimeLabel != null)
                {
                    this.TimeLabel.gameObject.SetActive2(true);
                }
                float cd = skillInfo.CD;
                if (TimeLabelTool != null)
                {
                    this.TimeLabelTool.SetValue(cd, -1);
                }
            }
        }

        /// <summary>
        /// Click-style records get no press effect.
        /// </summary>
        private void ShowEffect()
        {
            if (Record != null && Record.skill_style != (int)SkillStyle.ClickSkill)
            {
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelSkillBtnEffect, this.transform);
            }
        }

        /// <summary>
        /// Re-arms the low-power latch so PowerSkillUpdate can dispatch POWER_SKILL_NOT_ENOUGH
        /// again.
        /// </summary>
        public void ResetSendLowPowerMsgTag()
        {
            sendLowPowerMsg = false;
        }

        /// <summary>
        /// Value is the mask fill, where 1 means ready. The mask is switched on and MaskLine off
        /// only when the mask was hidden. Any value below 1, such as 0.7, makes the icon
        /// transparent; exactly 1 makes it white.
        /// </summary>
        private void OnValueUpdate(float value)
        {
            if (this.Mask != null && !this.Mask.gameObject.activeSelf)
            {
                this.Mask.gameObject.SetActive2(true);
                this.MaskLine.gameObject.SetActive2(false);
            }
            if (this.Mask != null)
            {
                this.Mask.fillAmount = value;
            }

            if (value < 1f)
            {
                this.SetIconColorToTransparent(true);
            }
            else
            {
                this.SetIconColorToTransparent(false);
            }
        }

        /// <summary>
        /// The first activation of the ring hides the mask and the line. When count is above 0, a
        /// charge is ready, so the icon stays white whatever the ratio. The fill and the orbiting
        /// effect move only when the value actually changes.
        /// </summary>
        private void OnUltimateValueUpdate(float value, int count = 0)
        {
            if (this.UltimateImageCd == null)
            {
                return;
            }

            if (this.UltimateImageCd.gameObject.activeSelf == false)
            {
                this.UltimateImageCd.gameObject.SetActive2(true);
                this.MaskLine.gameObject.SetActive2(false);
                if (this.Mask != null)
                {
                    this.Mask.gameObject.SetActive2(false);
                }

            }

            if (count > 0)
            {
                this.MaskLine.gameObject.SetActive2(false);
                if (this.Mask != null)
                {
                    this.Mask.gameObject.SetActive2(false);
                }
                this.SetIconColorToTransparent(false);
            }
            else
            {
                if (value < 1f)
                {
                    this.SetIconColorToTransparent(true);
                }
                else
                {
                    this.SetIconColorToTransparent(false);
                }
            }

            if (this.UltimateImageCd.fillAmount != value)
            {
                this.UltimateImageCd.fillAmount = value;
                this.UltimateCdEffectAimation(value);
            }
        }

        /// <summary>
        /// Records the state for SkillEnabledHandle, then tints both the icon and the circle
        /// background.
        /// </summary>
        private void SetIconColorToTransparent(bool isTransparent)
        {
            if (isTransparent)
            {
                this.IsTransparentState = true;
                this.SetIconColor(SkillBtnLogic.TransparentColor);
                this.SetCirleIconBg(SkillBtnLogic.TransparentColor);
            }
            else
            {
                this.IsTransparentState = false;
                this.SetIconColor(Color.white);
                this.SetCirleIconBg(Color.white);
            }
        }

        /// <summary>
        /// A value of 1, or any non-multistage skill, is treated as ready: cd-over effect, masks
        /// hidden, white icon, label cleared. Otherwise MaskLine is rotated by 90 minus 360 times
        /// one minus value. For example, 0.75 gives 0 degrees and 0.5 gives minus 90, so the line
        /// sweeps clockwise as the value drops.
        /// </summary>
        private void OnValueUpdateNotMask(float value)
        {
            if (value == 1f || !IsMultistageSkill())
            {
                this.ShowCDOverEffect();
                if (this.Mask != null && this.Mask.gameObject != null)
                {
                    this.Mask.gameObject.SetActive2(false);
                    this.Mask.fillAmount = 1f;
                }

                if (this.MaskLine != null && this.MaskLine.gameObject != null)
                {
                    this.MaskLine.gameObject.SetActive2(false);
                }

                this.SetIconColorToTransparent(false);
                if (TimeLabelTool != null)
                {
                    this.TimeLabelTool.ResetValue();
                }
            }
            else
            {
                if (this.Mask != null && this.Mask.gameObject != null)
                {
                    this.Mask.gameObject.SetActive2(false);
                }

                if (this.MaskLine != null)
                {
                    if (this.MaskLine.gameObject != null)
                    {
                        this.MaskLine.gameObject.SetActive2(true);
                    }
                    this.MaskLine.transform.localRotation = Quaternion.Euler(0f, 0f, 90f - 360f * (1f - value));
                }

                this.SetIconColorToTransparent(false);
            }
        }

        /// <summary>
        /// Deactivates and then activates the effect, in that order, so it is activated anew on
        /// every call. Click-style records are skipped.
        /// </summary>
        private void ShowCDOverEffect()
        {
            if (this.EffectCdOver != null && Record.skill_style != (int)SkillStyle.ClickSkill)
            {
                this.EffectCdOver.SetActive2(false);
                this.EffectCdOver.SetActive2(true);
            }
        }

        /// <summary>
        /// Ratio 0.25 gives iAngle 90. The sine result goes to x and the cosine result to y, so
        /// angle 0 sits at (0, UltimateRadius). The effect is spawned under the transform only when
        /// it is first switched on.
        /// </summary>
        private void UltimateCdEffectAimation(float ratio)
        {
            if (this.UltimateCdEffectTf == null)
            {
                return;
            }
            int iAngle = (int)(360.0f * ratio);
            float fEndY = UltimateRadius * VMathX.Sin(iAngle);
            float fEndX = UltimateRadius * VMathX.Cos(iAngle);
            if (this.UltimateCdEffectTf.gameObject.activeSelf == false)
            {
                this.UltimateCdEffectTf.gameObject.SetActive2(true);
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.UltimateCdEffect, UltimateCdEffectTf);
            }
            this.UltimateCdEffectTf.transform.localPosition = new Vector3(fEndY, fEndX, 0);
        }

        /// <summary>
        /// Returns the button to a neutral look: label cleared, count text emptied, every mask and
        /// line hidden, the ultimate effect hidden and the icon white. Unlike the ready paths, it
        /// leaves the mask fill at 0, and it only drops the reference to mStopIcon.
        /// </summary>
        public void Reset()
        {
            this.mStopIcon = null;
            if (TimeLabelTool != null)
            {
                TimeLabelTool.ResetValue();
            }
            if (this.CountLabel != null)
            {
                this.CountLabel.text = string.Empty;
            }
            if (this.Mask != null)
            {
                this.Mask.gameObject.SetActive2(false);
                this.Mask.fillAmount = 0f;
            }
            if (this.MaskLine != null)
            {
                this.MaskLine.gameObject.SetActive2(false);
            }
            if (this.MaskLine2 != null)
            {
                this.MaskLine2.gameObject.SetActive2(false);
            }
            if (this.UltimateCdEffectTf != null)
            {
                this.UltimateCdEffectTf.gameObject.SetActive2(false);
            }
            this.SetIconColorToTransparent(false);
        }

        /// <summary>
        /// Unity calls this when the object is destroyed; Dispose's own guard stops double work if
        /// it was already disposed.
        /// </summary>
        private void OnDestroy()
        {
            this.Dispose();
        }

        /// <summary>
        /// Each UI reference is replaced by the result of TryDispose. The strength effect instance
        /// is destroyed and the controller is disposed. mDisposed makes later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!this.mDisposed)
            {
                this.mDisposed = true;
                this.Mask = this.Mask.TryDispose();
                this.MaskLine = this.MaskLine.TryDispose();
                this.MaskLine2 = this.MaskLine2.TryDispose();
                this.EffectCdOver = this.EffectCdOver.TryDispose();
                this.TimeLabel = this.TimeLabel.TryDispose();
                this.TimeLabelTool = this.TimeLabelTool.TryDispose();
                this.CountLabel = this.CountLabel.TryDispose();
                this.skillIcon = this.skillIcon.TryDispose();
                this.CircelIcon = this.CircelIcon.TryDispose();
                this.powerSliderFrefab = this.powerSliderFrefab.TryDispose();
                this.mStopIcon = this.mStopIcon.TryDispose();
                this.PhaseCdImage = this.PhaseCdImage.TryDispose();
                this.mMultistageIcon = this.mMultistageIcon.TryDispose();
                this.AttackImage = this.AttackImage.TryDispose();
                if (this.mStrengthEffect != null)
                {
                    UnityEngine.Object.Destroy(this.mStrengthEffect);
                    this.mStrengthEffect = null;
                }

                if (this.ctrlBase != null)
                {
                    this.ctrlBase.Dispose();
                }
            }
        }

        /// <summary>
        /// Sends a pointer-up with no event data whenever this runs, ending any press in progress
        /// and restoring the button scale.
        /// </summary>
        private void OnApplicationFocus()
        {
            this.OnPointerUp(null);
        }

        /// <summary>
        /// Returns without animating when player data is incomplete. Click-style records move
        /// AttackImage to a configured position, which OnPointerUp restores. A PC sender with a
        /// controller gets ClickUI set to true and Down; any other sender receives the raw event.
        /// The press animation plays whenever the player data check passes.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (Player == null || Player.Model == null || Player.Model.UiInfo == null)
            {
                return;
            }

            if (null != this.mSkillSender)
            {
                VSkillInfo skillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.SkillId);

                if (this.Record.skill_style == (int)SkillStyle.ClickSkill)
                {
                    if (this.AttackImage != null)
                    {
                        this.AttackImage.transform.localPosition = GameConfig.BATTLE_NUMBER_MOVE_POSITION;
                    }
                }
                if (null != this.mSkillSender)
                {
                    if (this.mSkillSender is PCSkillSender && this.ctrlBase != null)
                    {
                        this.ctrlBase.ClickUI = true;
                        this.ctrlBase.Down();
                    }
                    else
                    {
                        this.mSkillSender.OnPointDown(eventData, this);
                    }
                }
            }

            PlayPointDownAnimation();
        }

        /// <summary>
        /// Mirrors OnPointerDown without the player check. AttackImage goes back to zero for
        /// click-style records, and the controller or sender is released. The button scales back
        /// up.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (this.Record.skill_style == (int)SkillStyle.ClickSkill)
            {
                if (this.AttackImage != null)
                {
                    this.AttackImage.transform.localPosition = Vector3.zero;
                }
            }

            if (null != this.mSkillSender)
            {
                if (this.mSkillSender is PCSkillSender && this.ctrlBase != null)
                {
                    this.ctrlBase.ClickUI = false;
                    this.ctrlBase.Up();
                }
                else
                {
                    this.mSkillSender.OnPointUp(eventData, this);
                }
            }

            PlayPointUpAnimation();
        }

        /// <summary>
        /// Starts only from full scale, so repeated down events do not restart the shrink. It kills
        /// running tweens and scales to 0.8 over 0.15 seconds.
        /// </summary>
        public void PlayPointDownAnimation()
        {
            if (null != transform)
            {
                if (transform.localScale == Vector3.one)
                {
                    transform.DOKill();
                    transform.DOScale((0.8f) * Vector3.one, 0.15f);
                }
            }
        }

        /// <summary>
        /// Restores full scale over 0.15 seconds, only when the button is not already at full
        /// scale.
        /// </summary>
        public void PlayPointUpAnimation()
        {
            if (null != transform)
            {
                if (transform.localScale != Vector3.one)
                {
                    transform.DOKill();
                    transform.DOScale(Vector3.one, 0.15f);
                }
            }
        }

        /// <summary>
        /// Only the SkillSender type receives drag events; other senders ignore drags.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (null != this.mSkillSender)
            {
                if (this.mSkillSender is SkillSender)
                {
                    this.mSkillSender.OnDrag(eventData, this);
                }
            }
        }
    }
}
