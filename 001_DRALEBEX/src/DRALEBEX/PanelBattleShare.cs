/*
 * Builds a paged carousel of share cards after a battle, one card for each achievement the local
 * player earned. `ShareData` reads the battle-result logic to find the player's end-of-game record
 * and sum each team's deaths. `PageView.Create` asks it which achievements apply (MVP, legendary,
 * triple, quadra and penta kill, win streak) and makes a `Page` for each from a matching
 * `IShareContent`. Pages are clones of one template laid out side by side, and arrow clicks slide
 * the root one page width at a time. The panel toggles the arrows at either end, opens the share
 * display with the current card's content, and plays a timed pair of UI effects when shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proto;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace DRALEBEX
{
    public class PanelBattleShare : BasePanelAdapter
    {
        /// <summary>
        /// Owns the card list and the current index; pages sit 1900 units apart on X and the root
        /// is shifted so page mIndex sits at the origin.
        /// </summary>
        public class PageView
        {
            private GameObject mPrefab;

            private GameObject mRoot;

            private int mIndex;

            private List<Page> mPages;

            public PageView(GameObject root, GameObject prefab)
            {
                mPrefab = prefab;
                mRoot = root;
                mIndex = 0;
                mPages = new List<Page>();
            }

            /// <summary>
            /// Copies both teams' death totals into the content before the page is built, so the
            /// content carries them when it is later handed to the share display.
            /// </summary>
            private void Set(IShareContent share, ShareData data)
            {
                share.MyTeamDiedAccount = data.MyTeamDiedNum;
                share.OtherTeamDiedAccount = data.OtherTeamDiedNum;
                mPages.Add(new Page(CreateObject(), share));
            }

            /// <summary>
            /// Adds one page per qualifying achievement in the order checked here, which becomes
            /// the left-to-right page order, and returns the number added. The MVP card also needs
            /// GetBattleResult to return 1. With no record for the player, only the win-streak card
            /// can appear, because it reads role stats rather than the game-end data.
            /// </summary>
            public int Create()
            {
                ShareData data = new ShareData();
                int res = SimpleSingleton<GlobalFunction>.Instance.GetBattleResult();
                if (data.IsMvp() && res == 1)
                {
                    Set(new MvpShareContent(data.Data), data);
                }

                if (data.IsLegendary())
                {
                    Set(new LegendaryShareContent(data.Data), data);
                }

                if (data.IsTripleKill())
                {
                    Set(new TripleKillShareContent(data.Data), data);
                }

                if (data.IsQuadraKill())
                {
                    Set(new QuadraKillShareContent(data.Data), data);
                }

                if (data.IsPentaKill())
                {
                    Set(new PentaKillShareContent(data.Data), data);
                }

                if (data.IsWinStreak())
                {
                    Set(new WinStreakShareContent(data.Data), data);
                }

                // Only needed when pages exist; it spreads the freshly parented clones, which all
                // start at the local origin.
                if (mPages.Count > 0)
                {
                    AdjustPosition();
                }

                return mPages.Count;
            }

            /// <summary>
            /// Null when there are no pages or the index is out of range, so callers must check
            /// before use.
            /// </summary>
            public Page Current
            {
                get
                {
                    if (mPages.Count > 0 && mIndex >= 0 && mIndex < mPages.Count)
                    {
                        return mPages[mIndex];
                    }

                    return null;
                }
            }

            /// <summary>
            /// Steps back one page. At index 0 the step is undone and nothing else happens: no
            /// callback and no tween. On reaching page 0 the edge callback runs if one is given,
            /// otherwise the normal callback runs. Example: moving from index 2 to 1 tweens the
            /// root to x = -1900 over 0.2 s.
            /// </summary>
            public void Left(Action normal, Action left)
            {
                mIndex--;
                if (mIndex < 0)
                {
                    mIndex = 0;
                    return;
                }

                if (mIndex == 0 && left != null)
                {
                    left();
                }
                else
                {
                    normal();
                }

                mRoot.transform.DOLocalMoveX(-mIndex * 1900, .2f);
            }

            /// <summary>
            /// Mirror of Left: clamps at the last index without a callback or tween. On reaching
            /// the last page it runs the edge callback if one is given, otherwise the normal
            /// callback.
            /// </summary>
            public void Right(Action normal, Action right)
            {
                mIndex++;
                if (mIndex >= mPages.Count)
                {
                    mIndex = mPages.Count - 1;
                    return;
                }

                if (mIndex == mPages.Count - 1 && right != null)
                {
                    right();
                }
                else
                {
                    normal();
                }

                mRoot.transform.DOLocalMoveX(-mIndex * 1900, .2f);
            }

            /// <summary>
            /// Clones the template under the root and then deactivates the template, so only the
            /// clones show. Later clones are copied from the now-inactive template, which is why
            /// the Page constructor reactivates each one.
            /// </summary>
            private GameObject CreateObject()
            {
                GameObject obj = UnityEngine.Object.Instantiate<GameObject>(mPrefab);
                mPrefab.SetActive2(false);
                obj.transform.SetParent(mRoot.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                return obj;
            }

            /// <summary>
            /// Places page i at x = i * 1900. For example, page 2 sits at 3800, and with mIndex 2
            /// the root sits at -3800, so that page lands at the origin.
            /// </summary>
            private void AdjustPosition()
            {
                for (int i = 0; i < mPages.Count; i ++)
                {
                    mPages[i].Root.transform.localPosition = new Vector3(i * 1900, 0, 0);
                }
            }
        }
        
        /// <summary>
        /// Binds one cloned card's child widgets by name and fills them from its content once, at
        /// construction.
        /// </summary>
        public class Page
        {
            public Page(GameObject root, IShareContent shareContent)
            {
                Root = root;
                // Needed because clones made after the first one copy the deactivated template.
                Root.SetActive(true);
                Title = root.GetChildUIScript<Text>("Title");
                Icon = root.GetChildUIScript<Image>("Icon");
                Content = root.GetChildUIScript<Text>("Content");
                ImgWord = root.GetChildUIScript<Image>("ImgWord");
                TextWord = root.GetChildUIScript<Text>("Text");
                ShareContent = shareContent;
                UpdateContent();
            }

            public IShareContent ShareContent { get; private set; }

            public GameObject Root { get; private set; }

            public Text Title { get; private set; }

            public Image Icon { get; private set; }

            public Text Content { get; private set; }

            public Image ImgWord { get; private set; }

            public Text TextWord { get; private set; }

            /// <summary>
            /// The icon sprite is looked up by the content's icon number as a string. It is only
            /// replaced when Icon is positive; otherwise the template's sprite stays.
            /// </summary>
            private void UpdateContent()
            {
                Title.SetText(ShareContent.Title);
                if (ShareContent.Icon > 0)
                {
                    Icon.sprite = UIGlobalFunction.Instance.GetDivitionShareIcon(ShareContent.Icon.ToString());
                }

                Content.SetText(ShareContent.Content);
                // The caption text is set through the upper-case helper, unlike the title and
                // body, which are set as given.
                TextWord.SetTextByUpperChar(ShareContent.Text);
            }
        }

        /// <summary>
        /// MVP card: title and caption are fixed localized strings, and the body inserts the
        /// player's total_mvp stat from role info. It is not taken from this battle's record.
        /// </summary>
        public class MvpShareContent : IShareContent
        {
            public MvpShareContent(GameEndRoleData data)
            {
                Data = data;
            }

            public GameEndRoleData Data { get; private set; }

            public int MyTeamDiedAccount { get; set; }

            public int OtherTeamDiedAccount { get; set; }

            public string Title
            {
                get
                {
                    return ExtensionMethods.GetStringById(14000);
                }
            }

            public int Icon
            {
                get
                {
                    return 1;
                }
            }

            public string Text
            {
                get
                {
                    return ExtensionMethods.GetStringById(14001);
                }
            }

            public string Content
            {
                get
                {
                    return ExtensionMethods.GetStringById(14002, SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.stat.total_mvp.ToString());
                }
            }

            public ShareType Type
            {
                get 
                { 
                    return ShareType.MVP; 
                }
            }
        }

        /// <summary>
        /// Legendary card: same shape as the MVP card, with the body showing the player's
        /// total_legendary stat.
        /// </summary>
        public class LegendaryShareContent : IShareContent
        {
            public LegendaryShareContent(GameEndRoleData data)
            {
                Data = data;
            }

            public GameEndRoleData Data { get; private set; }

            public int MyTeamDiedAccount { get; set; }

            public int OtherTeamDiedAccount { get; set; }

            public string Title
            {
                get
                {
                    return ExtensionMethods.GetStringById(14003);
                }
            }

            public int Icon
            {
                get
                {
                    return 2;
                }
            }

            public string Text
            {
                get
                {
                    return ExtensionMethods.GetStringById(14004);
                }
            }

            public string Content
            {
                get
                {
                    return ExtensionMethods.GetStringById(14005, SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.stat.total_legendary.ToString());
                }
            }

            public ShareType Type
            {
                get
                {
                    return ShareType.LEGENDARY;
                }
            }
        }

        /// <summary>
        /// Triple-kill card: the body shows the player's total_triple_kill stat from role info.
        /// </summary>
        public class TripleKillShareContent : IShareContent
        {
            public TripleKillShareContent(GameEndRoleData data)
            {
                Data = data;
            }

            public GameEndRoleData Data { get; private set; }

            public int MyTeamDiedAccount { get; set; }

            public int OtherTeamDiedAccount { get; set; }

            public string Title
            {
                get
                {
                    return ExtensionMethods.GetStringById(14006);
                }
            }

            public int Icon
            {
                get
                {
                    return 3;
                }
            }

            public string Text
            {
                get
                {
                    return ExtensionMethods.GetStringById(14007);
                }
            }

            public string Content
            {
                get
                {
                    return ExtensionMethods.GetStringById(14008, SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.stat.total_triple_kill.ToString());
                }
            }

            public ShareType Type
            {
                get
                {
                    return ShareType.TRIPLE_KILL;
                }
            }
        }

        /// <summary>
        /// Quadra-kill card: the body shows the player's total_quadra_kill stat from role info.
        /// </summary>
        public class QuadraKillShareContent : IShareContent
        {
            public QuadraKillShareContent(GameEndRoleData data)
            {
                Data = data;
            }

            public GameEndRoleData Data { get; private set; }

            public int MyTeamDiedAccount { get; set; }

            public int OtherTeamDiedAccount { get; set; }

            public string Title
            {
                get
                {
                    return ExtensionMethods.GetStringById(14009);
                }
            }

            public int Icon
            {
                get
                {
                    return 4;
                }
            }

            public string Text
            {
                get
                {
                    return ExtensionMethods.GetStringById(14010);
                }
            }

            public string Content
            {
                get
                {
                    return ExtensionMethods.GetStringById(14011, SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.stat.total_quadra_kill.ToString());
                }
            }

            public ShareType Type
            {
                get
                {
                    return ShareType.QUADRA_KILL;
                }
            }
        }

        /// <summary>
        /// Penta-kill card: the body shows the player's total_penta_kill stat from role info.
        /// </summary>
        public class PentaKillShareContent : IShareContent
        {
            public PentaKillShareContent(GameEndRoleData data)
            {
                Data = data;
            }

            public GameEndRoleData Data { get; private set; }

            public int MyTeamDiedAccount { get; set; }

            public int OtherTeamDiedAccount { get; set; }

            public string Title
            {
                get
                {
                    return ExtensionMethods.GetStringById(14012);
                }
            }

            public int Icon
            {
                get
                {
                    return 5;
                }
            }

            public string Text
            {
                get
                {
                    return ExtensionMethods.GetStringById(14013);
                }
            }

            public string Content
            {
                get
                {
                    return ExtensionMethods.GetStringById(14014, SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.stat.total_penta_kill.ToString());
                }
            }

            public ShareType Type
            {
                get
                {
                    return ShareType.PENTA_KILL;
                }
            }
        }

        /// <summary>
        /// Win-streak card: the title, caption and body each insert the current streak. It is
        /// re-read on every access with the same rank-or-normal choice that ShareData.IsWinStreak
        /// uses, so the text matches the check that created the card.
        /// </summary>
        public class WinStreakShareContent : IShareContent
        {
            public WinStreakShareContent(GameEndRoleData data)
            {
                Data = data;
            }

            public GameEndRoleData Data { get; private set; }

            public int MyTeamDiedAccount { get; set; }

            public int OtherTeamDiedAccount { get; set; }

            public string Title
            {
                get
                {
                    int winStreak = 0;
                    // In rank mode the season streak is used; otherwise the normal-game streak is
                    // used.
                    if (SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(SimpleSingleton<DataManager>.Instance.GlobalData.GameMode))
                    {
                        winStreak = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info.season_stat.win_streak;
                    }
                    else
                    {
                        winStreak = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.normal_game_stat.win_streak;
                    }

                    return ExtensionMethods.GetStringById(14015, winStreak.ToString());
                }
            }

            public int Icon
            {
                get
                {
                    return 6;
                }
            }

            public string Text
            {
                get
                {
                    int winStreak = 0;
                    if (SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(SimpleSingleton<DataManager>.Instance.GlobalData.GameMode))
                    {
                        winStreak = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info.season_stat.win_streak;
                    }
                    else
                    {
                        winStreak = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.normal_game_stat.win_streak;
                    }

                    return ExtensionMethods.GetStringById(14016, winStreak.ToString());
                }
            }

            public string Content
            {
                get
                {
                    int winStreak = 0;
                    if (SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(SimpleSingleton<DataManager>.Instance.GlobalData.GameMode))
                    {
                        winStreak = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info.season_stat.win_streak;
                    }
                    else
                    {
                        winStreak = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.normal_game_stat.win_streak;
                    }

                    return ExtensionMethods.GetStringById(14017, winStreak.ToString());
                }
            }

            public ShareType Type
            {
                get
                {
                    return ShareType.WIN_STREAK;
                }
            }
        }

        /// <summary>
        /// Snapshot of the local player's result, taken from the battle-result rank logic when it
        /// is constructed. If that logic has no response yet, Data stays null and both death counts
        /// stay 0.
        /// </summary>
        public class ShareData
        {
            public ShareData()
            {
                var logic = GameLogic.Instance.mUILogic.mBattleResultRank;
                if (logic.mRsp != null)
                {
                    MyTeamDiedNum = GetDeathNum(logic.GetMyTeamBattleInfo());
                    OtherTeamDiedNum = GetDeathNum(logic.GetOtherTeamBattleInfo());
                    // Picks the first entry whose uid equals the local player's uid. If none
                    // matches, Data stays null, and every kill/MVP check below returns false.
                    var items = logic.mRsp.game_end_consistent_data.game_end_role_data;
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i];
                        if (items[i].uid == GameConfig.uid)
                        {
                            Data = item;
                            break;
                        }
                    }
                }
            }

            public GameEndRoleData Data { get; private set; }

            public int MyTeamDiedNum { get; private set; }

            public int OtherTeamDiedNum { get; private set; }

            /// <summary>
            /// Sums each player's first DIED_NUM stat across the list; a player with no such stat
            /// adds 0. For example, players with 2, 0 and 3 deaths give 5.
            /// </summary>
            int GetDeathNum(List<BattleResutRankData> list)
            {
                int res = 0;
                for (int i = 0; i < list.Count; ++i)
                {
                    int deaths = 0;
                    var item = list[i];
                    var statList = item.ListBattleData;
                    for (int j = 0, len = statList.Count; j < len; ++j)
                    {
                        var stat = statList[j];
                        if (stat.DataType == PanelBattleResultRankLogic.DataType.DIED_NUM)
                        {
                            deaths = stat.Data;
                            break;
                        }
                    }
                    res += deaths;
                }
                return res;
            }

            /// <summary>
            /// Builds its own fresh ShareData and returns true when at least one card would be
            /// created. It applies the same conditions as PageView.Create, so true here means
            /// Create yields at least one page.
            /// </summary>
            public static bool IsOpenShare()
            {
                ShareData data = new ShareData();
                int res = SimpleSingleton<GlobalFunction>.Instance.GetBattleResult();
                if (data.IsMvp() && res == 1)
                {
                    return true;
                }

                if (data.IsLegendary())
                {
                    return true;
                }

                if (data.IsPentaKill())
                {
                    return true;
                }

                if (data.IsQuadraKill())
                {
                    return true;
                }

                if (data.IsTripleKill())
                {
                    return true;
                }

                if (data.IsWinStreak())
                {
                    return true;
                }
                return false;
            }

            public bool IsMvp()
            {
                return Data != null && Data.is_mvp;
            }

            public bool IsLegendary()
            {
                return Data != null && Data.legendary > 0;
            }

            public bool IsTripleKill()
            {
                return Data != null && Data.triple_kill > 0;
            }

            public bool IsQuadraKill()
            {
                return Data != null && Data.quadra_kill > 0;
            }

            public bool IsPentaKill()
            {
                return Data != null && Data.penta_kill > 0;
            }

            /// <summary>
            /// The streak is taken from role info, not from this battle's record, so this works
            /// even when Data is null. A streak of 3 or more qualifies.
            /// </summary>
            public bool IsWinStreak()
            {
                if (SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(SimpleSingleton<DataManager>.Instance.GlobalData.GameMode))
                {
                    return SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info.season_stat.win_streak >= 3;
                }
                else
                {
                    return SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.normal_game_stat.win_streak >= 3;
                }                
            }
        }

        /// <summary>
        /// Common view over the six card kinds. Page reads Title, Icon, Text and Content to draw a
        /// card, and the share display receives the whole object.
        /// </summary>
        public interface IShareContent
        {
            GameEndRoleData Data { get; }

            /// <summary>
            /// Set by PageView.Set from ShareData before the page is built.
            /// </summary>
            int MyTeamDiedAccount { get; set; }

            int OtherTeamDiedAccount { get; set; }

            string Title { get; }

            /// <summary>
            /// Positive values select a share icon; 0 or less keeps the template's sprite.
            /// </summary>
            int Icon { get; }

            string Text { get; }

            string Content { get; }

            ShareType Type { get; }
        }

        /// <summary>
        /// One value per content class, which each returns from its Type property.
        /// </summary>
        public enum ShareType
        {
            MVP,

            LEGENDARY,

            TRIPLE_KILL,

            QUADRA_KILL,

            PENTA_KILL,

            WIN_STREAK,
        }

        private GameObject mLeft;

        private GameObject mRight;

        private GameObject mConfirm;

        private Text mConfirmText;

        private GameObject mShare;
        
        private Text mShareText;

        /// <summary>
        /// Created in Init; it holds the pages, which are only made when the panel is shown.
        /// </summary>
        private PageView mPageView;

        public PanelBattleShare()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLE_SHARE_PATH);
        }

        public override void Init()
        {
            mLeft = FindChildObj("Arrows/Left");
            mRight = FindChildObj("Arrows/Right");
            mConfirm = FindChildObj("Btns/Confirm");
            mConfirmText = mConfirm.GetChildUIScript<Text>("Text");
            mShare = FindChildObj("Btns/Show");
            mShareText = mShare.GetChildUIScript<Text>("Text");
            // The template item is a child of the root it is cloned into, which is why
            // CreateObject hides it.
            mPageView = new PageView(FindChildObj("Content/Root"), FindChildObj("Content/Root/Item"));
            mShareText.SetTextByUpperChar(14018);
            mConfirmText.SetTextByUpperChar(43);
            // Runs after the share button has been found, so in Steam UI mode it can hide that
            // button.
            InitSteam();
        }

        private void InitSteam()
        {
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                if (mShare != null)
                {
                    mShare.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// Subscribes the four buttons; RemoveEvent clears every handler on them again.
        /// </summary>
        public override void InitEvent()
        {
            UGUIClickHandler.Get(mLeft).onPointerClick += OnLeft;
            UGUIClickHandler.Get(mRight).onPointerClick += OnRight;
            UGUIClickHandler.Get(mConfirm).onPointerClick += OnConfirm;
            UGUIClickHandler.Get(mShare).onPointerClick += OnShare;
        }

        private void RemoveEvent()
        {
            UGUIClickHandler.Get(mLeft).RemoveAllHandler(true);
            UGUIClickHandler.Get(mRight).RemoveAllHandler(true);
            UGUIClickHandler.Get(mConfirm).RemoveAllHandler(true);
            UGUIClickHandler.Get(mShare).RemoveAllHandler(true);
        }

        /// <summary>
        /// Also cancels the pending effect-switch timeout, so OnEffectEnd cannot fire after the
        /// panel is gone.
        /// </summary>
        public override void OnDestroy()
        {
            RemoveEvent();
            GlobalLogic.gLateTimer.RemoveTimeout(OnEffectEnd);
        }

        /// <summary>
        /// Between pages both arrows show. Reaching page 0 hides the left arrow. At page 0 itself
        /// PageView makes no change and runs no callback.
        /// </summary>
        private bool OnLeft(GameObject obj, PointerEventData data)
        {
            mPageView.Left(() =>
            {
                mLeft.SetActive2(true);
                mRight.SetActive2(true);
            }, () =>
            {
                mLeft.SetActive2(false);
                mRight.SetActive2(true);
            });
            return true;
        }

        /// <summary>
        /// Between pages both arrows show. Reaching the last page hides the right arrow.
        /// </summary>
        private bool OnRight(GameObject obj, PointerEventData data)
        {
            mPageView.Right(() =>
            {
                mLeft.SetActive2(true);
                mRight.SetActive2(true);
            }, () =>
            {
                mLeft.SetActive2(true);
                mRight.SetActive2(false);
            });
            return true;
        }

        private bool OnConfirm(GameObject obj, PointerEventData data)
        {
            PanelBattleResultRankLogic.BattleResultPanel();
            HidePanel(true);
            return true;
        }

        /// <summary>
        /// Does nothing when there is no current page. Otherwise it passes the card's content
        /// object as the only display parameter.
        /// </summary>
        private bool OnShare(GameObject obj, PointerEventData data)
        {
            var page = mPageView.Current;
            if (page != null)
            {
                UIPanelManager.ShowShareDisplay(new object[] { page.ShareContent });
            }
            return true;
        }

        public override void OnShow()
        {
            base.OnShow();
            ExecuteOpenView();
        }

        public override void OnHide()
        {
            // Removes the effects that ExecuteOpenView created on this panel's transform.
            SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(m_tran);
        }

        /// <summary>
        /// Creates the pages and sets the arrows for index 0. A single page hides both arrows;
        /// several pages show only the right arrow. With no pages, the arrows keep their prefab
        /// state. Then it starts the intro effect and schedules the switch after 1 s.
        /// </summary>
        void ExecuteOpenView()
        {
            int pageCount = mPageView.Create();
            if (pageCount == 1)
            {
                mLeft.SetActive2(false);
                mRight.SetActive2(false);
            }
            else if (pageCount > 1)
            {
                mLeft.SetActive2(false);
                mRight.SetActive2(true);
            }
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.UIBattleResultMVPShareEffect, m_tran, 100 * Vector3.up);
            GlobalLogic.gLateTimer.SetTimeout(OnEffectEnd, 1f);
        }

        /// <summary>
        /// Stops the intro effect and starts the follow-up effect at the same 100-unit upward
        /// offset.
        /// </summary>
        private void OnEffectEnd(TimeoutInfo ti)
        {
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(m_tran, eUIEffectType.UIBattleResultMVPShareEffect);
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.UIBattleResultMVPShareBeginEffect, m_tran, 100 * Vector3.up);
        }
    }
}
