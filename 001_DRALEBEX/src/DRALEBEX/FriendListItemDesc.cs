/*
 * Holds the inspector-assigned UI pieces of one friend-list row and releases them when the row is
 * torn down. Dispose does its work only once: the mDisposed flag makes any later call return at
 * once, so an explicit Dispose followed by Unity's OnDestroy releases nothing twice. Each field
 * Dispose names is passed to the TryDispose extension and then overwritten with whatever that call
 * returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
namespace DRALEBEX
{

    public class FriendListItemDesc : MonoBehaviour, IDisposable
    {


        public UnityEngine.UI.Image Icon;
        public UnityEngine.UI.Text Level;
        public UnityEngine.UI.Image Sex;
        public UnityEngine.UI.Text Name;
        public UnityEngine.UI.Text BtnAgreeText;
        public UnityEngine.UI.Text BtnDefendText;
        public UnityEngine.UI.Image RankIcon;
        public UnityEngine.UI.Text RankName;            //等级名
        public UnityEngine.UI.Text Intimacy;            //亲密度
        public UnityEngine.UI.Text LastOnLineNote;      //上次登录txt
        public UnityEngine.UI.Text LastOnLineTime;      //上线时间

        public UnityEngine.UI.Image ImgFb; //用以区分是否为facebook好友
        public UnityEngine.UI.Image ImgGC; //用以区分是否为gamecenter好友

        public UnityEngine.UI.Image BtnDelete;
        public UnityEngine.UI.Image BtnHouseOwner;                     //房主交换
        public UnityEngine.UI.Image BtnGift;                           //赠送
        public UnityEngine.UI.Image BtnChat;                           //聊天
        public UnityEngine.UI.Image BtnInfo;                           //资料
        public UnityEngine.UI.Image BtnAgree;                       //通过
        public UnityEngine.UI.Text Desc;						//描述
        public UnityEngine.GameObject BtnChatRedPointer;                                      //聊天红点
        public UnityEngine.GameObject OffLine;                 //离线
        public UnityEngine.UI.Image BtnFrame;                //归宅按钮
        public UnityEngine.UI.Image BtnFrame2;                //归宅按钮

        /// <summary>
        /// Set on the first Dispose call and never cleared, which is what lets OnDestroy call
        /// Dispose again without repeating the release.
        /// </summary>
        private bool mDisposed = false;

        public virtual void Dispose()
        {
            if (mDisposed) return;	//	为了避免Sealed class的效率问题  这里检测为Virtual 并由子类再判定一次

            mDisposed = true;
            // Each field is reassigned from the value TryDispose returns for it, so the
            // assignment, not the call alone, is what changes the reference this component keeps.
            Icon = Icon.TryDispose();
            Level = Level.TryDispose();
            Sex = Sex.TryDispose();
            Name = Name.TryDispose();
            ImgFb = ImgFb.TryDispose();
            ImgGC = ImgGC.TryDispose();
            RankIcon = RankIcon.TryDispose();
            RankName = RankName.TryDispose();
            Intimacy = Intimacy.TryDispose();
            LastOnLineTime = LastOnLineTime.TryDispose();
            BtnDelete = BtnDelete.TryDispose();
            BtnHouseOwner = BtnHouseOwner.TryDispose();
            BtnGift = BtnGift.TryDispose();
            BtnChat = BtnChat.TryDispose();
            BtnInfo = BtnInfo.TryDispose();
            BtnAgree = BtnAgree.TryDispose();
            BtnChatRedPointer = BtnChatRedPointer.TryDispose();
            Desc = Desc.TryDispose();
            BtnFrame = BtnFrame.TryDispose();
            BtnFrame2 = BtnFrame2.TryDispose();
        }

        /// <summary>
        /// Unity calls this when the component or its GameObject is destroyed, which sends teardown
        /// through the same guarded Dispose.
        /// </summary>
        private void OnDestroy()
        {
            Dispose();
        }
    }

}
