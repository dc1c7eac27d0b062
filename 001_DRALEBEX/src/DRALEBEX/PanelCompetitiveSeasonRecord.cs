/*
 * Shows the player's past competitive season records as a stack of collapsible rows inside a
 * parent competitive view. The constructor finds the UI objects under the parent's "Record" child
 * and hooks the close button. ShowSeasonRecord displays the container, and if it ends up active,
 * OnShow reads the rank history and builds or rebinds one row per season before stacking the rows.
 * Clicking a row toggles its detail area, fills per-hero stats, resizes the row and restacks every
 * row. The row list, the two button-keyed dictionaries and mRankHistory must stay in step by
 * index, and Dispose unhooks handlers and drops references once.
 */
using UnityEngine;

using System;

using System.Collections.Generic;
using UnityEngine.UI;


using System.ComponentModel;


namespace DRALEBEX
{
    /// <summary>
    /// Owned by a PanelCompetitiveView, which it calls back to hide itself; IsOpen is set by
    /// ShowSeasonRecord and cleared by CloseSeasonRecordView.
    /// </summary>
    public class PanelCompetitiveSeasonRecord:IDisposable
    {
        //data
        private PanelCompetitiveView mParentView;

        //UI
        private GameObject mRecordContainer;
        private GameObject mBtnClose;
        private RectTransform mRecordZone;
        private Text mNoRecordNote;
        private MultplyItem mMultRecord;

        /// <summary>
        /// Record whose detail was last expanded; SetHeroData reads heroes from it, so it is set
        /// before the hero list is built.
        /// </summary>
        private proto.PbRankHistoryItem mCurRankHistroyItemData;

        /// <summary>
        /// Row transforms in binding order, so position i shows mRankHistory[i];
        /// SetRecordItemsLayout stacks rows in this order.
        /// </summary>
        private List<Transform> mListRecordItems;
        /// <summary>
        /// Lets the click handler find a row's descriptor from the clicked button; entries are
        /// added once per button and kept until Dispose.
        /// </summary>
        private Dictionary<GameObject, SeasonRecordItemDesc> mDicRecordItemBtnToDesc = new Dictionary<GameObject, SeasonRecordItemDesc>();
        /// <summary>
        /// Current history index of each row button, overwritten on every rebind so reused rows
        /// point at the fresh record.
        /// </summary>
        private XDictionary<GameObject, int> mDicRecordBtn2DtailDataIndex = new XDictionary<GameObject, int>();

        private List<proto.PbRankHistoryItem> mRankHistory;

        //status
        public bool IsOpen;

        /// <summary>
        /// Keeps the close handler from being added or removed twice.
        /// </summary>
        private bool mAddedEvents;

        /// <summary>
        /// Init runs first because InitEvent needs mBtnClose.
        /// </summary>
        public PanelCompetitiveSeasonRecord(PanelCompetitiveView parentView)
        {
            this.mParentView = parentView;
            this.Init();
            this.InitEvent();
        }

        private void InitEvent()
        {
            if (mAddedEvents) { return; }
            mAddedEvents = true;
            UGUIClickHandler.Get(mBtnClose).onPointerClick += this.Close;
        }

        private void RemoveEvents()
        {
            if (!mAddedEvents) { return; }
            mAddedEvents = false;
            UGUIClickHandler.Get(mBtnClose).onPointerClick -= this.Close;
        }

        private void InitComponentText()
        {
            var title = mRecordContainer.GetChildUIScript<Text>("Bg/Title");
            title.SetTextByUpperChar(63079);
            var titleImgObj = mRecordContainer.FindChildObj("Bg/RightIcon").transform;
            UIGlobalFunction.Instance.SetTitleIconSize(title, titleImgObj, 40);

            mNoRecordNote.SetTextById(63095);

        }


        private void Init()
        {

            this.mRecordContainer = this.mParentView.FindChildObj("Record"); 
            // Stays hidden until ShowSeasonRecord.
            mRecordContainer.SetActive2(false);
            // mMultRecord and mRecordZone use the same Container object: one creates rows, the
            // other is resized to fit them.
            this.mMultRecord = this.mParentView.GetChildUIScript<MultplyItem>("Record/RecordZone/Container");
            this.mBtnClose = this.mParentView.FindChildObj("Record/BtnClose");
            this.mNoRecordNote = this.mParentView.GetChildUIScript<Text>("Record/NoRecordNote");
            this.mRecordZone = this.mParentView.GetChildUIScript<RectTransform>("Record/RecordZone/Container");
            mListRecordItems = new List<Transform>();
            this.InitComponentText();
        }

        private void OnShow()
        {

            // Re-read on every show, so rows reflect current player data.
            mRankHistory = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRankHistoryData();

            var recordCountGTZERO = mRankHistory.Count > 0;
            mNoRecordNote.gameObject.SetActive2(!recordCountGTZERO);
            mRecordZone.gameObject.SetActive2(recordCountGTZERO);


            // Item objects are rebuilt whenever the history size changes. Otherwise the same
            // objects are rebound by position.
            if (mListRecordItems.Count != mRankHistory.Count && mMultRecord != null)
            {
                // SetAndExeOnInit calls InitRecordItemData for each new row, which re-adds the
                // transforms to the emptied list.
                mListRecordItems.Clear();
                mMultRecord.SetAndExeOnInit(mRankHistory.Count, InitRecordItemData);
            }
            else
            {
                for (int i = 0; i < mListRecordItems.Count; i++)
                {
                    InitRecordItemData(mListRecordItems[i], i);
                }
            }



            // Resets the container to its top before rows are stacked.
            mRecordZone.SetAnchoredPosY(0);


            // Every row was just reset to the collapsed height of 88, so this stacks collapsed
            // rows.
            SetRecordItemsLayout();
        }

        /// <summary>
        /// Resets a row to its collapsed look and binds it to mRankHistory[index]; used as the
        /// SetAndExeOnInit callback and for rebinding existing rows.
        /// </summary>
        private void InitRecordItemData(Transform trans, int index)
        {
            // Rebinding the same transform must not add it twice.
            if (!mListRecordItems.Contains(trans))
            {
                mListRecordItems.Add(trans);
            }

            var desc = trans.GetComponent<SeasonRecordItemDesc>();
            if (null != desc)
            {
                desc.mDetailObj.SetActive2(false);
                var recordTrans = desc.transform as RectTransform;
                // 88 is the collapsed height, also used when collapsing and as the header part of
                // the expanded height.
                recordTrans.sizeDelta = new Vector2(recordTrans.sizeDelta.x, 88);
                // Clearing old handlers first leaves a single ShowRecordDetailInfo subscription
                // per button however often the row is rebound.
                UGUIClickHandler.Get(desc.Btn).RemoveAllHandler(true);
                UGUIClickHandler.Get(desc.Btn).onPointerClick += this.ShowRecordDetailInfo;

                if (!mDicRecordBtn2DtailDataIndex.ContainsKey(desc.Btn))
                {
                    mDicRecordBtn2DtailDataIndex.Add(desc.Btn, index);
                }
                // Updates the index when the button already had an entry from an earlier binding.
                mDicRecordBtn2DtailDataIndex[desc.Btn] = index;

                // A 180-degree flip about x marks the collapsed state; ShowRecordDetailInfo sets
                // it back to zero when expanding.
                desc.BtnIcon.transform.rotation = Quaternion.Euler(180 * Vector3.right);

                BtnStateController stateCtrl = desc.transform.GetComponent<BtnStateController>();
                if (null != stateCtrl)
                {
                    stateCtrl.SetState(BtnStateController.E_BtnState.NORMAL);
                }

                if (!mDicRecordItemBtnToDesc.ContainsKey(desc.Btn))
                {
                    mDicRecordItemBtnToDesc.Add(desc.Btn, desc);
                }

                // Relies on mRankHistory being set by OnShow.
                SetGameSeaonData(mRankHistory[index], desc);
            }
        }

        /// <summary>
        /// Fills the three summary texts only when the season id exists in the season table;
        /// otherwise the row keeps its previous text. Each builder is registered as a listener and
        /// run immediately.
        /// </summary>
        private void SetGameSeaonData(proto.PbRankHistoryItem itemData, SeasonRecordItemDesc desc)
        {

            //set season data
            TBL.X_RankSeason.Data.Values GameSeasondata;
            if (TBL.X_RankSeason.Data.map.TryGetValue(itemData.season, out GameSeasondata))
            {
                //赛季
                desc.SeasonName.AddLansChangeListenerAndInvoke(text =>
                {
                    string name = GameSeasondata.Name.GetStringById();
                    //begin and end time
                    string beginTime = GameSeasondata.begin_time_dt;
                    beginTime = beginTime.Trim();
                    // Keeps the first 10 characters, so a value shaped "YYYY-MM-DD hh:mm:ss"
                    // becomes "YYYY-MM-DD"; Substring throws if the trimmed text is shorter than
                    // 10 characters.
                    beginTime = beginTime.Substring(0, 10);

                    string endTime = GameSeasondata.end_time_dt;
                    endTime = endTime.Trim();
                    endTime = endTime.Substring(0, 10);

                    string time = beginTime + "--" + endTime;

                    // Result looks like "(name)   begin--end".
                    name = "(" + name + ")" + "   " + time;
                    text.SetText(name);
                });


                //大段位
                desc.DivitionName.AddLansChangeListenerAndInvoke(text =>
                {
                    string name = UIGlobalFunction.Instance.GetDivitionName(itemData.rank_level);
                    desc.DivitionName.SetText(name);
                });

                //英雄等阶
                desc.HerosName.AddLansChangeListenerAndInvoke(text =>
                {
                    string heroRiskName = string.Empty;

                    TBL.X_Hero.Data.Values heroStat;
                    int heroStatCount = itemData.heros.Count;
                    // Names at most the first four heroes, each followed by a space; heroes absent
                    // from the hero table are skipped.
                    int loopCount = heroStatCount > 4 ? 4 : heroStatCount;
                    for (int i = 0; i < loopCount; i++)
                    {
                        int heroId = (int)itemData.heros[i].id;
                        if (TBL.X_Hero.Data.map.TryGetValue(heroId, out heroStat))
                        {
                            string str = heroStat.hero_name_e.GetStringById();
                            heroRiskName = heroRiskName + str + " ";
                        }
                    }

                    text.SetText(heroRiskName);
                });
            }
        }

        /// <summary>
        /// Toggles the clicked row's detail, fills its stats from the mapped record and restacks
        /// all rows because the row height changed. Returns false only when the mapped record is
        /// null; a button with no mapping still restacks and returns true.
        /// </summary>
        private bool ShowRecordDetailInfo(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (mDicRecordItemBtnToDesc.ContainsKey(obj))
            {
                var desc = mDicRecordItemBtnToDesc[obj];
                if (null != desc && mDicRecordBtn2DtailDataIndex.ContainsKey(obj))
                {
                    var dataIndex = mDicRecordBtn2DtailDataIndex[obj];
                    var recordData = mRankHistory[dataIndex];
                    if (recordData == null) { return false; }
                    mCurRankHistroyItemData = recordData;

                    // The new state is the opposite of the detail object's current state.
                    var isActive = !desc.mDetailObj.activeSelf;
                    desc.mDetailObj.SetActive2(isActive);
                    var recordTrans = desc.transform as RectTransform;
                    BtnStateController stateCtrl = desc.transform.GetComponent<BtnStateController>();
                    if (isActive)
                    {

                        //部队
                        var ridersCount = recordData.heros.Count;
                        int loopCount = ridersCount > 4 ? 4 : ridersCount;
                        // Same four-hero cap; SetHeroData runs once per hero and reads
                        // mCurRankHistroyItemData set above.
                        desc.mMultHeros.SetAndExeOnInit(loopCount, SetHeroData);

                        var multRecordTrans = desc.mMultHeros.gameObject.GetRectTransform();
                        // Forces layout now so the hero list's rect height is current when the row
                        // height is computed.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(multRecordTrans);

                        desc.BtnIcon.transform.rotation = Quaternion.Euler(Vector3.zero);
                        stateCtrl.SetState(BtnStateController.E_BtnState.PRESSED);
                        // Hero list height plus 188 and 10 plus the collapsed 88; a list 200 high
                        // gives 486.
                        float recordHeight = multRecordTrans.rect.height + 188 + 10 + 88;
                        recordTrans.sizeDelta = new Vector2(recordTrans.sizeDelta.x, recordHeight);
                    }
                    else
                    {
                        desc.BtnIcon.transform.rotation = Quaternion.Euler(180 * Vector3.right);
                        stateCtrl.SetState(BtnStateController.E_BtnState.NORMAL);
                        recordTrans.sizeDelta = new Vector2(recordTrans.sizeDelta.x, 88);
                    }

                    //战局数量:BattleCount
                    desc.mBattleIndexNote.SetTextById(63071);
                    //获胜局数:EarnCount
                    desc.mWinNote.SetTextById(63072);
                    //胜率:WinPercent
                    desc.mWinProcessNote.SetTextById(63074);
                    //最高连胜:ContinueWin
                    desc.LianShengNote.SetTextById(63073);
                    desc.HeroNote.SetTextById(63097);


                    // Stat texts are refreshed on both expand and collapse.
                    desc.mBttleIndex.SetText(recordData.played_rounds.ToString());
                    desc.mWinCount.SetText(recordData.won_rounds.ToString());
                    string str = string.Empty;
                    // Zero played rounds shows "0%" instead of dividing by zero.
                    if (recordData.played_rounds == 0)
                    {
                        str = "0%";
                    }
                    else
                    {
                        // Float division then truncation: 7 wins of 9 rounds gives 77.77, shown as
                        // "77%".
                        str = ((int)(100f * recordData.won_rounds / recordData.played_rounds)).ToString() + "%";
                    }
                    desc.mWinProcess.SetText(str);
                    desc.LianShengCount.SetText(recordData.top_win_streak.ToString());
                }
            }

            SetRecordItemsLayout();

            return true;
        }


        /// <summary>
        /// 英雄个人战绩
        /// </summary>
        private void SetHeroData(Transform trans, int index)
        {
            var desc = trans.GetComponent<SeasonRecordItemHeroDesc>();
            var heroStat = mCurRankHistroyItemData.heros[index];
            desc.HeroIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID(heroStat.id, 0); 

            desc.BattleCountNote.SetTextById(63071);
            desc.BattleCount.SetText(heroStat.played_rounds.ToString());

            desc.WinNote.SetTextById(63072);
            desc.WinCount.SetText(heroStat.won_rounds.ToString());
        }

        /// <summary>
        /// Stacks rows downward: each row's local y is minus the sum of the heights above it plus a
        /// 10 gap per row, and the container height is the absolute total. Two collapsed rows sit
        /// at 0 and -98, total -196, container height 196. Returns the negative total.
        /// </summary>
        private float SetRecordItemsLayout()
        {
            float recordTotaly = 0f;
            for (int i = 0; i < mListRecordItems.Count; i++)
            {
                var recordTrans = mListRecordItems[i];
                recordTrans.SetLocalPositionY(recordTotaly);
                var rectTrans = recordTrans as RectTransform;
                recordTotaly = recordTotaly - rectTrans.sizeDelta.y - 10;
            }

            mRecordZone.sizeDelta = new Vector2(mRecordZone.sizeDelta.x, Mathf.Abs(recordTotaly));

            return recordTotaly;
        }

        public void ShowSeasonRecord()
        {
            // OnHideRecordView is passed as the hide callback; state changes only if the container
            // is active after the call.
            UIPanelManager.ShowComponentGameObject(mRecordContainer, OnHideRecordView, null);

            if (mRecordContainer.activeSelf)
            {
                IsOpen = true;
                this.OnShow();
            }
        }

        /// <summary>
        /// Hides through the parent, the same route as the close button.
        /// </summary>
        private void OnHideRecordView()
        {
            this.mParentView.HideSeasonRecordView();
        }

        /// <summary>
        /// Clears IsOpen and hides the container directly, without going through the parent.
        /// </summary>
        public void CloseSeasonRecordView()
        {
            IsOpen = false;
            UIPanelManager.HideComponentGameObject(mRecordContainer);

            this.OnHide();
        }

        public void OnHide()
        {
        }

        /// <summary>
        /// Close button handler; the parent decides how the view is hidden.
        /// </summary>
        private bool Close(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            this.mParentView.HideSeasonRecordView();
            return true;
        }

        bool mDisposed = false;
        /// <summary>
        /// Only the first call does work, since mDisposed is set before cleanup starts.
        /// </summary>
        public virtual void Dispose()
        {
            if (!mDisposed)
            {
                this.mDisposed = true;
            }
            else
            {
                return;
            }

            this.RemoveEvents();

            for (int i = 0; i < mListRecordItems.Count; i++)
            {
                var recordTrans = mListRecordItems[i];
                if (null != recordTrans)
                {
                    BtnStateController stateCtrl = recordTrans.GetComponent<BtnStateController>();
                    if (null != stateCtrl)
                    {
                        stateCtrl.Dispose();
                    }

                    var recordDesc = recordTrans.GetComponent<SeasonRecordItemDesc>();
                    if (null != recordDesc)
                    {
                        // Removes the row button handlers added in InitRecordItemData.
                        UGUIClickHandler.Get(recordDesc.Btn).RemoveAllHandler(true);
                    }
                }
            }

            // Fields take the TryDispose results, and the parent and history are nulled, so the
            // instance keeps no UI references afterwards.
            mListRecordItems = mListRecordItems.TryDispose();
            mParentView = null;
            mRecordContainer = mRecordContainer.TryDispose();
            mBtnClose = mBtnClose.TryDispose();
            mRecordZone = mRecordZone.TryDispose();
            mNoRecordNote = mNoRecordNote.TryDispose();
            mMultRecord = mMultRecord.TryDispose();
            mCurRankHistroyItemData = mCurRankHistroyItemData.TryDispose();
            mDicRecordItemBtnToDesc = mDicRecordItemBtnToDesc.TryDispose();
            mDicRecordBtn2DtailDataIndex = mDicRecordBtn2DtailDataIndex.TryDispose();
            mRankHistory = null;
        }
    }

}
