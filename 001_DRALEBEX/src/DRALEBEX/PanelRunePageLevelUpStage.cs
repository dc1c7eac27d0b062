/*
 * Runs one page of a rune screen. Each of three rune colors has five ordinary rune slots, a super
 * rune, a progress bar, a level-up button with a red dot, and a bonus text. Init looks up every UI
 * child once and wires the click handlers. OnShow reads the occupation type from the parent view,
 * fetches that occupation's rune list from the player data and redraws the colors. The buttons,
 * super runes and slots are resolved through mRuneSlotDic, which holds the color and level each
 * object stands for. After a successful level-up response, a timer handler reveals the changed
 * slots one at a time, one every 0.2 seconds, each with an effect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
    public class PanelRunePageLevelUpStage : BasePanelSubPageView
    {
        private PanelRunePageView mParentView;
        private GameObject mRuneLevelUpViewObj;

        //三个超级符文
        private GameObject mRedSuperRune;
        private GameObject mBlueSuperRune;
        private GameObject mGreenSuperRune;

        /// <summary>
        /// Index i of each color's object and text lists holds the child found as "...Rune(i+1)".
        /// Index 5 is the same GameObject as that color's super rune field.
        /// </summary>
        private List<GameObject> mRedRuneList = new List<GameObject>();
        private List<GameObject> mGreenRuneList = new List<GameObject>();
        private List<GameObject> mBlueRuneList = new List<GameObject>();
        private List<Text> mRedTextList = new List<Text>();
        private List<Text> mGreenTextList = new List<Text>();
        private List<Text> mBlueTextList = new List<Text>();

        private Image mRedProgress;
        private Image mBlueProgress;
        private Image mGreenProgress;

        private GameObject mBtnRedUpLevel;
        private GameObject mBtnGreenUpLevel;
        private GameObject mBtnBlueUpLevel;
        private GameObject mRedUPRedPoint;
        private GameObject mGreenUPRedPoint;
        private GameObject mBlueUPRedPoint;
        /// <summary>
        /// These per-color bonus texts are filled by SetAddValueForLevelUpStage, both when a color
        /// is drawn and as soon as a level-up is applied.
        /// </summary>
        private Text RedAddValue;
        private Text BlueAddValue;
        private Text GreenddValue;

        /// <summary>
        /// The tooltip shown while a rune slot is held down; mRuneAttrValue is its text.
        /// </summary>
        private GameObject mRuneAttrShow;
        private Text mRuneAttrValue;

        /// <summary>
        /// True while UpdateRotationItem is registered on the global timer. Only
        /// SetUpdate_mUpdateRotationItem changes it.
        /// </summary>
        private bool isInLevelUp = false;
        private int CurEffectIndex;
        /// <summary>
        /// Holds the realtimeSinceStartup of the last reveal step; it is 0 until the first step.
        /// </summary>
        private float CurCdTime;
        private uint CurNextFreeTime;
        /// <summary>
        /// The slot index (0 to 5) that the level-up animation reveals next.
        /// </summary>
        private int CurIndex = 0;

        /// <summary>
        /// Seconds between two reveal steps of the level-up animation.
        /// </summary>
        private float RotationInitTime = 0.2f;
        /// <summary>
        /// The color number of the rune row being animated.
        /// </summary>
        private int LevelUpColor = 0;

        /// <summary>
        /// Collects every effect that ShowLevelUpEffect creates, so OnShow can hide them all.
        /// </summary>
        List<GameObject> mEffectList = new List<GameObject>();
        /// <summary>
        /// The post-level-up level of each slot, super rune included, read by the reveal steps.
        /// </summary>
        private List<int> LevelUpList;
        /// <summary>
        /// One flag per slot, true where that slot's level rose. Each flag is cleared when its slot
        /// is revealed, and the animation ends when no flagged slot is found.
        /// </summary>
        private List<bool> IsLevelUp;
        /// <summary>
        /// The animated color's slot objects. This is the same list instance as that color's rune
        /// list.
        /// </summary>
        private List<GameObject> mCurEffectList;
        /// <summary>
        /// Maps the level-up buttons, super runes and ordinary slots to their color and level. For
        /// buttons, only the color is read.
        /// </summary>
        XDictionary<GameObject, RuneSlotData> mRuneSlotDic = new XDictionary<GameObject, RuneSlotData>();

        private StateEnum.EHeroStype mCurOccupationType;
        private List<PbRuneV3ColorInfo> mCurRuneList;
        /// <summary>
        /// The delegate is cached so that the exact instance added to the timer is the one removed
        /// later.
        /// </summary>
        private System.Func<float, bool> mUpdateRotationItem;
        DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
        /// <summary>
        /// Read from the constant table on every access. It caps the level-up button and is the
        /// denominator of the progress bars.
        /// </summary>
        private int RuneMaxlevel
        {
            get
            {
                return E_ConstantValue.GetIntValue(133);
            }
        }

        /// <summary>
        /// Only stores the root and parent here; all child lookups wait for Init.
        /// </summary>
        public PanelRunePageLevelUpStage(GameObject root, PanelRunePageView parentView)
        {
            mParentView = parentView;
            RootObj = root;
        }

        public override void Init()
        {
            // Finds six slot objects per color, named 1 to 6, together with each slot's "Text"
            // child, which shows that slot's level.
            for (int i = 1; i <= 6; i++)
            {
                var redObj = RootObj.FindChildObj("RedRuneView/RedRune" + i);
                mRedRuneList.Add(redObj);
                mRedTextList.Add(redObj.GetChildUIScript<Text>("Text"));

                var blueObj = RootObj.FindChildObj("BlueRuneView/BlueRune" + i);
                mBlueRuneList.Add(blueObj);
                mBlueTextList.Add(blueObj.GetChildUIScript<Text>("Text"));

                var grObj = RootObj.FindChildObj("GreenRuneView/GreenRune" + i);
                mGreenRuneList.Add(grObj);
                mGreenTextList.Add(grObj.GetChildUIScript<Text>("Text"));
            }

            // The super runes are the sixth slot objects found above, so each super rune and index
            // 5 of its list share one GameObject and one dictionary key.
            mRedSuperRune = RootObj.FindChildObj("RedRuneView/RedRune6");
            mGreenSuperRune = RootObj.FindChildObj("GreenRuneView/GreenRune6");
            mBlueSuperRune = RootObj.FindChildObj("BlueRuneView/BlueRune6");

            mBtnRedUpLevel = RootObj.FindChildObj("RedRuneView/RedUpLevel");
            mBtnGreenUpLevel = RootObj.FindChildObj("GreenRuneView/GreenUpLevel");
            mBtnBlueUpLevel = RootObj.FindChildObj("BlueRuneView/BlueUpLevel");

            mBtnRedUpLevel.GetChildUIScript<Text>("Text").SetTextByUpperChar(95, false);
            mBtnGreenUpLevel.GetChildUIScript<Text>("Text").SetTextByUpperChar(95, false);
            mBtnBlueUpLevel.GetChildUIScript<Text>("Text").SetTextByUpperChar(95, false);

            mRedProgress = RootObj.GetChildUIScript<Image>("RedRuneView/ProgressUI");
            mBlueProgress = RootObj.GetChildUIScript<Image>("BlueRuneView/ProgressUI");
            mGreenProgress = RootObj.GetChildUIScript<Image>("GreenRuneView/ProgressUI");

            // Buttons and super runes are registered with the numbers 1, 2 and 3 for red, green
            // and blue. OnUpLevelClick hands this number to GetRuneLevelByType, which indexes
            // mCurRuneList by the number minus one.
            mRuneSlotDic.Add(mBtnRedUpLevel, new RuneSlotData(1, 0));
            mRuneSlotDic.Add(mBtnGreenUpLevel, new RuneSlotData(2, 0));
            mRuneSlotDic.Add(mBtnBlueUpLevel, new RuneSlotData(3, 0));

            mRuneSlotDic.Add(mRedSuperRune, new RuneSlotData(1, 0));
            mRuneSlotDic.Add(mGreenSuperRune, new RuneSlotData(2, 0));
            mRuneSlotDic.Add(mBlueSuperRune, new RuneSlotData(3, 0));

            mRedUPRedPoint = RootObj.FindChildObj("RedRuneView/RedUpLevel/RedPoint");
            mGreenUPRedPoint = RootObj.FindChildObj("GreenRuneView/GreenUpLevel/RedPoint");
            mBlueUPRedPoint = RootObj.FindChildObj("BlueRuneView/BlueUpLevel/RedPoint");

            RedAddValue = RootObj.GetChildUIScript<Text>("RedRuneView/RuneAddValue");
            BlueAddValue = RootObj.GetChildUIScript<Text>("BlueRuneView/RuneAddValue");
            GreenddValue = RootObj.GetChildUIScript<Text>("GreenRuneView/RuneAddValue");

            mRuneAttrShow = RootObj.FindChildObj("RuneAddValue");
            mRuneAttrValue = mRuneAttrShow.GetChildUIScript<Text>("Text");

            // Events are wired last, because the handlers attach to the objects found above.
            InitEvent();
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnRedUpLevel).onPointerClick += OnUpLevelClick;
            UGUIClickHandler.Get(mBtnGreenUpLevel).onPointerClick += OnUpLevelClick;
            UGUIClickHandler.Get(mBtnBlueUpLevel).onPointerClick += OnUpLevelClick;

            UGUIClickHandler.Get(mRedSuperRune).onPointerClick += OnSuperRuneClick;
            UGUIClickHandler.Get(mBlueSuperRune).onPointerClick += OnSuperRuneClick;
            UGUIClickHandler.Get(mGreenSuperRune).onPointerClick += OnSuperRuneClick;
        }

        public override void OnShow()
        {
            base.OnShow();
            // Hides effects left over from an earlier reveal animation before the slots are
            // redrawn.
            SetAllSlotEffectsUnActive();
            // The occupation type must be read first, since the red dots, rune list, icons and
            // configs below all depend on it.
            mCurOccupationType = mParentView.GetCurPageType();
            UpdateLevelUpRedPoint();
            mCurRuneList = mPlayerInfo.GetRuneListByOccupationType(mCurOccupationType);
            SetRuneLevelupProgress();
            // For the ALL occupation type, only the red dots and progress bars are refreshed; the
            // slots keep whatever they last showed.
            if (mCurOccupationType != StateEnum.EHeroStype.ALL)
            {
                UpdateRuneByType((int)DataCenter.RuneV3Data.RuneColor.Blue);
                UpdateRuneByType((int)DataCenter.RuneV3Data.RuneColor.Red);
                UpdateRuneByType((int)DataCenter.RuneV3Data.RuneColor.Green);
            }
        }

        public void UpdateRuneView()
        {
            // Stops any running reveal animation first, so the timer does not keep writing into
            // slots that OnShow is redrawing.
            SetUpdate_mUpdateRotationItem(false);
            OnShow();
        }
        /// <summary>
        /// Draws one color row. The per-slot levels come from UIGlobalFunction.GetRuneLevelList
        /// with a super entry appended. The last entry drives the super rune, and each earlier
        /// entry drives the ordinary slot at the same index.
        /// </summary>
        private void UpdateRuneByType(int colorType)
        {
            UIGlobalFunction uiGlobalFunction = UIGlobalFunction.Instance;
            uint level = GetRuneLevelByType(colorType);
            List<int> levelList = uiGlobalFunction.GetRuneLevelList(level, true);
            List<GameObject> mRuneGolist = GetRuneListgoByType(colorType);
            List<Text> mRuneTextList = GetRuneTextListgoByType(colorType);
            Text addValueText = colorType == (int)DataCenter.RuneV3Data.RuneColor.Red ? RedAddValue :
                colorType == (int)DataCenter.RuneV3Data.RuneColor.Blue ? BlueAddValue : GreenddValue;
            UIGlobalFunction.Instance.SetAddValueForLevelUpStage(addValueText, mCurOccupationType, level, colorType);
            UIGlobalFunction.Instance.SetTextAttrByLine(addValueText, 2, false);
            // The loop stops before the last entry. A slot at level 0 hides its text and keeps the
            // plain color icon; otherwise the icon comes from the occupation config when one
            // exists.
            for (int i = 0, count = levelList.Count - 1; i < count; i++)
            {
                int tempLevel = levelList[i];
                var curText = mRuneTextList[i];
                curText.SetText(tempLevel);
                curText.gameObject.SetActive2(tempLevel > 0);

                Image curImg = mRuneGolist[i].GetComponent<Image>();
                string iconName = colorType == (int)DataCenter.RuneV3Data.RuneColor.Red ? "rune_icon_red" :
                    colorType == (int)DataCenter.RuneV3Data.RuneColor.Blue ? "rune_icon_blue" : "rune_icon_green";
                if (tempLevel > 0)
                {
                    var config = RuneConfigExt.GetRuneOccupationConfig(mCurOccupationType, colorType, tempLevel);
                    if (config != null)
                    {
                        iconName = config.rune_icon;
                    }
                }
                // Records the slot's color and current level, which the press tooltip reads later.
                mRuneSlotDic.Add(mRuneGolist[i], new RuneSlotData(colorType, tempLevel));

                UGUIUpDownHandler handler = UGUIUpDownHandler.Get(mRuneGolist[i]);
                // Clearing old handlers before adding new ones keeps repeated OnShow calls from
                // stacking duplicate down and up handlers on a slot.
                handler.RemoveAllHandler(true);
                handler.onPointerDown += OnPointDown;
                handler.onPointerUp += OnPointUp;
                curImg.sprite = uiGlobalFunction.GetRuneSpriteByIconId(iconName);
            }
            // The text shows the real super level, but level 0 is turned into 1 for the icon
            // config and the rune is grayed. For example, level 0 shows "0", uses the level 1 icon
            // and turns gray, while level 3 uses the level 3 icon without gray.
            int superLevel = levelList[levelList.Count - 1];
            bool isLevelUp = superLevel > 0;
            mRuneTextList[5].SetText(superLevel);
            superLevel = isLevelUp ? superLevel : 1;
            var superRuneConfig = RuneConfigExt.GetRuneOccupationConfig(mCurOccupationType, colorType, superLevel);
            var tempRuneObj = mRuneGolist[5];
            Image superRune = tempRuneObj.GetComponent<Image>();
            superRune.sprite = UIGlobalFunction.Instance.GetRuneSpriteByIconId(superRuneConfig.super_rune_icon);
            GrayUtils.SetObjAndChildsGray(tempRuneObj, !isLevelUp);
        }

        /// <summary>
        /// Press shows the tooltip and release hides it, so the tooltip is visible only while the
        /// slot is held.
        /// </summary>
        private void OnPointDown(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            OnRuneItemClick(obj, data);
        }

        private void OnPointUp(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            mRuneAttrShow.SetActive2(false);
        }

        /// <summary>
        /// Objects missing from mRuneSlotDic are ignored. The description uses the level 1 config
        /// for a level 0 slot, while curRuneStr still gets the real level. The pointer is converted
        /// to a local point in the root rect and shifted 220 units: left for blue, right for the
        /// other colors. The method returns true either way.
        /// </summary>
        private bool OnRuneItemClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (mRuneSlotDic.ContainsKey(obj))
            {
                var slotData = mRuneSlotDic[obj];
                int color = slotData.Color;
                int level = slotData.Level;
                string curRuneStr = UIGlobalFunction.Instance.GetCurRuneStr(mCurOccupationType, color, level);
                bool isLevelUp = level > 0;
                level = isLevelUp ? level : 1;
                string descStr = "{0}{1} <color=#ffae00>{2}</color>";
                var config = RuneConfigExt.GetRuneOccupationConfig(mCurOccupationType, color, level);
                mRuneAttrValue.SetText(string.Format(descStr, config.desc.GetStringById(), (64).GetStringById(), curRuneStr));
                Vector2 pos;
                RectTransform mask = RootObj.GetRectTransform();
                RectTransformUtility.ScreenPointToLocalPointInRectangle(mask, data.position, data.pressEventCamera, out pos);
                int offset = color == (int)DataCenter.RuneV3Data.RuneColor.Blue ? -220 : 220;
                pos.x += offset;
                mRuneAttrShow.transform.SetAnchoridPosition(pos);
                mRuneAttrShow.SetActive2(true);
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string when the occupation config has no entry for this color and
        /// level.
        /// </summary>
        public string GetRuneIconName(StateEnum.EHeroStype occupationType, int color, int level)
        {
            var tbData = RuneConfigExt.GetRuneOccupationConfig(occupationType, color, level);
            if (tbData != null)
            {
                return tbData.rune_icon;
            }
            return string.Empty;
        }

        /// <summary>
        /// Assumes mCurRuneList is ordered so that color number n sits at index n-1. It returns 0
        /// when the list is null or empty, so every slot then draws at level 0.
        /// </summary>
        private uint GetRuneLevelByType(int colorType)
        {
            if (mCurRuneList != null && mCurRuneList.Count > 0)
            {
                return mCurRuneList[colorType - 1].level;
            }
            return 0;
        }

        private List<GameObject> GetRuneListgoByType(int runeType)
        {
            switch (runeType)
            {
                case (int)DataCenter.RuneV3Data.RuneColor.Red:
                    return mRedRuneList;
                case (int)DataCenter.RuneV3Data.RuneColor.Blue:
                    return mBlueRuneList;
                case (int)DataCenter.RuneV3Data.RuneColor.Green:
                    return mGreenRuneList;
                default:
                    return null;
            }
        }

        private List<Text> GetRuneTextListgoByType(int runeType)
        {
            switch (runeType)
            {
                case (int)DataCenter.RuneV3Data.RuneColor.Red:
                    return mRedTextList;
                case (int)DataCenter.RuneV3Data.RuneColor.Blue:
                    return mBlueTextList;
                case (int)DataCenter.RuneV3Data.RuneColor.Green:
                    return mGreenTextList;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Spreads a total level over five slots, giving each slot one extra level for the
        /// remainder, starting from the first. For a total of 13: 13/5 is 2 and the remainder is 3,
        /// giving [3,3,3,2,2]; with isAddSuper it becomes [3,3,3,2,2,2].
        /// </summary>
        private List<int> GetRuneLevelList(int TotalLev, bool isAddSuper = false)
        {
            List<int> runeLevelList = new List<int>();
            int curLevel = TotalLev / 5;
            runeLevelList.Add(curLevel);
            runeLevelList.Add(curLevel);
            runeLevelList.Add(curLevel);
            runeLevelList.Add(curLevel);
            runeLevelList.Add(curLevel);
            int remainder = TotalLev % 5;
            for (int i = 0; i < remainder; i++)
            {
                runeLevelList[i]++;
            }
            if (isAddSuper)
            {
                runeLevelList.Add(curLevel);
            }
            return runeLevelList;
        }

        bool OnUpLevelClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Checks run in this order: the global level cap, then the occupation-specific cap
            // from player data, then tokens. Color tokens plus universal tokens are compared with
            // the cost of going from level to level+1. Every branch returns false. This only opens
            // the confirm popup; the level change itself arrives through OnLevelUpSuccess.
            int runeType = mRuneSlotDic[obj].Color;
            int level = (int)GetRuneLevelByType(runeType);
            Debug.Log("lev " + level + "   type " + runeType);
            if (level >= RuneMaxlevel)
            {
                UIPanelManager.ShowTipsWithText((100).GetStringById());
                return false;
            }
            int charLevel = mPlayerInfo.GetCurRuneMaxLevel((int)mCurOccupationType, runeType);
            if (level >= charLevel)
            {
                UIPanelManager.ShowTipsWithText((9093).GetStringById());
                return false;
            }
            int CurToken = mPlayerInfo.GerRuneTokenByOccupationType(mCurOccupationType, runeType);
            int UniToken = mPlayerInfo.GetUniverseToken();
            int tatotlCurToken = CurToken + UniToken;
            int nextLev = level + 1;
            int cost = UIGlobalFunction.Instance.GetLevelUpCostByFainalLevel(nextLev, level);
            if (tatotlCurToken >= cost)
            {
                UIPanelManager.ShowRuneUpPop(new RuneLevUpParam()
                {
                    OccupationType = mCurOccupationType,
                    Level = level,
                    Type = runeType
                });
            }
            else
            {
                OnTokenUnEnough(runeType, UniToken, CurToken, cost);
            }
            return false;
        }

        /// <summary>
        /// Opens a tip panel that shows a rune button instead of the confirm button. The format
        /// arguments go in order: cost, shard name, color tokens, shard name again, universal
        /// tokens. The note string's placeholders 0 to 4 must follow that order.
        /// </summary>
        private void OnTokenUnEnough(int type, int uniToken, int CurToken, int cost)
        {
            UIGlobalFunction uiFunc = UIGlobalFunction.Instance;
            PanelTipsWithBtn.TipParams tipParme = new PanelTipsWithBtn.TipParams();
            tipParme.PanelType = 3;
            tipParme.BtnTips = (9144).GetStringById();
            tipParme.ShowSureBtn = false;
            tipParme.ShowRuneBtn = true;

            string noteStr = (9143).GetStringById();
            string shardName = uiFunc.GetRuneTokenNameByOccupationAndColor((int)mCurOccupationType, type).GetStringById();
            string costName = (9099).GetStringById();
            noteStr = string.Format(noteStr, cost, shardName, CurToken, shardName, uniToken);
            tipParme.NoteContent = noteStr;
            var panel = UIPanelManager.ShowTipsWithBtn(tipParme);
            panel.BtnCallback = OnClickBtnSure;
        }

        /// <summary>
        /// The tip's button dispatches the treasure-chest open command through PanelEvents.
        /// </summary>
        private void OnClickBtnSure()
        {
            PanelEvents.notifier.DispatchCmd("PANEL_TREASURE_CHEST_OPEN", null);
        }

        /// <summary>
        /// The color comes from the super rune's dictionary entry set in Init. The level is read
        /// live from mCurRuneList rather than from the stored slot level.
        /// </summary>
        bool OnSuperRuneClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (mRuneSlotDic.ContainsKey(obj))
            {
                var slotData = mRuneSlotDic[obj];
                int Color = slotData.Color;
                OnShowSuperRuneTips(Color);
            }
            return true;
        }

        private void OnShowSuperRuneTips(int type)
        {
            UIPanelManager.ShowSuperRuneTips(new RuneLevUpParam()
            {
                OccupationType = mCurOccupationType,
                Type = type,
                Level = (int)GetRuneLevelByType(type)
            });
        }

        /// <summary>
        /// Returns the first slot whose level is below slot 0's level, or 0 when all slots are
        /// equal. For example, [3,3,3,2,2] gives 3 and [2,2,2,2,2] gives 0. It reads mCurRuneList,
        /// so it must run before that list is refreshed.
        /// </summary>
        private int GetLevUpBeginIndex(int runeType)
        {
            uint curLevel = GetRuneLevelByType(runeType);
            List<int> oldLevelList = UIGlobalFunction.Instance.GetRuneLevelList(curLevel, false);
            int minLevel = oldLevelList[0];
            int beginIndex = 0;
            for (int i = 0, count = oldLevelList.Count; i < count; i++)
            {
                int runeLevel = oldLevelList[i];
                if (minLevel > runeLevel)
                {
                    beginIndex = i;
                    break;
                }
            }
            return beginIndex;
        }

        /// <summary>
        /// Ignores a null response, a nonzero result code and responses for another profession.
        /// </summary>
        public void OnLevelUpSuccess(RuneV3LevelUpRsp Rsp)
        {
            if (Rsp == null)
            {
                return;
            }
            if (Rsp.ret.ret != 0)
            {
                return;
            }

            if ((uint)mCurOccupationType == Rsp.profession)
            {
                // The old level is taken from the cached list before it is reloaded on the next
                // lines. Reversing that order would make the old and new levels match, so no slot
                // would be flagged for the animation.
                uint oldLevel = GetRuneLevelByType((int)Rsp.rune_color);
                UpdateRuneOnLevelUp((int)Rsp.rune_color, oldLevel, (uint)Rsp.added_level + oldLevel);
                mCurRuneList = mPlayerInfo.GetRuneListByOccupationType(mCurOccupationType);
                UpdateLevelUpRedPoint();
                SetRuneLevelupProgress();
            }
        }

        /// <summary>
        /// Each bar is filled to level divided by the cap, plus 0.007, so level 0 still shows a
        /// sliver. Unity clamps fillAmount to the range 0 to 1, so a full level fills the bar
        /// completely. For example, level 10 under a cap of 50 gives 0.207.
        /// </summary>
        private void SetRuneLevelupProgress()
        {
            UIGlobalFunction uiFunc = UIGlobalFunction.Instance;
            uint level = GetRuneLevelByType((int)DataCenter.RuneV3Data.RuneColor.Red);
            mRedProgress.fillAmount = (float)level / RuneMaxlevel + 0.007f;
            level = GetRuneLevelByType((int)DataCenter.RuneV3Data.RuneColor.Blue);
            mBlueProgress.fillAmount = (float)level / RuneMaxlevel + 0.007f;
            level = GetRuneLevelByType((int)DataCenter.RuneV3Data.RuneColor.Green);
            mGreenProgress.fillAmount = (float)level / RuneMaxlevel + 0.007f;
        }

        /// <summary>
        /// Builds the old and new per-slot lists, both with a super entry, flags the slots whose
        /// level rose and starts the timer. The bonus text is updated at once, while the slot icons
        /// follow step by step.
        /// </summary>
        private void UpdateRuneOnLevelUp(int color, uint oldLev, uint CurLev)
        {
            CurIndex = GetLevUpBeginIndex(color);
            LevelUpColor = color;
            mCurEffectList = GetRuneListgoByType((int)color);
            UIGlobalFunction uiFunc = UIGlobalFunction.Instance;
            List<int> oldLevList = uiFunc.GetRuneLevelList(oldLev, true);
            LevelUpList = uiFunc.GetRuneLevelList(CurLev, true);
            SetIslevelUP(oldLevList, LevelUpList);
            SetUpdate_mUpdateRotationItem(true);
            var config = RuneConfigExt.GetRuneOccupationConfig(mCurOccupationType, color, (int)CurLev);
            Text addValueText = color == (int)DataCenter.RuneV3Data.RuneColor.Red ? RedAddValue :
                color == (int)DataCenter.RuneV3Data.RuneColor.Blue ? BlueAddValue : GreenddValue;
            UIGlobalFunction.Instance.SetAddValueForLevelUpStage(addValueText, mCurOccupationType, CurLev, color);
        }

        /// <summary>
        /// Reuses the flag list between animations. It adds one flag per old entry, true only where
        /// the new level is higher, so the new list must be at least as long as the old one.
        /// </summary>
        private void SetIslevelUP(List<int> oldLev, List<int> CurLev)
        {
            if (IsLevelUp == null)
            {
                IsLevelUp = new List<bool>();
            }
            IsLevelUp.Clear();
            for (int i = 0, count = oldLev.Count; i < count; i++)
            {
                IsLevelUp.Add(oldLev[i] < CurLev[i]);
            }
        }

        /// <summary>
        /// Adding registers the cached delegate and marks the animation as running. Removing does
        /// nothing until the delegate has been created, so a stop request before any animation is
        /// harmless.
        /// </summary>
        private void SetUpdate_mUpdateRotationItem(bool add)
        {
            if (add)
            {
                if (mUpdateRotationItem == null)
                {
                    mUpdateRotationItem = UpdateRotationItem;
                }
                GlobalLogic.gTimer.AddUpdateHandler(mUpdateRotationItem);
                isInLevelUp = true;
            }
            else
            {
                if (mUpdateRotationItem != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateRotationItem);
                    isInLevelUp = false;
                }
            }
        }

        /// <summary>
        /// Runs on every timer tick and uses real time, so Time.timeScale does not slow it. It
        /// performs at most one reveal step per 0.2 seconds; the first tick fires at once if 0.2
        /// seconds have passed since CurCdTime.
        /// </summary>
        private bool UpdateRotationItem(float t)
        {
            var elapsed = Time.realtimeSinceStartup - CurCdTime;
            if (elapsed >= RotationInitTime)
            {
                ShowLevelUpEffect();
                CurCdTime = Time.realtimeSinceStartup;
            }
            return false;
        }

        /// <summary>
        /// Reveals slot CurIndex: clears its flag, sets its level text, spawns an effect (the super
        /// kind at index 5), swaps its icon and un-grays the super rune. It then moves to the next
        /// flagged slot or stops. If the current slot is not flagged, the animation stops.
        /// </summary>
        private void ShowLevelUpEffect()
        {
            if (IsLevelUp[CurIndex])
            {
                IsLevelUp[CurIndex] = false;
                var curImg = mCurEffectList[CurIndex];
                if (curImg != null)
                {
                    int curLevel = LevelUpList[CurIndex];
                    int color = LevelUpColor;
                    var config = RuneConfigExt.GetRuneOccupationConfig(mCurOccupationType, color, curLevel);
                    Text curText = curImg.GetChildUIScript<Text>("Text");
                    curText.SetText(curLevel);
                    curText.gameObject.SetActive2(curLevel > 0);
                    bool isSuper = CurIndex == 5;
                    var effectType = isSuper ? eUIEffectType.Images_Rune_SuperLvUp : eUIEffectType.Images_Rune_LvUp;
                    var effect = SimpleSingleton<UIEffectManager>.Instance.CreateEffect(effectType, curImg.transform);
                    if (effect != null)
                    {
                        mEffectList.Add(effect.gameObject);
                    }
                    Image tempImg = curImg.GetComponent<Image>();
                    string iconName = isSuper ? config.super_rune_icon : config.rune_icon;
                    tempImg.sprite = UIGlobalFunction.Instance.GetRuneSpriteByIconId(iconName);
                    if (isSuper)
                    {
                        GrayUtils.SetObjAndChildsGray(curImg, false);
                    }
                    // RuneSlotData is a class, so these writes change the entry stored in the
                    // dictionary, and later presses show the new level.
                    if (mRuneSlotDic.ContainsKey(curImg))
                    {
                        var slotData = mRuneSlotDic[curImg];
                        slotData.Color = color;
                        slotData.Level = curLevel;
                    }
                    int index = CheckBeginRuneIsLevelUp(CurIndex);
                    if (index >= 0)
                    {
                        CurIndex = index;
                    }
                    else
                    {
                        SetUpdate_mUpdateRotationItem(false);
                    }
                }
            }
            else
            {
                SetUpdate_mUpdateRotationItem(false);
            }
        }

        /// <summary>
        /// From index 4 or 5 the search restarts at slot 0 and covers all slots, the super rune
        /// included; below 4 it scans forward from the index. The current slot's flag is already
        /// cleared, so it is not returned again. For flags [T,F,F,T,T,T] starting at 3, the reveal
        /// order is 3, 4, 0, 5, then -1 ends the animation.
        /// </summary>
        private int CheckBeginRuneIsLevelUp(int index)
        {
            bool isLevelUp = IsLevelUp[IsLevelUp.Count - 1];
            if (index >= 4)
            {
                for (int i = 0, count = IsLevelUp.Count; i < count; i++)
                {
                    if (IsLevelUp[i])
                    {
                        return i;
                    }
                }
            }
            else
            {
                for (int i = index, count = IsLevelUp.Count; i < count; i++)
                {
                    if (IsLevelUp[i])
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Effects stay in mEffectList and under their slots after an animation; this only
        /// deactivates them.
        /// </summary>
        private void SetAllSlotEffectsUnActive()
        {
            for (int i = 0, count = mEffectList.Count; i < count; i++)
            {
                var effect = mEffectList[i];
                effect.SetActive2(false);
            }
        }

        /// <summary>
        /// Called from OnShow, from OnLevelUpSuccess and on every Update while the page is open.
        /// </summary>
        public void UpdateLevelUpRedPoint()
        {
            UIGlobalFunction uiFunc = UIGlobalFunction.Instance;
            bool redPoint1 = uiFunc.ShowLevelUpRedPointer(mCurOccupationType, (int)DataCenter.RuneV3Data.RuneColor.Red);
            bool redPoint2 = uiFunc.ShowLevelUpRedPointer(mCurOccupationType, (int)DataCenter.RuneV3Data.RuneColor.Green);
            bool redPoint3 = uiFunc.ShowLevelUpRedPointer(mCurOccupationType, (int)DataCenter.RuneV3Data.RuneColor.Blue);
            mRedUPRedPoint.SetActive(redPoint1);
            mGreenUPRedPoint.SetActive(redPoint2);
            mBlueUPRedPoint.SetActive(redPoint3);
        }

        /// <summary>
        /// Clears the click handlers on the three level-up buttons and the three super runes.
        /// </summary>
        private void RemoveEvent()
        {
            UGUIClickHandler.Get(mBtnRedUpLevel).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnGreenUpLevel).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBlueUpLevel).RemoveAllHandler(true);

            UGUIClickHandler.Get(mRedSuperRune).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBlueSuperRune).RemoveAllHandler(true);
            UGUIClickHandler.Get(mGreenSuperRune).RemoveAllHandler(true);
        }

        public override void OnHide()
        {
            base.OnHide();
        }
        /// <summary>
        /// Guards Dispose so its body runs only once.
        /// </summary>
        private bool mDisposed;

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            // The flag is set before any cleanup, so a second call returns early. Events are
            // removed before the objects are disposed, because RemoveEvent looks the handlers up
            // on those objects.
            mDisposed = true;
            //data
            mPlayerInfo = null;
            //event
            RemoveEvent();
            //object
            mRuneLevelUpViewObj = mRuneLevelUpViewObj.TryDispose();
            //finally
            mRedRuneList = mRedRuneList.TryDispose();
            mGreenRuneList = mGreenRuneList.TryDispose();
            mBlueRuneList = mBlueRuneList.TryDispose();
            mRedTextList = mRedTextList.TryDispose();
            mGreenTextList = mGreenTextList.TryDispose();
            mBlueTextList = mBlueTextList.TryDispose();
            mRedSuperRune = mRedSuperRune.TryDispose();
            mBlueSuperRune = mBlueSuperRune.TryDispose();
            mGreenSuperRune = mGreenSuperRune.TryDispose();
            mBtnRedUpLevel = mBtnRedUpLevel.TryDispose();
            mBtnGreenUpLevel = mBtnGreenUpLevel.TryDispose();
            mBtnBlueUpLevel = mBtnBlueUpLevel.TryDispose();
            mRedUPRedPoint = mRedUPRedPoint.TryDispose();
            mGreenUPRedPoint = mGreenUPRedPoint.TryDispose();
            mBlueUPRedPoint = mBlueUPRedPoint.TryDispose();
            RedAddValue = RedAddValue.TryDispose();
            BlueAddValue = BlueAddValue.TryDispose();
            GreenddValue = GreenddValue.TryDispose();
            RootObj.TryDispose();
        }

        public override void OnDestroy()
        {
        }

        public override void UpdateRedPointer()
        {
        }

        /// <summary>
        /// Polls the red dots every frame while the page is open, so they follow token and level
        /// changes without an event.
        /// </summary>
        public override void Update()
        {
            if (!isOpen)
            {
                return;
            }
            UpdateLevelUpRedPoint();
        }

        /// <summary>
        /// A mutable color number and level for one clickable object, shared through mRuneSlotDic
        /// by the press, button and reveal code.
        /// </summary>
        private class RuneSlotData
        {
            public int Color;
            public int Level;
            public RuneSlotData(int color, int level)
            {
                this.Color = color;
                this.Level = level;
            }
        }
    }
}
