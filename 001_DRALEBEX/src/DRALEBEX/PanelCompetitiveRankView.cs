/*
 * Shows a competitive ranking list with two tabs, friends and global, and pins the local player's
 * own row beneath it. The constructor finds the UI children, wires the two tab buttons and sets
 * fixed labels. ShowRankView opens on the friend tab and redraws at once only when the parent's
 * CheckNeedToReqRankData returns false; otherwise it waits for UpdateRankData to store a response.
 * UpdateRankView picks the source list for the current tab, and ShowRanks builds scroll rows
 * through the InitRankItemData callback and then fills the own row. Click handlers for the rows
 * look up the player id in mDicItem2UID, and a per-second timer counts down add-friend invitation
 * cooldowns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proto;
using TBLX_Rank = TBL.X_Rank.Data;
using TBLX_RankSeasonReward = TBL.X_RankSeasonReward.Data;

namespace DRALEBEX
{
  /// <summary>
  /// 竞技匹配段位
  /// </summary>
  public class PanelCompetitiveRankView : IDisposable
  {
    /// <summary>
    /// Tab ids held in mCurPageIndex; UpdateRankView and SetMySelfRankIndex compare against them to
    /// choose the source list and how the own position is found.
    /// </summary>
    private class RankPageType
    {
       public const int FRIEND_RANK = 1;
       public const int GLOBAL_RANK = 2;
    }

    private GameObject mRankView;
    //排行时间
    private Text mNote;
    //好友排行榜
    private GameObject mBtnFriend;
    //全球排行榜
    private GameObject mBtnGLobalRank;
    //当前Items
    private UIScroller mCurRankItemCreater;
    private RectTransform mItemCotainerRect;

    //MySelf的数据
    private RankItemDesc mCurMySelfRankData;
    PanelCompetitiveView mParentView;

    //当前分页的玩家ID集合，索引从0开始
    private List<proto.PbRoleIconInfo> mListRankData;
    /// <summary>
    /// The response's self_rank, read as a 1-based position; SetMySelfRankIndex shows it only when
    /// it lies between 1 and the current page count.
    /// </summary>
    int mMySelfZoneRankIndex;

    TBLX_RankSeasonReward.Values mGameSeasonData;
    private bool mHaveCreateRankScroll = false;
    int mCurPageRankLevel;
    int mCurMySelfFriendZoneRankIndex;
    /// <summary>
    /// Seconds left before another invitation may be sent to a player id; AddFriend inserts 10, and
    /// UpdateCD lowers each entry by one per second and removes it once it is at zero.
    /// </summary>
    XDictionary<ulong, int> mInvitateCd = new XDictionary<ulong, int>();
    XDictionary<GameObject, BtnStateController1> mDicBtnStateController = new XDictionary<GameObject, BtnStateController1>();

    List<proto.PbRoleIconInfo> mCurPageRankData = new List<proto.PbRoleIconInfo>();
    /// <summary>
    /// Maps the add-friend button, player icon and row root of each bound row to that row's player
    /// id; InitRankItemData writes the add-friend and root entries on every bind, so those keys
    /// always give the latest bound row.
    /// </summary>
    XDictionary<GameObject, ulong> mDicItem2UID = new XDictionary<GameObject, ulong>(); // get userid by button event data

    int mCurPageIndex = RankPageType.FRIEND_RANK;
    bool mIsOpen = false;
    /// <summary>
    /// Accumulates frame deltas for UpdateCD; subtracting 1 instead of zeroing keeps the leftover
    /// fraction for the next second.
    /// </summary>
    float mAddFriendDetalTime = 0.0f;
    private const int SuperLevel = 7;
    private const int Bronze = 1;

    private DateTime mReqRankDataDetalTime = DateTime.MinValue;
    private string mNotEffectDataNote = string.Empty;
    private DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
    private DataCompetitive mCompetitiveData = SimpleSingleton<DataManager>.Instance.CompetitiveData;
    private UIGlobalFunction uiGlobalFunction = UIGlobalFunction.Instance;
    /// <summary>
    /// Init must run first because InitEvent and InitComponentText use the buttons and view it
    /// looks up.
    /// </summary>
    public PanelCompetitiveRankView(PanelCompetitiveView parentView)
    {
      mParentView = parentView;
      Init();
      InitEvent();
      InitComponentText();
    }

    private void Init()
    {
      mRankView = mParentView.FindChildObj("Rank");
      // Narrows the view on both sides by IphonexOffsetX: with an offset of 40 and both edges at
      // 0, offsetMax.x becomes -40 and offsetMin.x becomes 40.
      if (GameConfig.IsIphonex)
      {
        var viewRT = mParentView.FindChild("Rank/View") as RectTransform;
        viewRT.offsetMax = new Vector2(viewRT.offsetMax.x - GameConfig.IphonexOffsetX, viewRT.offsetMax.y);
        viewRT.offsetMin = new Vector2(viewRT.offsetMin.x + GameConfig.IphonexOffsetX, viewRT.offsetMin.y);
      }
      mNote = mRankView.GetChildUIScript<Text>("View/Note");
      mBtnFriend = mRankView.FindChildObj("View/BtsGrounp/BtnMyGrounp");
      mBtnGLobalRank = mRankView.FindChildObj("View/BtsGrounp/BtnGrandMaster");

      mCurMySelfRankData = mRankView.GetChildUIScript<RankItemDesc>("View/MySelfRankData");
      // The own row never offers an add-friend button.
      mCurMySelfRankData.BtnAddFriend.SetActive2(false);
      mCurRankItemCreater = mRankView.GetChildUIScript<UIScroller>("View/ItemZone");
      // The two tab buttons are the only keys, so SetBtnsState presses one and sets the other to
      // normal.
      mDicBtnStateController.Add(mBtnFriend, mBtnFriend.GetComponent<BtnStateController1>());
      mDicBtnStateController.Add(mBtnGLobalRank, mBtnGLobalRank.GetComponent<BtnStateController1>());
      mNotEffectDataNote = ExtensionMethods.GetStringById(7012);
    }

    private void InitComponentText()
    {
      mBtnFriend.GetChildUIScript<Text>("Text").SetTextByUpperChar(63083);
      mBtnGLobalRank.GetChildUIScript<Text>("Text").SetTextByUpperChar(63084);
      mRankView.GetChildUIScript<Text>("View/LeftTimeNote").SetTextById(63112);
      mRankView.GetChildUIScript<Text>("View/Title/Ranking").SetTextByUpperChar(63101);
      mRankView.GetChildUIScript<Text>("View/Title/Player").SetTextByUpperChar(63108);
      mRankView.GetChildUIScript<Text>("View/Title/RankLevel").SetTextByUpperChar(356);
    }

    bool mAddedEvents = false;
    /// <summary>
    /// Guarded by mAddedEvents so the tab handlers are attached once; RemoveEvents clears the flag
    /// so they could be attached again.
    /// </summary>
    private void InitEvent()
    {
      if (mAddedEvents)
      {
        return;
      }

      mAddedEvents = true;
      UGUIClickHandler.Get(mBtnGLobalRank).onPointerClick += ShowGlobalRank;
      UGUIClickHandler.Get(mBtnFriend).onPointerClick += ShowFriendsRank;
    }

    private void RemoveEvents()
    {
      if (!mAddedEvents)
      {
        return;
      }

      mAddedEvents = false;
      UGUIClickHandler.Get(mBtnGLobalRank).RemoveAllHandler();
      UGUIClickHandler.Get(mBtnFriend).RemoveAllHandler();
    }

    public void ShowRankView()
    {
      mIsOpen = true;
      // Drops id lookups from earlier rows before the view reopens.
      mDicItem2UID.Clear();
      // Hiding through the panel manager calls back into OnHideRankView, which tells the parent to
      // hide the rank view.
      UIPanelManager.ShowComponentGameObject(mRankView, () =>
      {
        OnHideRankView();
      });
      // Every open starts on the friend tab with its button shown pressed.
      mCurPageIndex = RankPageType.FRIEND_RANK;
      SetBtnsState(mBtnFriend);

      if (!mParentView.CheckNeedToReqRankData())
      {
        UpdateRankView();
      }
      mParentView.UpdateTopView(63107);

      // SetTimeHanlderForUpdateCd adds the handler only when none is stored, so reopening does not
      // register UpdateCD twice.
      SetTimeHanlderForUpdateCd(true);
    }

    private void OnHideRankView()
    {
      mParentView.HideRankView();
    }

    public void CloseRankView()
    {
      UIPanelManager.HideComponentGameObject(mRankView);
      OnHide();
    }

    /// <summary>
    /// A null response is ignored and the previous list and self rank stay in place.
    /// </summary>
    public void UpdateRankData(proto.GetRankInfoRsp rsp)
    {
        if (rsp != null)
        {
          mListRankData = rsp.role_list;
          mMySelfZoneRankIndex = rsp.self_rank;
          UpdateRankView();
        }
    }

    private void UpdateRankView()
    {
        // Until a response arrives mListRankData is null and nothing is drawn, even on the friend
        // tab whose rows come from player info.
        if (mListRankData != null)
        {
          mCurPageRankData.Clear();
          if (mCurPageIndex == RankPageType.GLOBAL_RANK)
          {
            // The global tab copies the server list into the page list.
            mCurPageRankData.AddRangeNoAlloc(mListRankData);
          }
          else
          {
            // The friend tab replaces the page list reference with the list player info returns,
            // sorted by rank level, rather than filling the existing list.
            mCurPageRankData = mPlayerInfo.GetFriendsInfoSortByRankLevel();
          }

          ShowRanks();
        }
    }

    private void CreateRankItems()
    {
      if (null != mCurRankItemCreater)
      {
        mDicItem2UID.Clear();
        // InitRankItemData is called with a row object and a zero-based index into
        // mCurPageRankData for each row to fill.
        mCurRankItemCreater.CreateScroll(mCurPageRankData.Count, 15, InitRankItemData);
      }
    }

    /// <summary>
    /// Fills one row; the shown rank is index plus one.
    /// </summary>
    private void InitRankItemData(UIScrollIndex trans, int index)
    {
      RankItemDesc desc = trans.GetComponent<RankItemDesc>();
      var data = mCurPageRankData[index];
      if (null != desc && null != data)
      {
        if (!mDicItem2UID.ContainsKey(desc.BtnAddFriend))
        {
          mDicItem2UID.Add(desc.BtnAddFriend, data.uid);
        }
        // Assigned after the guarded add so a row object bound again points to the new player id.
        mDicItem2UID[desc.BtnAddFriend] = data.uid;

        if (!mDicItem2UID.ContainsKey(desc.PlayerIcon.gameObject))
        {
          mDicItem2UID.Add(desc.PlayerIcon.gameObject, data.uid);
        }
        // The row root is the object OnClickFriendHead receives, so this entry drives the profile
        // request.
        mDicItem2UID[trans.gameObject] = data.uid;

        desc.LevelText.SetTextById(30114, data.level.ToString());
        desc.PlayerName.SetText(data.name);
        //添加赛季数据判断
        TBLX_Rank.Values rD = uiGlobalFunction.GetRankData(data.rank_level);
        // The division name and icon are set only when the rank table has a row for rank_level;
        // otherwise they keep whatever the row showed before.
        if (null != rD)
        {
          string RankName = UIGlobalFunction.Instance.GetDivitionName(data.rank_level);
          desc.RankName.SetText(RankName);
          if (null != desc.RankIcon)
          {
            desc.RankIcon.sprite = uiGlobalFunction.GetDivitionIcon(rD.icon);
          }
        }

        desc.StarCount.SetText("x" + data.rank_star);

        if (data != null)
        {
          desc.PlayerIcon.sprite = uiGlobalFunction.GetPlayerHeadIconByItemId((int) data.image_id);
        }
        else
        {
          desc.PlayerIcon.sprite = null;
        }

        // Hidden for the local player and for players already in the friend list.
        desc.BtnAddFriend.SetActive2(!mPlayerInfo.IsMySelf(data.uid) && !mPlayerInfo.IsFriend(data.uid));

        // Indices 0 to 2 show the medal icons for places 1 to 3; from index 3 the number text is
        // used, so index 3 shows 4.
        if (index < 3)
        {
          desc.LevelIcon.gameObject.SetActive2(true);
          desc.RankLevel.gameObject.SetActive2(false);
          desc.LevelIcon.sprite = uiGlobalFunction.GetDivitionRankIndexIcon(index + 1);
        }
        else
        {
          desc.LevelIcon.gameObject.SetActive2(false);
          desc.RankLevel.gameObject.SetActive2(true);
          desc.RankLevel.SetText(index + 1);
        }
        // Handlers are removed before being added so binding the same object again does not stack
        // calls; the root uses -= then += for the same reason.
        UGUIClickHandler.Get(desc.BtnAddFriend).RemoveAllHandler();
        UGUIClickHandler.Get(desc.BtnAddFriend).onPointerClick += AddFriend;
        UGUIClickHandler.Get(desc.PlayerIcon.gameObject).RemoveAllHandler();
        UGUIClickHandler.Get(trans.gameObject).onPointerClick -= OnClickFriendHead;
        UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnClickFriendHead;
      }
    }

    /// <summary>
    /// Returns false after showing a tip when the id is the local player or already a friend;
    /// otherwise returns true, including when the button has no id entry.
    /// </summary>
    private bool AddFriend(GameObject obj, PointerEventData data)
    {
      UIDescInfo desc = obj.GetComponent<UIDescInfo>();
      if (mDicItem2UID.ContainsKey(obj))
      {
        ulong uID = mDicItem2UID[obj];
        if (uID == GameConfig.uid)
        {
          UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(379));
          return false;
        }
        if (mPlayerInfo.IsFriend(uID))
        {
          UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(176));
          return false;
        }

        // The first click for an id starts a 10 second cooldown and sends the request; later
        // clicks send only when the stored value is zero or below, which does not restart the
        // cooldown, and otherwise show a tip with the seconds left.
        bool needSendMessage = false;
        if (!mInvitateCd.ContainsKey(uID))
        {
          mInvitateCd.Add(uID, 10);
          needSendMessage = true;
        }
        else
        {
          needSendMessage = mInvitateCd[uID] <= 0;
        }

        if (needSendMessage)
        {
          var roleDetail = mPlayerInfo.GetRoleDetailsByUid(uID);
          SimpleSingleton<GlobalFunction>.Instance.SendAddFriendCmd(roleDetail);
        }
        else
        {
          string str = string.Format(ExtensionMethods.GetStringById(175), mInvitateCd[uID]);
          UIPanelManager.ShowTipsWithText(str);
        }
      }
      return true;
    }

    /// <summary>
    /// 我的排行
    /// </summary>
    private void ShowMySelfRankData()
    {
        if (null != mCurMySelfRankData)
        {
          // Filled from the local role info rather than from the page list, so it shows even when
          // the player is not among the rows.
          var roleRank = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rank_info;
          PbRoleInfo roleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
          mCurMySelfRankData.LevelText.SetTextById(30114, roleInfo.basic_info.level.ToString());
          mCurMySelfRankData.PlayerName.SetText(roleInfo.desc_info.name);
          mCurMySelfRankData.PlayerIcon.gameObject.SetActive2(true);
          mCurMySelfRankData.PlayerIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int) roleInfo.desc_info.image_id);
          mCurMySelfRankData.StarCount.SetText("x " + roleRank.star);

          // Sets the position shown in the own row, which depends on the current tab.
          SetMySelfRankIndex();

          var rankInfo = roleInfo.rank_info;
          TBLX_Rank.Values rD = UIGlobalFunction.Instance.GetRankData((int)rankInfo.level);
          if (null != rD)
          {
            mCurMySelfRankData.RankIcon.gameObject.SetActive2(true);
            mCurMySelfRankData.RankIcon.sprite = UIGlobalFunction.Instance.GetDivitionIcon(rD.icon);
            // The callback recomputes the division name from the rank level read above.
            mCurMySelfRankData.RankName.AddLansChangeListenerAndInvoke((text)=> 
            {
              string RankName = UIGlobalFunction.Instance.GetDivitionName((int)rankInfo.level);
              text.SetText(RankName);
            });
          }
        }
    }

    //自己的排名
    private void SetMySelfRankIndex()
    {
        // Global tab: with 100 rows, a self_rank of 37 shows 37 at size 60, while 0 or 120 shows
        // text 63028 at size 30. Friend tab: the local id is searched in the list, so a match at
        // index 2 shows 3.
        if (mCurPageIndex == RankPageType.GLOBAL_RANK)
        {
            bool isRankData = mMySelfZoneRankIndex <= mCurPageRankData.Count && mMySelfZoneRankIndex > 0;
            if (isRankData)
            {
                mCurMySelfRankData.RankLevel.fontSize = 60;
                mCurMySelfRankData.RankLevel.SetText(mMySelfZoneRankIndex);
                mCurMySelfRankData.RankNote.SetTextById(63117);
            }
            else
            {
                mCurMySelfRankData.RankLevel.fontSize = 30;
                mCurMySelfRankData.RankLevel.SetTextById(63028);
                mCurMySelfRankData.RankNote.SetText(string.Empty);
            }
        }
        else
        {
            ulong mySlefUID = mPlayerInfo.GetMyUID();
            int myselfIndexInFriends = 0;
            int index = mCurPageRankData.FindIndex(item => item.uid == mySlefUID);
            if (index < 0)
            {
                mCurMySelfRankData.RankLevel.fontSize = 30;
                mCurMySelfRankData.RankLevel.SetTextById(63028);
            }
            else
            {
                myselfIndexInFriends = index + 1;
                mCurMySelfRankData.RankLevel.fontSize = 60;
                mCurMySelfRankData.RankLevel.SetText(myselfIndexInFriends);
                mCurMySelfRankData.RankNote.SetTextById(63117);
            }
        }
    }

    private bool ShowGlobalRank(GameObject obj, PointerEventData data)
    {
      // Clicking the tab already shown, or a null object, changes nothing.
      if (mCurPageIndex == RankPageType.GLOBAL_RANK || null == obj)
        return true;

      mCurPageIndex = RankPageType.GLOBAL_RANK;

      SetBtnsState(obj);
      UpdateRankView();
      return true;
    }

    private bool ShowFriendsRank(GameObject obj, PointerEventData data)
    {
      if (mCurPageIndex == RankPageType.FRIEND_RANK || null == obj)
        return true;

      mCurPageIndex = RankPageType.FRIEND_RANK;
      SetBtnsState(obj);
      UpdateRankView();
      return true;
    }

    private void ShowRanks()
    {
      // Rows are built before the own row, whose global position is checked against the page
      // count.
      CreateRankItems();
      ShowMySelfRankData();
    }

    /// <summary>
    /// Once accumulated time reaches one second, each cooldown above zero drops by one and those at
    /// zero are removed; with deltas of 0.4 the third frame reaches 1.2, ticks once and keeps 0.2.
    /// </summary>
    private bool UpdateCD(float t)
    {
      if (mInvitateCd == null)
      {
        return true;
      }

      mAddFriendDetalTime += t;
      if (mAddFriendDetalTime >= 1)
      {
        mAddFriendDetalTime -= 1;
        if (mInvitateCd != null)
        {
            XList<KeyValuePair<ulong, int>> array = mInvitateCd.GetList();
            for (int i = 0; i < array.Count; ++i)
            {
                ulong key = array[i].Key;
                if (mInvitateCd[key] > 0)
                {
                    mInvitateCd[key] -= 1;
                }
                else
                {
                    mInvitateCd.Remove(key);
                }
            }
        }
      }
      return false;
    }

    private bool ShowRewardsHelpView(GameObject obj, PointerEventData data)
    {
      if (mParentView != null)
      {
        mParentView.ShowHelpView(63110, 63109);
      }
      return true;
    }

    public bool IsOpen()
    {
      return mIsOpen;
    }

    /// <summary>
    /// Called from CloseRankView; it clears the open flag but leaves the timer handler registered
    /// until SetTimeHanlderForUpdateCd(false) runs.
    /// </summary>
    public void OnHide()
    {
      mIsOpen = false;
      mHaveCreateRankScroll = false;
    }

    /// <summary>
    /// Sets the button equal to obj to pressed and every other tab button to normal.
    /// </summary>
    private void SetBtnsState(GameObject obj)
    {
      XList<KeyValuePair<GameObject, BtnStateController1>> array = mDicBtnStateController.GetList();
      for (int i = 0; i < array.Count; ++i)
      {
        BtnStateController1 controller = mDicBtnStateController[array[i].Key];
        if (array[i].Key == obj)
        {
          controller.SetState(BtnStateController1.E_BtnState.PRESSED);
        }
        else
        {
          controller.SetState(BtnStateController1.E_BtnState.NORMAL);
        }
      }
    }

    /// <summary>
    /// Looks up the clicked row root's player id and requests that player's info; objects with no
    /// entry are ignored.
    /// </summary>
    private bool OnClickFriendHead(GameObject obj, PointerEventData data)
    {
        if (obj != null)
        {
            if (mDicItem2UID.ContainsKey(obj))
            {
                ulong uid = mDicItem2UID[obj];
                SimpleSingleton<GlobalFunction>.Instance.SendGetOtherInfo(uid);
            }
        }
        return true;
    }

    Func<float, bool> mOnUpdate;
    /// <summary>
    /// 为个人信息面板刷新时间的
    /// </summary>
    public void SetTimeHanlderForUpdateCd(bool add)
    {
      // The handler is kept in mOnUpdate so the same delegate can be removed later.
      if (add)
      {
        if (mOnUpdate == null)
        {
          mOnUpdate = UpdateCD;
          GlobalLogic.gTimer.AddUpdateHandler(mOnUpdate);
        }
      }
      else
      {
        // Removal is attempted only when a BattleTimer instance exists, but mOnUpdate is cleared
        // either way so a later add registers again.
        if (SimpleSingleton<BattleTimer>.HasInstance())
        {
          if (mOnUpdate != null)
          {
            GlobalLogic.gTimer.RemoveUpdateHandler(mOnUpdate);
          }
        }

        mOnUpdate = null;
      }
    }

    bool mDisposed = false;
    /// <summary>
    /// mDisposed makes repeat calls return at once; events and the timer handler are removed first,
    /// while the buttons are still set.
    /// </summary>
    public void Dispose()
    {
      if (mDisposed)
      {
        return;
      }

      mDisposed = true;
      RemoveEvents();
      SetTimeHanlderForUpdateCd(false);
      mRankView = mRankView.TryDispose();
      mBtnFriend = mBtnFriend.TryDispose();
      mBtnGLobalRank = mBtnGLobalRank.TryDispose();
      mInvitateCd = mInvitateCd.TryDispose();
      mDicBtnStateController = mDicBtnStateController.TryDispose();
      mDicItem2UID = mDicItem2UID.TryDispose();
      uiGlobalFunction = null;
      mCompetitiveData = null;
      mParentView = null;
      mPlayerInfo = null;
      mCurPageRankData = mCurPageRankData.TryDispose();
    }
  }
}
