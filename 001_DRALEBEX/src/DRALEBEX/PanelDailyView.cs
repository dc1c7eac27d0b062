/*
 * Shows the player's daily missions as a scrolling list, with a top bar attached as an affiliated
 * panel. Init builds a lookup of the X_DailyMission table and finds the scroller; each OnShow
 * copies the missions from DataManager into mDailyDescInfo and has the scroller build one row per
 * mission, filled from the mission and its config entry. Each row's transform is named with its
 * list index, and the button handlers parse that name from the clicked button's parent to find the
 * mission, then send a redeem or refresh request or open the panel that completes the task.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DRALEBEXTweenerEngine;
using UnityEngine.EventSystems;
using proto;
using TBL;
using DRALEBEX;
using X_DailyMission = TBL.X_DailyMission;
using X_Item = TBL.X_Item;
using X_Rank = TBL.X_Rank;

namespace DRALEBEX
{
    public class PanelDailyView : BasePanel
    {
        /// <summary>
        /// Scroller that builds the mission rows; set in Init, used by OnShow and UpdateView, and
        /// cleared in OnDestroy.
        /// </summary>
        private UIScroller mEventItemCreator;

        /// <summary>
        /// Missions in display order; the row built for index i reads element i, and
        /// UpdateDailyData replaces the list with a new one each time.
        /// </summary>
        private List<PbRoleNewMission> mDailyDescInfo;

        /// <summary>
        /// Config rows keyed by their id, filled in Init; looked up with a mission's conf_id and
        /// with the id passed to RedeemEventRewardSuc.
        /// </summary>
        private XDictionary<int, X_DailyMission.Data.Values> mDailyDatas =
            new XDictionary<int, X_DailyMission.Data.Values>();

        #region AWAKE LIFECYCLE

        public PanelDailyView()
        {
            PanelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_DAILY);

            // Registers the top bar as an affiliated panel; its param is built with 20, the value
            // GetPanelID returns, and given the largest possible sibling index.
            AffiliatedPanelParam topViewAffPanelParam = new AffiliatedPanelParam();
            topViewAffPanelParam.ModelId = 59;
            topViewAffPanelParam.PanelName = "PanelTopView";

            OpenTopViewParam openTopViewParam = UIPanelManager.GetTopViewParam(60002, 20);
            openTopViewParam.parentPanel = this;
            openTopViewParam.localUISibling = int.MaxValue;
            

            topViewAffPanelParam.Params = openTopViewParam;
            AddAffiliatedPanel(topViewAffPanelParam);
        }

        public override int GetPanelID()
        {
            return 20;
        }

        /// <summary>
        /// Loads the config lookup and locates the scroller, both of which OnShow needs before it
        /// can build rows.
        /// </summary>
        public override void Init()
        {
            InitDailyConfig();
            mEventItemCreator = GetChildUIScript<UIScroller>("EventContainer");
            InitAnimation();
        }

        private void InitAnimation()
        {
            UIPanelAnimationPrama mPanelAnimationPrama = new UIPanelAnimationPrama();
            Transform scrollerTran = FindChildObj("EventContainer").transform;
            mPanelAnimationPrama.Obj = scrollerTran;
            mPanelAnimationPrama.TRANSPOSITION = true;
            Vector3 toPos = scrollerTran.GetAnchoridPosition();
            // The list slides up from 200 units below its anchored position while fading from 0 to
            // 1, both over 0.4 seconds; an anchored y of 50 starts the slide at -150.
            mPanelAnimationPrama.TransStartPos = new Vector3(toPos.x, toPos.y - 200 , toPos.z);
            mPanelAnimationPrama.TransEndPos = toPos;
            mPanelAnimationPrama.TransCostTime = 0.4f;

            mPanelAnimationPrama.ALPHA = true;
            mPanelAnimationPrama.StartAlpha = 0f;
            mPanelAnimationPrama.EndAlpha = 1f;
            mPanelAnimationPrama.AlphaCostTime = 0.4f;

            UIPanelAnimation.Instance.AddAnimation(this, mPanelAnimationPrama);
        }

        public override void InitEvent()
        {
        }

		private bool mDisposed = false;

		/// <summary>
		/// Runs once; base teardown goes first, then the scroller, then the mission list, which is
		/// emptied before being handed to TryDispose.
		/// </summary>
		public override void Dispose()
		{
			if (mDisposed)
				return;		//	 Dispose 不考虑线程安全问题
			mDisposed = true;

			base.Dispose();
			mEventItemCreator = mEventItemCreator.TryDispose();

			if (mDailyDescInfo != null)
				mDailyDescInfo.Clear();
			mDailyDescInfo = mDailyDescInfo.TryDispose();
		}

        /// <summary>
        /// UpdateDailyData must run before InitEventItems, because the scroller is sized from the
        /// count of the list it produces.
        /// </summary>
        public override void OnShow()
        {
            UIPanelAnimation.Instance.Play(this);
            UpdateDailyData();
            InitEventItems();
        }

        #region Init Items

        private void InitEventItems()
        {
            if (null != mEventItemCreator)
            {
                // Both count arguments are the mission count, and InitEventItem is the callback
                // that fills a row for a given index.
                mEventItemCreator.CreateScroll(mDailyDescInfo.Count, mDailyDescInfo.Count, InitEventItem);
            }
        }

        private void InitDailyConfig()
        {
            for (int i = 0, cnt = X_DailyMission.Data.list.Count; i < cnt; ++i)
            {
                X_DailyMission.Data.Values value = X_DailyMission.Data.list[i];
                mDailyDatas.Add(value.id, value);
            }
        }

        /// <summary>
        /// Fills one scroller row from the mission at index; a mission whose conf_id has no config
        /// entry gets its row hidden and nothing else set.
        /// </summary>
        private void InitEventItem(UIScrollIndex tranItem, int index)
        {
            Transform tranTransform = (tranItem).transform;
            // The click handlers parse this name back from the button's parent, so it is how a
            // click finds its mission.
            tranTransform.name = index.ToString();

            PbRoleNewMission mission = mDailyDescInfo[index];
            X_DailyMission.Data.Values eventData;
            if (!mDailyDatas.TryGetValue(mission.conf_id, out eventData))
            {
                tranTransform.gameObject.SetActive2(false);
                return;
            }

            PanelNewDailyDesc desc = tranTransform.GetComponent<PanelNewDailyDesc>();
            if (null != desc)
            {
                if (mission.refresh_cnt == 1)
                {
                    desc.BtnRefresh.gameObject.SetActive2(true);
                    // The handler is removed before being appended, so a row rebuilt again with
                    // refresh_cnt 1 keeps a single handler on the same button.
                    UGUIClickHandler.Get(desc.BtnRefresh).onPointerClick -= RefreshDailyTask;
                    UGUIClickHandler.Get(desc.BtnRefresh).onPointerClick += RefreshDailyTask;
                }
                else
                {
                    desc.BtnRefresh.gameObject.SetActive2(false);
                }
 
                desc.Icon.sprite = UIGlobalFunction.Instance.GetDailyEventIcon(eventData.icon);
                desc.HeadTitle.SetTextById(eventData.title);

                // SetStartedMissionData reads the subtitle's current text and appends the progress
                // to it, so it has to come after SetMissionDesc.
                SetMissionDesc(eventData, desc.SubTitle);
                ShowAwards(desc.Awards, eventData.reward_id, eventData.reward_cnt);

                SetStartedMissionData(desc, tranTransform, mission, eventData);
            }
        }

        /// <summary>
        /// Builds the subtitle from the localised context text and passes the builder to
        /// AddLansChangeListenerAndInvoke. The {0} placeholder takes max_progress; if the text
        /// holds the marker {0}~ and a rank entry exists for max_progress, the division name is
        /// used instead. Example: 'Win {0} times' with max_progress 3 gives 'Win 3 times'.
        /// </summary>
        private void SetMissionDesc(X_DailyMission.Data.Values data,Text descText)
        {
            if (null != descText)
            {
                descText.AddLansChangeListenerAndInvoke((text) =>
                {
                    string finialStr = data.context.GetStringById();
                    string countStr = data.max_progress.ToString();

                    int findex = finialStr.IndexOf("{0}~");
                    if (findex >= 0)
                    {
						X_Rank.Data.Values rankData = UIGlobalFunction.Instance.GetRankData(data.max_progress);
						if (rankData!=null)
						{
							string rankName = UIGlobalFunction.Instance.GetDivitionName(data.max_progress);
							countStr = rankName;
						}

                        // The marker is cut back to a plain placeholder whether or not a rank was
                        // found, so string.Format below can fill it.
                        finialStr = finialStr.Replace("{0}~", "{0}");
                    }
                    
                    finialStr = string.Format(finialStr, countStr);
                    text.SetText(finialStr);
                });
            }

        }

        /// <summary>
        /// Fills reward slots in step with idList and countList, stopping once idList has more
        /// entries than awardList: with 3 ids and 2 slots, only slots 0 and 1 are touched. Slots
        /// past the end of idList are left as they were. An id missing from X_Item hides its slot;
        /// a found id shows the slot, sets icon and count, and registers a small tip whose text is
        /// the item description formatted with the count.
        /// </summary>
        private void ShowAwards(List<PanelNewDailyDesc.AwardItem> awardList, int[] idList, int[] countList)
        {
            X_Item.Data.Values itemData;
            int defIndex = 0;
            for (; defIndex < idList.Length; defIndex++)
            {
                int id = idList[defIndex];
                if (defIndex >= awardList.Count) break;

                if (!X_Item.Data.map.TryGetValue(id, out itemData))
                {
                    awardList[defIndex].Item.SetActive2(false);
                    continue;
                }

                // A slot without an Item object is skipped, so its icon, count and tip stay unset.
                if (null == awardList[defIndex].Item) continue;
                awardList[defIndex].Item.SetActive2(true);

                if(awardList.Count > defIndex)
                {
                    Image image = awardList[defIndex].Icon;
                    image.sprite = UIGlobalFunction.Instance.GetIconByItemId(itemData.id);
                    awardList[defIndex].Count.SetText(countList[defIndex].ToString());

                    //添加小tips点击
                    StateEnum.SmallTipsPanelParam param = new StateEnum.SmallTipsPanelParam();
                    param.obj = image.gameObject;
                    param.ItemId = id;
                    param.IconSprite = image.sprite;
                    param.TitleId = itemData.name;
                    string tipContent = string.Format(itemData.description.GetStringById(), countList[defIndex]);
                    param.ContentStr = tipContent;
                    UIGlobalFunction.Instance.RegistShowSamllTipHandler(param);
                }
            }
        }

        /// <summary>
        /// Appends 'progress/max_progress' to the subtitle, in green when the state is PROGRESS and
        /// amber otherwise; progress 2 with max 5 appends ' (2/5)'. It then sets up the button for
        /// the state.
        /// </summary>
        private void SetStartedMissionData(PanelNewDailyDesc desc, Transform tran, PbRoleNewMission mission, X_DailyMission.Data.Values eventData)
        {
            string process = mission.progress + "/" + eventData.max_progress;
            bool bFininsh = mission.state == DAILY_MISSION.PROGRESS ? true : false;
            string note = bFininsh ? "{0}<color=#1eff00> ({1})</color>" : "{0}<color=#ffbf00> ({1})</color>";
            note = string.Format(note, desc.SubTitle.text, process);
            desc.SubTitle.SetText(note);
            SetEventItemBtnState(desc, mission, tran, eventData);
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Gets the row index from the button's parent name and, if it is inside the current list,
        /// sends a redeem request with that mission's conf_id and slot_id; a name that fails to
        /// parse gives index 0. Returns true either way.
        /// </summary>
        private bool RedeemEventAward(GameObject obj, PointerEventData data)
        {
            int itemIndex = 0;
            Int32.TryParse(obj.transform.parent.name.ToString(), out itemIndex);


            if (itemIndex < mDailyDescInfo.Count)
            {
                DailyMissionRedeemRewardReq req = new DailyMissionRedeemRewardReq();
                req.conf_id = mDailyDescInfo[itemIndex].conf_id;
                req.slot_id = mDailyDescInfo[itemIndex].slot_id;
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.MAIN_DAILY_MISSION_REDEEM_REWARD_REQ, req);
            }
            return true;
        }

        private bool RefreshDailyTask(GameObject obj, PointerEventData data)
        {
            ShowTipWindow(obj);
            return true;
        }

        /// <summary>
        /// The index is parsed at click time but checked against mDailyDescInfo only when the
        /// confirm button fires, so a list rebuilt in between is read at its new contents.
        /// Confirming sends a refresh request for that row's slot_id.
        /// </summary>
        private void ShowTipWindow(GameObject obj)
        {
            int index = 0;
            Int32.TryParse(obj.transform.parent.name.ToString(), out index);
            PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams()
            {
                PanelType = PanelTipsWithBtn.TipWithBtnPanelType.TEXT_NOTE_TYPE,
                Title = 375.GetStringById(),
                NoteContent = 61001.GetStringById(),
                ShowCancelBtn = true,
                BtnCancelTips = 57.GetStringById(),
                BtnTips = 11010.GetStringById()
            };

            PanelTipsWithBtn tipWindow = UIPanelManager.ShowTipsWithBtn(param);
            tipWindow.BtnCallback = delegate
            {
                if (index < mDailyDescInfo.Count)
                {
                    DailyMissionRefreshReq req = new DailyMissionRefreshReq();
                    req.slot_id = mDailyDescInfo[index].slot_id;
                    NetworkManager.Instance.SendCmd(E_NetZoneCmd.MAIN_DAILY_MISSION_REFRESH_REQ, req);
                }
            };

        }
        

        /// <summary>
        /// Opens the panel given by the mission's panel_id and panel_sub_id, passing HideThisPanel
        /// as the callback. For panel_id 3, 4 or 5 during matching it shows tip 139 and returns
        /// false instead; a conf_id with no config entry does nothing and returns true.
        /// </summary>
        private bool GoToFinishTask(GameObject obj, PointerEventData data)
        {
            int itemIndex = 0;
            Int32.TryParse(obj.transform.parent.name.ToString(), out itemIndex);
            PbRoleNewMission mission = mDailyDescInfo[itemIndex];
            if (mDailyDatas.ContainsKey(mission.conf_id))
            {
                X_DailyMission.Data.Values eventData = mDailyDatas[mission.conf_id];

                // ゲーム中はそのそのタスクの遷移先画面を開けないようにする
                if (DataManager.Instance.GlobalData.IsInMatching)
                {
                    if (eventData.panel_id == 3 || eventData.panel_id == 4 ||
                    eventData.panel_id == 5)
                    {
                        UIPanelManager.ShowTipsWithText(139.GetStringById());
                        return false;
                    }
                }

                UIGlobalFunction.Instance.OpenModelByCheckCondition(eventData.panel_id, HideThisPanel, null,eventData.panel_sub_id);
            }
            return true;
        }
        private void HideThisPanel()
        {
            HidePanel(true);
        }
        #endregion

        private void SetEventItemBtnState(PanelNewDailyDesc desc, PbRoleNewMission mission, Transform tran, X_DailyMission.Data.Values eventData)
        {
            // Each call first removes all click handlers and clears the gray and disabled look, so
            // a row filled again starts from the same base and keeps no handler from its previous
            // state.
            UGUIClickHandler.Get(desc.BtnOk).RemoveAllHandler();
            GrayUtils.SetObjAndChildsGrayForMask(desc.BtnOk, false);
            desc.BtnOk.GetComponent<Button>().interactable = true;
            int state = mission.state;

            // Every state except FINISH gets the unfinished line colour and PRESSED item and side
            // states; FINISH sets its own values in the switch.
            if (state != DAILY_MISSION.FINISH)
            {
                // 未领取并且未完成的时候，设置line为未领取时的颜色
                desc.line.color = new Color(39f/255f,148f/255f,161f/255f,1f);

                // 按钮前的文字设置为弹起状态(未开启)
                desc.ItemStateController.SetState(BtnStateController.E_BtnState.PRESSED);
                // 左右图片设置为弹起状态
                desc.bottomL.SetState(BtnStateController.E_BtnState.PRESSED);
                desc.bottomR.SetState(BtnStateController.E_BtnState.PRESSED);
            }

            switch (state)
            {
                //任务进行当中
                case DAILY_MISSION.PROGRESS:
                    desc.BtnOkTip.SetTextById(60001); //“继续”
                    desc.BtnOk.name = "Progress";
                    // The handler is attached only when the button is active; an inactive button
                    // stays without one after the reset above.
                    if (desc.BtnOk.activeSelf)
                    {
                        UGUIClickHandler.Get(desc.BtnOk).onPointerClick += GoToFinishTask;
                    }
                        
                    desc.BtnController.SetState(BtnStateController.E_BtnState.NORMAL);
                    break;
                //任务完成，可以领取
                case DAILY_MISSION.COMPLETE:
                    desc.BtnOkTip.SetTextById(60006);
                    desc.BtnOk.name = "Receive";
                    if (desc.BtnOk.activeSelf)
                    {
                        UGUIClickHandler.Get(desc.BtnOk).onPointerClick += RedeemEventAward;
                    }


                    desc.BtnController.SetState(BtnStateController.E_BtnState.PRESSED);
                    break;
                //任务完成，已经领取
                case DAILY_MISSION.FINISH:
                    desc.ItemStateController.SetState(BtnStateController.E_BtnState.NORMAL);
                    desc.bottomL.SetState(BtnStateController.E_BtnState.NORMAL);
                    desc.bottomR.SetState(BtnStateController.E_BtnState.NORMAL);

                    desc.BtnOk.name = "Finished";
                    desc.BtnController.SetState(BtnStateController.E_BtnState.NORMAL);
                    GrayUtils.SetObjAndChildsGrayForMask(desc.BtnOk, true);
                    desc.BtnOkTip.SetTextById(62006);
                    desc.BtnOk.GetComponent<Button>().interactable = false;
                    // 完成的时候 设置line为完成的时候的颜色
                    desc.line.color = new Color(87f/255f,111f/255f,114f/255f,1f);

                    break;
                // Any other state keeps the reset button with no handler and whatever caption it
                // already had.
                default:
                    break;
            }
        }


        /// <summary>
        /// Looks up rewardiId among the config rows and shows an item popup listing its rewards
        /// with matching counts, skipping reward id 0; reward_id {101, 0} with reward_cnt {5, 0}
        /// lists only item 101 with count 5. An id with no config entry shows nothing.
        /// </summary>
        public void RedeemEventRewardSuc(int slot_id, int rewardiId)
        {
            X_DailyMission.Data.Values  mission;
            if (mDailyDatas.TryGetValue(rewardiId, out mission))
            {
                string btnText = 43.GetStringById();
                string title = 375.GetStringById();

                var items = new List<ItemdataInfo>();
                for (int i = 0; i < mission.reward_id.Length; i++)
                {
                    if (mission.reward_id[i] == 0)
                        continue;
                    ItemdataInfo info = new ItemdataInfo();
                    info.ItemId = (uint)mission.reward_id[i];
                    info.ItemCnt = mission.reward_cnt[i];
                    items.Add(info);
                }
                PanelTipsWithBtn tipsBtn = UIPanelManager.ShowTipsWithBtn(new PanelTipsWithBtn.TipParams()
                {
                    PanelType = PanelTipsWithBtn.TipWithBtnPanelType.ITEMS_TYPE,
                    Items = items,
                    BtnTips = btnText,
                    Title = title,
                });
                if (tipsBtn != null)
                {
                    tipsBtn.ShowEffect();
                }
            }
        }

        /// <summary>
        /// Rebuilds mDailyDescInfo as a new list of the player's non-null missions in order; null
        /// info or an empty mission list leaves it empty, so the scroller gets a count of 0.
        /// </summary>
        public void UpdateDailyData()
        {
            PbRoleDailyMissionInfo dailyInfo = DataManager.Instance.PlayerInfo.GetDailyInfo;
            mDailyDescInfo = new List<PbRoleNewMission>();
            mDailyDescInfo.Clear();


            if (dailyInfo != null && dailyInfo.mission_list.Count > 0)
            {
                for (int i = dailyInfo.mission_list.Count, index = 0; index < i; ++index)
                {
                    PbRoleNewMission mission = dailyInfo.mission_list[index];
                    if (mission == null)
                        continue;
                    mDailyDescInfo.Add(mission);
                }
            }
        }

        /// <summary>
        /// Re-reads the missions and has the existing scroller refresh its rows; this needs Init to
        /// have set mEventItemCreator.
        /// </summary>
        public void UpdateView()
        {
            UpdateDailyData();
            mEventItemCreator.UpdateData();
        }

        /// <summary>
        /// Returning to this panel replays the entrance animation and rebuilds the rows.
        /// </summary>
        public override void OnBack()
        {
            OnShow();
        }

        #endregion

        #region LIFECYCLE OVERRIDE


        public override void OnDestroy()
        {
            mEventItemCreator = null;
        }

        public override void OnHide()
        {
            UIPanelAnimation.Instance.StopAnimation(this);
        }
        #endregion
        public override void Update()
        {

        }
    }
}
