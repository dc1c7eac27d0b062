/*
 * Builds the account page of the system settings. Init makes the match server drop-down and one
 * bind row each for Facebook, Zenlefen, Game Center, Google Play and Huawei. Each row is given its
 * label text id and its events, and the Game Center and Huawei rows are then hidden. Showing the
 * page refreshes every row and subscribes to the bind success event. Hiding it unsubscribes, so a
 * bind result only updates rows while the page is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;


namespace DRALEBEX
{
    public class PanelSetAccountView : BaseSystemSetSubPanel
    {
        private PanelBaseSetMatchServers mMatchServersDropDown;
        private BindItem mFacebook = null;
        private BindItem mZenlefen = null;
        private BindItem mGameCenter = null;
        private BindItem mGooglePlay = null;
        private BindItem mHuawei = null;

        public PanelSetAccountView(GameObject root) : base(root)
        {

        }

        public override void Init()
        {
            base.Init();
            // The drop-down is made from the same panel root, and only this view forwards show,
            // hide and dispose to it.
            mMatchServersDropDown = new PanelBaseSetMatchServers(mPanel);
            mFacebook = new BindItem(EAccountType.AT_FACEBOOK, mPanel.FindChildObj("Binds/FacebookList"));
            mZenlefen = new BindItem(EAccountType.AT_ZENLEFEN, mPanel.FindChildObj("Binds/ZenlefenList"));
            mGameCenter = new BindItem(EAccountType.AT_IOS_GAME_CENTER, mPanel.FindChildObj("Binds/GameCenterList"));
            mGooglePlay = new BindItem(EAccountType.AT_ANDROID_GOOGLE_PLAY, mPanel.FindChildObj("Binds/GooglePlayList"));
            mHuawei = new BindItem(EAccountType.AT_HUAWEI, mPanel.FindChildObj("Binds/HuaweiList"));

            // Each number is the text id for its row's label.
            mFacebook.Init(2102);
            mZenlefen.Init(2103);
            mGameCenter.Init(2101);
            mGooglePlay.Init(2100);
            mHuawei.Init(2104);
            InitEvent();

            // These rows are still built and wired, and onShow still refreshes them, so every
            // switch case below has a row to call.
            mGameCenter.Hide();
            mHuawei.Hide();
        }

        public override void InitEvent()
        {
            mFacebook.InitEvent();
            mZenlefen.InitEvent();
            mGameCenter.InitEvent();
            mGooglePlay.InitEvent();
            mHuawei.InitEvent();
        }

        public override void OnHide()
        {
            base.OnHide();
            if (mMatchServersDropDown != null)
                mMatchServersDropDown.OnHide();
            // Pairs with the Regist in onShow, so that a hidden page no longer reacts to bind
            // results.
            E_GameEvent.sNotifier.Remove("BIND_ACCOUNT_SUCCESS", BindSuccess);
        }

        public override void onShow()
        {
            base.onShow();
            if (mMatchServersDropDown != null)
                mMatchServersDropDown.OnShow();

            mFacebook.OnShow();
            mZenlefen.OnShow();
            mGameCenter.OnShow();
            mGooglePlay.OnShow();
            mHuawei.OnShow();

            E_GameEvent.sNotifier.Regist("BIND_ACCOUNT_SUCCESS", BindSuccess);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (mMatchServersDropDown != null)
            {
                mMatchServersDropDown = mMatchServersDropDown.TryDispose();
            }
        }

        //绑定成功的回调
        private void BindSuccess(ref EventArguments ea)
        {
            // The event's param carries the account type that was bound. Only the matching row
            // checks its state again, and a type with no case is ignored.
            EAccountType type = (EAccountType)ea.param;
            switch (type)
            {
                case EAccountType.AT_ZENLEFEN:
                    mZenlefen.CheckBindState();
                    break;
                case EAccountType.AT_IOS_GAME_CENTER:
                    mGameCenter.CheckBindState();
                    break;
                case EAccountType.AT_ANDROID_GOOGLE_PLAY:
                    mGooglePlay.CheckBindState();
                    break;
                case EAccountType.AT_FACEBOOK:
                    mFacebook.CheckBindState();
                    break;
                case EAccountType.AT_HUAWEI:
                    mHuawei.CheckBindState();
                    break;
            }
        }
    }
}
