/*
 * Lists the match servers from global data, lets the player pick one and sends that choice to the
 * server. Update takes the shared server list, moves the recommended entry to the front and has
 * the item creator call InitServerItem for each row. InitServerItem fills lookup tables from each
 * row to its state controller and zone id, and from each IP to its network icon. SelectServer uses
 * these tables to highlight a row and remember its zone id, which ClickBtnOk sends. While the ping
 * timer handler is registered, UpdateServerState refreshes the icons each second, and the first
 * time any ping is known it re-sorts the list by ping and rebuilds the rows.
 */
using DRALEBEX;
using proto;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    public class PanelSelectMatchServerView : DRALEBEX.BasePanelAdapter
    {
        private Text mTitle;
        private Text mBtnTip;
        private MultplyItem mServersItemCreater;
        private GameObject mBtnOk;
        private GameObject mRecommendgTag;
        /// <summary>
        /// Keyed by IP only, so servers that share an IP map to the icon of whichever row was bound
        /// last.
        /// </summary>
        private XDictionary<string, Image> mIp2ItemIcon = new XDictionary<string, Image>();
        private XDictionary<GameObject, BtnStateController> mBtn2StateController = new XDictionary<GameObject, BtnStateController>();
        private XDictionary<GameObject, uint> mItem2ZoneId = new XDictionary<GameObject, uint>();
        /// <summary>
        /// Zero means no server is chosen yet, and ClickBtnOk refuses to send in that state.
        /// </summary>
        private uint mCurServerZoneId = 0;
        private List<StateEnum.MatchServerData> mMatchServers;
        /// <summary>
        /// Set after the one-time ping sort, so later pings only refresh icons.
        /// </summary>
        private bool mSortedServers = false;
        private BtnStateController mCurSelectedStater = null;
        private Func<float, bool> mOnUpdateDate = null;
        /// <summary>
        /// Seconds accumulated since the last one-second ping refresh.
        /// </summary>
        private float timerHelper = 0;

        public PanelSelectMatchServerView()
        {
            panelType = EPanelType.Content;
            isRoot = true;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SELECT_MATCH_SERVER);
        }

        public override void Init()
        {
            mTitle = m_go.GetChildUIScript<Text>("Bg/root/Title");
            mServersItemCreater = m_go.GetChildUIScript<MultplyItem>("Bg/Servers");
            mBtnOk = m_go.FindChildObj("Bg/BtnOK");
            mRecommendgTag = m_go.FindChildObj("Bg/RecommendgTag");

            mBtnTip = m_go.GetChildUIScript<Text>("Bg/BtnOK/Text");

            mTitle.SetTextById(2059);
            mBtnTip.SetTextById(11010);

            var tag_text = mRecommendgTag.GetChildUIScript<Text>("Text");
            tag_text.SetTextById(11002);

            var btnTagRect = mRecommendgTag.GetRectTransform();
            // The tag is at least 160 wide; above that it is the text width plus 10. For example,
            // a text width of 120 gives 160 and a width of 200 gives 210.
            float width = tag_text.preferredWidth < 160 ? 160 : tag_text.preferredWidth + 10;
            btnTagRect.sizeDelta = new Vector2(width, btnTagRect.sizeDelta.y);
            
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnOk).onPointerClick += ClickBtnOk;
        }

        public override void OnShow()
        {
            Update();
        }

        void InitServerItem(Transform trans, int index)
        {
            var server = mMatchServers[index];
            if (null == server) return;

            var item_script = trans.GetComponent<MatchServerItemDesc>();
            if (null == item_script) return;

            var item_stater = trans.GetComponent<BtnStateController>();

            // Rows can be rebound on every Update, so all three tables overwrite existing keys
            // instead of adding duplicates.
            if (!mBtn2StateController.ContainsKey(trans.gameObject))
            {
                mBtn2StateController.Add(trans.gameObject, item_stater);
            }
            else
            {
                mBtn2StateController[trans.gameObject] = item_stater;
            }

            string ip = server.ZoneInfo.ip;
            if (!mIp2ItemIcon.ContainsKey(ip))
            {
                mIp2ItemIcon.Add(ip, item_script.NetIcon);
            }
            else
            {
                mIp2ItemIcon[ip] = item_script.NetIcon;
            }

            uint zone_id = server.ZoneInfo.zone_id;
            if (!mItem2ZoneId.ContainsKey(trans.gameObject))
            {
                mItem2ZoneId.Add(trans.gameObject, zone_id);
            }
            else
            {
                mItem2ZoneId[trans.gameObject] = zone_id;
            }

            TBL.X_Zone.Data.Values zoData;
            if (TBL.X_Zone.Data.map.TryGetValue((int)zone_id, out zoData))
            {
                item_script.ServerName.SetTextById(zoData.name);
            }


            // The single shared tag is moved under the recommended row, and that row is
            // preselected, which sets mCurServerZoneId without a click.
            if (server.ZoneInfo.recommend)
            {
                mRecommendgTag.transform.SetParent(trans);
                mRecommendgTag.transform.SetAnchoridPosition(new Vector2(-235f, -55));
                mRecommendgTag.transform.SetAsLastSibling();
                mRecommendgTag.SetActive2(true);
                SelectServer(trans.gameObject, null);
            }

            // Clearing the handlers first stops a rebound row from gaining one extra SelectServer
            // handler per Update.
            UGUIClickHandler.Get(item_script.gameObject).RemoveAllHandler();
            UGUIClickHandler.Get(item_script.gameObject).onPointerClick += SelectServer;
        }

        bool SelectServer(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Only one row is PRESSED at a time: the previous row is reset before the new one is
            // set.
            if (null != mCurSelectedStater)
            {
                mCurSelectedStater.SetState(BtnStateController.E_BtnState.NORMAL);
            }
            if (mBtn2StateController.ContainsKey(obj))
            {
                mCurSelectedStater = mBtn2StateController[obj];
                mCurSelectedStater.SetState(BtnStateController.E_BtnState.PRESSED);
            }

            if (mItem2ZoneId.ContainsKey(obj))
            {
                mCurServerZoneId = mItem2ZoneId[obj];
            }
            return false;
        }

        public override void Update()
        {
            // The list reference is shared with global data, so the sorts below reorder it in
            // place.
            mMatchServers = SimpleSingleton<DataManager>.Instance.GlobalData.MatchServers;
            if (null == mMatchServers) return;

            this.SortMatchServers();

            if (null != mServersItemCreater)
            {
                mServersItemCreater.SetAndExeOnInit(mMatchServers.Count, InitServerItem);
            }
        }


        void SortMatchServers()
        {
            if (null != mMatchServers)
            {
                // FindIndex gives -1 when no server is recommended and 0 when the recommended
                // server already leads, and neither case swaps. Otherwise the first recommended
                // entry trades places with the first entry, so [A, B, C] with C recommended
                // becomes [C, B, A].
                int recommend_index = mMatchServers.FindIndex(item => ((StateEnum.MatchServerData)item).ZoneInfo.recommend);
                if (recommend_index > 0)
                {
                    var item = mMatchServers[0];
                    mMatchServers[0] = mMatchServers[recommend_index];
                    mMatchServers[recommend_index] = item;
                }
            }
        }

        bool ClickBtnOk(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Zero is also the starting value, so this covers pressing OK before any row is
            // clicked or preselected.
            if (mCurServerZoneId == 0)
            {
                UIPanelManager.ShowTipsWithoutBtnInTopCanvas(11039 .GetStringById());
                return false;
            }
            SetUserZoneReq req = new SetUserZoneReq();
            req.zone = mCurServerZoneId;
            // The logic class handles the SetUserZoneRsp reply that follows.
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.MAIN_SET_USER_ZONE_REQ, E_NetZoneCmd.MAIN_SET_USER_ZONE_RSP, req);
            return true;
        }

        public void SetTimeHanlderUpdatePing(bool add)
        {
            if (add)
            {
                // The handler is stored so that the same delegate instance can be removed later;
                // adding again while it is registered does nothing.
                if (null == mOnUpdateDate)
                {
                    mOnUpdateDate = UpdateServerState;
                    GlobalLogic.gTimer.AddUpdateHandler(mOnUpdateDate);
                }
            }
            else
            {
                if (null != mOnUpdateDate)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mOnUpdateDate);
                }
                mOnUpdateDate = null;
            }
        }

        /// <summary>
        /// 刷新测速信息
        /// </summary>
        /// <param name="t">距离上次更新的间隔时间</param>
        /// <returns>成功返回true,否则false</returns>
        public bool UpdateServerState(float t)
        {
            if (null == mMatchServers)
            {
                return false;
            }

            bool needResort = false; //是否需要重排序

            timerHelper += t;
            // Refreshes at most once per call and keeps the remainder. With 0.4 s steps, the sums
            // 0.4, 0.8 and 1.2 fire once at 1.2 and leave 0.2.
            if (timerHelper >= 1.0f)
            {
                timerHelper -= 1.0f;

                for (int i = 0, iLen = mMatchServers.Count; i < iLen; ++i)
                {
                    var zone = mMatchServers[i];
                    string ip = zone.ZoneInfo.ip;
                    uint port = zone.ZoneInfo.port;
                    float ping = PingInfoCache.Instance.GetServerPing(ip, port);
                    if (mIp2ItemIcon.ContainsKey(ip))
                    {
                        mIp2ItemIcon[ip].sprite = UIGlobalFunction.Instance.GetServerNetStateIcon(ping);
                    }
                    // Before the first sort, any server with a positive ping sets needResort.
                    if (!mSortedServers)
                    {
                        needResort |= (ping > 0);
                    }
                }

                if (needResort)
                {
                    // Re-reads the list from global data and sorts it in place by ascending ping,
                    // so a 30 ms server comes before an 80 ms one. Update then rebuilds the rows
                    // and moves the recommended server back to the front.
                    mMatchServers = SimpleSingleton<DataManager>.Instance.GlobalData.MatchServers;
                    mSortedServers = true;
                    mMatchServers.Sort((StateEnum.MatchServerData item1, StateEnum.MatchServerData item2) =>
                    {
                        string ip1 = item1.ZoneInfo.ip;
                        string ip2 = item2.ZoneInfo.ip;
                        uint port1 = item1.ZoneInfo.port;
                        uint port2 = item2.ZoneInfo.port;
                        int ping1 = PingInfoCache.Instance.GetServerPing(ip1, port1);
                        int ping2 = PingInfoCache.Instance.GetServerPing(ip2, port2);
                        if (ping1 != ping2)
                        {
                            return ping1 - ping2;
                        }
                        return 1;
                    });
                    Update();
                    return true;
                }
            }
            return false;
        }

        public override void OnHide()
        {
            // Stops the ping refresh while the panel is hidden.
            SetTimeHanlderUpdatePing(false);
        }

        private bool mDisposed = false;
        public override void Dispose()
        {
            // Guarded so repeated calls do nothing; the OK handler and the ping timer are removed
            // before the references are dropped.
            if (mDisposed == true)
            {
                return;
            }
            else
            {
                mDisposed = true;
            }

            base.Dispose();
            UGUIClickHandler.Get(mBtnOk).RemoveAllHandler();
            SetTimeHanlderUpdatePing(false);

            mTitle = mTitle.TryDispose();
            mServersItemCreater = mServersItemCreater.TryDispose();
            mBtnOk = mBtnOk.TryDispose();
            mMatchServers = null;
            mIp2ItemIcon = mIp2ItemIcon.TryDispose();
            mItem2ZoneId = mItem2ZoneId.TryDispose();
        }
    }
}
