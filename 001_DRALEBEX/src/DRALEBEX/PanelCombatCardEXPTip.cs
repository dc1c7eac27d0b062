/*
 * Shows the battle card experience gained after a match, and animates the experience bar and the
 * level label up to the new total. OnShow registers a per-frame handler and calls InitValue, which
 * picks a data source from m_params[0]. When it is 1, the source is a final-report summary plus
 * the card from the player's role info; otherwise it is a level-up push notification held by
 * BattleCardModel. Either path fills the reward labels and sets expGet, expCur, expMax, expBefore
 * and addLevel, which DoUpdate then reads and changes on every frame. Level costs come from
 * GetLevelUpExp, which reads a static copy of the level-up reward table filtered by season. When
 * the bar reaches its target, or the card is at the maximum level, FadeOut lowers the panel's
 * alpha each frame until it hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelCombatCardEXPTip : BasePanel
    {
        BattleCardModel m_Model;

        Action<ProtoBuf.IExtensible> mOnClientCombatCardExpData;

        proto.PbRoleBattleCard cardinfo;

        /// <summary>
        /// Set by GetSettlementData when the game-end message arrives; the as-cast leaves it null
        /// for any other message type.
        /// </summary>
        proto.GameNotifyGameEnd Rsp;

        proto.ClientGameFinalReport mEXP_CombatCard;

        proto.ClientPushBattleCardLevelNotify ExpData2;

        CanvasGroup canvasGroup;

        GameObject mBtnClose;
        Text mExpAll_text;
        Text mExpPersonal_text;
        Text mExpRanks_text;
        Text mExpBasics_text;
        Text mExpAll_num;
        Text mExpPersonal_num;
        Text mExpRanks_num;
        Text mExpBasics_num;
        Text mLevel;
        Text mExp;
        Slider mExpSlider;
        Text mBattlePass;

        bool isUpgrade = false;
        /// <summary>
        /// The lowest level GetBeforeExp stepped down to; DoUpdate adds progressBarRefreshNum to it
        /// to find the cost of the level the bar is filling.
        /// </summary>
        int beforeLevel = 0;
        /// <summary>
        /// Number of levels gained by this reward; DoUpdate compares it with progressBarRefreshNum
        /// to work out which level number to show.
        /// </summary>
        int addLevel = 0;
        int curLevel = 0;
        /// <summary>
        /// Level number currently on the label; it starts addLevel below the final level and
        /// DoUpdate raises it as each bar fills.
        /// </summary>
        int showCurLevel = 0;

        /// <summary>
        /// These are static, so every instance shares them. InitValue adds the table's map into
        /// this one on every show; XDictionary.Add overwrites a key already present.
        /// </summary>
        public static List<TBL.X_BattlePassLevelUpReward.Data.Values> list = new List<TBL.X_BattlePassLevelUpReward.Data.Values>();
        public static XDictionary<int, TBL.X_BattlePassLevelUpReward.Data.Values> map = new XDictionary<int, TBL.X_BattlePassLevelUpReward.Data.Values>();

        public PanelCombatCardEXPTip()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_COMBATCARDEXP_TIP_PATH);
        }
        /// <summary>
        /// Fills m_Model from the singleton on first read and returns the cached reference after
        /// that.
        /// </summary>
        BattleCardModel mModel
        {
            get
            {
                if (null == m_Model)
                {
                    m_Model = SimpleSingleton<BattleCardModel>.Instance;
                }
                return m_Model;
            }
        }

        /// <summary>
        /// expMax is the cost of the level the bar is filling, expGet the gain still to animate,
        /// expBefore the value the bar shows now and expCur the value it must end on.
        /// </summary>
        int expMax;
        int expGet;
        int expBefore;
        int expCur;

        /// <summary>
        /// Snapshot of expBefore taken near the end of InitValue; DoUpdate uses it in the level-up
        /// test and to work out how much of the gain the first bar used.
        /// </summary>
        int expTemp;

        /// <summary>
        /// Counts the bar fills during one showing; InitValue resets it to 0.
        /// </summary>
        int progressBarRefreshNum = 0;

        /// <summary>
        /// Removes the timeout held in mFadeOut, if any, and clears the field; Dispose calls it
        /// last.
        /// </summary>
        void RemoveFadeOutTimeOut()
        {
            if (mFadeOut != null)
            {
                GlobalLogic.gTimer.RemoveTimeout(this.mFadeOut);
                this.mFadeOut = null;
            }
        }
        /// <summary>
        /// Caches the update delegate and finds the child controls by path; the fixed labels get
        /// their text once here, not on each show.
        /// </summary>
        public override void Init()
        {
            mUpdateHandler = OnUpdate;

            // Can be null when the prefab has no CanvasGroup; InitValue and FadeOut both check for
            // that.
            canvasGroup = m_go.GetComponent<CanvasGroup>();

            mBtnClose = FindChildObj("mBtnClose");
            mExpAll_text = this.GetChildUIScript<Text>("Image/Text/Text_ExpAll");
            mExpPersonal_text = this.GetChildUIScript<Text>("Image/Text/Text1");
            mExpRanks_text = this.GetChildUIScript<Text>("Image/Text/Text2");
            mExpBasics_text = this.GetChildUIScript<Text>("Image/Text/Text3");
            mExpAll_num = this.GetChildUIScript<Text>("Image/Text/Text0_num");
            mExpPersonal_num = this.GetChildUIScript<Text>("Image/Text/Text1_num");
            mExpRanks_num = this.GetChildUIScript<Text>("Image/Text/Text2_num");
            mExpBasics_num = this.GetChildUIScript<Text>("Image/Text/Text3_num");

            mExp = this.GetChildUIScript<Text>("Image/ExpText");
            mLevel = this.GetChildUIScript<Text>("Image/levelText");

            mExpSlider = this.GetChildUIScript<Slider>("Image/Slider");
            mBattlePass = this.GetChildUIScript<Text>("Image/Image/Text");

            InitComponentText();
        }

        void InitComponentText()
        {
            mExpAll_text.SetTextById(250115);
            mExpPersonal_text.SetTextById(250116);
            mExpRanks_text.SetTextById(250117);
            mExpBasics_text.SetTextById(250184);
            mBattlePass.SetTextById(250101);
        }

        /// <summary>
        /// 显示经验值信息start
        /// </summary>
        private void InitValue()
        {
            // FadeOut may have left alpha lowered from an earlier showing, so it is restored
            // before anything is drawn.
            if (null != canvasGroup)
            {
                canvasGroup.alpha = 1;
            }

            list = TBL.X_BattlePassLevelUpReward.Data.list;

            foreach (var item in TBL.X_BattlePassLevelUpReward.Data.map)
            {
                map.Add(item.Key, item.Value);
            }


            //1：直接获取已经限定好条件的EXP的数值
            if (null != cardinfo && cardinfo.level <= 0)
                return;

            // m_params[0] must hold a boxed int, or this cast throws InvalidCastException; 1
            // selects the end-of-match report, any other value the pushed level-up notice.
            if ((int)m_params[0] == 1)
            {
                cardinfo = (proto.PbRoleBattleCard)DataManager.Instance.PlayerInfo.RoleInfo.activity_info.battle_card;
                if (cardinfo != null)//如果战斗卡数据不为空
                {
                    // SetExpValue fills the breakdown labels and sets expGet, which GetBeforeExp
                    // needs below; a null report makes it hide the panel.
                    SetExpValue(BattleCardModel.Instance.ExpData);
                    //2：从服务器获取的等级和当前经验值,也就是当前数值，这个是可以直接获取的
                    expCur = cardinfo.exp;//当前经验值    
                    // addLevel is cleared here, because GetBeforeExp sets it only below. It is 0
                    // at this point, so the label shows the card's current level.
                    addLevel = 0;
                    showCurLevel = cardinfo.level - addLevel;

                    //等级signText
                    mLevel.text = showCurLevel + string.Empty;
                    // With addLevel at 0, expMax starts as the cost of the card's current level.
                    expMax = GetLevelUpExp(cardinfo.level - addLevel);//升级经验值

                    //这个expBefore，用来做打印动画，各种动画的打印，这个是比较关键的数值，是非常重要的效果，这个是表演的具体的数值          
                    expBefore = GetBeforeExp();//动画打印
                }
                else
                {
                    //界面打开的时候，关闭界面
                    UIPanelManager.HidePanelByTypeFromStack(this);
                    return;
                }
            }
            else
            {
                // Any mode other than 1 needs the pushed notice; without one the panel closes at
                // once.
                if (BattleCardModel.Instance.ExpData2 == null)
                {
                    //界面打开的时候，关闭界面
                    UIPanelManager.HidePanelByTypeFromStack(this);
                    return;
                }

                ExpData2 = BattleCardModel.Instance.ExpData2;
                SetExpValue2(ExpData2);
            }

            //3：设置当前经验值，
            expTemp = expBefore;

            // expMax is 0 when GetLevelUpExp finds no row; in that case the slider keeps the value
            // it already had.
            if (expMax > 0)
            {
                mExpSlider.value = (float)expBefore / expMax;
            }
            /// <summary>
            /// 显示经验值信息end
            /// </summary>

            //临时数值的设置
            progressBarRefreshNum = 0;

        }

        //从等级表里获取当前等级的经验值
        private int GetLevelUpExp(int level)
        {
            // Collects the current season's rows from the static map, then looks up a key offset
            // by whole seasons: level plus the season's row count times (Seasonid - 1). For
            // example, with Seasonid 2 and 50 rows in that season, level 3 reads key 53. Returns 0
            // when no row has that key.
            XDictionary<int, TBL.X_BattlePassLevelUpReward.Data.Values> keyValues = new XDictionary<int, TBL.X_BattlePassLevelUpReward.Data.Values>();

            XList<KeyValuePair<int, TBL.X_BattlePassLevelUpReward.Data.Values>> list = map.GetList();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Value.Season_Id == SimpleSingleton<BattleCardModel>.Instance.Seasonid)
                {
                    keyValues.Add(list[i].Key, list[i].Value);
                }
            }


            int k = level + keyValues.Count * (SimpleSingleton<BattleCardModel>.Instance.Seasonid - 1);

            TBL.X_BattlePassLevelUpReward.Data.Values value = null;
            if (keyValues.TryGetValue(k, out value))
            {
                return value.LevelUp_Exp;
            }
            return 0;
        }
        //之前得经验值
        private int GetBeforeExp()
        {
            // Works out the bar value at the start of the match for mode 1 from expCur and expGet,
            // and sets isUpgrade, beforeLevel and addLevel for DoUpdate to read.
            int exp = 0;

            int CompareExp = 0;

            if (null != cardinfo && cardinfo.level <= 0)
                return 0;
            // The first loop test compares the gain with the cost of the level just below the
            // current one.
            CompareExp = GetLevelUpExp(cardinfo.level - 1);

            // This counts as a level-up when current experience is no higher than the gain.
            isUpgrade = (expCur - expGet <= 0);
            if (isUpgrade)
            {
                int costSum = 0;

                /// <summary>
                /// 升级 之前的经验值
                /// </summary>

                int n = 0;



                // Steps down one level at a time and adds up each level's cost. It stops once a
                // level costs more than the total gain. exp is then the experience at match start
                // inside beforeLevel, and addLevel is the number of levels crossed. The loop also
                // stops once it would go below level one.
                while (expGet >= CompareExp && cardinfo.level - n > 0)
                {
                    // On the first pass n is 0, so the first cost added is that of the current
                    // level itself.
                    CompareExp = GetLevelUpExp(cardinfo.level - n);

                    beforeLevel = cardinfo.level - n; //等级

                    costSum += CompareExp;

                    exp = expCur + costSum - expGet;

                    addLevel = n;

                    n += 1;
                }//等级

            }
            else//不升级的情况是
            {
                // Without a level-up the bar simply starts at the current experience minus the
                // gain; for example, 80 now after a gain of 30 starts the bar at 50.
                exp = expCur - expGet;
            }

            return exp;
        }

        /// <summary>
        /// 第二种设置方法
        /// </summary>
        /// <param name="reward"></param>
        public void SetExpValue2(proto.ClientPushBattleCardLevelNotify reward)
        {
            // The notice carries no breakdown, so the three part labels show +0 and only the total
            // is filled.
            mExpPersonal_num.text = "+" + 0;
            mExpRanks_num.text = "+" + 0;
            mExpBasics_num.text = "+" + 0;


            int currExp = reward.current_exp;

            // The bar starts at the old experience and animates toward current_exp.
            expBefore = reward.old_exp;
            expCur = currExp;

            curLevel = reward.current_level;
            addLevel = reward.add_level;

            // For example, current_level 7 with add_level 2 first shows level 5.
            showCurLevel = curLevel - addLevel;

            mLevel.text = showCurLevel + string.Empty;


            expGet = 0;

            //等级升级计算
            if (addLevel != 0)
            {
                // Builds the total gain by adding the cost of each level crossed below the current
                // level. expGet is reset to 0 above, so it holds only this gain. expMax
                // ends as the cost of the lowest level crossed.
                for (int i = 1; i <= addLevel; i++)
                {
                    // With curLevel 7 and addLevel 2, this adds the costs of levels 6 and then 5.
                    // When addLevel is 0 the loop does not run, so expGet stays 0 and expMax keeps
                    // its earlier value.
                    expMax = GetLevelUpExp(curLevel - i);
                    expGet += expMax;
                }
            }

            mExpAll_num.SetText("+" + expGet);
        }

        /// <summary>
        /// 第一种设置方法
        /// </summary>
        /// <param name="reward"></param>
        public void SetExpValue(proto.ClientGameFinalReport reward)
        {
            // A missing report hides the panel and leaves every value unchanged.
            if (reward == null)
            {
                UIPanelManager.HidePanelByTypeFromStack(this);
                return;
            }
            List<proto.ClientGameFinalReport.RewardItem> list = reward.battle_exp_reward_list;

            int personExp = 0;
            int rankExp = 0;

            // Each part stays 0 when the list has no reward with that reason.
            proto.ClientGameFinalReport.RewardItem item = GetRewardByReason(list, proto.EGameRewardReason.GAME_REWARD_BATTLE_TYPE_EXP);
            if (null != item)
            {
                personExp = item.value;
            }

            item = GetRewardByReason(list, proto.EGameRewardReason.GAME_REWARD_BATTLE_TYPE_RANK_BATTLE);
            if (null != item)
            {
                rankExp = item.value;
            }


            // The total arrives as uint; a value above int.MaxValue makes int.Parse throw
            // OverflowException.
            uint totalExp = reward.battle_exp_reward_final;
            if (null != reward)
            {
                //战斗经验
                mExpAll_num.SetText("+" + totalExp.ToString());
                expGet = int.Parse(totalExp.ToString());
            }

            mExpPersonal_num.text = "+" + personExp;
            mExpRanks_num.text = "+" + rankExp;
            // The base part is whatever the total leaves after the other two; for example, a total
            // of 120 with 50 personal and 30 rank shows +40.
            mExpBasics_num.text = "+" + (expGet - (personExp + rankExp));

        }

        /// <summary>
        /// Linear search that returns the first item whose reason matches, or null when none does.
        /// </summary>
        proto.ClientGameFinalReport.RewardItem GetRewardByReason(List<proto.ClientGameFinalReport.RewardItem> list, proto.EGameRewardReason reason)
        {
            for (int i = 0, len = list.Count; i < len; i++)
            {
                proto.ClientGameFinalReport.RewardItem item = list[i];
                if ((int)item.reason == (int)reason)
                {
                    return item;
                }
            }
            return null;
        }

        private void GetSettlementData(ProtoBuf.IExtensible rspt)
        {
            this.Rsp = rspt as proto.GameNotifyGameEnd;
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(Close);

            // Only Dispose calls RemoveEvents, so this registration stays in place while the panel
            // is hidden.
            SimpleSingleton<BridgeMatch>.Instance.Regist(E_NetMatchCmd.GAME_NOTIFY_GAME_END, GetSettlementData);
        }

        private void RemoveEvents()
        {
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
            SimpleSingleton<BridgeMatch>.Instance.Remove(E_NetMatchCmd.GAME_NOTIFY_GAME_END, GetSettlementData);
        }


        Action<TimeoutInfo> mFadeOut;
        Func<float, bool> mUpdateHandler;

        /// <summary>
        /// Runs one animation step on each timer update; OnShow adds the handler and OnHide removes
        /// it.
        /// </summary>
        private bool OnUpdate(float t)
        {
            DoUpdate();
            return false;
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        private void DoUpdate()
        {
            if (null == mExp)
            {
                return;
            }
            //判断升级条件：     
            if (showCurLevel >= mModel.LevelMax)//如果战斗卡等级大于等于最大等级
            {
                mExpAll_num.SetText("+" + 0);
                mExpPersonal_num.SetText("+" + 0);
                mExpRanks_num.SetText("+" + 0);

                expGet = 0;
                expBefore = 0;
                expMax = GetLevelUpExp(mModel.Level - 1);

                mExpSlider.value = (float)expBefore / (float)expMax;

                mExp.text = expBefore + " / " + expMax;
                FadeOut(null);
            }
            else//如果战斗卡等级小于最大等级
            {

                //1：赛季升级动画

                //2：升级情况
                if ((expTemp + expGet) >= expMax)
                {
                    //升级之前的经验值已经等经验值条最大值的时候   显示满条     经验值变为0  等级显示加1

                    //动画打印
                    if (expBefore >= expMax)
                    {
                        //头顶等级增加标识
                        if (addLevel > 0)
                        {
                            ++progressBarRefreshNum;
                        }
                        expBefore = 0;
                        mExpSlider.value = 0;

                        // For example, with expMax 100, expTemp 70 and expGet 50, filling the bar
                        // used 30, so expGet drops to 20.
                        int defaultExpMax = expMax - expTemp;//默认经验值 + 服务器发来的经验值 - 等级经验值 = 再次循环升级都数值
                        expGet -= defaultExpMax;//服务器发来的经验值 = 服务器发来的经验值 - (等级经验值 - 默认经验值)

                        // For example, with beforeLevel 4 after one fill, this reads the cost of
                        // level 5.
                        expMax = GetLevelUpExp(progressBarRefreshNum + beforeLevel);//变动的等级的升级经验值

                        if (null != cardinfo && cardinfo.level <= 0)
                            return;

                        //显示等级动画
                        if ((int)m_params[0] == 1)
                        {
                            if (curLevel <= cardinfo.level)
                            {
                                // For example, card level 7 with addLevel 2 after one fill shows
                                // 6; the label reaches 7 on the second fill.
                                showCurLevel = cardinfo.level - (addLevel - progressBarRefreshNum);
                                mLevel.text = showCurLevel + string.Empty;
                            }
                            else
                            {
                                mLevel.text = cardinfo.level + string.Empty;
                            }
                        }
                        else
                        {
                            if (curLevel <= ExpData2.current_level)
                            {
                                // Mode 2 follows the same rule, based on the notice's
                                // current_level.
                                showCurLevel = curLevel - (addLevel - progressBarRefreshNum);
                                mLevel.text = showCurLevel + string.Empty;
                            }
                            else
                            {
                                mLevel.text = ExpData2.current_level + string.Empty;
                            }

                        }
                    }
                    //显示停止判断
                    else if (showCurLevel >= mModel.Level && expBefore >= expCur)
                    {
                        // Stop point: the label has reached the model's level and the bar its
                        // target, so both are pinned to their final values and the fade begins.
                        showCurLevel = mModel.Level;
                        mLevel.text = showCurLevel + string.Empty;
                        expBefore = expCur;

                        if (addLevel < 1)
                        {
                            FadeOut(null);
                        }
                        else
                        {
                            FadeOut(null);
                        }
                    }
                    else
                    {
                        // Otherwise the bar climbs by one ExpEffect step this frame.
                        ExpEffect(this.addLevel, this.expGet);
                    }
                }
                else
                {
                    //显示停止判断
                    if (showCurLevel >= mModel.Level && expBefore >= expCur)
                    {
                        // Same stop test, for a gain that stays inside one level.
                        showCurLevel = mModel.Level;
                        mLevel.text = showCurLevel + string.Empty;
                        expBefore = expCur;

                        if (addLevel < 1)
                        {
                            FadeOut(null);
                        }
                        else
                        {
                            FadeOut(null);
                        }
                    }
                    else
                    {
                        ExpEffect(this.addLevel, this.expGet);
                    }

                }

                // Redrawn every frame from whatever values the branches above left.
                mExpSlider.value = (float)expBefore / (float)expMax;
                mExp.text = expBefore + " / " + expMax;
            }


        }

        /// <summary>
        ///  动画效果
        /// </summary>
        /// <param name="addlevel">+1 +2 +3层</param>
        /// <param name="getExp"> 获得经验值 </param>
        private void ExpEffect(int addlevel, int getExp)
        {
            // Step size is deltaTime times half the gain, using integer halving, with a floor of
            // 1. For example, a gain of 1000 at 0.016 s per frame steps 8, while a gain of 200
            // gives 1.6, which truncates to 1.
            if ((int)(Time.deltaTime * ((getExp) / 2)) <= 1)
            {
                ++expBefore;
            }
            else
            {
                this.expBefore += (int)(Time.deltaTime * ((getExp) / 2));
            }
        }

        /// <summary>
        /// Called on every frame once the animation has stopped; each call lowers alpha a little.
        /// </summary>
        void FadeOut(TimeoutInfo t)
        {
            if (null == canvasGroup)
            {
                return;
            }
            if (canvasGroup.alpha <= 1)
            {
                // At 0.5 per second, fading from alpha 1 to the 0.01 cut-off takes about two
                // seconds.
                canvasGroup.alpha -= Time.deltaTime * 0.5f;
                if (canvasGroup.alpha <= 0.01f)
                {
                    UIPanelManager.HidePanelByTypeFromStack(this);
                }
            }
            else
                return;
        }

        /// <summary>
        /// Click handler for the close button; returns true after hiding the panel.
        /// </summary>
        bool Close(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this);
            return true;
        }

        public override void OnShow()
        {
            // Added here and removed in OnHide; InitValue runs after the handler is registered.
            GlobalLogic.gTimer.AddUpdateHandler(mUpdateHandler);

            this.InitValue();
        }

        public override void OnHide()
        {
            GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateHandler);
        }

        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {

        }

        public override void Update()
        {

        }

        bool mDisposed = false;
        /// <summary>
        /// The mDisposed flag makes repeat calls do nothing; the handlers and the timeout are
        /// removed after the text references are released.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
            base.Dispose();

            mExpAll_text = mExpAll_text.TryDispose();
            mExpPersonal_text = mExpPersonal_text.TryDispose();
            mExpRanks_text = mExpRanks_text.TryDispose();
            mExpBasics_text = mExpBasics_text.TryDispose();
            mExpAll_num = mExpAll_num.TryDispose();
            mExpPersonal_num = mExpPersonal_num.TryDispose();
            mExpRanks_num = mExpRanks_num.TryDispose();
            mExpBasics_num = mExpBasics_num.TryDispose();
            mLevel = mLevel.TryDispose();
            mExp = mExp.TryDispose();

            RemoveEvents();
            RemoveFadeOutTimeOut();
        }
    }
}
