/*
 * Shows the match history tab of the player info panel as a scrolling list. OnShow pulls the
 * records from the parent PanelPlayerInfoView, rebuilds the scroller and toggles the no-data
 * panel. The scroller binds each row through SetHistoryInfo, which fills a PlayerInfoHistoryItem,
 * registers the card and talent tip handlers and stores the row's game id against its detail
 * button. Clicking a detail button requests the full record for that id. Icon objects touched
 * while binding are collected so OnDestroy can strip their press handlers.
 */
#region

using System;
using System.Collections.Generic;
using proto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#endregion

namespace DRALEBEX
{
    /// <summary>
    /// 玩家历史对战页。
    /// </summary>
    public class PanelPlayerInfoHistoryView : BasePanelSubPageView
    {
        /// <summary>
        /// Values compared against a record's game_type in GetStrByModeType; any other value gets
        /// an empty label.
        /// </summary>
        public enum GameType
        {
            RANK = 1,
            MATCH = 2,
            MACHINE = 3,
            PARCTICE = 4
        }

        /// <summary>
        /// The owning panel; it supplies the history list and the optional icon loader.
        /// </summary>
        private PanelPlayerInfoView mParent;
        private UIScroller mHistoryItem;
        private PlayerInfoData mPlayerData;
        private List<PbGameRecord> mHistoryData;
        
        /// <summary>
        /// The card and talent icon objects that had handlers registered while binding rows;
        /// OnDestroy walks these lists to remove those handlers.
        /// </summary>
        private List<GameObject> mCardIconList;
        private List<GameObject> mTalentIconList;

        /// <summary>
        /// Maps each row's detail button to the game id of the record last bound to it. Rows can be
        /// rebound, so entries are overwritten rather than added twice.
        /// </summary>
        private Dictionary<GameObject, ulong> mGameIdDic = new Dictionary<GameObject, ulong>();

        private Text mResultText;
        private Text mGameModeText;
        private Text mKillText;
        private Text mDateText;
        private Text mHistoryTittle;
        private Text mNodata;
        private GameObject mNodataPanel;
        private bool mDisposed = false;

        public PanelPlayerInfoHistoryView(GameObject obj, PanelPlayerInfoView view)
        {
            mParent = view;
            // RootObj must be set before Init, because every child lookup in Init is relative to
            // it.
            RootObj = obj;
            Init();
        }

        private void RemoveEvent()
        {
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            // Set before any teardown, so a repeated call returns at the top.
            mDisposed = true;
            base.Dispose();

            RemoveEvent();
            mParent = null;
            mHistoryItem = mHistoryItem.TryDispose();
            mPlayerData = mPlayerData.TryDispose();
            mHistoryData = null;
            mCardIconList = mCardIconList.TryDispose();
            mTalentIconList = mTalentIconList.TryDispose();
            mResultText = mResultText.TryDispose();
            mGameModeText = mGameModeText.TryDispose();
            mKillText = mKillText.TryDispose();
            mDateText = mDateText.TryDispose();
            mHistoryTittle = mHistoryTittle.TryDispose();
            mNodata = mNodata.TryDispose();
            mNodataPanel = mNodataPanel.TryDispose();
        }

        public override void Init()
        {
            mCardIconList = new List<GameObject>();
            mTalentIconList = new List<GameObject>();
            mHistoryData = new List<PbGameRecord>();
            // These child paths must match the prefab hierarchy under RootObj; InitTittleText uses
            // the results without a null check.
            mResultText = RootObj.GetChildUIScript<Text>("TopTittle/Result");
            mGameModeText = RootObj.GetChildUIScript<Text>("TopTittle/Gamemode");
            mKillText = RootObj.GetChildUIScript<Text>("TopTittle/KillDeath");
            mDateText = RootObj.GetChildUIScript<Text>("TopTittle/Date");
            mHistoryTittle = RootObj.GetChildUIScript<Text>("HistoryTittle");
            mNodata = RootObj.GetChildUIScript<Text>("HistoryBattleView/Nodata/NodataText");
            mNodataPanel = RootObj.FindChildObj("HistoryBattleView/Nodata");
            mHistoryItem = RootObj.GetChildUIScript<UIScroller>("HistoryBattleView");

            InitTittleText();
        }

        private void InitTittleText()
        {
            // Each header is filled from a string id through SetTextByUpperChar.
            mHistoryTittle.SetTextByUpperChar(30100);
            mResultText.SetTextByUpperChar(30101);
            mGameModeText.SetTextByUpperChar(30102);
            mKillText.SetTextByUpperChar(30103);
            mDateText.SetTextByUpperChar(30104);
            mNodata.SetTextByUpperChar(30124);
        }

        public override void InitEvent()
        {
            base.InitEvent();
        }

        public override void OnShow()
        {
            base.OnShow();
            // mHistoryData must be assigned before UpdateHistory, which sizes the scroller from
            // it.
            mHistoryData = mParent.GetHistoryList() ?? new List<PbGameRecord>();
            UpdateHistory();
            // The parent returns null when it has no player info; that is treated as an empty list.
            mNodataPanel.SetActive(mHistoryData.Count <= 0);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            // Press handlers are removed from every talent icon registered during binding before
            // the list is dropped.
            for (int i = 0, count = mTalentIconList.Count; i < count; i++)
            {
                UGUIUpDownHandler.Get(mTalentIconList[i]).RemoveAllHandler();
            }

            mTalentIconList.Clear();
            mTalentIconList = null;

            for (int i = 0, count = mCardIconList.Count; i < count; i++)
            {
                UGUIUpDownHandler.Get(mCardIconList[i]).RemoveAllHandler();
            }

            mParent = null;
            mHistoryItem = null;
            mPlayerData = null;
            mHistoryData.Clear();
            mHistoryData = null;
            mResultText = null;
            mGameModeText = null;
            mKillText = null;
            mDateText = null;
            mHistoryTittle = null;
            mNodata = null;
            mNodataPanel = null;
            base.OnDestroy();
        }

        private void UpdateHistory()
        {
            // Clearing the button-to-game-id map before rebuilding keeps ids from earlier rows
            // from surviving a refresh.
            mGameIdDic.Clear();
            if (null != mHistoryItem)
            {
                // The scroller is sized to the record count and binds each row through
                // SetHistoryInfo with its index into mHistoryData.
                mHistoryItem.CreateScroll(mHistoryData.Count, 6, SetHistoryInfo);
            }
        }

        private void SetHistoryInfo(UIScrollIndex trans, int index)
        {
            PlayerInfoHistoryItem item = trans.GetComponent<PlayerInfoHistoryItem>();
            // A null record leaves the row as it was. Every other field is set on every bind,
            // because a row may have shown a different record earlier.
            if (mHistoryData[index] != null)
            {
                PbGameRecord record = mHistoryData[index];
                var globalFunc = UIGlobalFunction.Instance;
                item.mHeroHead.sprite = globalFunc.GetHeroHeadIconByID(record.hero_id, 0);

                //卡牌icon。
                bool cardFunctionOpen = ModelActiveConfig.IsCardFunctionOpen;
                if (cardFunctionOpen)
                {
                    // The icon loader is optional; when it is absent, only the direct sprite
                    // assignment below sets the card icon.
                    if (mParent != null && mParent.mIconLoader != null)
                    {
                        mParent.mIconLoader.AddLoadIcon(item.mCardIcon, (int) record.card_id);
                    }

                    var obj = item.mCardIcon.gameObject;
                    // Contains stops a row that is bound many times from being added to the list
                    // again.
                    if (!mCardIconList.Contains(obj))
                    {
                        mCardIconList.Add(obj);
                    }

                    item.mCardIcon.sprite = globalFunc.GetIconByItemId((int)record.card_id);
                    RegistShowSmallTipsHandler(item, (int)record.card_id);
                }

                //天赋等级。
                int sureShowLevel = (int) record.talent_level + 1;
                item.mTalentLevel.SetTextById(30114, sureShowLevel.ToString());


                // Assists count toward the first figure, so kill 5, assist 3, death 2 displays as
                // "8/2".
                int tmpKill = record.kill + record.assist;
                item.mKillText.SetText(tmpKill + "/" + record.death);
                
                GetResultImage(item.mResultText, record.result);

                // begin_time is converted through TimeUtil and then formatted as year-month-day
                // and 24-hour time.
                var time = TimeUtil.GetDateTime(record.begin_time);
                //时间。
                item.mDateText.SetText(time.ToString("yyyy-MM-dd HH:mm:ss"));

                //mvp。
                item.mMvpText.SetTextById(980);
                // The MVP text and marker are both switched on the record's is_mvp flag, so a
                // reused row loses a stale marker.
                item.mMvpText.gameObject.SetActive(record.is_mvp);
                item.mMvpObj.SetActive(record.is_mvp);

                string model = globalFunc.GetMapNameByGameModeId((int) record.game_mode);
                string type = GetStrByModeType((int) record.game_type);
                // The mode cell has two lines: the game type label first, then the map name for
                // the game mode.
                item.mModeText.SetText(type + "\n" + model);

                if (!mGameIdDic.ContainsKey(item.mDetailBtn))
                {
                    mGameIdDic.Add(item.mDetailBtn, record.game_universal_id);
                }
                else
                {
                    mGameIdDic[item.mDetailBtn] = record.game_universal_id;
                }

                // Clearing the handlers before adding one means a rebound row fires
                // OnClickDetailHistory only once.
                UGUIClickHandler.Get(item.mDetailBtn).RemoveAllHandler();
                UGUIClickHandler.Get(item.mDetailBtn).onPointerClick += OnClickDetailHistory;

                // The card icon and its frame are hidden when the card function is closed, so
                // nothing left over from card binding shows.
                item.mCardIcon.gameObject.SetActive2(cardFunctionOpen);
                item.mCardIconFrame.gameObject.SetActive2(cardFunctionOpen);

                var talentObj = item.mTalentLevel.gameObject;
                if (!mTalentIconList.Contains(talentObj))
                {
                    mTalentIconList.Add(talentObj);
                }

                //天赋。
                RegistShowTalentDescInfoTipsHandler(talentObj, record.hero_id, record.talent_list);
            }
        }

        //游戏模式。
        private string GetStrByModeType(int type)
        {
            // Each known type maps to a fixed string id; unknown values return an empty string,
            // leaving only the map name.
            switch (type)
            {
                case (int) GameType.RANK:
                    return ExtensionMethods.GetStringById(30121);
                case (int) GameType.MATCH:
                    return ExtensionMethods.GetStringById(30120);
                case (int) GameType.MACHINE:
                    return ExtensionMethods.GetStringById(711);
                case (int) GameType.PARCTICE:
                    return ExtensionMethods.GetStringById(713);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 设置游戏结果的文本与颜色。
        /// </summary>
        private void GetResultImage(Text text, int result)
        {
            // Picks the string id and color from the result: 1 gives key 44 in blue, -1 gives key
            // 45 in red, and any other value gives key 993 in amber.
            int key;
            if (result == 1)
            {
                key = 44;
                text.color = new Color(0.09803922f, 0.61960787f, 1);
            }
            else if (result == -1)
            {
                key = 45;
                text.color = new Color(0.74509805f, 0.25882354f, 0.25882354f);
            }
            else
            {
                key = 993;
                text.color = new Color(1, 0.7607843f, 0.3019608f);
            }

            text.SetTextByUpperChar(key);
        }

        public void OnPanelHide()
        {
        }

        private void RegistShowSmallTipsHandler(PlayerInfoHistoryItem record, int cardId)
        {
            // Builds the tip data from the card icon's current sprites, so it must run after those
            // sprites are assigned.
            StateEnum.SmallTipsPanelParam smallIconParam = new StateEnum.SmallTipsPanelParam();
            smallIconParam.obj = record.mCardIcon.gameObject;
            smallIconParam.ItemId = cardId;
            smallIconParam.IconSprite = record.mCardIcon.sprite;
            smallIconParam.FrameSprite = record.mCardIconFrame.sprite;
            smallIconParam.ShowMask = true;
            smallIconParam.MaskShape = 2;
            TBL.X_Card.Data.Values v;

            string content = string.Empty;
            // A card id missing from the X_Card table leaves the tip content empty.
            if (TBL.X_Card.Data.map.TryGetValue(cardId, out v))
            {
                content =  UIGlobalFunction.Instance.GetCardDescBuyCardData(v);
            }
            smallIconParam.ContentStr = content;
            UIGlobalFunction.Instance.RegistShowSamllTipHandler(smallIconParam);
        }

        private void RegistShowTalentDescInfoTipsHandler(GameObject iconObj, uint heroId, List<uint> talentList)
        {
            //天赋信息展示
            int[] resultArr = new int[5];

            // Talents are copied into exactly five slots. Missing slots are 0 and entries past the
            // fifth are dropped, so [3, 7] becomes [3, 7, 0, 0, 0].
            for (int i = 0, count = resultArr.Length; i < count; i++)
            {
                if (i < talentList.Count)
                {
                    resultArr[i] = (int) talentList[i];
                }
                else
                {
                    resultArr[i] = 0;
                }
            }

            StateEnum.TalentDescInfoTipPanelParam param = new StateEnum.TalentDescInfoTipPanelParam();
            param.Obj = iconObj;
            param.HeroId = heroId;
            param.ShowLearnedTag = true;
            param.mLearnedTalentRecord = resultArr;
            UIGlobalFunction.Instance.RegistShowTalentDescInfoTipHandler(param);
        }

        private bool OnClickDetailHistory(GameObject obj, PointerEventData data)
        {
            ulong gameUniversalId;
            // A button with no stored id sends nothing. The handler returns true in both cases.
            if (mGameIdDic.TryGetValue(obj, out gameUniversalId))
            {
                GetGameRecordByUniversalIDReq req = new GetGameRecordByUniversalIDReq();
                req.universal_id = gameUniversalId;
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.GET_GAME_RECORD_BY_UNIVERSAL_ID_REQ, req);
            }

            return true;
        }
    }
}
