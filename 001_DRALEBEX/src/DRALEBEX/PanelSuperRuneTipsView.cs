/*
 * Shows a tip that compares a hero's super rune at one level with the next level, with a pair of
 * arrows to step through levels. OnShow reads a RuneLevUpParam, divides its normal rune level by 5
 * to get a super level, and draws that level. The arrows move the shown level between that
 * starting level and a cap, which is a constant table value also divided by 5. UpdateSuperRuneView
 * loads the rune config for the current and the next level from the hero's occupation and rune
 * colour. It then fills the icons, lock state, attribute texts, title and the count of normal
 * levels still needed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelSuperRuneTipsView : BasePanel
    {
        private GameObject mLeftSuperRune;
        private Text mLeftAttrDesc;
        private Text mLeftAttrValue;
        private Image mLeftSuperImg;
        private Color redColor = new Color(0,0,0,0);
        private Color blueColor = new Color(0, 0, 0, 0);
        private Color greenColor = new Color(0, 0, 0, 0);

        private Text mLeftLevelText;
        private Shadow mLeftShadow;

        private GameObject mRightSuperRune;
        private Text mRightAttrDesc;
        private Text mRightAttrValue;
        private Image mRightSuperImg;

        private Text mRightLevelText;
        private Shadow mRightShadow;

        private GameObject mLeftArrow;
        private GameObject mRightArrow;
        private Image mLeftArrowImg;
        private Image mRightArrowImg;

        private Text mSuperRuneTips;
        private GameObject mLockImg;
        private GameObject mSureBtn;
        private Text mTittleText;
        private GameObject mBtnClose;

        private StateEnum.EHeroStype CurOccupationType;
        private int CurHeroId;
        private int CurColor;
        private int initLev;
        /// <summary>
        /// Upper bound for the right arrow; Init sets it to the same value as RUNE_MAX_LEVEL.
        /// </summary>
        private int maxLev;

        /// <summary>
        /// Super level currently drawn on the left side; it stays between initLev and maxLev.
        /// </summary>
        private int CurLev;

        //学习符文节度
        private int CurNormalLevel;

        /// <summary>
        /// Super level cap: the constant table value divided by 5 with integer division. A next
        /// level above this cap is shown as locked.
        /// </summary>
        int RUNE_MAX_LEVEL = E_ConstantValue.GetIntValue(133) / 5;
        public PanelSuperRuneTipsView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SUPERRUNE_TIPS);
        }

        public override void Init()
        {
            mLeftSuperRune = FindChildObj("BuyRuneTip/CanLevelUpView/CurSuperRune");
            mLeftAttrDesc = mLeftSuperRune.GetChildUIScript<Text>("AttrubuteDesc");
            mLeftAttrValue = mLeftSuperRune.GetChildUIScript<Text>("AddValue");

            mLeftLevelText = mLeftSuperRune.GetChildUIScript<Text>("Text");

            mLeftShadow = mLeftLevelText.GetComponent<Shadow>();


            mRightSuperRune = FindChildObj("BuyRuneTip/CanLevelUpView/NextSuperRune");
            mRightAttrDesc = mRightSuperRune.GetChildUIScript<Text>("AttrubuteDesc");
            mRightAttrValue = mRightSuperRune.GetChildUIScript<Text>("AddValue");
            mRightLevelText = mRightSuperRune.GetChildUIScript<Text>("Text");

            mRightShadow = mRightLevelText.GetComponent<Shadow>();

            mLeftArrow = FindChildObj("BuyRuneTip/CanLevelUpView/LeftArrow");
            mRightArrow = FindChildObj("BuyRuneTip/CanLevelUpView/RightArrow");
            mLeftArrowImg = mLeftArrow.GetComponent<Image>();
            mRightArrowImg = mRightArrow.GetComponent<Image>();


            mLockImg = FindChildObj("BuyRuneTip/CanLevelUpView/NextSuperRune/AddValue/LockImage");

            mSuperRuneTips = GetChildUIScript<Text>("BuyRuneTip/LevelUpTips");

            mSureBtn = FindChildObj("BuyRuneTip/BtnSure");
            mBtnClose = FindChildObj("BuyRuneTip/BtnClose");

            mTittleText = GetChildUIScript<Text>("BuyRuneTip/root/TipsTittle");


            mLeftSuperImg = mLeftSuperRune.GetComponent<Image>();
            mRightSuperImg = mRightSuperRune.GetComponent<Image>();

            mRightAttrDesc.SetTextById(9141);
            mLeftAttrDesc.SetTextById(9140);

            mSureBtn.GetChildUIScript<Text>("Text").SetTextById(43);

            maxLev = E_ConstantValue.GetIntValue(133) / 5;
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mSureBtn).onPointerClick += OnClickClosePanel;
            UGUIClickHandler.Get(mBtnClose).onPointerClick += OnClickClosePanel;
            UGUIClickHandler.Get(mLeftArrow).onPointerClick += OnLeftArrowClick;
            UGUIClickHandler.Get(mRightArrow).onPointerClick += OnRightArrowClick;
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
        }

        public override void OnHide()
        {
            // Clears the per-show hero, colour and levels; CurNormalLevel and maxLev keep their
            // values.
            CurOccupationType = StateEnum.EHeroStype.ALL;
            CurHeroId = 0;
            CurColor = 0;
            initLev = 0;
            CurLev = 0;
        }

        private void RemoveEvent()
        {
            UGUIClickHandler.Get(mSureBtn).onPointerClick -= OnClickClosePanel;
            UGUIClickHandler.Get(mBtnClose).onPointerClick -= OnClickClosePanel;
            UGUIClickHandler.Get(mLeftArrow).onPointerClick -= OnLeftArrowClick;
            UGUIClickHandler.Get(mRightArrow).onPointerClick -= OnRightArrowClick;
        }
        private bool mIsDisposed;
        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            base.Dispose();
            // Unsubscribes the four click handlers added in InitEvent before the references are
            // dropped.
            RemoveEvent();
            mLeftSuperRune = mLeftSuperRune.TryDispose();
            mLeftAttrDesc = mLeftAttrDesc.TryDispose();
            mLeftAttrValue = mLeftAttrValue.TryDispose();
            mLeftSuperImg = mLeftSuperImg.TryDispose();
            mRightSuperRune = mRightSuperRune.TryDispose();
            mRightAttrDesc = mRightAttrDesc.TryDispose();
            mRightAttrValue = mRightAttrValue.TryDispose();
            mRightSuperImg = mRightSuperImg.TryDispose();
            mLeftArrow = mLeftArrow.TryDispose();
            mRightArrow = mRightArrow.TryDispose();
            mLeftArrowImg = mLeftArrowImg.TryDispose();
            mRightArrowImg = mRightArrowImg.TryDispose();
            mSuperRuneTips = mSuperRuneTips.TryDispose();
            mLockImg = mLockImg.TryDispose();
            mSureBtn = mSureBtn.TryDispose();
            mTittleText = mTittleText.TryDispose();
            mBtnClose = mBtnClose.TryDispose();
        }

        public override void OnShow()
        {
            if (m_params != null)
            {
                // Only the first parameter is read, and it must be a RuneLevUpParam.
                RuneLevUpParam param = m_params[0] as RuneLevUpParam;
                CurOccupationType = param.OccupationType;
                CurHeroId = param.HeroId;
                initLev = param.Level;


                CurColor = param.Type;

                CurNormalLevel = initLev;
                // Level holds the normal rune level, and integer division by 5 gives the super
                // level, so 12 gives 2 and 4 gives 0. initLev is overwritten with this value so
                // the left arrow cannot go below the starting super level.
                CurLev = CurNormalLevel / 5;

                initLev = CurNormalLevel / 5;



                // Dims the left arrow up front; SetArrowState below then sets both arrows from the
                // same bounds.
                mLeftArrowImg.color = new Color(1, 1, 1, 0.2f);

                UpdateSuperRuneView(CurLev);
                SetArrowState();

            }
        }

        public override void Update()
        {
        }

        private bool OnRightArrowClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Stops at maxLev; the arrow stays visible, but SetArrowState has already dimmed it.
            if (CurLev >= maxLev)
            {
                return false;
            }
            CurLev += 1;


            SetArrowState();

            UpdateSuperRuneView(CurLev);

            return true;
        }

        private bool OnLeftArrowClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Stops at the starting super level, so the view never goes below what the hero
            // already has.
            if (CurLev <= initLev)
            {
                return false;
            }
            CurLev -= 1;
            SetArrowState();
            UpdateSuperRuneView(CurLev);

            return true;
        }

        private void SetArrowState()
        {
            // An arrow at its bound is drawn at 20% opacity; otherwise it is fully opaque.
            bool isLeft = CurLev <= initLev;
            bool isRight = CurLev >= maxLev;

            Color leftColor = isLeft ? new Color(1, 1, 1, 0.2f) : new Color(1, 1, 1, 1);
            Color rightColor = isRight ? new Color(1, 1, 1, 0.2f) : new Color(1, 1, 1, 1);

            mLeftArrowImg.color = leftColor;
            mRightArrowImg.color = rightColor;
        }

        private bool OnClickClosePanel(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this);

            return true;
        }

        private void UpdateSuperRuneView(int LeftLevel)
        {
            // Level 0 means no super level yet: the left side is grayed and shows a value of 0.
            bool isLeftUnLock = LeftLevel > 0;

            // isRightUnLock is true when the next level would pass RUNE_MAX_LEVEL. In that case
            // the right side shows the colour icon, the lock image and only the description. For
            // example, with a cap of 6, LeftLevel 6 gives 7 > 6.
            bool isRightUnLock = (LeftLevel + 1) > RUNE_MAX_LEVEL;

            // CurColor 1 selects red, 3 selects blue and any other value selects green, for the
            // shadow, the title text and the locked icon alike.
            Color mColor = CurColor == 1 ? redColor : CurColor == 3 ? blueColor : greenColor;

            mLeftShadow.effectColor = mColor;
            mRightShadow.effectColor = mColor;

            int textId = CurColor == 1 ? 9094 : CurColor == 3 ? 9096 : 9095 ;

            string mColorName = CurColor == 1 ? "rune_super_red_6" : CurColor == 3 ? "rune_super_blue_6" : "rune_super_green_6";

            mLeftLevelText.SetText(LeftLevel);

            // Config is never looked up at level 0: LeftLevel 0 reads level 1 for both sides, and
            // LeftLevel 3 reads levels 3 and 4.
            int curLevle = isLeftUnLock ? LeftLevel : 1;
            int nextLevle = isLeftUnLock ? (LeftLevel + 1) : 1;

            mRightLevelText.SetText(nextLevle);

            TBL.X_RuneV3_Occupation.Data.Values curRuneConfig = RuneConfigExt.GetRuneOccupationConfig(CurOccupationType, CurColor, curLevle);
            TBL.X_RuneV3_Occupation.Data.Values nextRuneConfig = RuneConfigExt.GetRuneOccupationConfig(CurOccupationType, CurColor, nextLevle);

            // 左边符文加成

            mLeftSuperImg.sprite = UIGlobalFunction.Instance.GetRuneSpriteByIconId(curRuneConfig.super_rune_icon);

            mLeftSuperRune.SetObjAndChildsGray(!isLeftUnLock);

            //右边符文加成

            string iconName = isRightUnLock ? mColorName : nextRuneConfig.super_rune_icon;

            mRightSuperImg.sprite = UIGlobalFunction.Instance.GetRuneSpriteByIconId(iconName);

            mLockImg.SetActive2(isRightUnLock);


            string desc = curRuneConfig.desc.GetStringById();

            float value = isLeftUnLock ? curRuneConfig.super_attr_value : 0;

            string valueViewLeft = value.ToString();

            string valueViewRight = string.Empty;

            // The next-level value is formatted only when a config exists for that level;
            // otherwise the right text uses an empty value.
            if (nextRuneConfig != null)
            {
                valueViewRight = nextRuneConfig.super_attr_value.ToString();
                valueViewRight = UIGlobalFunction.Instance.GetAttributeValueNote(nextRuneConfig.attr_type, curRuneConfig.attr_add_type, valueViewRight);
            }

            string Addstr = 64.GetStringById();

            string note = UIGlobalFunction.Instance.GetAttributeValueNote(curRuneConfig.attr_type, curRuneConfig.attr_add_type, valueViewLeft);


            // The left line joins the description, the text for ID 64 and the formatted value in
            // orange.
            note = string.Format("{0}{1}<color=#ffae00>{2}</color>", desc, Addstr, note);


            mLeftAttrValue.SetText(note);

            UIGlobalFunction.Instance.SetTextAttrByLine(mLeftAttrValue);

            string note1 = isRightUnLock ? desc : string.Format("{0}{1}<color=#ffae00>{2}</color>", desc, Addstr, valueViewRight);
            mRightAttrValue.SetText(note1);

            UIGlobalFunction.Instance.SetTextAttrByLine(mRightAttrValue);

            string text = textId.GetStringById();

            mTittleText.text = text;


            // Shows how many normal levels remain to reach the next super level, computed as
            // nextLevle * 5 - CurNormalLevel. With normal level 12 and LeftLevel 2 this is 15 - 12
            // = 3. With normal level 3 and LeftLevel 0 it is 5 - 3 = 2. Stepping right to
            // LeftLevel 4 from normal level 12 gives 25 - 12 = 13.
            mSuperRuneTips.SetText(string.Format(9142.GetStringById(), (nextLevle * 5 - CurNormalLevel)));
        }

    }
}
