/*
 * Plays a reveal sequence for a list of received items, one at a time, and ends with a summary tip
 * panel. ShowAllItem stores the tip settings and callbacks, takes the item list from
 * TreasureBoxDatas and starts AnimationShow at curShowIndex. AnimationShow checks the current item
 * against the hero, skin and card tables. A hero or skin is shown through the
 * PANEL_TRIAL_HERO_SHOW command and a card through PanelCardShow, and ShowNextGifInfo is handed to
 * the shown panel as its close callback. ShowNextGifInfo advances the index and either reveals the
 * next item or, past the end, shows the award panel and clears the list.
 */
using System;
using System.Collections.Generic;
using TBL;

using UnityEngine;
using X_Card = TBL.X_Card;
using X_Hero = TBL.X_Hero;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    public class PanelGetgiftitems : IDisposable
    {          
        PanelBackpackView mParentView;
        public List<ItemdataInfo> mListItems = new List<ItemdataInfo>();

        /// <summary>
        /// Set to 1 only while a duplicate is being revealed; it goes out as the third show param,
        /// which PanelCardShow reads as its repeat flag.
        /// </summary>
        int isHave = 0;
        /// <summary>
        /// Index into mListItems of the item being revealed; it goes back to 0 after the summary.
        /// </summary>
        int curShowIndex = 0;
        PanelTipsWithBtn.TipParams mDetailParam;
        /// <summary>
        /// When true, the sign-in panel is hidden at the start and reopened through LuaEntrance
        /// after the last item.
        /// </summary>
        bool LuaPanelOpen = false;
        System.Action submitCallback11;
        System.Action mClosePanelCallBack;
        Notifier.Eventhandler opCloseHeroShowHandler;

        public PanelGetgiftitems(GameObject trans, PanelBackpackView parentView)
		{         
						
		}

        public PanelGetgiftitems()
        {            
        }

        public void Init()
        {        
                     
        }

        /// <summary>
        /// Without a detailParam, an items-type tip with title 30216 is built. The list must hold
        /// at least one item, because AnimationShow indexes it directly and an empty list throws
        /// ArgumentOutOfRangeException. curShowIndex is not reset here; it relies on being 0 from
        /// the end of a previous run or from OnDestory.
        /// </summary>
        public void ShowAllItem(int id, PanelTipsWithBtn.TipParams detailParam = null, System.Action submitCallback = null,System.Action closeBtnCallBack = null,bool LuaPanel = false)
        {						             
            if (null == detailParam)
            {
                detailParam = new PanelTipsWithBtn.TipParams();
				detailParam.PanelType = PanelTipsWithBtn.TipWithBtnPanelType.ITEMS_TYPE;
                detailParam.Title = 30216.GetStringById();
            }
            mDetailParam = detailParam;
            LuaPanelOpen = LuaPanel;
            mListItems = TreasureBoxDatas.Instance.mItemdataInfo;
			submitCallback11 = submitCallback;			
			mClosePanelCallBack = closeBtnCallBack;

            if(LuaPanelOpen)
            {
                UIPanelManager.HidePanelByName("PanelSignIn", true);
            }

            AnimationShow();
        }

        public void ShowAwardPanel()
        {

			// Id and count are copied into new objects, so the tip panel gets its own list,
			// untouched by the mListItems.Clear() that follows in ShowNextGifInfo; duplicate
			// entries already hold their compensation item.
			List<ItemdataInfo> itemInfos = new List<ItemdataInfo> ();
			for (var i = 0; i < mListItems.Count; i++) 
			{
				ItemdataInfo newInfo = new ItemdataInfo ();
				newInfo.ItemId = mListItems [i].ItemId;
				newInfo.ItemCnt = mListItems [i].ItemCnt;
				itemInfos.Add (newInfo);
			}
            PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams();
            param.Items = itemInfos;
            param.Title = 30216.GetStringById();

            // ShowAllItem always sets mDetailParam, so its title replaces the default here; the
            // default title stays only if ShowAwardPanel runs before any ShowAllItem.
            if(null != mDetailParam)
            {
                param.PanelType = mDetailParam.PanelType;
                param.BtnTips = mDetailParam.BtnTips;
                param.NoteContent = mDetailParam.NoteContent;
                param.SubTitle1 = mDetailParam.SubTitle1;
                param.SubTitle2 = mDetailParam.SubTitle2;
                param.Title = mDetailParam.Title;
				param.ShowBackEffect = mDetailParam.ShowBackEffect;
            }
            // The callbacks are attached only when ShowTipsWithBtn returns a panel.
            var tipPanel = UIPanelManager.ShowTipsWithBtn(param);
            if (null != tipPanel)
            {
				tipPanel.ShowEffect ();
				tipPanel.BtnCallback = submitCallback11;
				tipPanel.BtnCloseCallBack = mClosePanelCallBack;
            }
        }

        /// <summary>
        /// Tables are checked in the order hero, skin, card, and an id found in an earlier table
        /// never reaches the later checks. Items in none of them skip straight to the next, so a
        /// run of plain items passes through nested ShowNextGifInfo and AnimationShow calls with
        /// nothing shown until the summary.
        /// </summary>
        public void AnimationShow()
        {
            var itemID = mListItems[curShowIndex].ItemId;
            var itemCount = mListItems[curShowIndex].ItemCnt;
            isHave = 0;

            //判断是否是新武将
            X_Hero.Data.Values hero;
            if(X_Hero.Data.map.TryGetValue((int)itemID,out hero))
            {
                List<int> heroList = new List<int>();
                heroList.Add((int)itemID);

                // A duplicate is overwritten in place with its compensation item and count, so the
                // final summary lists the item the player actually got. isHave is reset for each
                // item, so only a duplicate is sent as one.
                if (mListItems[curShowIndex].IsRepeat)
                {
                    isHave = 1;
                    mListItems[curShowIndex].ItemId = (uint)hero.repeat_restore_item;
                    mListItems[curShowIndex].ItemCnt = hero.repeat_restore_num;
                }

                // The id list holds the original id, captured before the entry was overwritten, so
                // the reveal shows the hero itself. Slots 0 and 2 match what PanelCardShow.OnShow
                // reads.
                object[] tmpObjs = { heroList,0,isHave};
                PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", tmpObjs);

                // The trial view's callback continues the sequence, and the store view is hidden
                // so the reveal is not drawn over it.
                SetCallBack();
                OnHide();
                return;
            }

            //判断是否是新皮肤
            X_Skin.Data.Values skin;
            if(X_Skin.Data.map.TryGetValue((int)itemID,out skin))
            {
                List<int> skinList = new List<int>();
                skinList.Add((int)itemID);

                if (mListItems[curShowIndex].IsRepeat)
                {
                    isHave = 1;
                    mListItems[curShowIndex].ItemId = (uint)skin.repeat_restore_item;
                    mListItems[curShowIndex].ItemCnt = skin.repeat_restore_num;
                }

                object[] tmpObjs = { skinList, 0, isHave };
                PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", tmpObjs);

                SetCallBack();
                OnHide();
                return;
            }

            //判断是否是新卡牌
            X_Card.Data.Values card;
            if(X_Card.Data.map.TryGetValue((int)itemID,out card))
            {
                List<int> cardList = new List<int>();
                cardList.Add((int)itemID);

                if (mListItems[curShowIndex].IsRepeat)
                {
                    isHave = 1;
                    mListItems[curShowIndex].ItemId = (uint)card.repeat_restore_item;
                    mListItems[curShowIndex].ItemCnt = card.repeat_restore_num;
                }

                object[] tmpObjs = { cardList, 0, isHave };
                var panel = UIPanelManager.ShowPanelByTopCanvas("PanelCardShow", tmpObjs);
                var cardShowPanel = panel as PanelCardShow;
                // If the returned panel is not a PanelCardShow, no card callback is attached.
                if (null != cardShowPanel)
                {
                    cardShowPanel.BtnCallback = ShowNextGifInfo;
                }

                SetCallBack();
                OnHide();
                return;
            }

            // Example: for [hero A (repeat), gold, card B], A is revealed with isHave 1 and its
            // entry becomes A's restore item and count. After close, gold matches no table and
            // falls through here to B. After B closes, the index reaches 3 and the summary lists
            // the restore item, gold and B.
            ShowNextGifInfo();
        }

        void SetCallBack()
        {
            // Nothing is set when the trial hero show's view is not a PanelTrialHeroShow.
            var tmpHeroShowBack = GameLogic.Instance.mUILogic.mTrialHeroShow;
            var tmpHeroShowBackView = tmpHeroShowBack.mView as PanelTrialHeroShow;
            if(null != tmpHeroShowBackView)
            {
                tmpHeroShowBackView.BtnCallback = ShowNextGifInfo;
            }
        }

        void RemoveCallBack()
        {
            // Called at the start of every step, so a callback left from an earlier reveal is
            // cleared before the next panel can set its own.
            var tmpHeroShowBack = GameLogic.Instance.mUILogic.mTrialHeroShow;
            var tmpHeroShowBackView = tmpHeroShowBack.mView as PanelTrialHeroShow;
            if (null != tmpHeroShowBackView)
            {
                tmpHeroShowBackView.BtnCallback = null;
            }
        }

        void WaitForDisplayFinished()
        {
            // The null check keeps a single registration; OpClosePanel removes it and nulls the
            // field, so a later call registers again.
            if(null == opCloseHeroShowHandler)
            {
                opCloseHeroShowHandler = new Notifier.Eventhandler(OpClosePanel);
                PanelEvents.notifier.Regist("PANEL_CLOSE_NOTIFY", opCloseHeroShowHandler);
            }
        }

        /// <summary>
        /// 打开完成后 关闭的回调
        /// </summary>
        /// <param name="e"></param>
        void OpClosePanel(ref EventArguments e)
        {
            // Closes of panels other than the hero show and the card show are ignored, and the
            // handler stays registered for them.
            BasePanel mPanel = e.param as BasePanel;
            if (null == mPanel)
            {
                return;
            }

            if (mPanel.GetPanelID() == (int)EPanelType.PANEL_HEROSHOW || mPanel.GetPanelID() == (int)EPanelType.PANEL_CARDSHOW)
            {
                if (null != opCloseHeroShowHandler)
                {
                    PanelEvents.notifier.Remove("PANEL_CLOSE_NOTIFY", opCloseHeroShowHandler);
                    opCloseHeroShowHandler = null;
                }
                ShowNextGifInfo();
            }
        }

        void ShowNextGifInfo()
        {
            RemoveCallBack();

            curShowIndex++;

            // With 3 items, the index goes 0 to 1 to 2 through reveals, and the step that makes it
            // 3 takes the summary branch.
            if (curShowIndex < mListItems.Count)
            {
                AnimationShow();
            }
            else
            {
                if (LuaPanelOpen)
                {                                     
                    LuaEntrance.OpenPanel("SignIn", "PanelSignIn", (int)EPanelType.Content);
                }
                ShowAwardPanel();
                // Clearing and resetting the index let the next ShowAllItem start from the first
                // item.
                mListItems.Clear();                			
                curShowIndex = 0;
            }              
        }          

        public void OnHide()
        {
            UIPanelManager.HidePanelByName("PanelStoreView", true);
        }
      
        /// <summary>
        /// Resets the sequence state and drops the list reference; ShowAllItem assigns a new list,
        /// so the instance can start again.
        /// </summary>
        public void OnDestory()
        {
            OnHide();
            isHave = 0;
            curShowIndex = 0;
            LuaPanelOpen = false;
            mParentView = null;

            this.submitCallback11 = null;
            this.mListItems = null;
        }

        bool mDisposed;
        /// <summary>
        /// The guard makes repeat calls no-ops; each held reference is replaced with what
        /// TryDispose returns.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            this.isHave = 0;
            this.curShowIndex = 0;
            this.LuaPanelOpen = false;
            this.mParentView = null;

            this.mDetailParam = DisposeExt.TryDispose(this.mDetailParam);
            this.mParentView = DisposeExt.TryDispose(this.mParentView);
            submitCallback11 = DisposeExt.TryDispose(this.submitCallback11);
            this.mClosePanelCallBack = DisposeExt.TryDispose(this.mClosePanelCallBack);
            this.mListItems = DisposeExt.TryDispose(this.mListItems);
        }
    }
}
