/*
 * In-battle info panel with two tabs switched by toggles: a skill list and a five-row talent table
 * with two choices per row. Init caches every child widget, and InitEvent wires the close button
 * and both toggles. OnShow re-reads the player's skills and fills one list item per skill slot
 * through SetSkillItemData. It also refreshes the talents if that tab is on. ShowTalent takes a
 * TalentDescInfoTipPanelParam from the panel parameters and collects the promotion-property rows
 * for the local hero. It then fills each talent row with learn-state visuals, descriptions and
 * icons. Dispose releases everything once, guarded by mDispose.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Timers;
using TBL;
using static DRALEBEX.StateEnum;
using X_PromotionProperty = TBL.X_PromotionProperty;
using X_Skill = TBL.X_Skill;

namespace DRALEBEX
{
    public class PanelSKillDescInBattleView : BasePanelAdapter
    {
        MultplyItem mSkillPanel;
        GameObject mBtnClose;
        List<VSkillInfo> mSkills;
        Toggle mSkillToggle;
        Toggle mTalentToggle;
        Text mSkillText;
        Text mTalentText;
        /// <summary>
        /// Flat store for the 5×2 talent grid. Row r (1-based) uses index 2r-2 for its first choice
        /// and 2r-1 for its second, so row 3 maps to 4 and 5. The icon and background arrays use
        /// the same layout.
        /// </summary>
        Text[] mTalentDescs = new Text[ 5 * 2];
        /// <summary>
        /// One level label per talent row, at index row-1.
        /// </summary>
        Text[] mTalentLevel = new Text[ 5];
        RectTransform mRectTrans;
        public GameObject mTalentPanel;
        Image[] mTalentIcons = new Image[ 5 * 2];
        RectTransform mTalentDescViewRect;
        TalentDescInfoTipPanelParam mParam;
        /// <summary>
        /// Set on the first Dispose so that later calls return at once.
        /// </summary>
        bool mDispose;
        public PanelSKillDescInBattleView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SKILL_DESCPANEL_IN_BATTLE);
        }

        #region 泛型属性

        public ViewEntity mPlayer;
        /// <summary>
        /// Fetches the player from VMCache on first use and caches it in mPlayer. If the lookup
        /// gives null, the next access tries again. OnDestroy and Dispose clear the cache, which
        /// forces a fresh lookup later.
        /// </summary>
        ViewEntity Player
        {
            get
            {
                if(mPlayer == null)
                {
                    mPlayer = VMCache.Instance.GetPlayer();
                }
                return mPlayer;
            }
        }
        #endregion

        #region Override Functions
        public override int GetPanelID()
        {
            return (int)EPanelType.SkillDescInBattlePanel;
        }
        #endregion;

        #region 泛型函数

        public override void Init()
        {
            mSkillPanel = GetChildUIScript<MultplyItem>("control");
            mBtnClose = FindChildObj("BtnClose");
            mSkillToggle = GetChildUIScript<Toggle>("ToggleSkill");
            mTalentToggle = GetChildUIScript<Toggle>("ToggleTalent");
            // The initial tab state is set before InitEvent adds the listeners, so no change
            // callback runs for it. The talent panel is hidden explicitly further down instead.
            mSkillToggle.isOn = true;
            mTalentToggle.isOn = false;
            mSkillText = GetChildUIScript<Text>("ToggleSkill/Label");
            mTalentText = GetChildUIScript<Text>("ToggleTalent/Label");
            mSkillText.SetTextById(72);
            UIGlobalFunction.Instance.SetTextAttrByLine(mSkillText, 1, false);
            mTalentText.SetTextById(601);
            UIGlobalFunction.Instance.SetTextAttrByLine(mTalentText, 1, false);
            mTalentPanel = FindChildObj("ToggleGroup/TalentPanel");
            mTalentDescViewRect = mTalentPanel.GetComponent<RectTransform>();
            mRectTrans = m_go.GetComponent<RectTransform>();
            // Fills the grid arrays for rows 1 to 5. For example, i = 1 fills indices 0 and 1, and
            // i = 5 fills 8 and 9. The background arrays are declared lower in the class, but
            // their initializers run before the constructor, so they already exist here.
            for (int i = 1; i <= 5; i++)
            {
                string key = "TalentLevel" + i;
                mTalentDescs[2 * i - 2] = mTalentPanel.GetChildUIScript<Text>(key + "/Talent1/Text");
                mTalentDescs[2 * i - 1] = mTalentPanel.GetChildUIScript<Text>(key + "/Talent2/Text");
                mTalentIcons[2 * i - 2] = mTalentPanel.GetChildUIScript<Image>(key + "/TalentIcon1");
                mTalentIcons[2 * i - 1] = mTalentPanel.GetChildUIScript<Image>(key + "/TalentIcon2");
                mTalentNoLearnBg[2 * i - 2] = mTalentPanel.GetChildUIScript<Image>(key + "/learnImage1");
                mTalentNoLearnBg[2 * i - 1] = mTalentPanel.GetChildUIScript<Image>(key + "/learnImage2");
                mTalentLearnedBg[2 * i - 2] = mTalentPanel.GetChildUIScript<Image>(key + "/learnedImage1");
                mTalentLearnedBg[2 * i - 1] = mTalentPanel.GetChildUIScript<Image>(key + "/learnedImage2");
                mTalentNoLearnedBg[2 * i - 2] = mTalentPanel.GetChildUIScript<Image>(key + "/learningImage1");
                mTalentNoLearnedBg[2 * i - 1] = mTalentPanel.GetChildUIScript<Image>(key + "/learningImage2");
                mTalentLevel[i - 1] = mTalentPanel.GetChildUIScript<Text>(key + "/LevelIcon");
                
            }
            mTalentPanel.SetActive2(false);
            // On notched screens both content panels are narrowed from each side. The two tab
            // toggles move right and the close button moves left, each by the same offset.
            if (GameConfig.IsIphonex)
            {
                RectTransform rectTransImage = mSkillPanel.transform as RectTransform;
                rectTransImage.offsetMax = new Vector2(rectTransImage.offsetMax.x - GameConfig.IphonexOffsetX, rectTransImage.offsetMax.y);
                rectTransImage.offsetMin = new Vector2(rectTransImage.offsetMin.x + GameConfig.IphonexOffsetX, rectTransImage.offsetMin.y);

                RectTransform rectTransImageLoader = mTalentPanel.transform as RectTransform;
                rectTransImageLoader.offsetMax = new Vector2(rectTransImageLoader.offsetMax.x - GameConfig.IphonexOffsetX, rectTransImageLoader.offsetMax.y);
                rectTransImageLoader.offsetMin = new Vector2(rectTransImageLoader.offsetMin.x + GameConfig.IphonexOffsetX, rectTransImageLoader.offsetMin.y);

                RectTransform rect = mSkillToggle.transform as RectTransform;
                rect.SetAnchoredPosX(rect.anchoredPosition.x + GameConfig.IphonexOffsetX);

                RectTransform rect1 = mTalentToggle.transform as RectTransform;
                rect1.SetAnchoredPosX(rect1.anchoredPosition.x + GameConfig.IphonexOffsetX);

                RectTransform rect2 = mBtnClose.transform as RectTransform;
                rect2.SetAnchoredPosX(rect2.anchoredPosition.x - GameConfig.IphonexOffsetX);

            }
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += Close;
            mSkillToggle.onValueChanged.AddListener(OnskillTogChanged);
            mTalentToggle.onValueChanged.AddListener(OntalentTogChanged);
        }

        /// <summary>
        /// Shows or hides the skill list with its tab. The selected label gets the light colour and
        /// the unselected one the teal colour.
        /// </summary>
        void OnskillTogChanged(bool isOn)
        {
            mSkillPanel.gameObject.SetActive2(isOn);
            if (isOn)
            {
                mSkillText.SetColor(0xF4FDFFFF);
            }
            else
            {
                mSkillText.SetColor(0x14A2A2FF);
            }
        }
        /// <summary>
        /// Rebuilds the talent table every time the tab turns on, so it reflects the current
        /// parameters and hero.
        /// </summary>
        void OntalentTogChanged(bool isOn)
        {
            mTalentPanel.SetActive2(isOn);
            if(isOn)
            {
                ShowTalent();
                mTalentText.SetColor(0xF4FDFFFF);
            }
            else
            {
                mTalentText.SetColor(0x14A2A2FF);
            }
        }

        void RemoveEvent()
        {
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
        }
        private bool Close(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this);
            return true;
        }

        public override void OnShow()
        {
            // Read again on every show, so the list follows the player's current skills.
            mSkills = Player.Model.UiInfo.SkillsInfo;
            if (mSkills != null && null != mSkillPanel && mSkills != null)
            {
                // Asks MultplyItem for GameConfig.PLAYER_SKILL_COUNT items and calls
                // SetSkillItemData(item, index) for each one. Slots past the end of mSkills are
                // hidden by that callback.
                mSkillPanel.SetAndExeOnInit(GameConfig.PLAYER_SKILL_COUNT, SetSkillItemData);
            }
            if(mTalentToggle.isOn)
            {
                ShowTalent();
            }
        }

        /// <summary>
        /// Fills one skill list item. An index past the list, or a skill ID of 0, hides the item. A
        /// null entry, a skill missing from X_Skill, or a missing HeroSkillListItemDesc returns
        /// without changing the item.
        /// </summary>
        void SetSkillItemData(Transform obj, int index)
        {
            if (mSkills.Count <= index)
            {
                obj.gameObject.SetActive2(false);
                return;
            }

            VSkillInfo skillInfo = mSkills[index];
            if (skillInfo == null)
                return;
            int skillId = skillInfo.SkillID;
            if(skillId == 0)
            {
                obj.gameObject.SetActive2(false);
                return;
            }
            X_Skill.Data.Values skillValue;
            if (X_Skill.Data.map.TryGetValue(skillId, out skillValue))
            {
                HeroSkillListItemDesc skillItem = obj.GetComponent<HeroSkillListItemDesc>();
                if (null != skillItem)
                {
                    var globalIns = UIGlobalFunction.Instance;
                    skillItem.mSkillName.SetText(globalIns.GetSkillNameById(skillId));
                    string descInfo = globalIns.GetSkillDescInfo(skillId);
                    // Newlines become spaces, which flattens the description into one running
                    // line.
                    descInfo = descInfo.Replace('\n', ' ');
                    skillItem.mDescText.SetText(descInfo);
                    string skillCDString = string.Empty;
                    string development = string.Empty;
                    // The text ID used to format the cooldown label. Non-style-2 skills keep 617
                    // and show the numeric cd. Style 2 switches to 61 and uses the fixed string
                    // 265.
                    int iconType = 617;
                    // Style 2 uses the third background, hides the bottom line and enlarges the
                    // icon to 100. Style 1 uses the first background and every other style the
                    // second, both with an 83 icon and the bottom line shown.
                    if (skillValue.skill_style == 2)
                    {
                        skillCDString = ExtensionMethods.GetStringById(265);
                        skillItem.Bgs[2].SetActive2(true);
                        skillItem.BottomLine.SetActive2(false);
                        skillItem.mCD.gameObject.SetActive2(true);
                        skillItem.mSkillImageRect.sizeDelta = 100 * Vector2.one;
                        iconType = 61;
                        
                    }
                    else
                    {
                        skillCDString = skillValue.cd.ToString();
                        if (skillValue.skill_style == 1)
                        {
                            skillItem.Bgs[0].SetActive2(true);
                        }
                        else
                        {
                            skillItem.Bgs[1].SetActive2(true);
                        }
                        skillItem.mSkillImageRect.sizeDelta = 83 * Vector2.one;
                        skillItem.BottomLine.SetActive2(true);
                        skillItem.mCD.gameObject.SetActive2(true);
                    }
                    skillItem.mCD.SetTextById(iconType, skillCDString);
                    if(Player != null)
                    {
                        int heroId = Player.Model.UiInfo.HeroId;
                        skillItem.mSkillImage.sprite = globalIns.GetSkillSpriteByID(heroId, skillId);
                    }
                    // Shows only the key icon whose 1-based position equals input_key. For
                    // example, input_key 2 shows mSkillBtnIcon[1] and hides the rest. A value of
                    // 0, or one above the array length, hides them all.
                    for(int i = 1;i <= skillItem.mSkillBtnIcon.Length;i++)
                    {
                        var btnGo = skillItem.mSkillBtnIcon[(i - 1)];
                        if (i == skillValue.input_key){
                            btnGo.SetActive2(true);
                        }
                        else
                        {
                            btnGo.SetActive2(false);
                        }
                    }
                }
            }

        }

        void ShowTalent()
        {
            // Without panel parameters the talent table keeps whatever it showed before.
            if(m_params != null && m_params.Length > 0)
            {
                mParam = m_params[0] as TalentDescInfoTipPanelParam;
                uint heroId = DataManager.Instance.mFightListInfo.GetMySelfHeroId();
                GetHeroTalentRecords(heroId);
                // Display rows 1 to 5 read table levels 2 to 6 (i + 1). The loop stops at the
                // first level with no record, which leaves the later rows untouched.
                for (int i = 1; i < 6; i++)
                {
                    X_PromotionProperty.Data.Values talentRecord = GetLevelTalentRecord(i + 1);
                    if (talentRecord == null)
                        return;
                    SetTalentDescInfo(talentRecord, i);
                    SetTalentIcon(talentRecord, i);
                }
            }
        }

        /// <summary>
        /// Each column's sprite is replaced only when its icon field is Filled. Otherwise the
        /// previous sprite stays.
        /// </summary>
        void SetTalentIcon(X_PromotionProperty.Data.Values data,int index)
        {
            if(data != null)
            {
                Image iconImage = null;
                UIGlobalFunction globalIns = UIGlobalFunction.Instance;
                if (data.talent_icon_1.Filled())
                {
                    iconImage = mTalentIcons[(2 * index - 2)];
                    iconImage.sprite = globalIns.GetTalentIconByLevelAndIndex(data.talent_icon_1);
                }
                if (data.talent_icon_2.Filled())
                {
                    iconImage = mTalentIcons[(2 * index - 1)];
                    iconImage.sprite = globalIns.GetTalentIconByLevelAndIndex(data.talent_icon_2);
                }
            }
        }

        void SetTalentDescInfo(X_PromotionProperty.Data.Values value, int index)
        {
            if (mParam.ShowLearnedTag && mParam.mLearnedTalentRecord != null)
            {
                for (int i = 1; i < 11; i++)
                {
                    int line = 2 + (i - 1) / 2;
                    int sortIndex = (i + 1) % 2 + 1;
                    // The level label shows row number line-1, from 1 to 5, through text 30114.
                    mTalentLevel[line - 2].SetTextById(30114, (line - 1).ToString());
                    mTalentDescs[i - 1].SetColor(0x91C4CCFF);
                    if (mParam.mLearnedTalentRecord.Length > (line - 2))
                    {
                        // A row's record value is the chosen column (1 or 2), and a value of 0 or
                        // less means nothing is chosen. A cell counts as learned when its column
                        // equals that value.
                        bool isLearned = sortIndex == mParam.mLearnedTalentRecord[line - 2] ? true : false;
                        mTalentNoLearnBg[i - 1].gameObject.SetActive2(!isLearned);
                        mTalentNoLearnedBg[i - 1].gameObject.SetActive2(isLearned);
                        // The chosen cell shows the learning image and the others show the learn
                        // image. The learned image appears only on the unchosen cell of a row that
                        // has a choice.
                        mTalentLearnedBg[i - 1].gameObject.SetActive2(!isLearned && mParam.mLearnedTalentRecord[line - 2] > 0);
                        // In a row with a choice, the icons lose their grey, the level label turns
                        // near-white, and the unchosen description turns white. Rows with no
                        // choice grey their icons and dim the level label. Rows past the record
                        // length get only the label text and default colour.
                        if (mParam.mLearnedTalentRecord[line - 2] > 0)
                        {
                            GrayUtils.SetImageGray(mTalentIcons[i - 1], false);
                            mTalentLevel[line - 2].SetColor(0xFEFEFEFF);
                            mTalentDescs[i - 1].SetColor(isLearned ? 0x91C4CCFF : 0xFFFFFFFF);
                        }
                        else
                        {
                            GrayUtils.SetImageGray(mTalentIcons[i - 1], true);
                            mTalentLevel[line - 2].SetColor(0x8F999CFF);
                        }
                    }

                }
            }
                


            Text text = mTalentDescs[2 * index - 2];
            string content =  ExtensionMethods.GetStringById(value.description_1);
            text.SetText(content);
            // The layout is forced to rebuild so that preferredHeight reflects the new text. Above
            // 120, the bottom edge is pushed down by the excess while the top stays put. For
            // example, a height of 150 gives offsetMin.y = -30. Heights of 120 or less leave the
            // earlier offsets as they were.
            LayoutRebuilder.ForceRebuildLayoutImmediate(text.rectTransform);
            float height = text.preferredHeight;
            if (height > 120f)
            {
                text.rectTransform.offsetMin = new Vector2(0, 120 - height );
                text.rectTransform.offsetMax = new Vector2(0,0);
            }

            text = mTalentDescs[2 * index - 1];
            content = ExtensionMethods.GetStringById(value.description_2);
            text.SetText(content);
            LayoutRebuilder.ForceRebuildLayoutImmediate(text.rectTransform);
            height = text.preferredHeight;
            if (height > 120f)
            {
                text.rectTransform.offsetMin = new Vector2(0, 120 - height);
                text.rectTransform.offsetMax = new Vector2(0, 0);
            }
                

        }

        /// <summary>
        /// Linear scan of the hero's records. If two share a level, the last one wins, and null is
        /// returned when none matches.
        /// </summary>
        X_PromotionProperty.Data.Values GetLevelTalentRecord(int level)
        {
            X_PromotionProperty.Data.Values talentRecord = null;
            for(int i = 0;i < mListTalentRecord.Count;i++)
            {
                var record = mListTalentRecord[i];
                if (record != null && record.level == level) {
                    talentRecord = record;
                }
            }
            return talentRecord;
        }

        Image[] mTalentNoLearnBg = new Image[2 * 5];
        Image[] mTalentLearnedBg = new Image[2 * 5];
        Image[] mTalentNoLearnedBg = new Image[2 * 5];
        List<X_PromotionProperty.Data.Values> mListTalentRecord = new List<X_PromotionProperty.Data.Values>();
        /// <summary>
        /// Rebuilds the list from the whole X_PromotionProperty table on each call, keeping the
        /// rows whose heroID matches.
        /// </summary>
        void GetHeroTalentRecords(uint heroId)
        {
            mListTalentRecord.Clear();
            for (int i = 0;i < X_PromotionProperty.Data.list.Count;i++)
            {
                var info = X_PromotionProperty.Data.list[i];
                if (info.heroID == heroId)
                {
                    mListTalentRecord.Add(info);
                }
            }
        }
        void SetPanelData()
        {
            float mapViewPosX = mTalentPanel.transform.localPosition.x;
            float mapViewPosY = mTalentToggle.transform.localPosition.y - 4;
            float mapViewPosZ = mTalentPanel.transform.localPosition.z;
        }
        /// <summary>
        /// Removes the close-button handlers and drops references, so Player looks the player up
        /// again if the panel is reused.
        /// </summary>
        public override void OnDestroy()
        {
            RemoveEvent();
            mPlayer = null;
            mSkills = null;
            mSkillPanel = null;
            mBtnClose = null;
        }

        /// <summary>
        /// Runs once. It calls base.Dispose first, then removes the close handlers, then replaces
        /// each held reference with what TryDispose returns. The array and list references are
        /// simply set to null.
        /// </summary>
        public override void Dispose()
        {
            if (mDispose) return;
            mDispose = true;
            base.Dispose();
            RemoveEvent();
            mSkillPanel = mSkillPanel.TryDispose();
            mBtnClose = mBtnClose.TryDispose();
            mPlayer = null;
            mSkills = mSkills.TryDispose();

            mSkillToggle = mSkillToggle.TryDispose();
            mTalentToggle = mTalentToggle.TryDispose();

            mSkillText = mSkillText.TryDispose();
            mTalentText = mTalentText.TryDispose();
            mTalentDescs = null;
            mTalentLevel = null;

            mRectTrans = mRectTrans.TryDispose();
            mTalentPanel = mTalentPanel.TryDispose();
            mTalentDescViewRect = mTalentDescViewRect.TryDispose();
            mParam = mParam.TryDispose();
            mTalentIcons = mTalentIcons.TryDispose();
            mListTalentRecord = null;
        }


        #endregion;
    }

}
