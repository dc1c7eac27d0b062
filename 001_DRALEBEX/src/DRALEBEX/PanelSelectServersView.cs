/*
 * Builds the server selection screen: a row of page buttons and a grid of server entries that
 * changes with the chosen page. OnShow creates the buttons, marks the first as pressed and fills
 * the grid; a button click copies the page type and zone id stored on that button into the panel's
 * state and refills the grid through GetCurPageServersList. Each entry is an index into
 * GameConfig.ServerList; picking one saves it in PlayerPrefs, hides this panel and asks for the
 * login view, and the account page reads that saved index back to show the last server used.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
namespace DRALEBEX
{
	//选服界面
	public class PanelSelectServersView :  BasePanelAdapter
	{
        public PanelSelectServersView( ) : base( )
        {
            this.panelType = EPanelType.Content;
            SetPanelPrefabPath( UIPanelPrefabPathConfig.UI_PANEL_SERVERS );
            // Zone lists are fixed here: zone 0 holds server indexes 0 and 1, zone 1 holds 1 and
            // 2, zone 2 holds 3 and 4; the recommend page reuses zone 0's list.
            this.serversList.DicServerZone.Add( 0, new List<int>( new int[] { 0, 1 } ) );
            this.serversList.DicServerZone.Add( 1, new List<int>( new int[] { 1, 2 } ) );
            this.serversList.DicServerZone.Add( 2, new List<int>( new int[] { 3, 4 } ) );
            // The account page lists every configured server, so its entries are 0 to Count - 1;
            // with three servers it holds 0, 1, 2.
            for( int i = 0; i < GameConfig.ServerList.Count; i++ )
            {
                this.serversList.ServerRegistered.Add( i );
            }
            // Registers the top bar as an affiliated panel parented to this one, with sibling
            // index int.MaxValue.
            AffiliatedPanelParam paramDataTopView = new AffiliatedPanelParam( );
            
            paramDataTopView.ModelId = 59;
            paramDataTopView.PanelName = "PanelTopView";
            var openTopViewParam = UIPanelManager.GetTopViewParam( 11012, 28, 0, 0, null );
            openTopViewParam.parentPanel = this;
            openTopViewParam.localUISibling = int.MaxValue;
            paramDataTopView.Params = openTopViewParam;
            openTopViewParam.parentPanel = this;
            openTopViewParam.localUISibling = int.MaxValue;
            this.AddAffiliatedPanel( paramDataTopView );
        }
        public override void Dispose()
        {
            // The flag makes repeated Dispose calls return early; base cleanup runs before this
            // panel drops its own references.
            if (this.mIsDisposed)
            {
                return;
            }
            this.mIsDisposed = true;
            base.Dispose();

            RemoveEvents();
            mMultplyZoneBtns = DisposeExt.TryDispose(mMultplyZoneBtns);
            mMultplyServers = DisposeExt.TryDispose( mMultplyServers );
            mLastLoginServerItem = DisposeExt.TryDispose( mLastLoginServerItem );
            mLastLoginServerName = DisposeExt.TryDispose( mLastLoginServerName );
            mServersGridContainer = DisposeExt.TryDispose( mServersGridContainer );
            mDicBtnStateController = DisposeExt.TryDispose( mDicBtnStateController );
            if (null != mListZoneBtns)
            {
                mListZoneBtns.Clear();
                mListZoneBtns = null;
            }
            mCurSelectedBtnController = DisposeExt.TryDispose( mCurSelectedBtnController );
            mCurSelectedBtn = DisposeExt.TryDispose( mCurSelectedBtn );
        }
	    public override void Init()
	    {
            // Paths are relative to the panel prefab; if a grid is not found its field stays null,
            // and the null checks in CreateZoneBtns and UpdateServersZone then skip filling it.
            mMultplyServers = this.GetChildUIScript<MultplyItem>( "Servers/ServersGridContainer/Container" );
            mMultplyZoneBtns = this.GetChildUIScript<MultplyItem>( "Btns" );
	        mLastLoginServerItem = FindChildObj("Servers/LastLoginServerItem");
            mLastLoginServerName = this.GetChildUIScript<Text>( "Servers/LastLoginServerItem/Text" );
	        mServersGridContainer = FindChildObj("Servers/ServersGridContainer");
	    }

	    public override void InitEvent()
	    {
	        // This handler does not last: GetHaveAccountServersList clears every click handler on
	        // the same item and attaches SelectServer each time the account page is built.
	        UGUIClickHandler.Get( mLastLoginServerItem ).onPointerClick += SelectLastLoginServer;
	    }

        private void RemoveEvents()
        {
            UGUIClickHandler.Get( mLastLoginServerItem ).RemoveAllHandler( true );
            UGUIUpDownHandler.Get( mLastLoginServerItem ).RemoveAllHandler( true );
        }

	    /// <summary>
	    /// Sends the command that opens the login view, hides this panel and always returns true.
	    /// </summary>
	    bool Close( GameObject obj, PointerEventData data )
	    {
	        //返回游戏大厅后不会重新进入游戏，因此不需要清除登录界面数据
	        PanelEvents.notifier.DispatchCmd( "PANEL_OPEN_LOGIN_VIEW" );
	        UIPanelManager.HidePanelByType( this, true );
	        return true;
	    }

	    bool SelectLastLoginServer( GameObject obj, PointerEventData data )
	    {
	        return true;
	    }
        
        public override void OnDestroy( )
        {
            UGUIClickHandler.Get( mLastLoginServerItem ).RemoveAllHandler( true );
            // Each button controller collected in InitZoneBtnData is disposed before the
            // dictionary reference is dropped.
            List<KeyValuePair<Transform,BtnStateController1>> btnControllerList = mDicBtnStateController.GetList();
            for( int i = 0; i < btnControllerList.Count; ++i )
            {
                KeyValuePair<Transform, BtnStateController1> kvp = btnControllerList[i];
                if( null != kvp.Value )
                {
                    kvp.Value.Dispose();
                }
            }
            mDicBtnStateController = null;
            if( null != mCurSelectedBtnController )
            {
                mCurSelectedBtnController.Dispose();
                mCurSelectedBtnController = null;
            }
            mMultplyZoneBtns = null;
            mMultplyServers = null;
            mLastLoginServerItem = null;
            mLastLoginServerName = null;
            mServersGridContainer = null;
            mListZoneBtns = null;
            mCurSelectedBtn = null;
            mCurPageServers = null;
        }

        public override void OnHide( )
        {
            // Resetting the page state makes the next OnShow build the account page, which matches
            // the first button that OnShow marks as pressed.
            panelType = EPanelType.Content;
            mCurPageState = CurPageState.STATE_HAVE_ACCOUNT;
        }

        public override void OnShow()
        {
            // Order matters: the buttons must be in mListZoneBtns and mDicBtnStateController
            // before the first can be selected, and the grid is filled last from the current page
            // state.
            CreateZoneBtns();
            SateZoneBtnsState( mListZoneBtns[0].transform );
            UpdateServersZone();
        }

        void SateZoneBtnsState( Transform trans )
        {
            // Only one button is pressed at a time: the previous one goes back to NORMAL before
            // the new one is looked up by its Transform and set to PRESSED.
            if( null != mCurSelectedBtnController )
            {
                mCurSelectedBtnController.SetState( BtnStateController1.E_BtnState.NORMAL );
            }
            mCurSelectedBtnController = mDicBtnStateController[trans];
            mCurSelectedBtn = trans;
            mCurSelectedBtnController.SetState( BtnStateController1.E_BtnState.PRESSED );
        }

        void CreateZoneBtns()
        {
            // With three zones this asks for 5 buttons: two fixed pages followed by one per zone.
            if( null != mMultplyZoneBtns )
            {
                //页签＋区服数量
                mMultplyZoneBtns.SetAndExeOnInit( serversList.DicServerZone.Count + 2, InitZoneBtnData );
            }
        }
        void InitZoneBtnData( Transform trans, int index )
        {
            UIDescInfo uiDescInfo = trans.GetComponent<UIDescInfo>( );
            // Items without UIDescInfo are skipped entirely, so they get no state controller, no
            // list entry and no click handler.
            if( null == uiDescInfo )
            {
                return;
            }
            // These Contains checks keep OnShow repeatable, so buttons reused on a later show are
            // not added twice.
            if( !mDicBtnStateController.ContainsKey( trans ) )
            {
                BtnStateController1 btnStateController = trans.gameObject.GetComponentInChildren<BtnStateController1>( );
                btnStateController.SetState( BtnStateController1.E_BtnState.NORMAL );
                mDicBtnStateController.Add( trans, btnStateController );
            }
            if( !mListZoneBtns.Contains( trans.gameObject ) )
            {
                mListZoneBtns.Add( trans.gameObject );
            }
            // Indexes 0 and 1 are the fixed pages and store no "id"; only zone buttons do.
            if( 0 == index )
            {
                uiDescInfo.Name.SetTextById( 11001 );
                UIGlobalFunction.Instance.AddObj2IdData( trans.gameObject, "PageType", CurPageState.STATE_HAVE_ACCOUNT );
            }
            else if( 1 == index )
            {
                uiDescInfo.Name.SetTextById( 11002 );
                UIGlobalFunction.Instance.AddObj2IdData( trans.gameObject, "PageType", CurPageState.STATE_RECOMMEND );
            }
            else
            {
                //由于前面添加了两个固定页签，所以index从0开始做为下表刚好越界，因此减去两个部分
                string str = UIGlobalFunction.Instance.GetIndexByLanguageType( index - 1 );
                str = string.Format( ExtensionMethods.GetStringById( 11003 ), str );
                uiDescInfo.Name.SetText( str );
                UIGlobalFunction.Instance.AddObj2IdData( trans.gameObject, "PageType", CurPageState.STATE_ZONES );
                // The zone id is index minus 2, so buttons 2, 3, 4 map to keys 0, 1, 2 of
                // DicServerZone, while the label number passed above is index minus 1, giving 1,
                // 2, 3.
                UIGlobalFunction.Instance.AddObj2IdData( trans.gameObject, "id", index - ( CurPageState.STATE_RECOMMEND + 1 ) );
            }

            // Clearing first leaves a button reused across shows with only one click handler.
            UGUIClickHandler.Get( trans ).RemoveAllHandler( true );
            UGUIClickHandler.Get( trans ).onPointerClick += this.ClickServerZoneBtn;
        }

        bool ClickServerZoneBtn( GameObject obj, PointerEventData data )
        {
            UIDescInfo uiDescInfo = obj.GetComponent<UIDescInfo>( );
            // Clicks are ignored until OnShow has selected a first button, and on objects without
            // UIDescInfo.
            if( null == mCurSelectedBtnController || null == uiDescInfo )
            {
                return true;
            }
            SateZoneBtnsState( obj.transform );
            // Both values were stored on the button by InitZoneBtnData.
            mCurPageState = UIGlobalFunction.Instance.GetDataByObj( obj, "PageType" );
            mCurZoneIndex = UIGlobalFunction.Instance.GetDataByObj( obj, "id" );
            UpdateServersZone( );
            return true;
        }

        void UpdateServersZone( )
        {
            GetCurPageServersList( );
            // The account page shows the last-login entry and puts the grid at y -83; every other
            // page hides that entry and moves the grid to y 83.
            if( CurPageState.STATE_HAVE_ACCOUNT == mCurPageState )
            {
                mLastLoginServerItem.SetActive2( true );
                mServersGridContainer.transform.SetAnchoridPositionY( -83 );
            }
            else
            {
                mLastLoginServerItem.SetActive2( false );
                mServersGridContainer.transform.SetAnchoridPositionY( 83 );
            }
            if( null != mMultplyServers )
            {
                // One grid item per index in the current page list, e.g. 2 items for any zone
                // page.
                mMultplyServers.SetAndExeOnInit( mCurPageServers.Count, InitServerBtnData );
            }
        }

        void InitServerBtnData( Transform trans, int index )
        {
            UIDescInfo uiDescInfo = trans.GetComponent<UIDescInfo>( );
            if( null != uiDescInfo )
            {
                // The stored "Id" is the index into GameConfig.ServerList that SelectServer reads
                // back.
                int serverIndex = mCurPageServers[index];
                UIGlobalFunction.Instance.AddObj2IdData( trans.gameObject, "Id", serverIndex );
                uiDescInfo.Name.SetText( GameConfig.ServerList[serverIndex].ServerName );
                UGUIClickHandler.Get( trans ).RemoveAllHandler( true );
                UGUIClickHandler.Get( trans ).onPointerClick += SelectServer;
            }
        }

        bool SelectServer( GameObject obj, PointerEventData data )
        {
            int id = UIGlobalFunction.Instance.GetDataByObj( obj, "Id" );
            // This saved index is what GetHaveAccountServersList reads the next time the account
            // page is built.
            PlayerPrefs.SetInt( "selectserverdropdownidx", id );
            UIPanelManager.HidePanelByTypeFromStack( this, true );
            PanelEvents.notifier.DispatchCmd( "PANEL_OPEN_LOGIN_VIEW" );
            return true;
        }

        void GetCurPageServersList( )
        {
            // An unknown page value leaves mCurPageServers as it was.
            switch( mCurPageState )
            {
                case CurPageState.STATE_HAVE_ACCOUNT:
                    GetHaveAccountServersList( );
                    break;
                case CurPageState.STATE_RECOMMEND:
                    GetRecmomendServersList( );
                    break;
                case CurPageState.STATE_ZONES:
                    GetZoneServersList( );
                    break;
                default:
                    break;
            }
        }
        void GetHaveAccountServersList( )
        {
            // mCurPageServers now refers to the same list object as ServerRegistered, not a copy.
            mCurPageServers = serversList.ServerRegistered;
            int id = PlayerPrefs.GetInt( "selectserverdropdownidx" );
            ServerInfo serverInfo;
            // A saved index at or beyond the server count falls back to 0, so with three servers a
            // saved 5 shows server 0; PlayerPrefs.GetInt returns 0 when the key was never set.
            if( GameConfig.ServerList.Count > id )
            {
                serverInfo = GameConfig.ServerList[id];
            }
            else
            {
                id = 0;
                serverInfo = GameConfig.ServerList[0];
            }
            
            UIDescInfo uiDescInfo = mLastLoginServerItem.GetComponent<UIDescInfo>( );
            if( null != uiDescInfo )
            {
                // Because ServerRegistered holds 0 to Count - 1 in order, serverIndex equals id
                // here.
                int serverIndex = mCurPageServers[id];
                UIGlobalFunction.Instance.AddObj2IdData( mLastLoginServerItem, "Id", serverIndex );
                uiDescInfo.Name.SetText( GameConfig.ServerList[serverIndex].ServerName );
                UGUIClickHandler.Get( mLastLoginServerItem ).RemoveAllHandler( true );
                UGUIClickHandler.Get( mLastLoginServerItem ).onPointerClick += SelectServer;
            }
        }

        void GetRecmomendServersList( )
        {
            mCurPageServers = serversList.DicServerZone[0];
        }
        void GetZoneServersList( )
        {
            // mCurZoneIndex has to be a key of DicServerZone, which zone buttons provide through
            // their index minus 2.
            mCurPageServers = serversList.DicServerZone[mCurZoneIndex];
        }

	    private MultplyItem mMultplyZoneBtns;
	    private MultplyItem mMultplyServers;
        private GameObject mLastLoginServerItem;
        private Text mLastLoginServerName;
        private GameObject mServersGridContainer;

	    private BtnStateController1 mCurSelectedBtnController;
	    private Transform mCurSelectedBtn;

	    private ServerData serversList = new ServerData( );
	    private XDictionary<Transform, BtnStateController1> mDicBtnStateController = new XDictionary<Transform, BtnStateController1>( );
	    private List<GameObject> mListZoneBtns = new List<GameObject>( );
	    /// <summary>
	    /// Holds one of the CurPageState values; its default 0 is the account page.
	    /// </summary>
	    private int mCurPageState;
	    private int mCurZoneIndex;
        /// <summary>
        /// Indexes into GameConfig.ServerList for the page now shown, refilled on every page
        /// change.
        /// </summary>
        private List<int> mCurPageServers = new List<int>();
        private bool mIsDisposed = false;
        private class ServerData
        {
            /// <summary>
            /// Maps a zone id to indexes into GameConfig.ServerList.
            /// </summary>
            public Dictionary<int, List<int>> DicServerZone = new Dictionary<int,List<int>>( );
            public List<int> ServerRegistered = new List<int>( );
        }
        private class CurPageState
        {
            /// <summary>
            /// Plain int constants; the same ints are stored on buttons, read back into
            /// mCurPageState and used in the zone id arithmetic in InitZoneBtnData.
            /// </summary>
            public const int STATE_HAVE_ACCOUNT = 0;
            public const int STATE_RECOMMEND = 1;
            public const int STATE_ZONES = 2;
        }
	}
}
