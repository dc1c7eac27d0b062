/*
 * Base class for sub-pages inside a panel. It holds the page's root GameObject, the owning
 * BasePanel and an icon loader, and tracks whether the page is open. OnShow and OnHide set isOpen
 * and switch the root object on or off. Subclasses fill in the empty Init, InitEvent, OnDestroy
 * and UpdateRedPointer hooks. Dispose releases the root object and the icon loader once.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 英雄详情界面页面之间的界面构造
    /// </summary>
    public class BasePanelSubPageView : System.IDisposable
    {
        public bool isOpen; //是否打开界面显示
        protected GameObject RootObj; //界面Prefab

        protected BasePanel RootPanelClass; //当前界面

        private bool mDisposed;

        public BasePanelSubPageView() { }

        public BasePanelSubPageView(BasePanel rootPanel)
        {
            RootPanelClass = rootPanel;
        }

        public IconLoader mIconLoader = new IconLoader();

        /// <summary>
        /// 初始化界面
        /// </summary>
        public virtual void Init()
        {

        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        public virtual void InitEvent()
        {
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public virtual void OnShow()
        {
            isOpen = true;
            // The root is activated only when it is inactive, so calling this repeatedly while it
            // is already shown does no activation work.
            if (null != RootObj && !RootObj.activeSelf)
            {
                RootObj.SetActive2(true);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public virtual void OnHide()
        {
            isOpen = false;
            if (null != RootObj)
            {
                RootObj.SetActive2(false);
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public virtual void Dispose()
        {
            // The flag makes every call after the first return before any release happens.
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            RootObj.TryDispose();
            mIconLoader = mIconLoader.TryDispose();
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void UpdateRedPointer()
        {
        }

        /// <summary>
        /// 逻辑更新
        /// </summary>
        public virtual void Update()
        {
            if(isOpen == false)
            {
                return;
            }

            // While the page is open, each Update runs OnShow again, so any override of OnShow
            // also runs on every update.
            OnShow();            
        }
    }
}
