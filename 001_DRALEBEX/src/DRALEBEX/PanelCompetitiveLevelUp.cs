/*
 * Drives a click-through sequence of competitive rank screens on one sub-panel: a season
 * settlement or a weekly result. OnShow loads the data from DataManager and shows the previous
 * rank. Each accepted click on the panel goes through Close, which uses mCurPanelType to pick the
 * next screen: previous rank, then rewards, then (season only) an animated reveal of the current
 * rank, then hide. The mIsClickActive flag gates clicks while animations run. Two one-shot timers
 * auto-advance the first season screen and delay the upgrade effect.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using proto;
using DG.Tweening;
using System.Linq;
using static DRALEBEX.StateEnum;

namespace DRALEBEX
{
	public class PanelCompetitiveLevelUp
	{
		/// <summary>
		/// Angle between neighbouring stars on the arc laid out by SetStarState.
		/// </summary>
		private const float STAR_DETAL_RADIAN = 0.40142572f;

		/// <summary>
		/// Step values stored in mCurPanelType; Close reads them to choose the next screen, and 0
		/// means no step is active.
		/// </summary>
		public class PanelType
		{
			public const int LAST_DIVITION_LEVEL_NOTE = 1;
			public const int RANK_REWARD_NOTE = 2;
			public const int CUR_DIVITION_LEVEL_NOTE = 3;
			public const int UNFILL_GROUNP_REWARD_NOTE = 4;
		}

		private PanelCompetitiveView mCompetitiveView;
		private GameObject mSubPanel;

		private GameObject mDvitionObj;
		private Text mDivitionName;
		private Text mDivitionStage;
		private GameObject mDivitionStageBg;
		private Image mCurDivitionIcon;
		/// <summary>
		/// Number of lit stars, read by SetStarState for every star slot, so it must be set before
		/// mMultStar builds its items.
		/// </summary>
		private uint mCurStarCount;
		private GameObject mClickNote;
		private GameObject mRewardNoter;
		private MultplyItem mRewardsCreater;
		private MultplyItem mMultStar;
		private CanvasGroup mDivitionInfoZone;
		private GameObject mDivitionIconBg;
		private Text mStarCount;
		private GameObject mStarItem;

		private Text mTitle;
		private GameObject mTitleObj;
		private bool mIsSeasonSettlement = true;
		private CanvasGroup mTitleAlpha;

		private List<PbItem> mRewards;

		// 战斗结算信息
		private List<RankSeasonRewardsInfo> mSettlementList = null;
		/// <summary>
		/// Last entry of mSettlementList; the season screens read level, star and rewards from it.
		/// </summary>
		private RankSeasonRewardsInfo mSettlement = null;
		private RedeemRankWeekRewardsRsp mWeekRewardsData;
		private List<PbItem> mRewardItems;

		private TBL.X_Rank.Data.Values mRankDataConfig;

		/// <summary>
		/// Close ignores clicks while this is false; every screen that finishes showing sets it
		/// back to true.
		/// </summary>
		private bool mIsClickActive = false;

		private int mCurPanelType = 0;


		private UIGlobalFunction mUIglobalFunction = UIGlobalFunction.Instance;

		/// <summary>
		/// Set once the global-rank reward has been put into a slot, so later slots and later
		/// rebuilds show ordinary items.
		/// </summary>
		bool isReceive = false;

		/// <summary>
		/// A non-null value means the auto-advance timeout is pending; the setter methods use this
		/// to avoid scheduling it twice.
		/// </summary>
		private System.Action<TimeoutInfo> mSetTimeoutHandlerForShowRewards;
		private System.Action<TimeoutInfo> mSetTimeoutHandlerForShowEffectDelay;

		private bool mDisposed = false;


		public PanelCompetitiveLevelUp(PanelCompetitiveView parentView)
		{
			mCompetitiveView = parentView;
		}


		public void Init(GameObject obj)
		{
			mSubPanel = obj;
			mDvitionObj = obj.FindChildObj("DivitionIcon");
			mDivitionName = mDvitionObj.GetChildUIScript<Text>("DivitionName");
			mDivitionStage = mDvitionObj.GetChildUIScript<Text>("DivitionStage");
			mCurDivitionIcon = mDvitionObj.GetChildUIScript<Image>("DivitionIcon");
			mDivitionStageBg = mDvitionObj.FindChildObj("StageBg");
			mRewardNoter = obj.FindChildObj("RewardNote");
			mTitle = obj.GetChildUIScript<Text>("Title/Note2");
			mTitleObj = obj.FindChildObj("Title");
			mTitleAlpha = obj.GetChildUIScript<CanvasGroup>("Title");
			mDivitionIconBg = obj.FindChildObj("IconBg");

			// All sections start hidden; ShowDivitionLevel or ShowRewardsForRank activates the
			// ones each step needs.
			mDvitionObj.SetActive2(false);
			mDivitionIconBg.SetActive2(false);
			mRewardNoter.SetActive2(false);

			mClickNote = obj.FindChildObj("ClickNote");
			mClickNote.GetComponent<Text>().SetTextById(38);

			mMultStar = mDvitionObj.GetChildUIScript<MultplyItem>("StarZone");
			mStarCount = mDvitionObj.GetChildUIScript<Text>("StarZone/StarCount");
			mStarItem = obj.FindChildObj("DivitionIcon/StarZone/Star");

			mStarItem.SetActive2(false);
			mStarCount.gameObject.SetActive2(false);

			mDivitionInfoZone = obj.GetChildUIScript<CanvasGroup>("DivitionIcon");
			mDivitionIconBg = obj.FindChildObj("IconBg");

			mRewardsCreater = obj.GetChildUIScript<MultplyItem>("RewardNote/Container");

			// The click handler is attached to the whole sub-panel, so a click anywhere on it
			// advances the sequence.
			InitEvent();
		}

		private void InitEvent()
		{
			UGUIClickHandler handler = UGUIClickHandler.Get(mSubPanel);
			handler.onPointerClick += Close;
		}


		/// <summary>
		/// 显示该面板前执行一次
		/// </summary>
		public void OnShow(bool isSeasonSettlement)
		{
			// If the needed data is missing the method returns early, so the sub-panel stays
			// hidden and mCurPanelType is left as it was.
			mIsSeasonSettlement = isSeasonSettlement;
			if (isSeasonSettlement)
			{
				mSettlementList = SimpleSingleton<DataManager>.Instance.CompetitiveData.SettlementRewards;
				if (mSettlementList == null || mSettlementList.Count == 0)
					return;

				// Only the newest settlement is shown when several are queued.
				mSettlement = mSettlementList[mSettlementList.Count - 1];
				if (mSettlementList == null)
					return;
			}
			else
			{
				mWeekRewardsData = SimpleSingleton<DataManager>.Instance.CompetitiveData.WeekRewardsData;
				if (mWeekRewardsData == null)
					return;
			}

			mCurPanelType = PanelType.LAST_DIVITION_LEVEL_NOTE;
			mSubPanel.SetActive2(true);
			ShowDivitionLevel();
		}

		// 显示当前段位信息
		private void ShowDivitionLevel()
		{
			// In season mode with no settlement, level and star stay 0 and the title stays empty.
			int level = 0;
			int star = 0;
			string Title = string.Empty;

			if (mIsSeasonSettlement)
			{
				if (mSettlement != null)
				{
					level = (int)(mSettlement.reward_level);
					star = (int)(mSettlement.star);
					Title = ExtensionMethods.GetStringById(63121);

					// Schedules ClosePanel after 3 seconds, so the previous-rank screen advances
					// to the rewards on its own; a click before then cancels the timer in Close.
					if (mCurPanelType == PanelType.LAST_DIVITION_LEVEL_NOTE)
						SetSetTimeoutHandlerForShowRewards(true, 3.0f);
				}
			}
			else
			{
				level = mWeekRewardsData.week_end_level;
				star = (int)(mWeekRewardsData.week_end_star);
				Title = ExtensionMethods.GetStringById(63126);
			}

			mTitleObj.transform.SetAnchoridPositionY(450.0f);

			// Only the first and the current-rank steps are drawn here; the reward step is built
			// by ShowRewardsForRank.
			if (mCurPanelType == PanelType.LAST_DIVITION_LEVEL_NOTE)
			{
				mIsClickActive = true;
				mDivitionIconBg.SetActive2(true);
				mDvitionObj.SetActive2(true);
				mRewardNoter.SetActive2(false);
				mClickNote.SetActive2(true);

				ShowDvitionInfo(level, star);

				mTitle.SetText(Title);
				mCurDivitionIcon.CrossFadeAlpha(1.0f, 0.0f, true);

				SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveLeveUpViewLastRankEffect, mSubPanel.transform);
			}
			else if (mCurPanelType == PanelType.CUR_DIVITION_LEVEL_NOTE)
			{
				ShowRankLevelChangeAnimation();
				mClickNote.SetActive2(false);
				mDvitionObj.SetActive2(true);
				mDivitionIconBg.SetActive2(true);
				mRewardNoter.SetActive2(false);

				// Clicks stay blocked until ShowUpgradeEffect's fade completes.
				mIsClickActive = false;
			}
		}

		private void ShowDvitionInfo(int rankLevel, int starCount)
		{
			// With no config for the level nothing is updated, so the icon, name and stars keep
			// what they showed before.
			mRankDataConfig = mUIglobalFunction.GetRankData(rankLevel);
			if (mRankDataConfig != null)
			{
				mCurDivitionIcon.sprite = mUIglobalFunction.GetDivitionIcon(mRankDataConfig.icon);
				mCurDivitionIcon.SetNativeSize();

				mDivitionName.SetTextById(mRankDataConfig.name_id);

				// A rank with a star_count of 0 in its config has no star arc; it shows a stage
				// text and a single star with a count instead.
				bool enableStage = mRankDataConfig.star_count == 0;
				mCompetitiveView.SetPlayerDivition(mRankDataConfig, enableStage, mDivitionStageBg, mDivitionStage);
				ShowStarForCurDivition(starCount);
			}
		}

		/// <summary>
		/// 设置星级
		/// </summary>
		private void ShowStarForCurDivition(int StarCount)
		{
			bool enableStage = false;
			int mConfigStarDataCount = TBL.X_Rank.Data.list.Count;
			if (mRankDataConfig.star_count == 0)
				enableStage = true;
			// Stage-less rank example: StarCount 5 shows one star at x -30 with "X 5" beside it; 1
			// shows the star centred at x 0 without a count; 0 hides both.
			if (enableStage)
			{
				mMultStar.SetAndExeOnInit(0);
				mStarCount.gameObject.SetActive2((StarCount > 1));
				mStarItem.SetActive2((StarCount > 0));
				if (StarCount > 1)
				{
					mStarCount.SetText("X " + StarCount);
					mStarItem.transform.localPosition = new Vector3(-30.0f, 190.0f, 0.0f);
				}
				else
				{
					mStarItem.transform.localPosition = new Vector3(0.0f, 190.0f, 0.0f);
				}
			}
			else
			{
				mStarItem.SetActive2(false);
				mStarCount.gameObject.SetActive2(false);

				// The lit count here comes from the live role rank on the current-rank step,
				// otherwise from the settlement or the weekly data, not from the StarCount
				// argument.
				if (null != mMultStar && mRankDataConfig.star_count > 0)
				{
					if (mCurPanelType == PanelType.CUR_DIVITION_LEVEL_NOTE)
					{
						PbRoleRankInfo curRankInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info;
						mCurStarCount = (uint)curRankInfo.star;
					}
					else if (mIsSeasonSettlement)
					{
						if (mSettlement != null)
						{
							mCurStarCount = mSettlement.star;
						}
					}
					else
					{
						mCurStarCount = (uint)(mWeekRewardsData.week_end_star);
					}



					mMultStar.SetAndExeOnInit(mRankDataConfig.star_count, SetStarState);
				}
			}
		}

		private void SetStarState(Transform trans, int index)
		{
			BtnStateController stateController = trans.GetComponent<BtnStateController>();
			// Stars whose index is below mCurStarCount are lit; e.g. 2 of 3 lights indices 0 and
			// 1.
			BtnStateController.E_BtnState star = mCurStarCount > index ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
			stateController.SetState(star);

			// Centres the stars on a circle of radius 190 around the top. With 3 stars the angles
			// are -0.401, 0 and 0.401, so star 0 sits near (-74.2, 174.9) and star 1 at (0, 190).
			float beginPos = -(mRankDataConfig.star_count - 1) * STAR_DETAL_RADIAN / 2.0f;
			float curPos = beginPos + index * STAR_DETAL_RADIAN;
			float x = Mathf.Sin(curPos) * 190.0f;
			float y = 190.0f * Mathf.Cos(curPos);
			trans.localPosition = new Vector3(x, y, 0);
		}

		private void ShowRankLevelChangeAnimation()
		{
			mTitleObj.transform.SetAnchoridPositionY(400.0f);
			mTitle.SetTextById(63120);
			mDivitionInfoZone.DOFade(1.0f, 0.0f, 2.0f);
			mTitleAlpha.DOFade(0.0f, 1.0f, 0.8f);

			// After 1.6 seconds ShowUpgradeEffect swaps in the current rank.
			SetTimeoutHandlerForShowEffectDelay(true, 1.6f);
		}

		private void ShowUpgradeEffect(TimeoutInfo t)
		{
			// Clears the pending handler so a later reveal can schedule the timer again.
			SetTimeoutHandlerForShowEffectDelay(false);
			PbRoleRankInfo curRankInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info;
			int level = curRankInfo.level;
			// The rank is read from the player's live rank info, not from the settlement, so this
			// screen shows the rank after the change.
			ShowDvitionInfo(level, curRankInfo.star);

			// The click hint and input come back only after the fade finishes, plus its 0.5 second
			// delay.
			mDivitionInfoZone.DOFade(0, 1.0f, 2.0f).OnComplete(delegate () {
				mClickNote.SetActive2(true);
				mIsClickActive = true;
				}).SetDelay(0.5f);

			SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveLevelUpViewUpgradeEffect, mSubPanel.transform);
			SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveLevelUpViewUpgradeBgEffect, mSubPanel.transform);
		}


		// 显示奖励
		private void ShowRewardsForRank()
		{
			string Title = string.Empty;
			if (mIsSeasonSettlement)
			{
				mRewardItems = mSettlement.item_list;
				Title = ExtensionMethods.GetStringById(63119);

			}
			else
			{
				mRewardItems = mWeekRewardsData.item_list;
				Title = ExtensionMethods.GetStringById(63127);
			}
			// Sets the reward step before the items are built, because SetRankRewardItems may
			// switch it back to LAST_DIVITION_LEVEL_NOTE.
			mCurPanelType = PanelType.RANK_REWARD_NOTE;

			mIsClickActive = true;
			mDvitionObj.SetActive2(false);
			mDivitionIconBg.SetActive2(false);
			mClickNote.SetActive2(true);
			mRewardNoter.SetActive2(true);
			mTitle.SetText(Title);
			mTitleObj.transform.SetAnchoridPositionY(320.0f);

			if (mCompetitiveView != null && null != mRewardsCreater && mRewardItems != null)
			{
				// mRewardsCreater calls SetRankRewardItems once per reward; index indexes
				// mRewardItems.
				mRewardsCreater.SetAndExeOnInit(mRewardItems.Count, SetRankRewardItems);
			}
		}

		private void SetRankRewardItems(Transform trans, int index)
		{
			UIDescInfo item = trans.GetComponent<UIDescInfo>();
			if(null != item)
			{
				// Each slot first gets the ordinary item, using the icon and quality frame from
				// the item table. Items missing from the table keep the slot's old icon and count.
				PbItem data = mRewardItems[index];
				TBL.X_Item.Data.Values v;
				int itemID = (int)data.id;
				if (TBL.X_Item.Data.map.TryGetValue(itemID, out v))
				{
					mCompetitiveView.mIconLoader.AddLoadIcon(item.Icon, itemID);
					mCompetitiveView.mIconLoader.AddLoadQuality(item.Frame, v.quality);
					item.Count.SetText(data.count);
					mTitle.SetText(ExtensionMethods.GetStringById(63127));
				}

				if (mIsSeasonSettlement)
				{
					mTitle.SetText(ExtensionMethods.GetStringById(63119));
					if (mSettlement != null)
					{
						if (!isReceive)
						{
							// The global-rank reward applies only when the settlement's reward
							// level and global rank meet the configured thresholds and its reward
							// id matches the configured id. Only its icon and count replace the
							// ordinary item; the quality frame stays.
							if (mSettlement.reward_level >= UIGlobalFunction.Instance.GetWorldRankingsTheFirstFew(10105))
							{
								if (mSettlement.global_rank > 0 && mSettlement.global_rank <= UIGlobalFunction.Instance.GetWorldRankingsTheFirstFew(10104))
								{
									if (mSettlement.global_rank_reward.id == UIGlobalFunction.Instance.GetWorldRankingsTheFirstFew(10106))
									{
										itemID = (int)mSettlement.global_rank_reward.id;
										mCompetitiveView.mIconLoader.AddLoadIcon(item.Icon, (int)mSettlement.global_rank_reward.id);
										item.Count.SetText(mSettlement.global_rank_reward.count);
										mTitle.text = ExtensionMethods.GetStringById(63130, new string[] { mSettlement.global_rank.ToString() });
										// Switching back to the first step makes the next click
										// run ShowRewardsForRank again. Because isReceive is now
										// true, that rebuild shows only ordinary items.
										mCurPanelType = PanelType.LAST_DIVITION_LEVEL_NOTE;
										isReceive = true;
									}
								}
								else
								{
									itemID = (int)data.id;
									if (TBL.X_Item.Data.map.TryGetValue(itemID, out v))
									{
										mCompetitiveView.mIconLoader.AddLoadIcon(item.Icon, itemID);
										mCompetitiveView.mIconLoader.AddLoadQuality(item.Frame, v.quality);
										item.Count.SetText(data.count);
									}
								}
							}
						}
						else
						{
							itemID = (int)data.id;
							if (TBL.X_Item.Data.map.TryGetValue(itemID, out v))
							{
								mCompetitiveView.mIconLoader.AddLoadIcon(item.Icon, itemID);
								mCompetitiveView.mIconLoader.AddLoadQuality(item.Frame, v.quality);
								item.Count.SetText(data.count);
							}
						}
					}
					else
						return;
				}

				SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelCompetitiveRewardsEffect, trans);

				// itemID is the global-rank reward id when that branch ran, so the tooltip matches
				// the icon shown.
				SmallTipsPanelParam param = new SmallTipsPanelParam();
				GameObject icon = item.Icon.gameObject;
				param.obj = icon;
				param.ItemId = itemID;
				param.IconSprite = null;
				UIGlobalFunction.Instance.RegistShowSamllTipHandler(param);
			}
		}

		/// <summary>
		/// Passing true schedules ClosePanel only if nothing is pending; passing false cancels the
		/// timeout and clears the field.
		/// </summary>
		private void SetSetTimeoutHandlerForShowRewards(bool add, float delay = 0f)
		{
			if (add)
			{
				if (mSetTimeoutHandlerForShowRewards == null)
				{
					mSetTimeoutHandlerForShowRewards = ClosePanel;
					GlobalLogic.gTimer.SetTimeout(mSetTimeoutHandlerForShowRewards, delay);
				}
			}
			else
			{
				if (mSetTimeoutHandlerForShowRewards != null)
				{
					GlobalLogic.gTimer.RemoveTimeout(mSetTimeoutHandlerForShowRewards);
					mSetTimeoutHandlerForShowRewards = null;
				}
			}
		}

		private void SetTimeoutHandlerForShowEffectDelay(bool add, float delay = 0f)
		{
			if (add)
			{
				if (mSetTimeoutHandlerForShowEffectDelay == null)
				{
					mSetTimeoutHandlerForShowEffectDelay = ShowUpgradeEffect;
					GlobalLogic.gTimer.SetTimeout(mSetTimeoutHandlerForShowEffectDelay, delay);
				}
			}
			else
			{
				if (mSetTimeoutHandlerForShowEffectDelay != null)
				{
					GlobalLogic.gTimer.RemoveTimeout(mSetTimeoutHandlerForShowEffectDelay);
					mSetTimeoutHandlerForShowEffectDelay = null;
				}
			}
		}

		/// <summary>
		/// Timer callback: it forces the click gate open so the auto-advance goes through Close
		/// just like a click.
		/// </summary>
		private void ClosePanel(TimeoutInfo t)
		{
			mIsClickActive = true;
			Close(null, null);
		}

		private void ClosePanel()
		{
			mIsClickActive = true;
			Close(null, null);
		}

		/// <summary>
		/// Returns false when the click is ignored. The gate is closed at once, so a second click
		/// cannot run a step twice; the next screen reopens it.
		/// </summary>
		private bool Close(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			if (mIsClickActive == false)
				return false;

			mIsClickActive = false;

			if (mCurPanelType == PanelType.LAST_DIVITION_LEVEL_NOTE)
			{
				SimpleSingleton<UIEffectManager>.Instance.StopEffect(mSubPanel.transform, eUIEffectType.PanelCompetitiveLeveUpViewLastRankEffect);
				SetSetTimeoutHandlerForShowRewards(false);
				ShowRewardsForRank();
			}
			else if (mCurPanelType == PanelType.RANK_REWARD_NOTE)
			{
				if (mIsSeasonSettlement)
				{
					mCurPanelType = PanelType.CUR_DIVITION_LEVEL_NOTE;
					ShowDivitionLevel();
				}
				else
				{
					mSubPanel.SetActive2(false);
					// In weekly mode, hiding also asks the server to redeem settlements if the
					// rank info lists unclaimed seasons.
					if (mCompetitiveView.RankInfo != null && mCompetitiveView.RankInfo.rank_unclaimed_season_list.Count > 0)
					{
						RedeemRankSettlementsReq getServerReward = new RedeemRankSettlementsReq();
						SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_REDEEM_RANK_SETTLEMENTS_REQ, getServerReward);
					}
				}
			}
			else
			{
				// Reached after the current-rank step, or when mCurPanelType is 0 after OnHide;
				// either way the panel is simply hidden.
				mSubPanel.SetActive2(false);
			}

			return true;
		}

		public void OnHide()
		{
			// Cancels both timers so neither callback runs on a hidden panel; resetting the type
			// to 0 makes any later Close just hide.
			SetSetTimeoutHandlerForShowRewards(false);
			SetTimeoutHandlerForShowEffectDelay(false);
			mSubPanel.SetActive2(false);
			mCurPanelType = 0;
		}

		public void Dispose()
		{
			// A second call does nothing. The click handlers are removed before mSubPanel is
			// cleared, because UGUIClickHandler.Get needs the object.
			if (mDisposed == false)
			{
				mDisposed = true;
				UGUIClickHandler handler = UGUIClickHandler.Get(mSubPanel);
				handler.RemoveAllHandler(true);
				mCompetitiveView = null;
				mSubPanel = null;
				mRewardItems = null;
				mTitle = mTitle.TryDispose();
				mTitleObj = mTitleObj.TryDispose();
				mCurDivitionIcon = mCurDivitionIcon.TryDispose();
			}
		}
	}
}
