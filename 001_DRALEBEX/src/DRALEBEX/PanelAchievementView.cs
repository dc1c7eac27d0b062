/*
 * Builds and drives the achievement screen: it groups achievement missions from the static mission
 * table into pages by ClassId and shows one page at a time in a recycled scroll list. Each item's
 * progress, buttons and rewards come from the player's server mission snapshot. OnShow must fetch
 * that snapshot before GetAllCanShowEvents and the red-dot check run, because both read
 * missionInfo.achievement_list. It must also compute the page count before building the page
 * buttons. Clicking a page button refilters, re-sorts and rebuilds the list. Clicking an item
 * button either sends a redeem request or opens the panel where the mission is done, and
 * UpdateView repeats the rebuild when called again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TBL;
using System.Linq;
using dataconfig;
using proto;
using X_Item = TBL.X_Item;
using X_Mission = TBL.X_Mission;
using X_Rank = TBL.X_Rank;

namespace DRALEBEX
{
    /// <summary>
    /// 成就界面
    /// </summary>
    public class PanelAchievementView : BasePanel
    {
        #region 内嵌类
        /// <summary>
        /// One page button: the page number it selects, its visual state controller and its
        /// GameObject, kept together so the click handler can map a clicked object back to a page.
        /// </summary>
        class BtnData : IDisposable
        {
            public int PageIndex;
            public BtnStateController1 StateController;
            public GameObject BtnObj;

            /// <summary>
            /// Guards Dispose so a second call does nothing.
            /// </summary>
            private bool mDisposed;

            public virtual void Dispose()
            {
                if (mDisposed)
                {
                    return;
                }

                mDisposed = true;

                // TryDispose results are assigned back to the fields so later reads see what the
                // helper returned rather than the disposed instances.
                this.StateController = this.StateController.TryDispose();
                this.BtnObj = this.BtnObj.TryDispose();
            }
        }

        /// <summary>
        /// Binding stored per item confirm button; taskId feeds the redeem request, and listIndex
        /// points into curPageEvent, so it is only meaningful until the next UpdatePage rebuilds
        /// that list.
        /// </summary>
        class EventBtnData
        {
            public int taskId;
            public int listIndex;
        }

        #endregion

        #region 字段

        private MultplyItem mMultBtnPage;
        private UIScroller mEventItemCreator;
        //当前页码Icons
        private List<int> mListPageIcons = new List<int>();
        //页码按钮数据
        private List<BtnData> mBtnDatas = new List<BtnData>();
        /// <summary>
        /// Each page button GameObject is recorded once here so RemoveEvents can unsubscribe
        /// ChangePage from all of them.
        /// </summary>
        private XList<GameObject> mBtnPages = new XList<GameObject>();

        /// <summary>
        /// Server-side mission state; positions found by IsStartedMission are indexes into its
        /// achievement_list, so the list must not change between the lookup and the read.
        /// </summary>
        private PbRoleMissionInfo missionInfo;

        //可显示的全部任务
        List<X_Mission.Data.Values> allAchievementEvents = new List<X_Mission.Data.Values>();
        //当前页展示的任务
        List<X_Mission.Data.Values> curPageEvent = new List<X_Mission.Data.Values>();
        //当前页需要展示的服务器任务
        List<PbRoleMission> curPageMission = new List<PbRoleMission>();

        //事件按钮与当前页面任务数据的映射
        XDictionary<GameObject, EventBtnData> mDicEventBtnObjToRewardId = new XDictionary<GameObject, EventBtnData>();

        /// <summary>
        /// Holds a page number compared directly with BtnData.PageIndex and with each mission's
        /// ClassId, so it is a class value, not a zero-based button index.
        /// </summary>
        private int mCurPageIndex;
        /// <summary>
        /// Number of distinct mission classes found by InitPageIcon, used as the page button count.
        /// </summary>
        private int mMaxPageIndex;

        //保存成就任务列表展示
        private List<Transform> mListEventItems = new List<Transform>();

        private bool mDisposed;

        /// <summary>
        /// Kept so OnDestroy and Dispose can close the reward popup opened by RedeemRewardSuc.
        /// </summary>
        private PanelGetgiftitems panelGetgiftitems;

        #endregion

        #region Unity&Init
        //初始化
        public override void Init()
        {
            // Both lookups return null if the child is missing, and InitPageBtns and UpdatePage
            // check for null before using them.
            mMultBtnPage = GetChildUIScript<MultplyItem>("BtnsHero/Container");
            mEventItemCreator = GetChildUIScript<UIScroller>("EventContainer/Animation");

            if (GameConfig.IsIphonex)
            {
                // Widens the list container by the notch offset on each side: with an offset of
                // 40, offsetMin.x moves 40 left and offsetMax.x 40 right, making it 80 units
                // wider.
                RectTransform trans = FindChild("EventContainer") as RectTransform;
                trans.offsetMin = new Vector2(trans.offsetMin.x - GameConfig.IphonexOffsetX, trans.offsetMin.y);
                trans.offsetMax = new Vector2(trans.offsetMax.x + GameConfig.IphonexOffsetX, trans.offsetMax.y);
            }

            InitAnimation();
        }

        public override int GetPanelID()
        {
            return (int)EPanelType.PANEL_ACHIEVEMENT;
        }

        /// <summary>
        /// Sets the prefab and attaches a top bar and a bottom button bar as affiliated panels, so
        /// they belong to this panel instead of being opened separately.
        /// </summary>
        public PanelAchievementView()
        {
            this.panelType = EPanelType.Content;
            SetPanelPrefabPath (UIPanelPrefabPathConfig.UI_PANEL_ACHIEVEMENT);

            {
                AffiliatedPanelParam param = new AffiliatedPanelParam();
                param.ModelId = (int)EModelID.TOPVIEW;
                param.PanelName = "PanelTopView";
                OpenTopViewParam topParam = UIPanelManager.GetTopViewParam(60003,
                    21,
                    0,
                    0,
                    null);
                // The top bar is parented to this panel; the maximum sibling value is passed so it
                // is not placed below this panel's own children.
                topParam.parentPanel = this;
                topParam.localUISibling = int.MaxValue;
                param.Params = topParam;
                AddAffiliatedPanel(param);
            }

            {
                AffiliatedPanelParam param = new AffiliatedPanelParam();
                param.ModelId = (int)EModelID.BOTTOMVIEW;
                param.PanelName = "PanelMainSceneBottomBtnsView";
                param.IntParam = 4;//表示常驻显示的底部Btn界面
                AddAffiliatedPanel(param);
            }
        }

        /// <summary>
        /// Registers three entrance animations that OnShow plays and OnHide stops; the slide target
        /// for the left buttons is shifted by the notch offset so it matches the layout adjusted in
        /// Init.
        /// </summary>
        void InitAnimation()
        {
            Vector3 pos = Vector3.zero;
            if (GameConfig.IsIphonex)
            {
                pos = new Vector3(GameConfig.IphonexOffsetX, 0, 0);
            }
            //左侧按钮动画
            UIPanelAnimationPrama leftBtnTrans = new UIPanelAnimationPrama();
            leftBtnTrans.Obj = FindChildObj("BtnsHero").transform;
            leftBtnTrans.TRANSPOSITION = true;
            // The left button column slides in from x = -278 to its resting position over 0.4 s,
            // while its container fades from 0 to 1 over 0.1 s, starting 0.2 s in.
            leftBtnTrans.TransStartPos = new Vector3(-278, 0, 0);
            leftBtnTrans.TransEndPos = pos;
            leftBtnTrans.TransCostTime = 0.4f;

            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, leftBtnTrans);
            //左侧按钮透明动作
            UIPanelAnimationPrama leftBtnAlpha = new UIPanelAnimationPrama();
            leftBtnAlpha.Obj = FindChildObj("BtnsHero/Container").transform;
            leftBtnAlpha.ALPHA = true;
            leftBtnAlpha.StartAlpha = 0f;
            leftBtnAlpha.EndAlpha = 1f;
            leftBtnAlpha.AlphaCostTime = 0.1f;
            leftBtnAlpha.AlphaDelayTime = 0.2f;

            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, leftBtnAlpha);
            //右侧任务项动画
            UIPanelAnimationPrama btnTransform = new UIPanelAnimationPrama();
            Transform objItems = FindChildObj("EventContainer/Animation").transform;
            btnTransform.Obj = objItems;
            btnTransform.TRANSPOSITION = true;
            Vector3 pos1 = objItems.GetAnchoridPosition();
            // The list starts 200 units below its current anchored position and rises back to it
            // while fading in over 0.4 s; the end position is read before any animation runs, so
            // it is the layout position.
            btnTransform.TransStartPos = new Vector3(pos1.x, pos1.y - 200, pos1.z);
            btnTransform.TransEndPos = pos1;
            btnTransform.TransCostTime = 0.4f;
            //右侧任务项透明动作
            btnTransform.ALPHA = true;
            btnTransform.StartAlpha = 0f;
            btnTransform.EndAlpha = 1f;
            btnTransform.AlphaCostTime = 0.4f;

            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, btnTransform);
        }

        //初始化页面按钮ICON
        private void InitPageIcon()
        {
            // Collects the distinct ClassId values of missions whose id is at least 200000
            // (integer division id / 200000 >= 1), in table order, e.g. ids 200001 and 200002 with
            // the same ClassId count once; the count becomes the page button count.
            mListPageIcons.Clear();
            for (int i = 0; i < X_Mission.Data.list.Count; i++)
            {
                X_Mission.Data.Values data = X_Mission.Data.list[i];
                if (data.id / 200000 >= 1 && !mListPageIcons.Contains(data.ClassId))
                {
                    mListPageIcons.Add(data.ClassId);
                }
            }

            mMaxPageIndex = mListPageIcons.Count;
        }
        //事件处理
        public override void InitEvent()
        {

        }
        //开启时被调用
        public override void OnShow()
        {
            // Restores the page passed by the opener, if any; otherwise mCurPageIndex keeps its
            // value, which ResetData sets to 1 on hide.
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            if (m_params.Length > 0)
            {
                mCurPageIndex = (int)m_params[0];
            }

            // The snapshot is taken first because everything that follows reads it: the visibility
            // check, sorting, item binding and red dots.
            missionInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMissionInfo;
            InitPageIcon();
            InitPageBtns();
            //获取可显示的所有成就任务
            GetAllCanShowEvents();
            //Page
            UpdatePage();

            // Runs after GetAllCanShowEvents because CanReceiveReward only looks at missions
            // already in allAchievementEvents.
            UpdateBtnsRedPointer();
        }

        //获取可显示的所有成就任务
        void GetAllCanShowEvents()
        {
            // Keeps missions whose id falls in the achievement band (id / 200000 equals the
            // achievement mission type, e.g. 412345 / 200000 = 2) and that pass CanShowMission, so
            // the list is rebuilt from scratch on every call.
            allAchievementEvents.Clear();
            foreach (X_Mission.Data.Values data in X_Mission.Data.list)
            {
                if ((data.id / 200000 == (int)EMissionType.E_MISSION_ACHIEVEMENT) && CanShowMission(data.id))
                {
                    allAchievementEvents.Add(data);
                }
            }
        }

        //获取成就排序权重
        private int GetTaskOrder(X_Mission.Data.Values item)
        {
            // Maps a mission to a sort rank: 1 claimable, 2 started but not claimable, 3 not
            // started, 4 already redeemed, so ascending sort puts rewards waiting to be collected
            // at the top and finished ones at the bottom.
            int order = -1;

            int index = -1;
            if (IsStartedMission(item.id, ref index))
            {
                PbRoleMission mission = missionInfo.achievement_list[index];
                if (mission.state == (uint)PbRoleMission.State.MissionStat_RedeemedReward)
                {
                    //已领取
                    order = 4;
                }
                else if (mission.state == (uint)PbRoleMission.State.MissionStat_Accomplished)
                {
                    //已完成
                    order = 1;
                }
                else
                {
                    //未完成
                    order = 2;
                }
            }
            else
            {
                //未开启
                order = 3;
            }

            return order;
        }

        //当前任务是否可显示
        private bool CanShowMission(int missionId)
        {
            // A mission is shown only if it exists in the table, its front mission (if any) has
            // been redeemed, and it has not itself been redeemed while a follow-up exists.
            // Example: B has FrontId A; until A is redeemed only A shows, and after that only B
            // shows.
            X_Mission.Data.Values item = null;
            if (X_Mission.Data.map.TryGetValue(missionId, out item))
            {
                //上一个任务
                PbRoleMission preMission = null;
                PbRoleMission curMission = null;
                // One pass over the server list finds both the front mission and this mission's
                // own server entry; if an id appears more than once, the later entry wins.
                for (int i = 0; i < missionInfo.achievement_list.Count; i++)
                {
                    PbRoleMission mission = missionInfo.achievement_list[i];
                    if (mission != null)
                    {
                        if ((item.FrontId > 0) && (item.FrontId == mission.id))
                        {
                            preMission = mission;
                        }

                        if (missionId == mission.id)
                        {
                            curMission = mission;
                        }
                    }
                }

                return CheckConditionByFrontMission(preMission, item.FrontId)
                    && CheckConditionByNextMission(curMission);
            }
            return false;
        }

        //检查前置任务是否符合显示条件
        private bool CheckConditionByFrontMission(PbRoleMission preMission, int frontId)
        {
            //如果上一个任务不为空，且已领取，则下一个任务需要显示
            //如果上一个任务为空，但是我有前置任务id(表示上一个任务未开启)，则下一个任务不显示
            //如果没有前置任务，且当前任务为空(玩家没开始过)，则下一个任务显示
            bool isUnlocked = false;
            // A FrontId of zero or less means no prerequisite, so the mission is unlocked;
            // otherwise the prerequisite must be present on the server and in the redeemed state.
            if (frontId > 0)
            {
                if (preMission != null)
                {
                    isUnlocked = (preMission.state == (uint)PbRoleMission.State.MissionStat_RedeemedReward);
                }
                else
                {
                    isUnlocked = false;
                }
            }
            else
            {
                isUnlocked = true;
            }
            return isUnlocked;
        }

        //检测后续任务是否符合显示条件
        private bool CheckConditionByNextMission(PbRoleMission curMission)
        {
            //如果当前任务不为空，且已领取，且它的后续任务不为空，则不应该显示当前任务
            bool unshown = true;
            // A redeemed mission is hidden if any table row names it as FrontId, leaving its
            // successor to take its place; a redeemed mission at the end of a chain stays visible.
            if (curMission != null && curMission.state == (uint)PbRoleMission.State.MissionStat_RedeemedReward)
            {
                for (int i = 0; i < X_Mission.Data.list.Count; i++)
                {
                    X_Mission.Data.Values data = X_Mission.Data.list[i];
                    if (data != null && (data.FrontId == curMission.id))
                    {
                        unshown = false;
                    }
                }
            }
            return unshown;
        }

        //初始化页码按钮
        private void InitPageBtns()
        {
            // Clears the button data and lets the MultplyItem build mMaxPageIndex buttons, passing
            // the per-button overload as its callback so each button adds its BtnData.
            mBtnDatas.Clear();
            if (null != mMultBtnPage)
            {
                mMultBtnPage.SetAndExeOnInit(mMaxPageIndex, InitPageBtns);
            }

            // Highlights the button whose page equals mCurPageIndex; if none matches, all buttons
            // are left as they are.
            for (int i = 0; i < mBtnDatas.Count; i++)
            {
                BtnData data = mBtnDatas[i];
                if (data.PageIndex == mCurPageIndex)
                {
                    GameObject go = data.BtnObj;
                    UpdatePageBtnsState(go);
                    break;
                }
            }
        }

        //初始化成就页码按钮
        private void InitPageBtns(Transform trans, int index)
        {
            // Buttons without a UIDescInfo get no data or click handler, so they can never be
            // selected.
            UIDescInfo desc = trans.GetComponent<UIDescInfo>();
            if (null != desc)
            {
                if (!mBtnPages.Contains(trans.gameObject))
                {
                    mBtnPages.Add(trans.gameObject);
                }
                // The label uses string id index + 60008, e.g. the third button (index 2) shows
                // string 60010.
                int nameId = index + 60008;
                desc.Name.text = nameId.GetStringById();

                BtnStateController1 stateController = trans.GetComponent<BtnStateController1>();
                BtnData data = new BtnData();
                data.BtnObj = trans.gameObject;

                // Button positions map to pages 1, 3, 2, 4, ... : index 0 gives page 1, index 1
                // gives page 3, index 2 gives page 2, and later indexes give index + 1, swapping
                // the second and third pages.
                data.PageIndex = index + 1;
                //对里程碑和成就排序做出调整
                if (index == 1)
                {
                    data.PageIndex = index + 2;
                }
                else if (index == 2)
                {
                    data.PageIndex = index;
                }

                data.StateController = stateController;

                mBtnDatas.Add(data);

                //Btn回调
                //数据更新到这个界面后调用
                UGUIClickHandler.Get(trans).RemoveAllHandler();
                UGUIClickHandler.Get(trans).onPointerClick += ChangePage;
            }
        }

        //设置按钮红点信息
        private void SetBtnRedPointer(GameObject trans, int pageIndex)
        {
            // Shows the button's active tag only when CanReceiveReward finds a claimable mission
            // of that page's class; buttons without the tag are skipped.
            UIDescInfo desc = trans.GetComponent<UIDescInfo>();
            if (null != desc && null != desc.ActiveTag)
            {
                desc.ActiveTag.SetActive2(CanReceiveReward(pageIndex));
            }
        }

        //切换页
        private bool ChangePage(GameObject obj, PointerEventData data)
        {
            // Finds the BtnData of the clicked object; the page is refreshed even if it is already
            // current, so a second click rebuilds the list from current data.
            int curPageIndex = -1;
            for (int i = 0; i < mBtnDatas.Count; i++)
            {
                BtnData pageData = mBtnDatas[i];
                if (pageData != null && pageData.BtnObj == obj)
                {
                    curPageIndex = pageData.PageIndex;
                    if (curPageIndex != mCurPageIndex)
                    {
                        mCurPageIndex = curPageIndex;
                    }
                    //更新当前页码按钮状态
                    UpdatePageBtnsState(obj);
                    //Page
                    UpdatePage();

                    break;
                }
            }
            return true;
        }

        //更改页码按钮状态
        private void UpdatePageBtnsState(GameObject obj)
        {
            // Exactly the clicked button is set to PRESSED and every other one to NORMAL, so only
            // one page ever looks selected.
            for (int i = 0; i < mBtnDatas.Count; i++)
            {
                BtnData pageData = mBtnDatas[i];
                if (pageData != null)
                {
                    if (pageData.BtnObj == obj)
                    {
                        pageData.StateController.SetState(BtnStateController1.E_BtnState.PRESSED);
                    }
                    else
                    {
                        pageData.StateController.SetState(BtnStateController1.E_BtnState.NORMAL);
                    }
                }
            }
        }

        //更新页面
        private void UpdatePage()
        {
            // Filters the visible missions by ClassId equal to the current page, then sorts them
            // before the scroll list is built, because InitEventItem reads curPageEvent by
            // position.
            curPageEvent.Clear();
            foreach (X_Mission.Data.Values data in allAchievementEvents)
            {
                if (data.ClassId == mCurPageIndex)
                {
                    curPageEvent.Add(data);
                }
            }

            SortAchievementTasks();

            mListEventItems.Clear();
            //重新构造任务列表
            if (null != mEventItemCreator)
            {
                // Rebuilds the scroll list with one entry per mission on this page; InitEventItem
                // is called back with each item and its index into curPageEvent.
                mEventItemCreator.CreateScroll(curPageEvent.Count, 10, InitEventItem);
            }
        }

        /// <summary>
        /// 初始化成就条目加载
        /// </summary>
        /// <param name="transItem"></param>
        /// <param name="index"></param>
        void InitEventItem(UIScrollIndex transItem, int index)
        {
            // Binds one recycled list item to curPageEvent[index]: icon, frame, title,
            // description, rewards, and the button state for started or unstarted missions.
            Transform item = transItem.transform;
            PanelDailyEventDesc desc = item.GetComponent<PanelDailyEventDesc>();
            X_Mission.Data.Values data = curPageEvent[index];
            if (null != desc && data != null)
            {
                desc.Icon.sprite = UIGlobalFunction.Instance.GetDailyEventIcon(data.icon);
                desc.FrameTag.sprite = UIGlobalFunction.Instance.GetAchievementEventIconFrame(data.event_stage);
                if (!mListEventItems.Contains(item.transform))
                {
                    mListEventItems.Add(item.transform);
                }

                EventBtnData btnData = new EventBtnData();
                btnData.taskId = data.id;
                btnData.listIndex = index;

                // Keyed by the item's confirm button; the assignment below overwrites any entry
                // left from a previous binding, so a reused item's click resolves to the mission
                // it now shows.
                if (!mDicEventBtnObjToRewardId.ContainsKey(desc.BtnOk))
                {
                    mDicEventBtnObjToRewardId.Add(desc.BtnOk, btnData);
                }

                mDicEventBtnObjToRewardId[desc.BtnOk] = btnData;

                desc.HeadTitle.SetTextById(data.HeadTitle);
                SetMissionDesc(data, desc.SubTitle);
                //奖励
                ShowAwards(desc.Awards, data.reward_id, data.reward_cnt);
                // Any glow effect from an earlier binding is stopped first, because only the
                // accomplished state in SetEventItemBtnState creates it again.
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(desc.BtnOk.transform, eUIEffectType.BtnLiuguangEffect);

                // Must start at -1, since IsStartedMission reports success by checking whether
                // this index was moved to a valid position.
                int missionIndex = -1;
                if (IsStartedMission(data.id, ref missionIndex))
                {
                    PbRoleMission mission = missionInfo.achievement_list[missionIndex];
                    SetStartedMissionData(desc, item.transform, mission, data);
                }
                else
                {
                    SetUnStartedMissionData(desc, item.transform, data);
                }

            }
        }
        /// <summary>
        /// 设置任务描述
        /// </summary>
        private void SetMissionDesc(X_Mission.Data.Values data, Text descText)
        {
            // Registers a listener that recomputes the text on every language change and also runs
            // it once now, so the description always follows the current language.
            if (null != descText)
            {
                descText.AddLansChangeListenerAndInvoke((text) =>
                {
                    string originalText = data.subtitle.GetStringById();
                    int maxProgress = data.max_progress;
                    string newString = maxProgress.ToString();
                    // Subtitles containing "{0}~" take a division name instead of a number when
                    // rank data exists for max_progress; the "~" is removed so string.Format fills
                    // the plain "{0}". Otherwise "{0}" becomes the number, e.g. max_progress 10
                    // gives "10".
                    int inndex = originalText.IndexOf("{0}~");
                    if (inndex >= 0)
                    {
                        X_Rank.Data.Values valuse;
                        bool isDiff = data.event_param == 0 ? false : true;
                        valuse = UIGlobalFunction.Instance.GetRankData(maxProgress);
                        if (valuse != null)
                        {
                            string iconName = UIGlobalFunction.Instance.GetDivitionName(maxProgress);
                            newString = iconName;
                        }
                        //UI显示设置替换掉
                        originalText = originalText.Replace("{0}~", "{0}");
                    }
                    originalText = string.Format(originalText, newString);
                    text.SetText(originalText);
                });
            }
        }

        /// <summary>
        /// 显示任务奖励
        /// </summary>
        /// <param name="awardList"></param>
        /// <param name="idList"></param>
        private void ShowAwards(List<PanelDailyEventDesc.AwardItem> awardList, int[] idList, int[] countList)
        {
            int itemId = 0;
            X_Item.Data.Values itemData = null;
            // Fills at most as many slots as both the id list and the award slots allow; slots
            // beyond the id list keep their previous state.
            for (int i = 0; i < idList.Length && i < awardList.Count; i++)
            {
                itemId = idList[i];
                // An id missing from the item table hides its slot instead of showing an empty
                // icon.
                if (X_Item.Data.map.TryGetValue(itemId, out itemData))
                {
                    awardList[i].Item.SetActive2(true);
                    if (awardList.Count > i)
                    {
                        Image icon = awardList[i].Icon;
                        icon.sprite = UIGlobalFunction.Instance.GetIconByItemId(itemData.id);
                        // The count is shown as "x " plus the configured amount, e.g. a count of 3
                        // reads "x 3".
                        awardList[i].Count.SetText("x " + countList[i].ToString());

                        //点击显示Tips
                        StateEnum.SmallTipsPanelParam tipsParam = new StateEnum.SmallTipsPanelParam()
                        {
                            obj = icon.gameObject,
                            ItemId = itemId,
                            IconSprite = icon.sprite,
                        };
                        // Attaches a tip to the icon that shows this item's details when clicked.
                        UIGlobalFunction.Instance.RegistShowSamllTipHandler(tipsParam);
                    }
                }
                else
                {
                    awardList[i].Item.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// 设置进度中任务的更新
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="tran"></param>
        /// <param name="mission"></param>
        /// <param name="eventData"></param>
        private void SetStartedMissionData(PanelDailyEventDesc desc, Transform tran, PbRoleMission mission, X_Mission.Data.Values eventData)
        {
            // Progress display comes from the server state; the click handler is replaced so a
            // recycled item never keeps the action of the mission it showed before.
            SetEventItemBtnState(desc, mission, tran, eventData);

            //点击领取任务
            UGUIClickHandler.Get(desc.BtnOk).RemoveAllHandler(false);
            // Started missions always get the redeem handler, so clicking sends a redeem request
            // for the mapped task id.
            UGUIClickHandler.Get(desc.BtnOk).onPointerClick += RedeemEventAward;
        }

        /// <summary>
        /// 设置未开始任务数据
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="tran"></param>
        /// <param name="eventData"></param>
        private void SetUnStartedMissionData(PanelDailyEventDesc desc, Transform tran, X_Mission.Data.Values eventData)
        {
            // Unstarted missions are drawn with no server data, and the jump handler is attached
            // only if the confirm button is still active after that.
            SetEventItemBtnState(desc, null, tran, eventData);

            //跳转到任务界面
            UGUIClickHandler.Get(desc.BtnOk).RemoveAllHandler();
            if (desc.BtnOk.activeSelf)
            {
                UGUIClickHandler.Get(desc.BtnOk).onPointerClick += GoToFinishTask;
            }
        }

        /// <summary>
        /// 任务是否已开启
        /// </summary>
        /// <param name="missionId"></param>
        /// <param name="missionIndex"></param>
        /// <returns></returns>
        private bool IsStartedMission(int missionId, ref int missionIndex)
        {
            // Scans the whole list and keeps the last matching position; missionIndex is only
            // written on a match, so the caller's -1 signals "not started".
            for (int i = 0; i < missionInfo.achievement_list.Count; i++)
            {
                PbRoleMission mission = missionInfo.achievement_list[i];
                if (mission != null && mission.id == missionId)
                {
                    missionIndex = i;
                }
            }

            return missionIndex >= 0;
        }

        /// <summary>
        /// 设置任务按钮状态
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="mission"></param>
        /// <param name="tran"></param>
        /// <param name="eventData"></param>
        private void SetEventItemBtnState(PanelDailyEventDesc desc, PbRoleMission mission, Transform tran, X_Mission.Data.Values eventData)
        {
            // Starts from a default layout (finished note, progress text, button shown if the
            // mission names a target panel, slider hidden), then each branch overrides only the
            // parts that state needs.
            if (null == desc || eventData == null)
            {
                return;
            }
            desc.FinishedNote.gameObject.SetActive2(true);
            desc.BtnOk.SetActive2(eventData.EventPanelId > 0);
            desc.ProgressNote.gameObject.SetActive2(true);
            desc.ActivityTag.SetActive2(false);
            desc.Slider.gameObject.SetActive2(false);
            if (null != desc.ItemStateController)
            {
                desc.ItemStateController.SetState(BtnStateController.E_BtnState.NORMAL);
            }
            if (mission == null)
            {
                //未开始
                string progress = "0" + "/" + eventData.max_progress;
                desc.ProgressNote.SetText(progress);
                desc.FinishedNote.gameObject.SetActive2(false);
                desc.BtnOk.SetActive2(false);
                desc.Slider.gameObject.SetActive2(true);
                desc.Slider.value = 0;
            }
            else
            {
                string progress = mission.progress + "/" + eventData.max_progress;
                desc.ProgressNote.SetText(progress);
                if (mission.state == (uint)PbRoleMission.State.MissionStat_Running)
                {
                    //进度中
                    desc.BtnOk.SetActive2(false);
                    desc.FinishedNote.gameObject.SetActive2(false);
                    // Slider fill is progress over max, e.g. 3 of 10 gives 0.3.
                    float distance = (float)mission.progress / (eventData.max_progress);
                    //设置进度条
                    desc.Slider.gameObject.SetActive2(true);
                    desc.Slider.value = distance;
                }
                else if (mission.state == (uint)PbRoleMission.State.MissionStat_Accomplished)
                {
                    //已完成
                    if (null != desc.ItemStateController)
                    {
                        desc.ItemStateController.SetState(BtnStateController.E_BtnState.PRESSED);
                    }
                    desc.FinishedNote.gameObject.SetActive2(false);
                    desc.ProgressNote.gameObject.SetActive2(false);
                    desc.BtnOkTip.SetTextById(60006);
                    desc.ActivityTag.SetActive2(true);
                    desc.BtnOk.SetActive2(true);

                    //完成按钮光效
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BtnLiuguangEffect, desc.BtnOk.transform, new Vector3(13f, 2f, 0f), new Vector3(34f, 10f, 1));
                }
                else if (mission.state == (uint)PbRoleMission.State.MissionStat_RedeemedReward)
                {
                    //已领取 
                    desc.FinishedNote.SetTextById(60004);
                    // Redeemed: the finished note is moved to y = 0, presumably to take the space
                    // freed by the hidden progress text and button.
                    desc.FinishedNote.transform.SetAnchoridPositionY(0);

                    desc.BtnOk.SetActive2(false);
                    desc.ProgressNote.gameObject.SetActive2(false);
                }
            }
        }
        #endregion

        #region Click
        /// <summary>
        /// 发送领取成就任务的请求
        /// </summary>
        private bool RedeemEventAward(GameObject obj, PointerEventData data)
        {
            // Sends only the mission config id; nothing changes locally here, and the list updates
            // only when UpdateView runs again.
            MissionRedeemRewardReq req = new MissionRedeemRewardReq();
            req.mission_conf_id = (uint)mDicEventBtnObjToRewardId[obj].taskId;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MISSION_REDEEM_REWARD_REQ, req);
            return true;
        }

        /// <summary>
        /// 跳转完成任务处理
        /// </summary>
        private bool GoToFinishTask(GameObject obj, PointerEventData data)
        {
            if (mDicEventBtnObjToRewardId.ContainsKey(obj))
            {
                // listIndex is the position stored when the item was bound, so it resolves
                // correctly only while curPageEvent is unchanged since that binding.
                X_Mission.Data.Values desc = curPageEvent[mDicEventBtnObjToRewardId[obj].listIndex];
                Func<bool> overDelegate = null;
                // For the recharge mall panel, IsRuneGuideOver is passed as a gate callback to
                // OpenPanelByID; every other target is opened with no callback.
                if (desc.EventPanelId == (int)EPanelType.PANEL_MALL_RECHARGE)
                {
                    overDelegate = IsRuneGuideOver;
                }
                UIPanelManager.OpenPanelByID(desc.EventPanelId, overDelegate);
            }

            return true;
        }

        private bool IsRuneGuideOver()
        {
            // Returns true only when the player's purchase count for mall item 1000 equals that
            // item's buy limit; otherwise it shows tip 100001 and returns false, including when
            // the item is not found.
            bool isOk = false;
            int receiveNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetLimitGoodsNum(1000);
            x_mall_conf data = UIGlobalFunction.Instance.GetMallItemById(1000);
            if (data != null)
            {
                isOk = (data.buy_limit_num == receiveNum);
            }
            if (!isOk)
            {
                UIPanelManager.ShowTipsWithText(100001.GetStringById());
            }
            return isOk;
        }
        #endregion

        //领取成功与任务刷新
        public void RedeemRewardSuc(int missionID, List<PbItem> rewards)
        {
            if (rewards != null)
            {
                string rewardTitle = 43.GetStringById();// "获得奖励";
                List<ItemdataInfo> tempdataInfos = new List<ItemdataInfo>();

                // The shared reward list is cleared and refilled before the popup is created,
                // because the popup is given only the mission id; entries with a count of 0 are
                // skipped.
                TreasureBoxDatas.Instance.mItemdataInfo.Clear();

                for (int index = 0, count = rewards.Count; index < count; ++index)
                {
                    PbItem item = rewards[index];
                    if (item.count == 0)
                        continue;
                    ItemdataInfo data = new ItemdataInfo();
                    data.ItemId = item.id;
                    data.ItemCnt = item.count;
                    TreasureBoxDatas.Instance.mItemdataInfo.Add(data);
                }
                string getEquipIconPath = 280.GetStringById();

                // A new popup is created on each call, and the reference is kept so teardown can
                // close it.
                panelGetgiftitems = new PanelGetgiftitems();
                panelGetgiftitems.ShowAllItem(missionID);
            }
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        public void UpdateView()
        {
            // Refetches the server snapshot; if it is null the list is left as it was, but red
            // dots still update and then all turn off because CanReceiveReward returns false.
            missionInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMissionInfo;
            if (missionInfo != null)
            {
                GetAllCanShowEvents();
                //Page
                UpdatePage();
            }

            //红点
            UpdateBtnsRedPointer();
        }

        /// <summary>
        /// 成就任务排序
        /// </summary>
        private void SortAchievementTasks()
        {
            this.curPageEvent.Sort(SortTaskItems);
        }

        /// <summary>
        /// 成就任务排序
        /// </summary>
        /// <param name="item1"></param>
        /// <param name="item2"></param>
        /// <returns></returns>
        private int SortTaskItems(X_Mission.Data.Values item1, X_Mission.Data.Values item2)
        {
            // Ranks first, then id as tie-breaker, e.g. an accomplished id 10 (rank 1) against a
            // redeemed id 5 (rank 4) gives 1 - 4 = -3, so id 10 sorts first. Each comparison
            // rescans the server list through GetTaskOrder.
            int order1 = GetTaskOrder(item1);
            int order2 = GetTaskOrder(item2);
            if (order1 != order2)
            {
                return order1 - order2;
            }
            else
            {
                return item1.id - item2.id;
            }
        }

        /// <summary>
        /// 更新按钮红点信息
        /// </summary>
        private void UpdateBtnsRedPointer()
        {
            // Recomputes every page button's red dot from the current allAchievementEvents and
            // missionInfo.
            for (int i = 0; i < mBtnDatas.Count; i++)
            {
                BtnData data = mBtnDatas[i];
                if (data != null)
                {
                    SetBtnRedPointer(data.BtnObj, data.PageIndex);
                }
            }
        }

        /// <summary>
        /// 当前页是否有任务可以领取
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        private bool CanReceiveReward(int pageIndex)
        {
            // A page has a claimable reward when some accomplished server mission is also in the
            // visible list with that page's ClassId; a mission hidden by CanShowMission never
            // lights a dot.
            if (missionInfo == null)
            {
                return false;
            }
            for (int i = 0; i < missionInfo.achievement_list.Count; i++)
            {
                PbRoleMission mission = missionInfo.achievement_list[i];
                if (mission.state == (uint)PbRoleMission.State.MissionStat_Accomplished)
                {
                    for (int j = 0; j < allAchievementEvents.Count; j++)
                    {
                        if (allAchievementEvents[j].id == mission.id &&
                            allAchievementEvents[j].ClassId == pageIndex)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 返回
        /// </summary>
        public override void OnBack()
        {
            // Returning to this panel repeats the full OnShow rebuild, so data changed elsewhere
            // is picked up.
            OnShow();
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public override void OnDestroy()
        {
            // Clears the handlers of every mapped mission button before the references are
            // dropped.
            List<KeyValuePair<GameObject, EventBtnData>> allBtns = mDicEventBtnObjToRewardId.GetList();
            for (int i = 0; i < allBtns.Count; i++)
            {
                KeyValuePair<GameObject, EventBtnData> pair = allBtns[i];
                if (null != pair.Key)
                {
                    UGUIClickHandler.Get(pair.Key).RemoveAllHandler();
                }
            }

            // Only the state controllers are disposed here; the BtnData wrappers themselves are
            // released when the list reference is cleared below.
            for (int i = 0; i < mBtnDatas.Count; i++)
            {
                BtnData data = mBtnDatas[i];
                if (data != null && null != data.StateController)
                {
                    data.StateController.Dispose();
                }
            }

            mMultBtnPage = null;
            mEventItemCreator = null;

            mListPageIcons = null;
            mBtnDatas = null;
            allAchievementEvents = null;
            curPageEvent = null;
            curPageMission = null;
            missionInfo = null;
            if (panelGetgiftitems != null)
            {
                panelGetgiftitems.OnDestory();
                panelGetgiftitems = null;
            }
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        public override void OnHide()
        {
            // ResetData runs here, so the next OnShow starts on page 1 unless the opener passes a
            // page, and it rebuilds the button-to-mission map from scratch.
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            ResetData();
            List<KeyValuePair<GameObject, EventBtnData>> allBtns = mDicEventBtnObjToRewardId.GetList();
            for (int i = 0; i < allBtns.Count; i++)
            {
                KeyValuePair<GameObject, EventBtnData> pair = allBtns[i];
                if (null != pair.Key)
                {
                    SimpleSingleton<UIEffectManager>.Instance.StopEffect(pair.Key.transform, eUIEffectType.BtnLiuguangEffect);
                }
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void ResetData()
        {
            // Page 1 is the default page for the next open without parameters.
            mCurPageIndex = 1;

            allAchievementEvents.Clear();
            curPageEvent.Clear();
            curPageMission.Clear();
            mDicEventBtnObjToRewardId.Clear();
        }


        public override void Update() { }

        /// <summary>
        /// 删除事件
        /// </summary>
        private void RemoveEvents()
        {
            // Unsubscribes exactly the delegates this class added (page switching, redeem and
            // jump), leaving any other handlers on those objects untouched.
            for (int i = 0; i < mBtnPages.Count; i++)
            {
                GameObject obj = mBtnPages[i];
                if (null != obj)
                {
                    //Btn回调
                    //数据更新到这个界面后调用
                    UGUIClickHandler.Get(obj).onPointerClick -= ChangePage;
                }
            }
            List<KeyValuePair<GameObject, EventBtnData>> allBtns = mDicEventBtnObjToRewardId.GetList();
            for (int i = 0; i < allBtns.Count; i++)
            {
                KeyValuePair<GameObject, EventBtnData> pair = allBtns[i];
                if (null != pair.Key)
                {
                    UGUIClickHandler.Get(pair.Key).onPointerClick -= RedeemEventAward;
                    UGUIClickHandler.Get(pair.Key).onPointerClick -= GoToFinishTask;
                }
            }
        }

        public override void Dispose()
        {
            // Later calls return at once, so teardown runs only once.
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            base.Dispose();

            // RemoveEvents runs before the mapping and button lists are disposed, because it reads
            // them to find the objects to unsubscribe.
            this.RemoveEvents();
            this.mMultBtnPage = this.mMultBtnPage.TryDispose();
            this.mEventItemCreator = this.mEventItemCreator.TryDispose();
            this.mListPageIcons = this.mListPageIcons.TryDispose();
            this.mBtnDatas = this.mBtnDatas.TryDispose();
            this.allAchievementEvents = null;
            this.curPageEvent = null;
            this.curPageMission = this.curPageMission.TryDispose();
            this.missionInfo = this.missionInfo.TryDispose();
            this.panelGetgiftitems = this.panelGetgiftitems.TryDispose();
            this.mDicEventBtnObjToRewardId = this.mDicEventBtnObjToRewardId.TryDispose();
            this.mListEventItems = this.mListEventItems.TryDispose();
        }
    }
}
