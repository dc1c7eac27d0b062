/*
 * Fills the hero panel's scrolling list with the heroes that match the parent view's current
 * occupation tab, and handles clicks on them. ShowHeroList rebuilds mHeroIdList from
 * HeroUtils.GetHeroList and moves the container to anchored Y 0. It then has the UIMultiScroller
 * create items, calling CreateHeroItem with an index into mHeroIdList. Each item shows the hero's
 * name, occupation sprite and skin icon, is grayed when locked, and carries new, trial,
 * limited-time and red-dot state. Clicking an unblocked hero stores its id in global data, hides
 * the parent panel and opens the detail panel; when the red dot was shown, it also sends a touch
 * request.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DRALEBEX
{
    //英雄列表显示的控制器
    public class PanelHerosListShower : IDisposable
    {
        private PanelHerosView mParentView;
        /// <summary>
        /// Objects handed back by the scroller. They are kept so OnDestroy and Dispose can remove
        /// their handlers, and the list is cleared on each ShowHeroList.
        /// </summary>
        private List<GameObject> mHeroList;
        private UIMultiScroller mHeroItemCreator;
        /// <summary>
        /// Heroes that pass the current tab filter, in HeroUtils order; list item i shows entry i.
        /// </summary>
        private List<TBL.X_Hero.Data.Values> mHeroIdList = new List<TBL.X_Hero.Data.Values>();
        private HeroListItemDesc desc;
        private GameObject mRootObj;

        //基础架构
        private bool mDisposed;
        public PanelHerosListShower(GameObject rootObj, PanelHerosView view)
        {
            mRootObj = rootObj;

            mParentView = view;
            mHeroList = new List<GameObject>();
            Init();
        }

        private void Init()
        {
            // Found through the parent view, not through mRootObj.
            mHeroItemCreator = mParentView.GetChildUIScript<UIMultiScroller>("HeroList/HeroList");
        }

        private void GetCurPageHeroList()
        {
            mHeroIdList.Clear();
            List<TBL.X_Hero.Data.Values> heroInfoList = HeroUtils.GetHeroList(false);
            for (int i = 0; i < heroInfoList.Count; i++)
            {
                TBL.X_Hero.Data.Values hero = heroInfoList[i];
                bool canShow = CanShow(hero.occupation);
                if (canShow)
                {
                    mHeroIdList.Add(hero);
                }
            }
        }

        /// <summary>
        /// 显示英雄列表
        /// </summary>
        public void ShowHeroList()
        {
            GetCurPageHeroList();
            // The container goes back to anchored Y 0 before the list is rebuilt.
            mRootObj.transform.SetAnchoridPositionY(0.0f);
            if (null != mHeroItemCreator)
            {
                mHeroList.Clear();
                // The count given to the scroller is the filtered list size, so every index passed
                // back to CreateHeroItem must fall within mHeroIdList.
                mHeroItemCreator.CreateScroll(mHeroIdList.Count, 5, CreateHeroItem);
            }
        }

        public void UpdateHeroList()
        {
            ShowHeroList();
        }

        /// <summary>
        /// 创建英雄图标
        /// </summary>
        private void CreateHeroItem(UIMultiScrollIndex trans, int index)
        {
            // Records the object for the handler cleanup in OnDestroy and Dispose.
            mHeroList.Add(trans.gameObject);
            SetHeroView(trans.transform, index);
        }

        private void SetHeroView(Transform trans, int index)
        {
            var hero = mHeroIdList[index];
            if (hero != null)
            {
                // Handlers are cleared before OnClickHero is added. Without this, running
                // SetHeroView again on the same transform would stack a second click handler.
                UGUIClickHandler.Get(trans).RemoveAllHandler(false);
                HeroListItemDesc desc = trans.GetComponent<HeroListItemDesc>();
                // The red and new tags are reset here and switched on again only by SetHeroState.
                desc.mRedTag.SetActive2(false);
                desc.mNewTag.gameObject.SetActive2(false);
                // Stores the hero id on the object under the key "ID" so that OnClickHero can read
                // it back.
                UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "ID", hero.id);
                string str = ExtensionMethods.GetStringById(hero.hero_name_e);
                desc.mHeroName.SetText(str);
                desc.mOccupationTag.sprite = UIGlobalFunction.Instance.GetCareerSpriteById(hero.occupation);
                // The item is grayed when IsHeroUnBlock returns false.
                GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, !IsHeroUnBlock(hero.id));
                UnityEngine.UI.Image icon = trans.gameObject.GetChildUIScript<UnityEngine.UI.Image>("Icon");
                int skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(hero.id);
                // The icon load is skipped when the parent view or its loader is missing.
                if (mParentView != null && mParentView.mIconLoader != null)
                {
                    mParentView.mIconLoader.AddLoadSkin(icon, hero.id, skinId, 6);
                }
                UGUIClickHandler.Get(trans).onPointerClick += OnClickHero;
                SetHeroState(hero.id, desc);
            }
        }

        private void SetHeroState(int heroId, HeroListItemDesc desc)
        {
            int skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(heroId);
            // When the equipped skin id is not in the skin table, no state is set, so the red and
            // new tags stay hidden from the reset in SetHeroView.
            if (TBL.X_Skin.Data.map.TryGetValue(skinId, out TBL.X_Skin.Data.Values skin))
            {
                // The new flag comes from the equipped skin's new_hero value, not from hero data.
                bool isNew = skin.new_hero > 0;
                bool isTrial = false;
                bool isLimitedTimeHero = false;
                bool isActive = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((uint)heroId);
                desc.mLockTag.SetActive(!isActive);
                // Trial state and the red dot are read only for active heroes with lobby data;
                // otherwise isTrial stays false and the red tag stays hidden.
                if (isActive)
                {
                    var lobbyHero = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroData((uint)heroId);
                    if (lobbyHero != null)
                    {
                        isTrial = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroTrailing(heroId);
                        desc.mRedTag.SetActive(lobbyHero.red_point != 0);
                    }
                }

                isLimitedTimeHero = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsLimitedTimeHero((uint)heroId);
                StateEnum.ItemValidPeriodParam param = new StateEnum.ItemValidPeriodParam();
                param.IsNew = isNew;
                param.IsTrial = isTrial;
                param.IsLimitedTime = isLimitedTimeHero;
                // The helper decides how the new tag and its text show from the three flags
                // together.
                UIGlobalFunction.Instance.SetHeroStateNote(param, desc.mNewTag, desc.mNewTagText);
            }
        }

        private bool CanShow(int type)
        {
            // ALL keeps every hero. Any other tab keeps a hero only when its occupation equals the
            // tab as an int; for example, the TANK tab keeps heroes whose occupation is (int)TANK.
            if (mParentView.mCurPageState == StateEnum.EHeroStype.ALL)
            {
                return true;
            }
            return type == (int)mParentView.mCurPageState;
        }

        private bool IsHeroUnBlock(int heroId)
        {
            // A hero is unblocked when the function gate keyed by (7, heroId) is open.
            IntXY info = new IntXY(7, heroId);
            if (FuncOpenUtils.IsOpen(info))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 点击英雄
        /// </summary>
        private bool OnClickHero(GameObject obj, PointerEventData data)
        {
            // Reads back the id stored by SetHeroView.
            int heroId = UIGlobalFunction.Instance.GetDataByObj(obj, "ID");
            if (!IsHeroUnBlock(heroId))
            {
                string str = ExtensionMethods.GetStringById(100001); //敬请期待
                UIPanelManager.ShowTipsWithText(str);
                return false;
            }

            //此处将英雄ID存储，用来切换界面（界面销毁后也可以保存ID）
            SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = heroId;

            //打开英雄详情界面
            mParentView.HidePanel(true);
            // The command carries null data; the selected hero is in CurHeroSystemSelectedHeroID,
            // set above.
            PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN", null);

            HeroListItemDesc desc = obj.GetComponent<HeroListItemDesc>();
            // The touch request is sent only when the item's red tag was showing, and it uses the
            // stored hero id.
            if (desc.mRedTag.activeSelf)
            {
                var req = new proto.TouchReq();
                req.item_id = (uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
                req.system_id = 1u; //英雄系统对应的红点操作
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_TOUCH_REQ, req);
            }

            return true;
        }

        private void PlayHeroAudio(int heroId)
        {
            if (TBL.X_Hero.Data.map.TryGetValue(heroId, out TBL.X_Hero.Data.Values heroInfo))
            {
                int skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(heroId);
                TBL.X_Skin.Data.Values skinInfo = UIGlobalFunction.Instance.GetSkinInfoById(skinId);
                if (skinInfo == null)
                {
                    return;
                }

                SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(1);
                SimpleSingleton<MAudioManager>.Instance.PlayAudioFilterId(skinInfo.Audio, GameLogic.Instance.transform);
            }
        }

        public void OnDestroy()
        {
            // Removes click and up/down handlers from every created item before dropping
            // references; unlike Dispose, it does not set mDisposed.
            for (int i = 0; i < mHeroList.Count; i++)
            {
                GameObject obj = mHeroList[i];
                if (null != obj)
                {
                    UGUIClickHandler.Get(obj).RemoveAllHandler(true);
                    UGUIUpDownHandler.Get(obj).RemoveAllHandler(true);
                }
            }
            mParentView = null;
            mHeroList = null;
            mHeroIdList = null;
            mHeroItemCreator = null;
            desc = null;
            mRootObj = null;
        }

        public virtual void Dispose()
        {
            // A repeat call returns before anything is released.
            if (mDisposed)
                return;
            mDisposed = true;

            //第一步：释放自己的事件监听
            for (int i = 0; i < mHeroList.Count; i++)
            {
                GameObject obj = mHeroList[i];
                if (null != obj)
                {
                    UGUIClickHandler.Get(obj).RemoveAllHandler(true);
                    UGUIUpDownHandler.Get(obj).RemoveAllHandler(true);
                }
            }

            //第二步：释放自己的类字段，自己的set对象不需要遍历内部进行移除物体监听和销毁
            mParentView = null;
            mHeroList = mHeroList.TryDispose();
            mHeroIdList = null;
            mHeroItemCreator = mHeroItemCreator.TryDispose();
            desc = desc.TryDispose();
            mRootObj = mRootObj.TryDispose();
        }
    }
}
