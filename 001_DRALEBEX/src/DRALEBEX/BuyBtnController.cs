/*
 * Drives the buy and equip strip on the hero detail panel. Init looks up the price zones, buttons
 * and note text under the parent view and hooks both buy buttons to one click handler; UpdateView
 * must then be called to decide what the strip shows. For an owned hero UpdateView goes through
 * BuySkinPriceData for the current skin. For an unowned hero it goes through BuyHeroPriceData, but
 * only while the purchase function is open. Both paths first store the mall row into
 * mMallHeroData, which the price setters read. Clicking re-reads the selected hero and skin from
 * DataManager, so the action follows ownership at click time.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using dataconfig;
using UnityEngine;
using System;

namespace DRALEBEX
{
 public class BuyBtnController:IDisposable
 {
     GameObject mBuyView;                                //购买页面
     GameObject mHeroPriceZone;
     Text mHeroPriceLeft;
     Text mHeroPriceRight;
     GameObject mBtnHeroBuy;                             //英雄购买按钮
     Image mHeroPriceIconLeft;                           //英雄价格左边icon 
     Image mHeroPriceIconRight;                          //英雄价格右边icon  
     GameObject mSkinPriceZone;                          //皮肤价格区
     Text mSkinPriceDiscount;                            //皮肤打折后价格
     Text mSkinPrice;                                    //皮肤价格
     GameObject mBtnSkinBuy;                             //皮肤购买
     Image mIconPrice;                                   //购买皮肤需要货币icon
     GameObject mSkinBuyZone;
     Text mGetOnNote;
     private GameObject Line;
     private GameObject price1;
     private GameObject price2;
    

     Text mFristCost;                                     //第一个价格
     Text mSeconCost;                                     //第二个价格
     Text mNote;                                          //提示文字
     Text mBtnText;                                       //按钮的文字
     /// <summary>
     /// Captured once when the controller is constructed and not refreshed afterwards.
     /// BuyHeroPriceData reads this value, while UpdateView and the click handler read the global
     /// selection each time.
     /// </summary>
     private uint curSelectHeroID = (uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
     /// <summary>
     /// Mall row for the item being priced: the current skin id when the hero is owned, the hero id
     /// otherwise. It may be null when the lookup finds nothing, so every price method checks it
     /// before use.
     /// </summary>
     private x_mall_conf mMallHeroData = null;            //英雄商城表数据
     private PanelHeroDetailView mParentView = null;
     bool mDisposed= false;

     /// <summary>
     /// Only stores the parent view. Init must run before UpdateView or any click, because every UI
     /// field stays null until then.
     /// </summary>
     public BuyBtnController(PanelHeroDetailView parentView)
     {
         mParentView = parentView;
     }

     /// <summary>
     /// 初始化面板
     /// </summary>
     public void Init()
     {
         mHeroPriceZone = mParentView.FindChildObj("BuyType/HeroPriceZone");
         // The Price2 child feeds the "left" fields and Price1 the "right" ones. SetPeiceZone
         // hides Price1 when the second cost slot is empty.
         mHeroPriceLeft = mHeroPriceZone.GetChildUIScript<Text>("Price2/Cost");
         mHeroPriceRight = mHeroPriceZone.GetChildUIScript<Text>("Price1/Cost");
         mBtnHeroBuy = mParentView.FindChildObj("BuyType/HeroPriceZone/BtnBuy");
         mHeroPriceIconLeft = mHeroPriceZone.GetChildUIScript<Image>("Price2/Icon");
         mHeroPriceIconRight = mHeroPriceZone.GetChildUIScript<Image>("Price1/Icon");
         Line = mHeroPriceZone.FindChildObj("Line");
         price1 = mHeroPriceZone.FindChildObj("Price1");
         price2 = mHeroPriceZone.FindChildObj("Price2");
         
         mSkinPriceZone = mParentView.FindChildObj("BuyType/SkinPriceZone");
         mSkinPriceDiscount = mSkinPriceZone.GetChildUIScript<Text>("BtnBuy/BuyZone/Discount");
         mSkinPrice = mSkinPriceZone.GetChildUIScript<Text>("BtnBuy/BuyZone/Cost");
         mBtnSkinBuy = mSkinPriceZone.FindChildObj("BtnBuy");
         mIconPrice = mSkinPriceZone.GetChildUIScript<Image>("BtnBuy/BuyZone/Icon");
         mSkinBuyZone = mParentView.FindChildObj("BuyType/SkinPriceZone/BtnBuy/BuyZone");
         mGetOnNote= mSkinPriceZone.GetChildUIScript<Text>("BtnBuy/GetOnText");
         // Looked up from the parent view root rather than from a price zone. Its parent object is
         // the note container that the price methods toggle.
         mNote = mParentView.GetChildUIScript<Text>("Note/Text");

         mBuyView = mParentView.FindChildObj("BuyType");
         InitComponentText();
         InitEvent();
     }


     /// <summary>
     /// 初始化文字
     /// </summary>
     private void InitComponentText()
     {
         mBtnHeroBuy.GetComponentInChildren<Text>().SetTextById(79);
         mGetOnNote.SetTextById(103);
     }

     /// <summary>
     /// 事件绑定
     /// </summary>
     private void InitEvent()
     {
         // Both buttons share one handler. What it does depends on ownership when clicked, not on
         // which button was pressed.
         UGUIClickHandler.Get(mBtnHeroBuy).onPointerClick += OnClickBuyBtn;
         UGUIClickHandler.Get(mBtnSkinBuy).onPointerClick += OnClickBuyBtn;
     }

     /// <summary>
     /// 购买按钮
     /// </summary>
     /// <param name="obj"></param>
     /// <param name="data"></param>
     /// <returns></returns>
     private bool OnClickBuyBtn(GameObject obj, PointerEventData data)
     {
         int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
         // Unowned hero: open the hero buy panel with {1, heroId}. Owned hero and owned skin that
         // is not worn: send the use-skin request and register its response command. Owned skin
         // already worn: do nothing. Skin not owned: open the skin buy panel with {2, skinId}.
         if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroGet((uint)heroId))
         {
             
             int[] buyData = {1,heroId};
             PanelEvents.notifier.DispatchCmd("PANEL_BUY_HERO_OPEN", buyData);
         }
         else
         {
             int skinId = SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID;
             if (SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroId, skinId))
             {
                 if (!mParentView.IsSkinGettedOn(heroId, skinId))
                 {
                     //上装
                     proto.HeroUseSkinReq req = new proto.HeroUseSkinReq();
                     req.skin_id = (uint)skinId;
                     NetworkManagerSend.Instance.SendCmd((uint)proto.CMD.MainSvrCmd.MAIN_HERO_USE_SKIN_REQ, (uint)proto.CMD.MainSvrCmd.MAIN_HERO_USE_SKIN_RSP, req);
                 }
             }
             else
             {
                 int[] buyData2 = { 2, skinId };
                 PanelEvents.notifier.DispatchCmd("PANEL_BUY_SKIN_OPEN", buyData2);
             }
         }

         // Returns true on every branch, including when nothing was done.
         return true;
     }
        
     /// <summary>
     /// 刷新界面
     /// </summary>
        public void UpdateView()
 {
     uint curHeroID = (uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
     // Hidden first, so any path that returns early, or finds no hero data, leaves the strip
     // hidden unless a later step shows it again.
     mBuyView.SetActive2(false);
     TBL.X_Hero.Data.Values heroData = mParentView.GetCurHeroData();
     if (heroData != null)
     {
         //皮肤
         int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
         if (SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroGet((uint)heroId))
         {
             int skinId= SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID;
             // For an owned hero the mall lookup is keyed by the skin id, not the hero id.
             mMallHeroData = UIGlobalFunction.Instance.GetMallInfoByItemId(skinId);
             BuySkinPriceData(heroId);
         }
         //英雄
         else if (ModelActiveConfig.IsPurchaseFunctionOpen)
         {
            mMallHeroData = UIGlobalFunction.Instance.GetMallInfoByItemId(heroId);
            BuyHeroPriceData();
         } //现实钱付费关闭，就将隐藏价格条
     }
 }

     /// <summary>
     /// 刷新皮肤价格
     /// </summary>
     private void BuySkinPriceData(int heroId)
     {
         mHeroPriceZone.SetActive2(false);
         mSkinPriceZone.SetActive2(true);

         GameObject note =  mNote.transform.parent.gameObject;
         // The note is hidden by default and only shown on the OtherType path below.
         note.SetActive2(false);

         int skinId = SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID;
         if (mMallHeroData != null)
         {
             // If either of the two cost slots is CostType.OtherType and the skin is not owned,
             // the strip is replaced by the note. The note text comes from the first entry of
             // initialbuy_desc.
             if (mMallHeroData.initialbuy_type[0] == CostType.OtherType || mMallHeroData.initialbuy_type[1] == CostType.OtherType)
             {
                 if(!SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroId, skinId))
                 {
                     mBuyView.SetActive2(false);
                     note.SetActive2(true);
                     mNote.SetTextById(mMallHeroData.initialbuy_desc[0]);
                     return;
                 }
             }
         }
         // Owned skin: if it is worn, hide the strip. Otherwise show the button with the put-on
         // text and hide the price area.
         if (SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroId, skinId))
         {
             if (mParentView.IsSkinGettedOn(heroId, skinId))
             {
                 mBuyView.SetActive2(false);
             }
             else
             {
                 mBuyView.SetActive2(true);
                 mSkinBuyZone.SetActive2(false);
                 mGetOnNote.gameObject.SetActive2(true);
                 mGetOnNote.SetTextById(103);
             }

         }
         else
         {
             if (mMallHeroData != null)
             {
                 // A Gifts cost in either slot keeps the strip hidden with no note.
                 if (mMallHeroData.initialbuy_type[0] == CostType.Gifts || mMallHeroData.initialbuy_type[1] == CostType.Gifts)
                 {
                     mBuyView.SetActive2(false);
                     return;
                 }
             }
             bool isLimit = false;
             if (mMallHeroData!=null)
             {
                // Counts as limited only while the item is inside its limited-time window and
                // displaytype is 0.
                isLimit= UIGlobalFunction.Instance.IsMallDataInLimiteTime(mMallHeroData, false) && mMallHeroData.displaytype == 0;
             }
             
             mBuyView.SetActive2(false);
             // SetSkinPrice shows the strip again only for items that are not limited, and only
             // while purchase is open.
             if(!isLimit && ModelActiveConfig.IsPurchaseFunctionOpen)//限时商城表中的物品或者当前屏蔽了现实货币的禁止不显示价格条
             SetSkinPrice();
         }
     }

     /// <summary>
     /// 刷新英雄价格
     /// </summary>
     private void BuyHeroPriceData()
     {
         mHeroPriceZone.SetActive2(true);
         mSkinPriceZone.SetActive2(false);
         if (mMallHeroData != null)
         {
             // Same OtherType rule as for skins. The ownership test passes curSelectHeroID and the
             // mall row's itemid to GetIsHaveSkin.
             if (mMallHeroData.initialbuy_type[0] == CostType.OtherType || mMallHeroData.initialbuy_type[1] == CostType.OtherType)
             {
                 if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin((int)curSelectHeroID, mMallHeroData.itemid))
                 {
                     mBuyView.SetActive2(false);
                     mNote.transform.parent.gameObject.SetActive2(true);
                     mNote.SetTextById(mMallHeroData.initialbuy_desc[0]);
                     return;
                 }
             }
         }
         if (mMallHeroData != null)
         {
             // A Gifts cost hides both the strip and the note.
             if (mMallHeroData.initialbuy_type[0] == CostType.Gifts || mMallHeroData.initialbuy_type[1] == CostType.Gifts)
             {
                 mBuyView.SetActive2(false);
                 mNote.transform.parent.gameObject.SetActive2(false);
                 return;
             }
         }
         SetHeroPrice();
     }

     /// <summary>
     /// 刷新英雄价格
     /// </summary>
     private void SetHeroPrice()
     {
         if (mMallHeroData == null)
             return;
         mBuyView.SetActive2(true);
         mNote.transform.parent.gameObject.SetActive2(false);
         // These locals shadow the GameObject fields price1 and price2. Inside this method they
         // are the two displayed numbers.
         float price1 = 0;
         float price2 = 0;
         int icontype1 = 0;
         int icontype2 = 0;
         // For each slot, a zero initial count leaves price 0 and icon type 0. Otherwise the
         // discounted count wins when it is nonzero. Example: initial {300, 0} and discount {250,
         // 0} put "250" in Price2/Cost and leave slot two at 0, so SetPeiceZone(0) hides Price1.
         if (mMallHeroData.initialbuy_cnt[0] != 0)
         {
             if (mMallHeroData.discountbuy_cnt[0] != 0)
             {
                 price1 = mMallHeroData.discountbuy_cnt[0];
             }
             else
             {
                 price1 = mMallHeroData.initialbuy_cnt[0];
             }
             icontype1 = mMallHeroData.initialbuy_type[0];
         }
         if (mMallHeroData.initialbuy_cnt[1] != 0)
         {
             if (mMallHeroData.discountbuy_cnt[1] != 0)
             {
                 price2 = mMallHeroData.discountbuy_cnt[1];
             }
             else
             {
                 price2 = mMallHeroData.initialbuy_cnt[1];
             }
             icontype2= mMallHeroData.initialbuy_type[1];
         }

         mHeroPriceIconLeft.sprite = UIGlobalFunction.Instance.GetIconByItemId(icontype1);
         mHeroPriceIconRight.sprite = UIGlobalFunction.Instance.GetIconByItemId(icontype2);
         mHeroPriceLeft.SetText(price1.ToString());
         mHeroPriceRight.SetText(price2.ToString());
         SetPeiceZone(icontype2);
     }

        /// <summary>
        /// A right icon type of 0 means there is no second cost. In that case it hides the
        /// separator line and Price1 and centres Price2 at x = -176. Any other type shows both,
        /// with Price2 at x = -280.
        /// </summary>
        private void SetPeiceZone(int RightType)
        {
            if (RightType == 0)
            {
              Line.SetActive2(false);
              price1.SetActive2(false);
              price2.transform.SetAnchoridPositionX(-176);
            }
                else
            {
                Line.SetActive2(true);
              price1.SetActive2(true);
              price2.transform.SetAnchoridPositionX(-280); 
            }

        }

     /// <summary>
     /// 设置皮肤价格
     /// </summary>
     private void SetSkinPrice()
     {
         if (mMallHeroData == null)
             return;
         mBuyView.SetActive2(true);
         mSkinBuyZone.SetActive2(true);
         mGetOnNote.gameObject.SetActive2(false);
         // Only the first cost slot is used for skins.
         float price = mMallHeroData.initialbuy_cnt[0];
         float discountPrice = mMallHeroData.discountbuy_cnt[0];
         int icontype = mMallHeroData.initialbuy_type[0];
         // With a discount, both numbers are shown and the original price text moves to y = -25.
         // Example: initial 600 and discount 480 show "480" as the discount and "600" shifted
         // down. A discount of 0 hides the discount text and keeps the price at y = 0.
         bool isShow = discountPrice > 0;
         mSkinPriceDiscount.gameObject.SetActive2(isShow);
         if (isShow)
         {
             mSkinPriceDiscount.SetText(discountPrice.ToString());
         }

         mSkinPrice.SetText(price.ToString());
         mSkinPrice.transform.SetAnchoridPositionY(isShow ? -25 : 0);
         mIconPrice.sprite = UIGlobalFunction.Instance.GetIconByItemId(icontype);
     }

     /// <summary>
     /// Only nulls references, whereas Dispose also passes them through TryDispose.
     /// </summary>
     public void OnDestroy()
     {
         mBuyView = null;
         mFristCost= null;
         mSeconCost= null;
         mNote= null;
         mBtnText= null;
         mMallHeroData= null;
         mParentView= null;
     }

     public void Dispose()
     {
         // The mDisposed guard makes a second call a no-op. Each field is replaced with whatever
         // TryDispose returns.
         if (!mDisposed)
         {
             mDisposed = true;
             mBuyView = mBuyView.TryDispose();
             mFristCost = mFristCost.TryDispose();
             mSeconCost = mSeconCost.TryDispose();
             mNote = mNote.TryDispose();
             mBtnText = mBtnText.TryDispose();
             mMallHeroData = null;
             Line = Line.TryDispose();
             price1 = price1.TryDispose();
             price2 = price2.TryDispose();
             mParentView = mParentView.TryDispose();
         }
     }
 }
}
