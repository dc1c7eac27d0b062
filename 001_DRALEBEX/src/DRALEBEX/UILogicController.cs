/*
 * Owns one logic object per UI panel plus the chat logic, creating them all in Init and tearing
 * them down in Dispose. Init must run first, since the constructor leaves every field null.
 * Dispose runs once: it destroys the GameObject of each panel whose view exists, then releases
 * every field through TryDispose, and finally shuts down the shared mail and system-settings
 * models that Init started.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class UILogicController : IDisposable
    {
        public PanelLoginLogic mLogin;
        public PanelAccountLogic mAccount;
        public PanelSelectServersLogic mSelectServer;
        public PanelCreateRoleLogic mCreateRole;
        public PanelModeSelectLogic mModeMatch;
        public PanelSelectHeroLogic mHeroSelect;
        public PanelSkillBtnsLogic mSkillBtn;
        public PanelMainMenuLogic mBattelMainMenu;
        public PanelGameSceneLogic mBattleSceneTop;
        public PanelBattleResultLogic mBattleResult;
        public PanelReadyToEnterGameLogic mReadyToEnterGame;
        public PanelMainLogic mMain;
        public PanelRechargeLogic mRecharge;
        public PanelFirstRechargeLogic mFirstRecharge;
        public PanelTreasureBoxLogic mTreasureBox;
        public PanelHerosLogic mHerosList;
        public PanelHeroDetailLogic mHeroDetail;
        public PanelBuyLogic mBuyHero;
        public PanelBuySkinLogic mBuySkin;
        public StoreLogic mStore;
        public BuyItemLogic mBuyItem;
        public PanelGetItemLogic mGetItem;
        public PanelRuneLogic mRuneLogic;
        public PanelMiniMapLogic mMiniMap;
        public PanelBigMapLogic mBigMap;
        public PanelBattleLogic mBattle;
        public PanelBattleResultRankLogic mBattleResultRank;
        public PanelFriendsLogic mFriends;
        public PanelCreateMyGrounpLogic mCreateMyGrounp;
        public PanelInviteNotifyLogic mInviteNotify;
        public PanelBackpackLogic mBackpack;
        public PanelTrialHeroShowLogic mTrialHeroShow;
        public PanelSkillDescInBattleLogic mSkillDescInBattle;
        public PanelTopLogic mTop;
        public PanelDailyLogic mDaily;
        public PanelAchievementLogic mAchievement;
        public PanelCompetitiveLogic mCompetitive;
        public PanelCompetitveResultLogic mCompetitiveResult;
        public PanelMainSceneBottomLogic mMainSceneBottom;
        public PanelPurchaseCardLogic mPurchaseCardLogic;
        public PanelLevelUpNoteLogic mLevelUpNoteLogic;
        public PanelPlayerInfoLogic mPlayerInfoLogic;
        public PanelPlayerHistoryDetailLogic mPlayerHistoryLogic;
        public PanelPlayerHeadLogic mChangeHeadLogic;
        public PanelOperationTipLogic mOperationTipLogic; //操作方式的提示界面
        /// <summary>
        /// Private and absent from Dispose's BasePanelLogic list, so it is released only through
        /// TryDispose.
        /// </summary>
        private ChatLogic mChatLogic;
        public BattleCardLogic mBattleCardLogic;
        public PanelReBornLogic mReBornLogic;
        public PanelLuckyBoxLogic mLuckyBoxLogic;
        public PanelSelectMatchServerLogic mSelectMatchServer;
        public PanelMysterBoxLogic mMysterLogic;
        public PanelTreasureChestLogic mTreasureChestLogic;

        /// <summary>
        /// Makes Dispose one-shot: set on the first call and checked on every later one.
        /// </summary>
        private bool mDisposed = false;

        /// <summary>
        /// Builds nothing; all panel fields stay null until Init runs.
        /// </summary>
        public UILogicController()
        {
        }

        /// <summary>
        /// Each call creates a new instance for every field, replacing whatever the fields held.
        /// </summary>
        public void Init()
        {
            mLogin = new PanelLoginLogic();
            mAccount = new PanelAccountLogic();
            mSelectServer = new PanelSelectServersLogic();
            mCreateRole = new PanelCreateRoleLogic();
            mModeMatch = new PanelModeSelectLogic();
            mHeroSelect = new PanelSelectHeroLogic();
            mSkillBtn = new PanelSkillBtnsLogic();
            mBattelMainMenu = new PanelMainMenuLogic();
            mBattleSceneTop = new PanelGameSceneLogic();
            mBattleResult = new PanelBattleResultLogic();
            mReadyToEnterGame = new PanelReadyToEnterGameLogic();

			mPurchaseCardLogic = new PanelPurchaseCardLogic();

            mMain = new PanelMainLogic();
            mRecharge = new PanelRechargeLogic();
            mFirstRecharge = new PanelFirstRechargeLogic();
            mTreasureBox = new PanelTreasureBoxLogic();

			//英雄
			mHerosList = new PanelHerosLogic();
			mHeroDetail = new PanelHeroDetailLogic();
			mStore = new StoreLogic();
			mBuyHero = new PanelBuyLogic();
			mBuySkin = new PanelBuySkinLogic();
			mTrialHeroShow = new PanelTrialHeroShowLogic();
			mRuneLogic= new PanelRuneLogic();

            mBuyItem = new BuyItemLogic();
            mGetItem = new PanelGetItemLogic();
            mMiniMap = new PanelMiniMapLogic();
            mBigMap = new PanelBigMapLogic();
            mBattle = new PanelBattleLogic();
            mBattleResultRank = new PanelBattleResultRankLogic();
            mFriends = new PanelFriendsLogic();
            mCreateMyGrounp = new PanelCreateMyGrounpLogic();
            mInviteNotify = new PanelInviteNotifyLogic();
            mBackpack = new PanelBackpackLogic();
            mSkillDescInBattle = new PanelSkillDescInBattleLogic();
            mTop = new PanelTopLogic();
            mDaily = new PanelDailyLogic();
            mAchievement = new PanelAchievementLogic();
            mCompetitive = new PanelCompetitiveLogic();
            mCompetitiveResult = new PanelCompetitveResultLogic();
            mMainSceneBottom = new PanelMainSceneBottomLogic();
            mLevelUpNoteLogic = new PanelLevelUpNoteLogic();
            mPlayerInfoLogic = new PanelPlayerInfoLogic();
            mPlayerHistoryLogic = new PanelPlayerHistoryDetailLogic();
            mChangeHeadLogic = new PanelPlayerHeadLogic();
            mOperationTipLogic = new PanelOperationTipLogic();
            mReBornLogic = new PanelReBornLogic();
            mLuckyBoxLogic = new PanelLuckyBoxLogic();
            mBattleCardLogic = new BattleCardLogic();
            mSelectMatchServer = new PanelSelectMatchServerLogic();
            mMysterLogic = new PanelMysterBoxLogic();
            mTreasureChestLogic = new PanelTreasureChestLogic();

            
            // After the panels, it initializes the system-settings model, creates the chat logic
            // and initializes the MailModel singleton; Dispose undoes the two models at its end.
            SystemSetModel.ins().init();        //系统设置
            mChatLogic = new ChatLogic();//聊天
            SimpleSingleton<MailModel>.Instance.Init();
        }
		public virtual void Dispose()
		{
			if( mDisposed )
				return;
			mDisposed = true;
			// Gathers the panel fields as BasePanelLogic so their views can be handled in one
			// loop. Every entry is dereferenced, so this relies on Init having set each field.
			List<BasePanelLogic> tList = new List<BasePanelLogic>(){
				mLogin,
				mAccount,
				mSelectServer,
				mCreateRole,
				mModeMatch,
				mHeroSelect,
				mSkillBtn,
				mBattelMainMenu,
				mBattleSceneTop,
				mBattleResult,
				mReadyToEnterGame,
				mMain,
				mRecharge,
				mFirstRecharge,
				mTreasureBox,
				mHerosList,
				mHeroDetail,
				mBuyHero,
				mBuySkin,
				mStore,
				mBuyItem,
				mGetItem,
				mRuneLogic,

				mMiniMap,
				mBigMap,
				mBattle,
				mBattleResultRank,
				mTrialHeroShow,
				mFriends,
				mCreateMyGrounp,
				mInviteNotify,
				mBackpack,
				mSkillDescInBattle,
				mTop,
				mDaily,
				mAchievement,
				mCompetitive,
				mCompetitiveResult,
				mMainSceneBottom,
				mPurchaseCardLogic,
				mLevelUpNoteLogic,
				mPlayerInfoLogic,
				mPlayerHistoryLogic,
				mChangeHeadLogic,
				mOperationTipLogic,
				mReBornLogic,
				mLuckyBoxLogic,
				mSelectMatchServer, 
				mMysterLogic, 
				mTreasureChestLogic, 
				mBattleCardLogic, 
				};
			for( int i = 0, max = tList.Count; i < max; ++i )
			{
				BasePanelLogic element = tList[ i ];
				// Panels whose view was never created are skipped here but still go through
				// TryDispose below.
				if( element.mView == null )
					continue;
                // The view's GameObject is read before element.Dispose(), so the reference is
                // taken while the panel is still intact; it is destroyed only if non-null.
                GameObject temGameObject = element.mView.GetGameObject();
				element.Dispose();
                if (null != temGameObject)
                    UnityEngine.Object.Destroy(temGameObject);
			}
			// Only empties the local list; the fields still point at the panels until the
			// TryDispose block reassigns them.
			tList.Clear();

			// Each field is set to what TryDispose returns; this block also covers mChatLogic,
			// which the loop above does not.
			mLogin = mLogin.TryDispose( );
			mAccount = mAccount.TryDispose( );
			mSelectServer = mSelectServer.TryDispose( );
			mCreateRole = mCreateRole.TryDispose( );
			mModeMatch = mModeMatch.TryDispose( );
			mHeroSelect = mHeroSelect.TryDispose( );
			mSkillBtn = mSkillBtn.TryDispose( );
			mBattelMainMenu = mBattelMainMenu.TryDispose( );
			mBattleSceneTop = mBattleSceneTop.TryDispose( );
			mBattleResult = mBattleResult.TryDispose( );
			mReadyToEnterGame = mReadyToEnterGame.TryDispose( );
			mMain = mMain.TryDispose( );
			mRecharge = mRecharge.TryDispose( );
			mFirstRecharge = mFirstRecharge.TryDispose( );
			mTreasureBox = mTreasureBox.TryDispose( );
			mTrialHeroShow = mTrialHeroShow.TryDispose();
			mHerosList = mHerosList.TryDispose( );
			mHeroDetail = mHeroDetail.TryDispose( );
			mBuyHero = mBuyHero.TryDispose( );
			mBuySkin = mBuySkin.TryDispose( );
			mStore = mStore.TryDispose();
			mBuyItem = mBuyItem.TryDispose( );
			mGetItem = mGetItem.TryDispose( );
			mRuneLogic=mRuneLogic.TryDispose();


			mMiniMap = mMiniMap.TryDispose( );
			mBigMap = mBigMap.TryDispose( );
			mBattle = mBattle.TryDispose( );
			mBattleResultRank = mBattleResultRank.TryDispose( );
			mFriends = mFriends.TryDispose( );
			mCreateMyGrounp = mCreateMyGrounp.TryDispose( );
			mInviteNotify = mInviteNotify.TryDispose( );
			mBackpack = mBackpack.TryDispose( );
			mSkillDescInBattle = mSkillDescInBattle.TryDispose( );
			mTop = mTop.TryDispose( );
			mDaily = mDaily.TryDispose( );
			mAchievement = mAchievement.TryDispose( );
			mCompetitive = mCompetitive.TryDispose( );
			mCompetitiveResult = mCompetitiveResult.TryDispose( );
			mMainSceneBottom = mMainSceneBottom.TryDispose( );
			mPurchaseCardLogic = mPurchaseCardLogic.TryDispose();
			mLevelUpNoteLogic = mLevelUpNoteLogic.TryDispose( );
			mPlayerInfoLogic = mPlayerInfoLogic.TryDispose( );
			mPlayerHistoryLogic = mPlayerHistoryLogic.TryDispose( );
			mChangeHeadLogic = mChangeHeadLogic.TryDispose( );
            mOperationTipLogic = mOperationTipLogic.TryDispose();
            mChatLogic = mChatLogic.TryDispose();
            mReBornLogic = mReBornLogic.TryDispose();
            mLuckyBoxLogic = mLuckyBoxLogic.TryDispose();
            mSelectMatchServer = mSelectMatchServer.TryDispose();
            mMysterLogic = mMysterLogic.TryDispose();
            mTreasureChestLogic = mTreasureChestLogic.TryDispose();
            mBattleCardLogic = mBattleCardLogic.TryDispose();

            // Order matters here: the MailModel instance that Init initialized is disposed through
            // Instance before CleanInstance is called.
            SimpleSingleton<MailModel>.Instance.TryDispose();
            // SystemSetModel is reached through ins() and disposed, matching the init() call made
            // in Init.
            SystemSetModel.ins().TryDispose();
            SimpleSingleton<MailModel>.Instance.CleanInstance();
            
		}
    }
}
