/*
 * Shows the player's competitive rank after a match. It shows the rank icon and name, then either
 * a numbered stage with an arc of stars or a single star with a count. Below that it draws a
 * two-part courage-score bar and one row per score bonus, with their sum. OnShow takes the match
 * report from the first panel parameter and reads the player's current rank info and its rank
 * table row. It then compares them with the report's old level and old star count to decide which
 * stars change at once and which change on timers. rankInfo, mRankData and mGameEndData are set in
 * OnShow and read again later by the language listener, the delayed star timers and the share
 * click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using TBL;
using proto;
using X_Rank = TBL.X_Rank;

namespace DRALEBEX
{
    public class PanelCompetitveResultView : BasePanel
    {
        //Divition
        private Image mDivitionIcon;
        private Image mDivitionStarIcon;
        private Text mDivitionStarCount;
        private Text mDivitionName;
        private Text mDivitionStage;
        private GameObject mDivitionStageBg;
        /// <summary>
        /// Creates one star child per star of the current rank level and hands each one to
        /// SetStarState.
        /// </summary>
        private MultplyItem mStarCreator;
        private GameObject mStarItem;
        //Pressures
        private Text mBraveScoreUpNote;         //拒敌分提升Note,如XXXX/2000勇气, 温馨提示：XX分可以制敌
        private Image mSliderBraveLeft;             //滑动条
        private Image mSliderBraveRight;
        private Text mBraveScoreNote;            //XXXX/2000
        private PbRoleRankInfo rankInfo;

        //Other
        private List<TimeoutInfo> mTimeOutInfo = new List<TimeoutInfo>();

        private GameObject mBtnContinue;
        private GameObject mBtnShare;
        private Text mTextShare;
        private int mCurLevelTotalStarCount;//本阶总星数
        private X_Rank.Data.Values mRankData;
        private ClientGameFinalReport mGameEndData;

        private MultplyItem mBattleDataCreater;
        private Text mBravePoint;

        /// <summary>
        /// Same list as the report's rank_score_change_items; InitBattleDataItem reads it by row
        /// index.
        /// </summary>
        private List<ClientGameFinalReport.RankScoreChangItem> listBattleDatas;
        /// <summary>
        /// Summed while item rows are built; reset each time the battle rows are rebuilt.
        /// </summary>
        private float mTotalAddedScore = 0;

        /// <summary>
        /// Angle in radians between neighbouring stars on the arc that SetStarState lays out.
        /// </summary>
        private const float STAR_DETAL_RADIAN = 0.40142572f;

        /// <summary>
        /// Set by the first Dispose call so that later calls return straight away.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Marks the panel as content and points it at the competitive result prefab; the child
        /// widgets are looked up later, in Init.
        /// </summary>
        public PanelCompetitveResultView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_COMPETITIVE_RESULT);
        }

        /// <summary>
        /// Every field filled here is used by InitEvent, OnShow, OnHide and OnDestroy, so Init has
        /// to run before any of them.
        /// </summary>
        public override void Init()
        {
            //Divition
            mDivitionIcon = GetChildUIScript<Image>("BattleResultIcon/DivitionIcon");
            mDivitionName = GetChildUIScript<Text>("BattleResultIcon/DivitionIcon/DivitionName");
            mDivitionStage = GetChildUIScript<Text>("BattleResultIcon/DivitionIcon/Divition");
            mDivitionStarCount = GetChildUIScript<Text>("BattleResultIcon/StarZone/StarCount");
            mStarCreator = GetChildUIScript<MultplyItem>("BattleResultIcon/StarZone");
            mStarItem = FindChildObj("BattleResultIcon/StarZone/Star");
            mDivitionStageBg = FindChildObj("BattleResultIcon/DivitionIcon/Image");

            //Slider
            mBraveScoreUpNote = GetChildUIScript<Text>("BattleResult/SliderBrave/ProcessNote");
            mSliderBraveLeft = GetChildUIScript<Image>("BattleResult/SliderBrave/Fill");
            mSliderBraveRight = GetChildUIScript<Image>("BattleResult/SliderBrave/Fill2");
            mBraveScoreNote = GetChildUIScript<Text>("BattleResult/Note2");

            //Point
            mBravePoint = GetChildUIScript<Text>("BattleResult/BraveScore");
            mBattleDataCreater = GetChildUIScript<MultplyItem>("BattleResult/ItemContainer");

            mBtnContinue = FindChildObj("BtnContinue");

            mBtnShare = FindChildObj("BtnShare");

            // Sets the fixed button and label texts once, by string id; the per-match texts are
            // set in OnShow.
            InitComponentText();
        }

        private void InitComponentText()
        {
            //voice count
            Text voiceNote = GetChildUIScript<Text>("BattleResult/BraveScoreNote");
            voiceNote.SetTextById(63022);//我方勇气值

            //share text
            GetChildUIScript<Text>("BtnContinue/Text").SetTextByUpperChar(30004);//继续
            GetChildUIScript<Text>("BtnShare/Text").SetTextByUpperChar(14018);//分享
        }

        public override void InitEvent()
        {
            // Both handlers are removed again through RemoveAllHandler in OnDestroy and in
            // Dispose.
            UGUIClickHandler.Get(mBtnContinue).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnShare).onPointerClick += OnClickShare;
        }

        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {
            // Drops both click handlers and clears the widget and data references; Dispose repeats
            // the handler removal.
            UGUIClickHandler.Get(mBtnContinue).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnShare).RemoveAllHandler();
            mDivitionIcon = null;
            mDivitionStarIcon = null;
            mDivitionStarCount = null;
            mDivitionName = null;
            mDivitionStage = null;
            mDivitionStageBg = null;
            mStarCreator = null;
            mStarItem = null;

            mBraveScoreUpNote = null;

            rankInfo = null;

            mBtnContinue = null;

            mBtnShare = null;

            mRankData = null;

            mGameEndData = null;

            mBattleDataCreater = null;

            mBravePoint = null;

            listBattleDatas = null;
        }

        public override void OnHide()
        {
            // Stops the UI effect attached to the rank icon's transform whenever the panel is
            // hidden.
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mDivitionIcon.transform);
        }

        public override void OnShow()
        {
            // Only the first parameter is used. A missing parameter, a null one or one that is not
            // a report leaves the panel unchanged.
            if (m_params != null && m_params.Length > 0)
            {
                mGameEndData = m_params[0] as ClientGameFinalReport;
                // Casting to object makes this a plain reference check that bypasses any ==
                // overload on the report type.
                if (null != (object)mGameEndData)
                {
                    // SetPlayerDivitionData runs first because it fills rankInfo and mRankData,
                    // which the star callbacks and the share button rely on.
                    SetPlayerDivitionData();
                    SetBattleAchievement();
                }

            }
        }

        private void SetPlayerDivitionData()
        {
            // The player's current rank info; the report only carries the old level and old star
            // count to compare against it.
            rankInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info;

            //段位相关
            mRankData = UIGlobalFunction.Instance.GetRankData(rankInfo.level);
            // With no rank row for the level nothing below runs, so the icon, texts, bar and stars
            // keep whatever they showed before.
            if (mRankData != null)
            {
                //段位名字、图标
                mDivitionIcon.sprite = UIGlobalFunction.Instance.GetDivitionIcon(mRankData.icon);

                //获星信息
                //当前拒敌值
                mBraveScoreUpNote.AddLansChangeListenerAndInvoke(
                        (text) =>
                        {
                            // The callback reads rankInfo and mRankData each time it runs, so it
                            // shows their values at that moment, not copies taken when it was
                            // registered.
                            string scoreText = ExtensionMethods.GetStringById(63020, new string[] { rankInfo.score.ToString(), mRankData.score_for_star.ToString() });
                            text.SetText(scoreText);
                        });

                mBraveScoreNote.SetTextById(63021, mRankData.score_for_star.ToString());
                //设置滑动条
                float curData = rankInfo.score;
                // The bar is split at half of score_for_star. With score_for_star 2000 and score
                // 500, half is 1000: the left fill is 0.83*0.5+0.17 = 0.585 and the right fill is
                // 0.83*(-0.5), which Image clamps to 0. With score 1500 the left value of 1.415
                // clamps to 1 and the right fill is 0.415.
                float totalFillData = mRankData.score_for_star / 2f;
                mSliderBraveLeft.fillAmount = GetLeftSliderFillAmount(curData / totalFillData);
                mSliderBraveRight.fillAmount = GetRightSliderFillAmount((curData - totalFillData) / totalFillData);

                //处理段位上的星
                mCurLevelTotalStarCount = mRankData.star_count;
                // mCurLevelTotalStarCount must be set on the line above first, since ShowStarData
                // branches on it.
                ShowStarData();
                mDivitionName.SetTextById(mRankData.name_id);
            }
        }

        /// <summary>
        /// 对局后段位的星数信息
        /// </summary>
        private void ShowStarData()
        {
            //传说(无星星)
            if (mCurLevelTotalStarCount == 0)
            {
                // A level with no star count shows one star icon with an "X n" count instead of an
                // arc. The count text is visible only above one star, and the icon is pressed once
                // there is at least one star.
                mStarItem.SetActive2(true);
                mDivitionStarCount.SetText("X " + rankInfo.star);
                mDivitionStarCount.gameObject.SetActive2(rankInfo.star > 1);
                BtnStateController statController = mStarItem.GetComponent<BtnStateController>();
                BtnStateController.E_BtnState state = rankInfo.star > 0 ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
                statController.SetState(state);
                mDivitionStage.gameObject.SetActive2(false);
                mDivitionStageBg.gameObject.SetActive2(false);
                // A changed level, or more stars than before, plays the add effect, while fewer
                // stars plays the delete effect. An equal level and equal count plays none; for
                // example an old star count of 4 with 3 now plays the delete effect.
                if (mGameEndData.rank_old_level != rankInfo.level || mGameEndData.rank_old_star < rankInfo.star)
                {
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveAddStarEffect, mStarItem.transform, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty);
                }
                else if (mGameEndData.rank_old_star > rankInfo.star)
                {
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveDeleteStarEffect, mStarItem.transform, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty);
                }
            }
            else
            {
                mDivitionStage.gameObject.SetActive2(true);
                mDivitionStageBg.gameObject.SetActive2(true);
                // The stage text comes from mRankData.level through Arabic2LatinNumbers. The
                // single star and its count are hidden, and the arc below is built instead.
                string stageText = UIGlobalFunction.Instance.Arabic2LatinNumbers(mRankData.level);
                mDivitionStage.SetText(stageText);
                mStarItem.SetActive2(false);
                mDivitionStarCount.gameObject.SetActive2(false);
                if (null != mStarCreator)
                {
                    // Creates mCurLevelTotalStarCount star children and passes each one, with its
                    // index, to SetStarState.
                    mStarCreator.SetAndExeOnInit(mCurLevelTotalStarCount, SetStarState);
                }
            }
        }

        private void AddDivitionEffect(X_Rank.Data.Values data, bool isGrandMaster)
        {
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mDivitionIcon.transform);

            var tempDan = data.dan;
            //为了算出新特效
            int listCount = X_Rank.Data.list.Count;
            X_Rank.Data.Values lastData = X_Rank.Data.list[listCount - 1];
            if (data.dan == lastData.dan && isGrandMaster)
            {
                tempDan++;
            }
            var type = (eUIEffectType)(143 + tempDan - 1);
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(type, mDivitionIcon.transform, new Vector3(-22f, -35f, 0), Vector3.one * 127.954f, Vector3.zero, string.Empty);
        }

        private void SetBattleAchievement()
        {
            // Rows are built from the report; a null list leaves no rows and the total stays at
            // zero.
            mTotalAddedScore = 0;
            listBattleDatas = mGameEndData.rank_score_change_items;

            if ((null != mBattleDataCreater) && (listBattleDatas != null))
            {
                // InitBattleDataItem fills each row and adds that row's value to mTotalAddedScore.
                mBattleDataCreater.SetAndExeOnInit(listBattleDatas.Count, InitBattleDataItem);
            }

            // The total is read right after the rows are built, so it includes them only if
            // SetAndExeOnInit has already run InitBattleDataItem. With no rows it shows "+0".
            mBravePoint.SetText("+" + mTotalAddedScore);
        }

        private void InitBattleDataItem(Transform trans, int index)
        {
            // Stays 0 when the reason matches none of the cases below, and the name is then set
            // from string id 0.
            int nameTextId = 0;
            var rankItem = listBattleDatas[index];
            switch (rankItem.reason)
            {
                case (int)ClientGameFinalReport.RankItemReason.MOST_KILL://全场最高击杀
                    nameTextId = 63087;
                    break;
                case (int)ClientGameFinalReport.RankItemReason.CONTINUE_KILL://击杀连胜
                    nameTextId = 63073;
                    break;
                case (int)ClientGameFinalReport.RankItemReason.MVP_WIN://MVP胜利
                    nameTextId = 63088;
                    break;
                case (int)ClientGameFinalReport.RankItemReason.TOWER_OFFER://摧毁所有防御
                    nameTextId = 63089;
                    break;
                case (int)ClientGameFinalReport.RankItemReason.ALL_KILLED://全灭对手
                    nameTextId = 63090;
                    break;
            }

            // A row without a UIDescInfo gets no texts, and its value is not added to the total.
            var item = trans.GetComponent<UIDescInfo>();
            if (null != item)
            {
                item.Name.SetTextById(nameTextId);

                var itemGet = ExtensionMethods.GetStringById(63096);
                itemGet = "+" + rankItem.value + " " + itemGet;
                item.Count.SetText(itemGet);

                // Example: rows worth 20 and 30 leave the total at 50, which SetBattleAchievement
                // shows as "+50".
                mTotalAddedScore += rankItem.value;
            }
        }

        /// <summary>
        /// Places one star on the arc and sets its lit state by comparing the report's old level
        /// and old star count with the current rank.
        /// </summary>
        private void SetStarState(Transform trans, int index)
        {
            if (null != mRankData)
            {
                var statController = trans.GetComponent<BtnStateController>();
                // Stars are centred on the vertical axis at radius 190 (123+67). With 3 stars the
                // angles are -STEP, 0 and +STEP, so the middle star lands at (0, 190) and the
                // other two mirror each other left and right.
                var startAngle = -(mCurLevelTotalStarCount - 1) * STAR_DETAL_RADIAN / 2;
                var sinAngle = startAngle + index * STAR_DETAL_RADIAN;
                var posX = Mathf.Sin(sinAngle) * (123 + 67);
                var posY = (123 + 67) * Mathf.Cos(sinAngle);
                trans.localPosition = new Vector3(posX, posY, 0);

                //降段或者上个对局没有掉段
                if (mGameEndData.rank_old_level > rankInfo.level)
                {
                    BtnStateController.E_BtnState state = rankInfo.star > index ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
                    statController.SetState(state);
                }
                //升星
                else if (mGameEndData.rank_old_level == rankInfo.level)
                {
                    //Up star
                    if (index >= mGameEndData.rank_old_star && rankInfo.star > index)
                    {
                        TimeoutInfo timeout = GlobalLogic.gTimer.SetTimeout((t) =>
                        {
                            statController.SetState(BtnStateController.E_BtnState.PRESSED);
                            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveAddStarEffect, trans, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty);
                        }, (index - mGameEndData.rank_old_star) * 0.3f);
                        // Kept so that Dispose can release pending timers; the Contains check
                        // stores each timeout object only once.
                        if (!mTimeOutInfo.Contains(timeout))
                        {
                            mTimeOutInfo.Add(timeout);
                        }
                    }
                    //Delete star
                    else if (rankInfo.star <= index && index < mGameEndData.rank_old_star)
                    {
                        TimeoutInfo timeout = GlobalLogic.gTimer.SetTimeout((t) =>
                        {
                            statController.SetState(BtnStateController.E_BtnState.NORMAL);
                            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveDeleteStarEffect, trans, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty);
                        }, (mGameEndData.rank_old_star - index - 1) * 0.3f);
                        if (!mTimeOutInfo.Contains(timeout))
                        {
                            mTimeOutInfo.Add(timeout);
                        }
                    }
                    else
                    {
                        // Stars that did not change are set straight away, with no effect.
                        BtnStateController.E_BtnState state = rankInfo.star > index ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
                        statController.SetState(state);
                    }
                }
                else
                {
                    // When the current level is above the old one, every star is re-shown in order
                    // at index*0.3 s, and only the lit stars play the add effect.
                    TimeoutInfo timeout = GlobalLogic.gTimer.SetTimeout((t) =>
                    {
                        var tempState = rankInfo.star > index ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
                        statController.SetState(tempState);
                        if (rankInfo.star > index)
                        {
                            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveAddStarEffect, trans, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty);
                        }
                    }, index * 0.3f);
                    if (!mTimeOutInfo.Contains(timeout))
                    {
                        mTimeOutInfo.Add(timeout);
                    }
                }
            }
        }

        private bool OnClickBtn(GameObject obj, PointerEventData data)
        {
            HidePanel();
            // Hides this panel and passes the same report on with the rank-result open command.
            PanelEvents.notifier.DispatchCmd("PANEL_BATTLE_RESULT_RANK_OPEN", mGameEndData);
            return true;
        }

        private bool OnClickShare(GameObject obj, PointerEventData data)
        {
            // The receiver gets the values in this order: name id, icon, rank info, rank row, star
            // count.
            object[] param = new object[] { mRankData.name_id, mRankData.icon, rankInfo, mRankData, mCurLevelTotalStarCount };
            UIPanelManager.ShowShareCompetiveResult(param);

            return true;
        }

        private float GetLeftSliderFillAmount(float value)
        {
            // Maps the first half's 0..1 onto 0.17..1 of the left image, so a value of 0 still
            // shows 0.17.
            return (0.83f - 0) * value + 0.17f;
        }

        private float GetRightSliderFillAmount(float value)
        {
            // Maps the second half's 0..1 onto 0..0.83 of the right image.
            return (0.83f - 0) * value;
        }

        public override void Update()
        {
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            base.Dispose();
            UGUIClickHandler.Get(mBtnContinue).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnShare).RemoveAllHandler();
            // Each field is replaced by what TryDispose returns for it, starting with the list of
            // pending star timers.
            mTimeOutInfo = DisposeExt.TryDispose(mTimeOutInfo);
            mDivitionIcon = DisposeExt.TryDispose(mDivitionIcon);
            mDivitionStarIcon = DisposeExt.TryDispose(mDivitionStarIcon);
            mDivitionStarCount = DisposeExt.TryDispose(mDivitionStarCount);
            mDivitionName = DisposeExt.TryDispose(mDivitionName);
            mDivitionStage = DisposeExt.TryDispose(mDivitionStage);
            mDivitionStageBg = DisposeExt.TryDispose(mDivitionStageBg);
            mStarCreator = DisposeExt.TryDispose(mStarCreator);
            mStarItem = DisposeExt.TryDispose(mStarItem);
            mSliderBraveLeft = DisposeExt.TryDispose(mSliderBraveLeft);
            mSliderBraveRight = DisposeExt.TryDispose(mSliderBraveRight);
            mBraveScoreUpNote = DisposeExt.TryDispose(mBraveScoreUpNote);
            mRankData = null;
            rankInfo = null;
            mBtnContinue = DisposeExt.TryDispose(mBtnContinue);
            mBtnShare = DisposeExt.TryDispose(mBtnShare);
            mGameEndData = DisposeExt.TryDispose(mGameEndData);
            mBattleDataCreater = DisposeExt.TryDispose(mBattleDataCreater);
            mBravePoint = DisposeExt.TryDispose(mBravePoint);
            listBattleDatas = null;
        }
    }
}
