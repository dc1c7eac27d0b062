/*
 * Shows the end-of-match result screen: the victory, defeat or draw banner, map name, fight time,
 * player name, gold and experience rewards, a gold counter that counts up and an animated
 * experience slider. OnShow takes the ClientGameFinalReport from the first panel parameter and
 * fills the reward rows through setReward. It then calls Update, which fills the header texts,
 * sets the banner and starts the experience animation. Both animations run as tick handlers on
 * GlobalLogic.gTimer and share panel fields (mTemper, mTotalGlodReward, the slider values and
 * playerBaseLevel); OnHide removes both handlers. The quit button hides the panel and returns to
 * the lobby state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using proto;
using TBL;
using X_Level = TBL.X_Level;

namespace DRALEBEX
{
    // 结算界面（奖励界面）
    class PanelFightPlayerInfo : BasePanel
    {
        #region 组件
        //地图相关
        private Text mTextMapName;
        private Text mTextFightTime;

        //玩家名字
        private Text mTextPlayerName;

        //对战结果
        private GameObject mImageDefeat;
        private GameObject mImageDraw;
        private GameObject mImageVictory;

        //玩家数据
        Text mTextLevel;
        Text mTextDead;
        Text mTextKill;
        Text mTextHurt;
        Text mTextCure;

        //职业
        Text mTextOccupattionNote;
        Text mTextOccupationData;

        Text mTextIndividualityNote;
        Text mTextIndividualityData;

        //金币
        Text mTextGoldCount;
        Text mTextGold1Note;
        Text mTextGold1;
        Text mTextGold2Note;
        Text mTextGold2;

        //增加经验
        Text mTextAddExpCount;
        Text mTextExp;

        Text mTextAddExp1;
        Text mTextExp1;
        Text mTextExp1Note;

        Text mTextAddExp2;
        Text mTextExp2;
        Text mTextExp2Note;

        //玩家经验
        Slider mExpSlider;

        //返回主界面
        GameObject btnQuit;

        #endregion

        #region Data
        //结算数据
        ClientGameFinalReport mReward;

        /// <summary>
        /// Slider values are kept in level-plus-fraction units: 3.5 means level 3 with half of that
        /// level's exp. mSliderBaseValue holds only the starting fraction, which is what the bar
        /// itself shows.
        /// </summary>
        float mSliderBaseValue;
        float mSliderEndValue;
        float mSliderCurValue;

        /// <summary>
        /// Level the bar is currently measured from; AddSliderValue increments it each time the bar
        /// fills, so during the animation it can run ahead of the stored player level.
        /// </summary>
        int playerBaseLevel = 0;
        float playerBaseExp = 0;

        /// <summary>
        /// Sum of every gold reward item; the counting animation runs up to this value.
        /// </summary>
        int mTotalGlodReward = 0;

        /// <summary>
        /// Gold amount currently shown by the counting animation; it climbs by 8 per tick up to
        /// mTotalGlodReward.
        /// </summary>
        uint mTemper;
        #endregion

        public PanelFightPlayerInfo()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_FIGHT_PALYERINFO);
        }

        //Common
        override public int GetPanelID()
        {
            return 10;
        }

        override public void Init()
        {
            mTextMapName = FindChildObj("TextMapName").GetComponent<Text>();
            mTextFightTime = FindChildObj("TextTime").GetComponent<Text>();

            mTextPlayerName = FindChildObj("TextPlayerName").GetComponent<Text>();

            mTextDead = FindChildObj("ImageKDA/TextDead").GetComponent<Text>();
            mTextLevel = FindChildObj("TextLevel").GetComponent<Text>();
            mTextKill = FindChildObj("ImageKDA/TextKill").GetComponent<Text>();
            mTextHurt = FindChildObj("ImageHurt/TextHurt").GetComponent<Text>();
            mTextCure = FindChildObj("ImageHurt/TextCure").GetComponent<Text>();

            mTextOccupattionNote = GetChildUIScript<Text>("ImageOccupation/TextOccupation");
            mTextOccupationData = GetChildUIScript<Text>("ImageOccupation/TextOccupationData");
            mTextIndividualityNote = GetChildUIScript<Text>("ImageIndividuality/TextIndividuality");
            mTextIndividualityData = FindChildObj("ImageIndividuality/TextIndividualityData").GetComponent<Text>();

            mTextGoldCount = FindChildObj("ImageGold/TextGoldCount").GetComponent<Text>();
            mTextGold1 = FindChildObj("ImageGold/TextGoldCount1").GetComponent<Text>();
            mTextGold1Note = FindChildObj("ImageGold/Text1").GetComponent<Text>();
            mTextGold2 = FindChildObj("ImageGold/TextGoldCount2").GetComponent<Text>();
            // The second gold row and the second exp row start hidden; setReward turns the gold
            // row back on only when a kill-point reward is present.
            mTextGold2.gameObject.SetActive2( false);
            mTextGold2Note = FindChildObj("ImageGold/Text2").GetComponent<Text>();
            mTextGold2Note.gameObject.SetActive2( false);

            mTextAddExpCount = FindChildObj("TextAddExpCount").GetComponent<Text>();
            mTextAddExp1 = FindChildObj("TextAddExp1").GetComponent<Text>();
            mTextExp = FindChildObj("TextExp").GetComponent<Text>();
            mTextExp1 = FindChildObj("TextExp1").GetComponent<Text>();
            mTextExp1Note = FindChildObj("TextExpR1").GetComponent<Text>();

            mTextAddExp2 = FindChildObj("TextAddExp2").GetComponent<Text>();
            mTextAddExp2.gameObject.SetActive2(false);
            mTextExp2 = FindChildObj("TextExp2").GetComponent<Text>();
            mTextExp2.gameObject.SetActive2(false);
            mTextExp2Note = FindChildObj("TextExpR2").GetComponent<Text>();
            mTextExp2Note.gameObject.SetActive2( false);

            mExpSlider = GetChildUIScript<Slider>("SliderExp");

            mImageDefeat = FindChildObj("Result/ImageDefeat");
            mImageDraw = FindChildObj("Result/ImageDraw");
            mImageVictory = FindChildObj("Result/ImageVictory");
            btnQuit = FindChildObj("BtnQuit");

            // Must run after the lookups above, since it writes into the gold and exp note fields
            // and into btnQuit.
            InitComponentText();
        }

        /// <summary>
        /// Fills the fixed labels from localized text ids; both gold notes and both exp notes use
        /// the same id.
        /// </summary>
        void InitComponentText()
        {
            GetChildUIScript<Text>("ImageKDA/Text1").SetTextById(390);
            GetChildUIScript<Text>("ImageKDA/Text2").SetTextById( 389);

            GetChildUIScript<Text>("ImageHurt/Text1").SetTextById( 988);
            GetChildUIScript<Text>("ImageHurt/Text2").SetTextById( 982);

            mTextGold1Note.SetTextById(991);
            mTextGold2Note.SetTextById(991);

            mTextExp1Note.SetTextById(991);
            mTextExp2Note.SetTextById(991);

            btnQuit.GetChildUIScript<Text>("Text").SetTextById(215);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(btnQuit).onPointerClick += onQuitClick;
        }

        bool onQuitClick(GameObject obj, PointerEventData data)
        {
            // Hides the panel before switching to the lobby state.
            HidePanel(true);
            GlobalFunction.Instance.GotoMainScene((int)EGameStateType.GameLobbyState, true, true);
            return true;
        }

        //获取对应结算原因的结算信息
        ClientGameFinalReport.RewardItem GetRewardByReason(List<ClientGameFinalReport.RewardItem> list, EGameRewardReason reason)
        {
            // Linear scan that returns the first item whose reason matches. An empty list or no
            // match gives null, which setReward treats as hiding that row.
            for (int i = 0, max = list.Count; i < max; i++)
            {
                ClientGameFinalReport.RewardItem reawd = list[i];
                if (reawd.reason == (uint)reason)
                {
                    return reawd;
                }
            }

            return null;
        }

        //奖励控制
        public void setReward(ClientGameFinalReport reward)
        {
            List<ClientGameFinalReport.RewardItem> rewardItems = reward.gold_reward_list;
            //计算总收益
            mTotalGlodReward = 0;

            // mTotalGlodReward was just reset, so a second report does not add to the first; items
            // of 50 and 30 give 80.
            for (int i = 0, max = rewardItems.Count ; i < max; i++)
            {
                ClientGameFinalReport.RewardItem reawd = rewardItems[i];
                mTotalGlodReward = mTotalGlodReward + reawd.value;
            }

            //玩家金币数量
            PlayGlodRewardAnimation();

            // Only the win reward fills the first gold row; if the report has none, both its label
            // and its value are hidden.
            ClientGameFinalReport.RewardItem rewardItem = GetRewardByReason(rewardItems, EGameRewardReason.E_GAME_REWARD_REASON_WIN);

            if (rewardItem != null)
            {
                mTextGold1.text = rewardItem.value.ToString();
            }
            else
            {
                mTextGold1Note.gameObject.SetActive(false);
                mTextGold1.gameObject.SetActive(false);
            }

            rewardItem = null;
            // This lookup writes to the mTextGold2 fields, so the victory row above keeps its value.
            rewardItem = GetRewardByReason(rewardItems, EGameRewardReason.EGRR_KILL_POINT);
            if (rewardItem != null)
            {
                mTextGold2.text = rewardItem.value.ToString();
                mTextGold2Note.gameObject.SetActive(true);
                mTextGold2.gameObject.SetActive(true);
            }
            else
            {
                mTextGold2Note.gameObject.SetActive(false);
                mTextGold2.gameObject.SetActive(false);
            }

            List<ClientGameFinalReport.RewardItem> expRewardItems = reward.exp_reward_list;

            int baseValue = 0;

            // Total exp is the sum of all exp items, not only the win item; PlayExpSliderAnimation
            // computes the same sum again from mReward.
            for (int i = 0, max = expRewardItems.Count; i < max; i++)
            {
                ClientGameFinalReport.RewardItem reawd = expRewardItems[i];
                baseValue = baseValue + reawd.value;
            }

            rewardItem = GetRewardByReason(expRewardItems, EGameRewardReason.E_GAME_REWARD_REASON_WIN);
            if (rewardItem != null)
            {
                mTextExp1.text = rewardItem.value.ToString();
                // Places the value right after the label's rendered text, so it follows the
                // localized text length: a label at x 100 with a preferred width of 40 puts the
                // value at 140.
                mTextExp1.rectTransform.SetLocalPositionX( mTextAddExp1.rectTransform.localPosition.x + mTextAddExp1.preferredWidth);
            }
            else
            {
                mTextExp1.gameObject.SetActive(false);
                mTextAddExp1.gameObject.SetActive(false);
                mTextExp1Note.gameObject.SetActive(false);
            }

            mTextAddExpCount.text = baseValue + string.Empty;
            // Same placement for the total exp text, right after the count's preferred width.
            mTextExp.rectTransform.SetLocalPositionX( mTextAddExpCount.rectTransform.localPosition.x + mTextAddExpCount.preferredWidth);

        }

        //播放奖励动画
        void PlayGlodRewardAnimation()
        {
            // Restarts the count from zero each time it is called; the handler added here is
            // removed in OnHide.
            mTemper = 0;
            GlobalLogic.gTimer.AddUpdateHandler(UpdateGlodRewardText);

        }

        //更新现有奖励
        bool UpdateGlodRewardText(float t)
        {
            // While the panel is closed, a tick changes nothing and returns false.
            if (IsOpen())
            {
                // Steps of 8 with a clamp: a total of 20 shows 8, 16 and then 20, at which point
                // the handler returns true. A total of 0 shows 0 on the first tick and returns
                // true at once.
                if (mTemper < mTotalGlodReward)
                {
                    mTemper += 8;
                    if (mTemper > mTotalGlodReward)
                        mTemper = (uint)mTotalGlodReward;
                }
                mTextGoldCount.text = mTemper + string.Empty;
                if (mTemper >= mTotalGlodReward)
                {
                    return true;
                }
            }
            return false;
        }

        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {
            UGUIClickHandler.Get(btnQuit).RemoveAllHandler(true);
        }

        public override void OnHide()
        {
            UGUIClickHandler.Get(btnQuit).RemoveAllHandler(true);
            // Removes both tick handlers so a hidden panel stops animating; the click handlers are
            // removed here as well as in OnDestroy.
            GlobalLogic.gTimer.RemoveUpdateHandler(AddSliderValue);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateGlodRewardText);
        }

        public override void OnShow()
        {
            // A parameter of another type gives null, so setReward is skipped and the gold and exp
            // rows keep their Init state.
            mReward = m_params[0] as ClientGameFinalReport;

            if (mReward != null)
            {
                setReward(mReward);
            }

            // Update must come after mReward is set, because PlayExpSliderAnimation returns early
            // while mReward is null.
            Update();
        }

        public override void Update()
        {
            PanelBattleResultRankLogic rankLogic = GameLogic.Instance.mUILogic.mBattleResultRank;
            int myplayerid = (int)SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid;

            mTextFightTime.SetText(getFightTime());
            string playerName = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
            playerName = UIGlobalFunction.Instance.GetEffectiveStr( mTextPlayerName, playerName);

            mTextPlayerName.SetText(playerName);

            string apStr = UIGlobalFunction.Instance.GetCurMapName(SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType);

            mTextMapName.SetText(apStr);
            setResult();

            // Re-reads the stored level and exp and sets mSliderEndValue, which the clamp below
            // then caps before it is shown.
            PlayExpSliderAnimation();

            // Caps the displayed level at the id of the last X_Level row: an end value of 31.4
            // with a last id of 30 becomes 30. The label shows only the integer part, so 4.25
            // shows as 4.
            if (mSliderEndValue > X_Level.Data.list[X_Level.Data.list.Count - 1].id)
            {
                mSliderEndValue = X_Level.Data.list[X_Level.Data.list.Count - 1].id;
            }

            // Formats localized string 30114 with the integer end level.
            string cstrText = 30114.GetStringById(new string[] { ((int)mSliderEndValue).ToString() });

            mTextLevel.SetText(cstrText);
        }

        void setResult()
        {
            // 1 shows victory, -1 shows defeat and any other value shows a draw; exactly one of
            // the three images is active afterwards.
            int winResult = GlobalFunction.Instance.GetBattleResult();
            if (winResult == 1)
            {
                mImageVictory.SetActive(true);
                mImageDefeat.SetActive(false);
                mImageDraw.SetActive(false);
            }
            else if (winResult == -1)
            {
                mImageVictory.SetActive(false);
                mImageDefeat.SetActive(true);
                mImageDraw.SetActive(false);
            }
            else
            {
                mImageVictory.SetActive(false);
                mImageDefeat.SetActive(false);
                mImageDraw.SetActive(true);
            }
        }
        /// <summary>
        /// Converts the stored level and exp to level-plus-fraction and starts the slider tick. If
        /// the current level has no row in X_Level.Data.map, no animation starts and
        /// mSliderEndValue keeps its earlier value.
        /// </summary>
        public void PlayExpSliderAnimation(uint adexp = 0)
        {
            if (mReward == null)
            {
                return ;
            }
            playerBaseLevel = SimpleSingleton<DataManager>.Instance.GlobalData.CurPlayerLevel;
            playerBaseExp = SimpleSingleton<DataManager>.Instance.GlobalData.CurPlayerExp;

            List<ClientGameFinalReport.RewardItem> rewardItems = mReward.exp_reward_list;
            int baseValue = 0;

            for (int i = 0, max = rewardItems.Count ; i < max; i++)
            {
                ClientGameFinalReport.RewardItem reawd = rewardItems[i];
                baseValue = baseValue + reawd.value;
            }

            X_Level.Data.Values tempExpData;
            if (X_Level.Data.map.TryGetValue(playerBaseLevel, out tempExpData))
            {
                float expMaxValue = tempExpData.exp;

                // Example: level 3 with 50 of 100 exp gives a fraction of 0.5, a current value of
                // 3.5 and a half-filled bar.
                mSliderBaseValue = (playerBaseExp / expMaxValue);
                mSliderCurValue = playerBaseLevel + mSliderBaseValue;
                mExpSlider.value = mSliderBaseValue;

                // Adds the total exp earned to the exp already held before converting, so 50 held
                // plus 80 earned gives 130.
                float expEndValue = (playerBaseExp + baseValue);
                mSliderEndValue = GetExpSliderEndValue(expEndValue, expMaxValue, playerBaseLevel);

                GlobalLogic.gTimer.AddUpdateHandler(AddSliderValue);
            }
        }

        /// <summary>
        /// Turns a total exp into a level-plus-fraction end value by walking X_Level.Data.list from
        /// index curLevel-1 and subtracting each row's exp while the remainder is larger. With rows
        /// of 100 and 120 there, 130 exp at level 3 passes the 100 row, leaving 30 at level 4, and
        /// stops at the 120 row, ending at 4 + 30/120 = 4.25. It also writes mSliderEndValue
        /// directly.
        /// </summary>
        private float GetExpSliderEndValue(float endExp, float upLevelCostExp, int curLevel)
        {
            int rEndLevel = curLevel;
            if (endExp > upLevelCostExp)
            {
                // At or past the last level id, the end value is one level above the current one,
                // with no fraction.
                if (curLevel >= X_Level.Data.list[X_Level.Data.list.Count - 1].id)
                {
                    mSliderEndValue = curLevel + 1;
                }
                else
                {
                    float _upLevelCostExp = 0;
                    for (int i = curLevel-1, max = X_Level.Data.list.Count - 1 ; i < max; i++)
                    {
                        X_Level.Data.Values data = X_Level.Data.list[i];
                        if (endExp > data.exp)
                        {
                            rEndLevel += 1;
                            endExp = endExp - data.exp;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // If the walk passes the last level id, the end value stays a whole level.
                    if (rEndLevel > X_Level.Data.list[X_Level.Data.list.Count - 1].id)
                    {
                        mSliderEndValue = rEndLevel;
                    }
                    else
                    {
                        _upLevelCostExp = X_Level.Data.list[rEndLevel - 1].exp;
                        mSliderEndValue = rEndLevel + (endExp / _upLevelCostExp);
                    }


                }
            }
            else
            {
                // Not enough exp to level up, so the end value stays within the current level: 90
                // of 100 at level 3 gives 3.9, and exactly 100 gives 4.0.
                mSliderEndValue = rEndLevel + (endExp / upLevelCostExp);
            }
            return mSliderEndValue;
        }

        /// <summary>
        /// Each tick moves the level-plus-fraction value by 0.02, clamped to the end value, and
        /// shows it relative to playerBaseLevel. Once the bar has reached 1, playerBaseLevel is
        /// bumped so the bar restarts near 0: going from 3.5 to 4.25, the bar climbs to 1.0, then
        /// shows 4.02 - 4 = 0.02 and goes on to 0.25. It returns true once the end value is
        /// reached.
        /// </summary>
        private bool AddSliderValue(float t)
        {
            float sliderTrueValue = 0.0f;
            if (mSliderCurValue < mSliderEndValue)
            {
                mSliderCurValue += 0.02f;
                if (mSliderCurValue > mSliderEndValue)
                {
                    mSliderCurValue = mSliderEndValue;
                }

                if (mExpSlider.value >= 1)
                {
                    playerBaseLevel++;
                }

                sliderTrueValue = mSliderCurValue - playerBaseLevel;

                mExpSlider.value = sliderTrueValue;
                return false;
            }
            return true;
        }

        private string getFightTime()
        {
            // Battle time is truncated to whole seconds before it is formatted.
            int seconds = (int)SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime;
            return TimeUtil.FormatTime(seconds, 1);
        }
    }
}
