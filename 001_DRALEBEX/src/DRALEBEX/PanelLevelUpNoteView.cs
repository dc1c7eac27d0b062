/*
 * Level-up note panel that shows the new level, the level table's notes for it and, when the rune
 * feature is open and the number of rune slots grew, a line with the old and new slot counts. Init
 * caches child components and the starting positions of the two tip texts; OnShow calls UpdateView
 * and starts the level-up effect, and OnHide stops it. UpdateView reads the LevelUpNoteData stored
 * by the logic class, so that data must be set before the panel is shown. Clicking anywhere on the
 * panel root closes it.
 */
namespace DRALEBEX
{
    using proto;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelLevelUpNoteView : BasePanelAdapter
    {
        private bool mAddedEvents;
        private bool mDisposed;
        private Text mCurLevel;
        /// <summary>
        /// Original local positions of the two tip texts, captured in Init so UpdateView can put
        /// them back after moving the second tip.
        /// </summary>
        private Vector3 mNote1Pos = Vector3.zero;
        private Vector3 mNote2Pos = Vector3.zero;
        private Text mLevelUpTips1;
        private Text mLevelUpTips2;
        private Text mTip;
        private Text mBtnOkTip;
        private Text mTitle;
        private GameObject mRuneNoteObj;
        private Text mRuneNote;
        private Text mRuneLastCountText;
        private Text mRuneCurCountText;
        private Transform mRuneNoteImg;
        /// <summary>
        /// Slot counts compared to decide whether the rune line appears, and printed inside it by
        /// ShowRuneDescInfo.
        /// </summary>
        private int mLastGrooveCount;
        private int mCurGrooveCount;

        public PanelLevelUpNoteView()
        {
            this.PanelType = EPanelType.Content;
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_LEVEL_UP_NOTE_PATH);
        }

        private bool ClickBtnOk(GameObject obj, PointerEventData data)
        {
            // The handler is attached to the panel root in InitEvent, so a click anywhere on the
            // panel hides it.
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        public override void Dispose()
        {
            if (!this.mDisposed)
            {
                this.mDisposed = true;
                // Handlers are removed first, then base cleanup runs and the cached components are
                // released through TryDispose.
                this.RemoveEvents();
                base.Dispose();
                this.mCurLevel = this.mCurLevel.TryDispose<Text>();
                this.mLevelUpTips1 = this.mLevelUpTips1.TryDispose<Text>();
                this.mLevelUpTips2 = this.mLevelUpTips2.TryDispose<Text>();
                this.mTip = this.mTip.TryDispose<Text>();
                this.mBtnOkTip = this.mBtnOkTip.TryDispose<Text>();
                this.mRuneNoteObj = this.mRuneNoteObj.TryDispose<GameObject>();
                this.mRuneNote = this.mRuneNote.TryDispose<Text>();
                this.mRuneLastCountText = this.mRuneLastCountText.TryDispose<Text>();
                this.mRuneCurCountText = this.mRuneCurCountText.TryDispose<Text>();
            }
        }

        public override int GetPanelID()
        {
            return 0x1b;
        }

        public override void Init()
        {
            this.mCurLevel = base.GetChildUIScript<Text>("LevelUp_icon/level");
            this.mTip = base.GetChildUIScript<Text>("Note/Tip");
            this.mBtnOkTip = base.GetChildUIScript<Text>("ClickZoneNote");
            this.mRuneNote = base.GetChildUIScript<Text>("Tips/Tip0/Note");
            this.mRuneLastCountText = base.GetChildUIScript<Text>("Tips/Tip0/Count1");
            this.mRuneCurCountText = base.GetChildUIScript<Text>("Tips/Tip0/Count2");
            this.mRuneNoteObj = this.FindChildObj("Tips/Tip0");
            this.mRuneNoteImg = base.GetChildUIScript<Transform>("Tips/Tip0/Note/Image");
            this.mTitle = base.GetChildUIScript<Text>("Title");
            this.mLevelUpTips1 = base.GetChildUIScript<Text>("Tips/Tip1");
            this.mLevelUpTips2 = base.GetChildUIScript<Text>("Tips/Tip2");
            // Positions are read once here; UpdateView later resets the tips from these saved
            // values.
            this.mNote1Pos = this.mLevelUpTips1.transform.localPosition;
            this.mNote2Pos = this.mLevelUpTips2.transform.localPosition;
            this.InitComponentText();
        }

        private void InitComponentText()
        {
            this.mTitle.SetTextById(0x11a38);
            this.mBtnOkTip.SetTextById(0x26);
        }

        public override void InitEvent()
        {
            if (!this.mAddedEvents)
            {
                this.mAddedEvents = true;
                UGUIClickHandler.Get(this.m_go).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ClickBtnOk);
            }
        }

        public override void OnHide()
        {
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(this.m_tran, eUIEffectType.LevelUpViewEffect);
        }

        public override void OnShow()
        {
            this.UpdateView();
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.LevelUpViewEffect, base.m_tran, 90f * Vector3.up, Vector3.one, new Vector3(), string.Empty, true, false, true);
        }

        private void RemoveEvents()
        {
            if (this.mAddedEvents)
            {
                this.mAddedEvents = false;
                if (this.m_go != null)
                {
                    // The null check skips the handler lookup when the panel root is absent.
                    UGUIClickHandler.Get(this.m_go).RemoveAllHandler(true);
                }
            }
        }

        private void ShowRuneDescInfo(int noteTextId)
        {
            ClientPushAddLevel levelUpNoteData = SimpleSingleton<DataManager>.Instance.PlayerInfo.LevelUpNoteData;
            string stringById = noteTextId.GetStringById();
            if (levelUpNoteData != null)
            {
                // The string has the form "<note>   <old>          <new>", with the new slot count
                // shown in amber; for a rise from 2 to 3 slots the numbers are 2 and 3.
                stringById = stringById + "   " + this.mLastGrooveCount + "          <color=#FFBF00>" + this.mCurGrooveCount + "</color>";
            }
            this.mRuneNote.SetText(stringById);
            // Moves the icon inside the rune note to a fixed anchored X of -48 after the text is
            // set.
            this.mRuneNoteImg.SetAnchoridPositionX(-48f);
        }

        public void UpdateView()
        {
            ClientPushAddLevel levelUpNoteData = SimpleSingleton<DataManager>.Instance.PlayerInfo.LevelUpNoteData;
            if (levelUpNoteData != null)
            {
                int newLv = levelUpNoteData.new_level;
                this.mCurLevel.SetText(newLv.ToString());
                TBL.X_Level.Data.Values values = null;
                // With no table row for the new level, only the level number is updated and the
                // rest keeps what it showed before.
                if (TBL.X_Level.Data.map.TryGetValue(newLv, out values))
                {
                    this.mTip.SetTextById(values.Note);
                    // tips[1] and tips[2] are text ids for the two extra tips and tips[0] is the
                    // rune note text id; a value of 0 or less hides that tip.
                    this.mLevelUpTips1.gameObject.SetActive2(values.tips[1] > 0);
                    this.mLevelUpTips2.gameObject.SetActive2(values.tips[2] > 0);
                    if (values.tips[1] > 0)
                    {
                        this.mLevelUpTips1.SetTextById(values.tips[1]);
                    }
                    if (values.tips[2] > 0)
                    {
                        this.mLevelUpTips2.SetTextById(values.tips[2]);
                    }
                    this.mLastGrooveCount = levelUpNoteData.old_rune_slot_count;
                    // The old count comes from the push while the current count is read from
                    // player data now, so the line shows 2 then 3 when one slot was added.
                    this.mCurGrooveCount = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRurnGrooveCount();
                    bool runeOpen = FuncOpenUtils.IsOpen(E_BlockFuncion.RUNE);
                    bool showRuneNote = runeOpen && (this.mCurGrooveCount > this.mLastGrooveCount);
                    this.mRuneNoteObj.SetActive2(showRuneNote);
                    if (showRuneNote)
                    {
                        // Both tips go back to their saved spots, undoing a move made by an
                        // earlier display without the rune line.
                        this.mLevelUpTips1.transform.localPosition = this.mNote1Pos;
                        this.mLevelUpTips2.transform.localPosition = this.mNote2Pos;
                        this.ShowRuneDescInfo(values.tips[0]);
                    }
                    else
                    {
                        this.mLevelUpTips1.transform.localPosition = this.mNote1Pos;
                        // With the rune line hidden, the second tip is placed at the rune line's
                        // position, taking the spot that line would use.
                        this.mLevelUpTips2.transform.localPosition = this.mRuneNoteObj.transform.localPosition;
                    }
                }
            }
        }
    }
}
