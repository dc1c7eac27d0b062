/*
 * Drives the hero-information part of the hero detail panel. It finds its widgets through the
 * parent view by path, fills them from the parent's current hero record, and responds to the
 * previous/next buttons and to presses on skill icons. UpdateView is the main refresh path: it
 * reads the hero, sets occupation, name, the five ability bars and the skill icons, then starts
 * the trial countdown and fades the switch buttons. SetSkillIcons fills two collections that the
 * skill description panel reads later: the looked-up skill records, and a map from each icon
 * object to its slot. Countdowns are per-frame handlers on the global timer, and OnHide, OnDestroy
 * and Dispose remove them along with the pointer handlers.
 */
using Config;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TBL;
using DG.Tweening;
using proto;
using X_Hero = TBL.X_Hero;
using X_Skill = TBL.X_Skill;

namespace DRALEBEX
{
    /// <summary>
    /// 英雄信息界面 英雄信息界面
    /// </summary>
    public class PanelHeroDetailHeroView : IDisposable
    {
        Text descText;
        Transform trans;
        // 切换英雄按钮
        GameObject mBtnPreHero;
        GameObject mBtnNextHero;
        // 英雄名字
        Text mHeroName;
        // 职业图标
        Image mOccupationIcon;
        // 职业文字
        Text mOccupationText;
        /// <summary>
        /// Labels of the five ability bars, found in Init under "HeroView/HeroInfo/{n}/Name" and
        /// given text ids 260 to 264 by InitComponentText.
        /// </summary>
        Text[] mPowerName = new Text[5];
        // 能力值条
        Image[] mPanelPolygonPoints = new Image[5];
        // 传进来的英雄数据
        private TBL.X_Hero.Data.Values heroData;

        // 父界面
        PanelHeroDetailView mParentView;

        // 按钮与界面对应关系
        Dictionary<Transform, PanelHeroDetailView.EPageViewState> mDicBtnPage;

        // 切换英雄按钮自身图片
        Image btnPreImage;
        Image btnNextImage;

        // 技能显示系统
        Image[] mSkillItems = new Image[GameConfig.PLAYER_SKILL_COUNT];
        /// <summary>
        /// Lets the pointer-down handler, which only receives the pressed GameObject, find that
        /// icon's slot in mListLeftSkill; rebuilt on every SetSkillIcons call.
        /// </summary>
        Dictionary<GameObject , int> mSkillItemToId = new Dictionary<GameObject , int>();

        // 技能描述系统
        Text mSkillNote;
        GameObject mSkillPanel;
        HeroSkillListItemDesc mSkillDescInfo;
        /// <summary>
        /// Skill records for the current hero in slot order, holding only the ids that were found
        /// in the skill table.
        /// </summary>
        List<X_Skill.Data.Values> mListLeftSkill = new List<X_Skill.Data.Values>();

        // 试用英雄服务
        GameObject mTrialHeroTimeShower;
        Text mTrialHeroTimer;
        Text mTrialHeroNote;

        // 皮肤试用服务
        GameObject mTrialSkinTimeShower;
        Text mTrialSkinTimer;
        Text mTrialSkinNote;

        // 试用英雄剩余时间
        uint mCurTrialHeroExpireLeftTime = 0;
        uint mCurTrialSkinLeftTime = 0;

        /// <summary>
        /// Accumulates frame time for the hero countdown; its starting value of 1 lets the first
        /// timer call pass the one-second check and draw the time at once.
        /// </summary>
        float timeHelper = 1;

        /// <summary>
        /// Same accumulator for the skin countdown; ShowSkinTrialTimeInfo sets it to 1 before
        /// registering the handler so the first tick draws at once.
        /// </summary>
        float mSkinTimeHelper = 0;
        bool mIsTrialHero = false;

        private DataPlayerInfo mPalyerInfo;
        //界面释放
        private bool mDisposed = false;

        /// <summary>
        /// Stores the parent and root transform before Init, because every widget lookup in Init
        /// goes through mParentView.
        /// </summary>
        public PanelHeroDetailHeroView(Transform trans, PanelHeroDetailView view)
        {
            mParentView = view;
            this.trans = trans;

            mDicBtnPage = new Dictionary<Transform, PanelHeroDetailView.EPageViewState>();

            Init();
        }

        /// <summary>
        /// InitComponentText runs only after the trial notes and power-name labels are resolved,
        /// and InitEvent runs last because it needs the buttons and skill icons. Lookups use paths
        /// relative to the parent view, so each named child must exist.
        /// </summary>
        public void Init()
        {
            mBtnPreHero = mParentView.FindChildObj("HeroView/BtnPre");
            mBtnNextHero = mParentView.FindChildObj("HeroView/BtnNext");
            mHeroName = mParentView.GetChildUIScript<Text>("HeroView/HeroName");
            mOccupationText = mParentView.GetChildUIScript<Text>("HeroView/OccupationIcon/Text");
            mOccupationIcon = mParentView.GetChildUIScript<Image>("HeroView/OccupationIcon");

            mSkillPanel = mParentView.FindChildObj("HeroView/SkillDescPanel");
            mSkillDescInfo = mSkillPanel.GetComponent<HeroSkillListItemDesc>();
            mSkillNote = mParentView.GetChildUIScript<Text>("HeroView/SkillIcons/Note");

            // Icons are named from 1 in the hierarchy, so slot 0 reads
            // "HeroView/SkillIcons/Skill1".
            string path = "HeroView/SkillIcons/Skill{0}";
            for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
            {
                string pathSkillIcon = string.Format(path, i + 1);
                mSkillItems[i] = mParentView.GetChildUIScript<Image>(pathSkillIcon);
            }

            path = "HeroView/HeroInfo/{0}/SliderFill";
            // Bars are numbered 1 to 5 in the hierarchy and stored at indexes 0 to 4.
            for (int i = 1; i <= 5; ++i)
            {
                string pathPowerIcon = string.Format(path, i);
                mPanelPolygonPoints[i - 1] = mParentView.GetChildUIScript<Image>(pathPowerIcon);
            }

            btnPreImage = mBtnPreHero.GetComponent<Image>();
            btnNextImage = mBtnNextHero.GetComponent<Image>();
            path = "HeroView/HeroInfo/{0}/Name";

            for (int i = 1; i <= 5; ++i)
            {
                string powerNamePath = string.Format(path, i);
                mPowerName[i - 1] = mParentView.GetChildUIScript<Text>(powerNamePath);
            }

            mTrialHeroTimeShower = mParentView.FindChildObj("HeroView/PanelTarilPanel/TarilHeroPanel");
            mTrialHeroTimer = mParentView.GetChildUIScript<Text>("HeroView/PanelTarilPanel/TarilHeroPanel/TimeText");
            mTrialHeroNote = mParentView.GetChildUIScript<Text>("HeroView/PanelTarilPanel/TarilHeroPanel/TipTextText");

            mTrialSkinTimeShower = mParentView.FindChildObj("HeroView/PanelTarilPanel/TarilSkinPanel");
            mTrialSkinTimer = mParentView.GetChildUIScript<Text>("HeroView/PanelTarilPanel/TarilSkinPanel/TimeText");
            mTrialSkinNote = mParentView.GetChildUIScript<Text>("HeroView/PanelTarilPanel/TarilSkinPanel/TipTextText");

            InitComponentText();

            descText = mParentView.GetChildUIScript<Text>("HeroView/DescInfo/container/DescText");

            mPalyerInfo = DataManager.Instance.PlayerInfo;
            // On devices flagged IsIphonex, pulls both sides of the HeroView rect inward by
            // IphonexOffsetX; with an offset of 40 the left edge moves 40 to the right and the
            // right edge moves 40 to the left.
            if (GameConfig.IsIphonex)
            {
                RectTransform Rtf = mParentView.FindChildObj("HeroView").GetRectTransform();
                Rtf.offsetMin = new Vector2(Rtf.offsetMin.x + GameConfig.IphonexOffsetX, Rtf.offsetMin.y);
                Rtf.offsetMax = new Vector2(Rtf.offsetMax.x - GameConfig.IphonexOffsetX, Rtf.offsetMax.y);
            }

            InitEvent();
        }

        /// <summary>
        /// Sets the fixed labels by text id; power names use consecutive ids, so bar 0 gets 260 and
        /// bar 4 gets 264.
        /// </summary>
        void InitComponentText()
        {
            mTrialHeroNote.SetTextById(800);
            mTrialSkinNote.SetTextById(801);

            Text InvalidTime = mParentView.GetChildUIScript<Text>("HeroView/RemainingValidTime/Note");
            InvalidTime.SetTextById(604);

            for (int i = 0; i < 5; i++)
            {
                mPowerName[i].SetTextById(260 + i);
            }
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        public void InitEvent()
        {
            UGUIClickHandler.Get(mBtnPreHero).onPointerClick += ShowPreHeroInfo;
            UGUIClickHandler.Get(mBtnNextHero).onPointerClick += ShowNextHeroInfo;

            // Pressing an icon opens the description panel and releasing it closes the panel, so
            // the description is visible only while the icon is held; null icons are skipped here
            // and in teardown.
            for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
            {
                Image skillImg = mSkillItems[i];
                if (skillImg != null)
                {
                    UGUIUpDownHandler.Get(skillImg.gameObject).onPointerDown += ShowSkillDescPanel;
                    UGUIUpDownHandler.Get(skillImg.gameObject).onPointerUp += CloseSkillDescPanel;
                }
            }


        }

        private void CloseSkillDescPanel(GameObject obj, PointerEventData data)
        {
            mSkillPanel.SetActive2(false);
        }

        /// <summary>
        /// Moves the parent's selection back, then reloads heroData and redraws only the skill
        /// icons; the name, occupation and bars are not updated by this method.
        /// </summary>
        bool ShowPreHeroInfo(GameObject obj, PointerEventData data)
        {
            mParentView.ShowPreHero();

            heroData = mParentView.GetCurHeroData();

            SetSkillIcons(heroData);
            return true;
        }

        /// <summary>
        /// Mirror of ShowPreHeroInfo for the next hero.
        /// </summary>
        bool ShowNextHeroInfo(GameObject obj, PointerEventData data)
        {
            mParentView.ShowNextHero();
            heroData = mParentView.GetCurHeroData();
            SetSkillIcons(heroData);
            return true;
        }

        /// <summary>
        /// 显示技能图标
        /// </summary>
        private void SetSkillIcons(X_Hero.Data.Values data)
        {
            // Both collections are cleared first so records from the previously shown hero cannot
            // be read by ShowSkillInfo.
            mSkillItemToId.Clear();
            mListLeftSkill.Clear();
            {
                X_Skill.Data.Values skillInfo;
                for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; ++i)
                {
                    if (X_Skill.Data.map.TryGetValue(data.skill[i], out skillInfo))
                    {
                        mListLeftSkill.Add(skillInfo);
                    }
                }

            }

            for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; ++i)
            {
                X_Skill.Data.Values skillInfo = mListLeftSkill[i];
                Image icon = mSkillItems[i];
                if (icon != null)
                {
                    // The sprite depends on both the hero and the skill, so one skill can look
                    // different for each hero.
                    icon.sprite = UIGlobalFunction.Instance.GetSkillSpriteByID(heroData.id, skillInfo.id);
                    // The map was cleared above, so each icon is added once with its slot index.
                    if (!mSkillItemToId.ContainsKey(icon.gameObject))
                    {
                        mSkillItemToId.Add(icon.gameObject, i);
                    }
                    icon.gameObject.SetActive2(true);
                }
            }
        }

        /// <summary>
        /// 适合用于打开界面
        /// </summary>
        public void OnShow()
        {
            UpdateView();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void UpdateView()
        {
            heroData = mParentView.GetCurHeroData();

            mOccupationText.SetTextByUpperChar(heroData.occupation + 103, false);
            mOccupationIcon.sprite = UIGlobalFunction.Instance.GetCareerSpriteById(heroData.occupation);

            string tmpStr = heroData.hero_name_e.GetStringById();
            mHeroName.SetText(UIGlobalFunction.Instance.GetEffectiveStr(mHeroName, tmpStr));

            // Energy values are on a 0 to 10 scale and map to fill 0 to 1, so a value of 7 gives
            // 0.7; the energy array must not be longer than the five bars.
            for (int i = 1; i <= heroData.energy.Length; ++i)
            {
                mPanelPolygonPoints[i - 1].fillAmount = (heroData.energy[i - 1] / 10.0f);
            }
            mSkillNote.SetTextById(72);
            SetSkillIcons(heroData);
            // The trial countdown and the button fade run after heroData is set, because both read
            // the current hero.
            ShowTrialHeroRemainingTime();
            SetChangeHeroBtnState();
        }

        /// <summary>
        /// Reads the selected skin id from global data and does nothing when the id is not positive
        /// or when the hero or player data is missing. For a trial skin with found skin data, it
        /// shows the panel and computes the seconds left. For a non-trial skin, it stops the
        /// countdown and hides the panel. A trial skin without skin data changes nothing.
        /// </summary>
        public void ShowSkinTrialTimeInfo()
        {
            int skinId = DataManager.Instance.GlobalData.CurSkinID;
            if (skinId > 0)
            {
                if (heroData != null && mPalyerInfo != null)
                {
                    bool isTrail = mPalyerInfo.IsTrailSkin((uint)heroData.id, skinId);
                    if (isTrail)
                    {
                        var skinData = mPalyerInfo.GetSkinDataById(heroData.id, skinId);
                        if (skinData != null)
                        {
                            mTrialSkinTimeShower.SetActive2(true);

                            mCurTrialSkinLeftTime = skinData.expire_time - DataManager.Instance.GlobalData.CurServerTime;

                            // The handler is removed before it is added, so repeated calls leave
                            // one registration, and the accumulator is reset so the new time is
                            // drawn on the next timer call.
                            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);
                            mSkinTimeHelper = 1;
                            GlobalLogic.gTimer.AddUpdateHandler(UpdateTrialSkinRemainTime);
                        }
                    }
                    else
                    {
                        GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);
                        mTrialSkinTimeShower.SetActive2(false);
                    }
                }
            }
        }

        /// <summary>
        /// 显示试用英雄剩余时间
        /// </summary>
        private void ShowTrialHeroRemainingTime()
        {
            // For a trial hero it shows the panel, computes the seconds left from the hero's
            // expire time, and registers the countdown handler. Otherwise it unregisters the
            // handler and hides the panel.
            if (heroData != null && mPalyerInfo != null)
            {
                int curHeroId = heroData.id;

                mIsTrialHero = mPalyerInfo.IsTrialHero((uint)curHeroId);
                if (mIsTrialHero)
                {
                    mTrialHeroTimeShower.SetActive2(true);
                    var hero = mPalyerInfo.GetHeroData((uint)curHeroId);
                    mCurTrialHeroExpireLeftTime = hero.expire_time - DataManager.Instance.GlobalData.CurServerTime;

                    GlobalLogic.gTimer.AddUpdateHandler(UpdateTrialHeroRemainTime);
                }
                else
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialHeroRemainTime);
                    mTrialHeroTimeShower.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// Per-frame timer callback that receives the elapsed time t and works only while the
        /// parent is open. Each full second it moves one second out of the accumulator and keeps
        /// the fraction, so 0.9 + 0.25 becomes 1.15, ticks once and leaves 0.15. It returns true
        /// once the count reaches zero and shows text 605 instead of a time; it returns false
        /// otherwise.
        /// </summary>
        private bool UpdateTrialHeroRemainTime(float t)
        {
            if (mParentView != null && null != mTrialHeroTimer && mParentView.IsOpen())
            {
                timeHelper += t;
                if (timeHelper >= 1.0f)
                {
                    timeHelper -= 1.0f;
                    mCurTrialHeroExpireLeftTime -= 1;
                    string rule = TimeUtil.GetActiveTime(mCurTrialHeroExpireLeftTime);
                    if (mCurTrialHeroExpireLeftTime <= 0)
                    {
                        rule = 605.GetStringById();
                    }
                    mTrialHeroTimer.SetText(rule);
                    if (mCurTrialHeroExpireLeftTime <= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same per-second countdown for the skin, using mSkinTimeHelper and mCurTrialSkinLeftTime
        /// and writing the result to mTrialSkinTimer.
        /// </summary>
        private bool UpdateTrialSkinRemainTime(float t)
        {
            if (mParentView != null && null != mTrialHeroTimer && mParentView.IsOpen())
            {
                mSkinTimeHelper += t;
                if (mSkinTimeHelper >= 1.0f)
                {
                    mSkinTimeHelper -= 1.0f;
                    mCurTrialSkinLeftTime -= 1;
                    string rule = TimeUtil.GetActiveTime(mCurTrialSkinLeftTime);
                    if (mCurTrialSkinLeftTime <= 0)
                    {
                        rule = 605.GetStringById();
                    }
                    mTrialSkinTimer.SetText(rule);
                    if (mCurTrialSkinLeftTime <= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Dims the previous button to half alpha at the first hero and the next button at the last
        /// hero, and restores full alpha otherwise. Each fade takes 0.3 seconds and ignores time
        /// scale. Only the look changes; the click handlers still fire.
        /// </summary>
        private void SetChangeHeroBtnState()
        {
            float alpha = mParentView.IsFirstHero() ? 0.5f : 1.0f;
            btnPreImage.CrossFadeAlpha(alpha, 0.3f, true);

            alpha = mParentView.IsLastHero() ? 0.5f : 1.0f;
            btnNextImage.CrossFadeAlpha(alpha, 0.3f, true);
        }

        /// <summary>
        /// The panel is activated before the lookup; the pressed icon's slot then selects which
        /// skill fills it.
        /// </summary>
        void ShowSkillDescPanel(GameObject obj, PointerEventData data)
        {
            mSkillPanel.SetActive2(true);
            if (mSkillItemToId.ContainsKey(obj))
            {
                int skillIndex = mSkillItemToId[obj];
                ShowSkillInfo(skillIndex);
            }
        }

        /// <summary>
        /// Fills name, description and cooldown for one slot. Passive skills show text 265 in
        /// rich-text size and colour tags, and other skills show text 617 formatted with the
        /// cooldown. Of the first Count key-hint icons, only the one at index input_key - 1 stays
        /// active, so input_key 2 shows index 1; a key of 0 or above Count hides them all.
        /// </summary>
        void ShowSkillInfo(int skillIndex)
        {
            X_Skill.Data.Values skillInfo = mListLeftSkill[skillIndex];

            mSkillDescInfo.mSkillName.SetText(UIGlobalFunction.Instance.GetSkillNameById(skillInfo.id));
            mSkillDescInfo.mDescText.SetText(UIGlobalFunction.Instance.GetSkillDescInfo(skillInfo.id));
            string strCD = string.Empty;
            string str_second = string.Empty;
            if (skillInfo.skill_style == (int)eSkillStyle.PASSIVE_SKILL)
            {
                str_second = "<size=34><color=#70dcff>{0}</color></size>";
                strCD = string.Format(str_second, 265.GetStringById());
            }
            else
            {
                string cd = skillInfo.cd.ToString();
                strCD = 617.GetStringById(cd);
            }
            mSkillDescInfo.mCD.SetText(strCD);

            for (int i = 1; i <= mListLeftSkill.Count; i++)
            {
                GameObject go = mSkillDescInfo.mSkillBtnIcon[i - 1];
                if (i == skillInfo.input_key)
                {
                    go.SetActive2(true);
                    continue;
                }
                go.SetActive2(false);
            }
        }
        /// <summary>
        /// 适合用于关闭界面
        /// </summary>
        public void OnHide()
        {
            UIGlobalFunction.Instance.RemoveUpdateNetState();

            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialHeroRemainTime);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);
        }

        /// <summary>
        /// Runs OnHide, removes the pointer handlers from the switch buttons and skill icons, and
        /// then drops the widget references. Methods that read these fields cannot be used after
        /// this call; mPowerName is replaced by a fresh empty array rather than set to null.
        /// </summary>
        public void OnDestroy()
        {
            OnHide();

            if (mBtnPreHero != null)
            {
                UGUIClickHandler.Get(mBtnPreHero).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnPreHero).RemoveAllHandler();
            }

            if (mBtnNextHero != null)
            {
                UGUIClickHandler.Get(mBtnNextHero).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnNextHero).RemoveAllHandler();
            }

            for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
            {
                Image skillImg = mSkillItems[i];
                if (skillImg != null)
                {
                    UGUIUpDownHandler.Get(skillImg.gameObject).RemoveAllHandler();
                }
            }

            descText = null;
            trans = null;
            // 切换英雄按钮
            mBtnPreHero = null;
            mBtnNextHero = null;
            // 英雄名字
            mHeroName = null;
            // 职业图标
            mOccupationIcon = null;
            // 职业文字
            mOccupationText = null;
            mPowerName = new Text[5];
            // 能力值条
            mPanelPolygonPoints = null;
            // 传进来的英雄数据
            heroData = null;

            // 父界面
            mParentView = null;

            // 按钮与界面对应关系
            mDicBtnPage = null;

            // 切换英雄按钮自身图片
            btnPreImage = null;
            btnNextImage = null;

            // 技能显示系统
            mSkillItems = null;
            mSkillItemToId = null;

            // 技能描述系统
            mSkillPanel = null;
            mSkillDescInfo = null;
            mListLeftSkill = null;
        }


        /// <summary>
        /// Guarded by mDisposed, so a second call returns at once. It repeats the handler removal
        /// and timer unregistration, then passes each widget reference through TryDispose and
        /// stores what it returns back in the field.
        /// </summary>
        public virtual void Dispose()
        {
            // 避免重复释放
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            // 移除所有事件监听
            // --以下按钮是Init方法里有代码，直接Remove掉
            if (mBtnPreHero != null)
            {
                UGUIClickHandler.Get(mBtnPreHero).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnPreHero).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnPreHero).RemoveAllHandler();
            }

            if (mBtnNextHero != null)
            {
                UGUIClickHandler.Get(mBtnNextHero).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnNextHero).RemoveAllHandler();
                UGUIUpDownHandler.Get(mBtnNextHero).RemoveAllHandler();
            }

            for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
            {
                Image skillImg = mSkillItems[i];
                if (skillImg != null)
                {
                    UGUIUpDownHandler.Get(skillImg.gameObject).RemoveAllHandler();
                    UGUIUpDownHandler.Get(skillImg.gameObject).RemoveAllHandler();
                }
            }

            //这个传进来的，可以释放
            if (UIGlobalFunction.Instance != null)
            {
                UIGlobalFunction.Instance.RemoveUpdateNetState();
            }
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialHeroRemainTime);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);

            // 释放托管资源
            mTrialHeroNote = mTrialHeroNote.TryDispose();
            mTrialHeroTimer = mTrialHeroTimer.TryDispose();

            descText = descText.TryDispose(); 
            trans = trans.TryDispose(); 
            // 切换英雄按钮
            mBtnPreHero = mBtnPreHero.TryDispose();
            mBtnNextHero= mBtnNextHero.TryDispose();
            // 英雄名字
            mHeroName = mHeroName.TryDispose();
            // 职业图标
            mOccupationIcon = mOccupationIcon.TryDispose();
            // 职业文字
            mOccupationText = mOccupationText.TryDispose();
            mPowerName =mPowerName.TryDispose();
            // 能力值条
            mPanelPolygonPoints = mPanelPolygonPoints.TryDispose();

            // References to data taken from elsewhere, the player info, hero record, parent and
            // skill list, are only set to null and not passed to TryDispose.
            mPalyerInfo = null;

			heroData = null;
			mParentView = null;
			mDicBtnPage = mDicBtnPage.TryDispose();
			btnPreImage = btnPreImage.TryDispose();
			btnNextImage = btnNextImage.TryDispose();
			mSkillItems = mSkillItems.TryDispose();
			mSkillItemToId = mSkillItemToId.TryDispose();
			mSkillPanel = mSkillPanel.TryDispose();
			mSkillDescInfo = mSkillDescInfo.TryDispose();
			mListLeftSkill = null;
			mTrialHeroTimeShower = mTrialHeroTimeShower.TryDispose();
			mTrialHeroTimer = mTrialHeroTimer.TryDispose();
			mTrialHeroNote = mTrialHeroNote.TryDispose();
			mTrialSkinTimeShower = mTrialSkinTimeShower.TryDispose();
			mTrialSkinTimer = mTrialSkinTimer.TryDispose();
			mTrialSkinNote = mTrialSkinNote.TryDispose();
        }
    }
}
