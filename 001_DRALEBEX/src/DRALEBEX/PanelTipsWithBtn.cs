/*
 * Shows a modal tip panel whose layout is chosen on each show from a TipParams passed as the first
 * show parameter: a plain note, a grid of reward items, items with subtitles and a note, a rune
 * note, or a larger item list. OnShow resets the button callbacks, sets the title and cancel
 * label, applies the button flags through SetCloseBtnState, and then switches on PanelType to one
 * ShowType method. That method activates one child layout, resizes the frame and sets the confirm
 * label. The MultplyItem controllers fill the item cells through InitItemData, and the cell icons
 * are collected in mListItems so that Dispose can unregister their small-tip handlers. OK and rune
 * hide the panel and then run BtnCallback, close and cancel hide it and then run BtnCloseCallBack,
 * and OnHide runs CloseCallback and stops the effects created while showing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// Callers configure the panel through the three write-only callback properties and a TipParams
    /// instance. Init must run before InitEvent and OnShow, because both use the child references
    /// that Init looks up.
    /// </summary>
    public class PanelTipsWithBtn : BasePanelAdapter
    {
        /// <summary>
        /// These are the PanelType values the OnShow switch reads. Each maps to the ShowType method
        /// one number higher, so RUNE_TIPS (3) runs ShowType4, which shows child "3", and MORE_ITEM
        /// (4) runs ShowType5, which shows child "4".
        /// </summary>
        public class TipWithBtnPanelType
        {
            public const int TEXT_NOTE_TYPE = 0;
            public const int ITEMS_TYPE = 1;
            public const int ITEMS_TYPE_WITH_NOTE = 2;
            public const int RUNE_TIPS = 3;
            public const int MORE_ITEM = 4;
        };

        /// <summary>
        /// Per-show settings taken from the first show parameter. A null or empty Title, BtnTips or
        /// BtnCancelTips falls back to a string-table text, and Items may be null, which each item
        /// layout checks before building cells.
        /// </summary>
        public class TipParams
        {
            public int PanelType; //0,为行注提示类型,1,为显示奖励Items信息,带按钮确定
            public string Title;
            public string SubTitle1;
            public string SubTitle2;
            public string NoteContent;
            public List<ItemdataInfo> Items = null;
            public string BtnTips;
            /// <summary>
            /// By default the close and OK buttons are shown and the cancel and rune buttons are
            /// hidden; SetCloseBtnState applies all four flags on every show that has a TipParams.
            /// </summary>
            public bool ShowCancelBtn = false;
            public bool ShowCloseBtn = true;
            public bool ShowSureBtn = true;
            /// <summary>
            /// Only ShowType3 reads the two effect flags, and the mystery effect takes precedence
            /// when both are set.
            /// </summary>
            public bool ShowBackEffect = false;
            public bool ShowMysterEffect = false;
            public bool ShowRuneBtn = false;
            public string BtnCancelTips;
        };

        /// <summary>
        /// Run after the panel is hidden by the OK or rune button. OnShow clears it whenever show
        /// parameters are passed, so a value set before OnShow runs is lost.
        /// </summary>
        private Action mBtnCallback = null;
        public Action BtnCallback
        {
            set { mBtnCallback = value; }
        }

        /// <summary>
        /// Run by the close and cancel buttons after hiding. OnShow also clears it when parameters
        /// are passed.
        /// </summary>
        private Action mBtnCloseCallback = null;
        public Action BtnCloseCallBack
        {
            set { mBtnCloseCallback = value; }
        }
        /// <summary>
        /// Run from OnHide, so it fires on every hide path, including the OK button. Unlike the
        /// other two callbacks, OnShow never clears it.
        /// </summary>
        private Action mCloseCallback = null;
        public Action CloseCallback
        {
            set {mCloseCallback = value;}
        }

        private Text mNoticeType1;
        private RectTransform mNoticeType1Rect;
        private Text mTopText;
        private RectTransform mContainerRectTrans;
        private GameObject mRightTopIcon;
        private GameObject mNoteForType2Container;
        private Text mNoteForType2;
        private Text mSubTitleNote1;
        private Text mSubTitleNote2;
        private GameObject mTopLineType2;
        private GameObject mSubTitle1Bg, mSubTitle2Bg;
        private RectTransform mItemsContainerRect;
        private Text mBtnText;
        private GameObject mBtn;
        private GameObject mLeftBtn;
        private Text mLeftBtnText;
        private MultplyItem mMoreItemMultp;
        /// <summary>
        /// Prefab width of the frame, captured in Init. ShowType1 and ShowType3 reuse it because
        /// ShowType2 overwrites the frame width with the item mask width.
        /// </summary>
        private float mContainerSizeX;

        /// <summary>
        /// Mystery-box effect created by ShowType3, kept so that OnHide can deactivate it.
        /// </summary>
        private Transform mysteryEffect;

        //文本类型界面
        private GameObject mType1, mType2, mType3, mType4;
        private Text mType3Text;

        private GameObject mRuneBtn;
        private Text mRuneText;

        /// <summary>
        /// Registers only the panel kind and the prefab path; child lookups wait for Init, once the
        /// prefab exists.
        /// </summary>
        public PanelTipsWithBtn()
        {
            panelType = EPanelType.ContentTips;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TIPS_WITH_BTN);
        }

        private RectTransform mType1Rect;
        /// <summary>
        /// Every lookup uses a path inside the prefab, so these strings must match the prefab
        /// hierarchy exactly.
        /// </summary>
        public override void Init()
        {
            mContainerRectTrans = GetChildUIScript<RectTransform>("Image");
            mContainerSizeX = mContainerRectTrans.sizeDelta.x;

            mBtn = FindChildObj("Image/Btns/BtnOK");
            mBtnClose = FindChildObj("Image/BtnClose");
            mBtnText = GetChildUIScript<Text>("Image/Btns/BtnOK/Text");
            mLeftBtn = FindChildObj("Image/Btns/BtnCancel");
            mLeftBtnText = GetChildUIScript<Text>("Image/Btns/BtnCancel/Text");

            mRuneBtn = FindChildObj("Image/Btns/BtnRuneOk");
            mRuneText= mRuneBtn.GetChildUIScript<Text>("Text");
            mTopText = GetChildUIScript<Text>("Image/root/Title");

            mNoticeType1 = GetChildUIScript<Text>("Image/1/Text");
            mNoticeType1Rect = mNoticeType1.rectTransform;

            mRightTopIcon = FindChildObj("Image/RightIcon");

            mNoteForType2Container = FindChildObj("Image/2/Tips");
            mNoteForType2 = GetChildUIScript<Text>("Image/2/Tips/Note");
            mSubTitleNote1 = GetChildUIScript<Text>("Image/2/Tips/Title1");
            mSubTitleNote2 = GetChildUIScript<Text>("Image/2/Tips/Title2");
            mTopLineType2 = FindChildObj("Image/2/Image");
            mSubTitle1Bg = FindChildObj("Image/2/Tips/Title1Bg");
            mSubTitle2Bg = FindChildObj("Image/2/Tips/Title2Bg");


            //显示Items的界面(类型2 和 类型4 )
            mItemsContainerRect = FindChild("Image/2/MaskZone") as RectTransform;
            mItemFrameIcon = GetChildUIScript<Image>("Image/2/MaskZone/Container/Item/Framer");
            mMulItemController = GetChildUIScript<MultplyItem>("Image/2/MaskZone/Container");
            // The two redeem effects are optional children, so they are null-checked and start
            // hidden until ShowEffect turns them on.
            mEffectRedeemSuc1 = FindChildObj("ui_huode");
            if(mEffectRedeemSuc1 != null)
                mEffectRedeemSuc1.SetActive2(false);

            mEffectRedeemSuc2 = FindChildObj("huode_cici_loop");
            if (mEffectRedeemSuc2 != null)
                mEffectRedeemSuc2.SetActive2(false);

            mType1 = FindChildObj("Image/1");
            mType2 = FindChildObj("Image/2");
            mType3 = FindChildObj("Image/3");
            mType4 = FindChildObj("Image/4");
            mMoreItemMultp = GetChildUIScript<MultplyItem>("Image/4/ItemMask/Container");

            mType3Text = mType3.GetChildUIScript<Text>("Text");

            mType1Rect = mType1.transform as RectTransform;
        }

        public override void InitEvent()
        {
            // OK and rune share ClickBtn, while close and cancel share Close, so the cancel button
            // runs BtnCloseCallBack rather than BtnCallback.
            UGUIClickHandler.Get(mBtn).onPointerClick += ClickBtn;
            UGUIClickHandler.Get(mRuneBtn).onPointerClick += ClickBtn; ;
            UGUIClickHandler.Get(mBtnClose).onPointerClick += Close;
            UGUIClickHandler.Get(mLeftBtn).onPointerClick += Close;
        }

        /// <summary>
        /// Plays the click sound, pops this panel from the panel stack, and then runs the confirm
        /// callback if one is set.
        /// </summary>
        private bool ClickBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            SimpleSingleton<MAudioManager>.Instance.Play(300063, GameLogic.Instance.transform);

            UIPanelManager.HidePanelByTypeFromStack(this);
            
            if (mBtnCallback != null)
            {
                mBtnCallback();
            }
            return true;
        }

        /// <summary>
        /// Same hide as ClickBtn but without the click sound, followed by the close callback if one
        /// is set.
        /// </summary>
        private bool Close(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this);
            if (mBtnCloseCallback != null)
            {
                mBtnCloseCallback();
            }
            return true;
        }


        public override void OnShow()
        {
            // With no show parameters the current layout and callbacks are kept, and only the
            // title and both button labels are reset to their default texts.
            if (m_params.Length > 0)
            {
                mBtnCallback = null;
                mBtnCloseCallback = null;

                // Moving the panel to the end of its parent's children makes it draw above its
                // sibling panels.
                m_tran.SetAsLastSibling();

                // A parameter of another type gives null, and the panel keeps its previous content
                // apart from the sibling order and the cleared callbacks.
                mParam = m_params[0] as TipParams;
                if (mParam != null)
                {
                    //标题
                    if (string.IsNullOrEmpty(mParam.Title))
                    {
                        mTopText.SetText(ExtensionMethods.GetStringById(375));
                    }
                    else
                    {
                        mTopText.SetText(mParam.Title);
                    }

                    //取消按钮
                    if (!string.IsNullOrEmpty(mParam.BtnCancelTips) && mParam.ShowCancelBtn)
                    {
                        mLeftBtnText.text = mParam.BtnCancelTips;
                    }
                    else if(mParam.ShowCancelBtn)
                    {
                        mLeftBtnText.SetTextById(57);
                    }


                    // Must come after mParam is assigned, since it reads the four Show*Btn flags
                    // from it.
                    SetCloseBtnState();

                    switch (mParam.PanelType)
                    {
                        case TipWithBtnPanelType.TEXT_NOTE_TYPE:
                            ShowType1();
                            break;
                        case TipWithBtnPanelType.ITEMS_TYPE:
                            ShowType2();
                            break;
                        case TipWithBtnPanelType.ITEMS_TYPE_WITH_NOTE:
                            ShowType3();
                            break;
                        case TipWithBtnPanelType.RUNE_TIPS:
                            ShowType4();
                            break;
                        case TipWithBtnPanelType.MORE_ITEM:
                            ShowType5();
                            break;
                        // Any other PanelType leaves the four layouts in whatever state the
                        // previous show left them.
                        default:
                            //错误的界面类型.
                            break;
                    }
                }
            }
            else
            {
                mTopText.SetTextByUpperChar(375,false);
                mBtnText.SetTextById(43);
                mLeftBtnText.SetTextById(57);
            }
        }

        /// <summary>
        /// After the base ordering, every renderer under the effect stored by ShowType2 is moved
        /// onto this canvas's sorting layer at one order above it, so a canvas order of 10 gives
        /// the particles 11 and they draw over the panel. With no stored effect, the method stops
        /// after the base call.
        /// </summary>
        protected override void SetUISenderOrder()
        {
            base.SetUISenderOrder();
            if (null == mEffTrans)
            {
                return;
            }
            Canvas realCanvas = m_go.GetComponent<Canvas>();
            Renderer[] ies = mEffTrans.GetComponentsInChildren<Renderer>();
            for (int i = 0, imax = ies.Length; i < imax; i++)
            {
                Renderer ir = ies[i];
                ir.sortingLayerID = realCanvas.sortingLayerID;
                ir.sortingOrder = realCanvas.sortingOrder + 1;
            }
        }
        /// <summary>
        /// 设置关闭按钮状态
        /// </summary>
        private void SetCloseBtnState()
        {
            // Does nothing until OnShow has stored a TipParams.
            if (mParam != null)
            {
                mBtnClose.SetActive2(mParam.ShowCloseBtn);
                mLeftBtn.SetActive2(mParam.ShowCancelBtn);
                mBtn.SetActive2(mParam.ShowSureBtn);
                mRuneBtn.SetActive2(mParam.ShowRuneBtn);
            }
        }

        private void ShowType1()
        {
            mType2.SetActive2(false);
            mType1.SetActive2(true);
            mType3.SetActive2(false);
            mType4.SetActive2(false);

            // The frame gets a fixed height of 602 and the prefab width, which undoes any width
            // set by ShowType2.
            mContainerRectTrans.sizeDelta = new Vector2(mContainerSizeX, 602);

            // The raw note is stored so ClickURL can read the link later, because SetContent
            // removes the anchor tags from the displayed text.
            mNoteContent = mParam.NoteContent;
            SetContent(mNoticeType1, mNoteContent);

            Vector2 oldSize = mNoticeType1.rectTransform.sizeDelta;
            // Caps the note width at 860, so a preferred width of 1000 becomes 860 while 500 stays
            // 500; the height keeps its current value.
            float width = mNoticeType1.preferredWidth >860 ? 860: mNoticeType1.preferredWidth;
            Vector2 newSize = new Vector2(width, oldSize.y);
            mNoticeType1.rectTransform.sizeDelta = newSize;




            string txt = string.Empty;
            // An empty BtnTips falls back to string id 11010, and every layout uses this same
            // fallback.
            if (string.IsNullOrEmpty(mParam.BtnTips))
            {
                txt = ExtensionMethods.GetStringById(11010);
            }
            else
            {
                txt = mParam.BtnTips;
            }

            mBtnText.SetTextByUpperChar(txt);
        }

        private void ShowType2()
        {
            mType2.SetActive2(true);
            mType1.SetActive2(false);
            mType3.SetActive2(false);
            mType4.SetActive2(false);

            // Plays the open sound configured for this panel's id in the X_UIPanel table, only if
            // that row exists.
            int panelid = GetPanelID();
            TBL.X_UIPanel.Data.Values panelData;
            if (TBL.X_UIPanel.Data.map.TryGetValue(panelid, out panelData))
            {
                SimpleSingleton<MAudioManager>.Instance.Play(panelData.AudioResConfigId, GameLogic.Instance.transform);
            }

            //播放特效
            mEffTrans = SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.TipsWithBtnEffect1, m_tran, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty, true);
            
            
            // Hides the subtitle and note block, which ShowType3 turns on in this same layout.
            mNoteForType2Container.SetActive2(false);

            listParams = mParam.Items;
            if (null != mMulItemController && listParams != null)
            {
                // Clearing drops the icon references from the previous show before the cells are
                // filled again.
                mListItems.Clear();
                mMulItemController.SetAndExeOnInit(listParams.Count, (UnityEngine.Transform tran, int index) =>
                {
                    InitItemData(tran, index);
                });
            }
            
            int itemCount = listParams != null ? listParams.Count : 0;
            // Lays out five items per row: integer division plus one row, at 200 units each,
            // clamped to one or two rows. For example, 4 items give 200, 5 give 400, 12 give 600
            // clamped to 400, and no items give 200.
            float height = ((itemCount / 5) + 1) * 200;
            height = Mathf.Clamp(height, 200, 400);

            float width = mItemsContainerRect.sizeDelta.x;
            mItemsContainerRect.sizeDelta = new Vector2(width, height);

            Vector2 SubTitle12TotalSize = new Vector2(0, 402);
            Vector2 maskZoneSize = new Vector2(width, height);
            // The frame takes the mask's width and the mask height plus 402, so five items give a
            // frame height of 802.
            mContainerRectTrans.sizeDelta = maskZoneSize + SubTitle12TotalSize;

            // Sets the divider line's Y to the mask height plus the mask's anchored Y, so the line
            // follows the mask's height.
            float lineY = maskZoneSize.y + mItemsContainerRect.anchoredPosition.y;
            mTopLineType2.transform.SetAnchoridPositionY(lineY);
            string txt = string.Empty;
            if (string.IsNullOrEmpty(mParam.BtnTips))
            {
                txt = ExtensionMethods.GetStringById(11010);
            }
            else
            {
                txt = mParam.BtnTips;
            }

            mBtnText.SetTextByUpperChar(txt);
        }

        private void ShowType3()
        {
            // Reuses the layout of child "2" as the item layout, with the note block switched on.
            mType2.SetActive2(true);
            mType1.SetActive2(false);
            mType4.SetActive2(false);
            mType3.SetActive2(false);
            if (mParam.ShowMysterEffect)
            {
                // The mystery effect is stored so OnHide can deactivate it; the back effect is not
                // stored and is stopped by type in OnHide.
                mysteryEffect = SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.MysterBoxGetRecord, m_tran, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty, true);
            }
            else if (mParam.ShowBackEffect)
            {
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.TipsWithBtnEffect1, m_tran, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty, true);
            }
            mNoteForType2Container.SetActive2(true);

            Vector2 itemMaskSize = new Vector2(mContainerSizeX, 200);
            mItemsContainerRect.sizeDelta = itemMaskSize;

            // Uses a fixed 200-unit item row and a frame 802 tall (200 + 602) at the prefab width,
            // whatever the item count.
            Vector2 totalSize = new Vector2(mContainerSizeX, itemMaskSize.y + 602);
            mContainerRectTrans.sizeDelta = totalSize;

            float lineY = itemMaskSize.y + mItemsContainerRect.anchoredPosition.y;
            mTopLineType2.transform.SetAnchoridPositionY(lineY);
            listParams = mParam.Items;
            if (null != mMulItemController)
            {
                if (listParams != null)
                {
                    mMulItemController.SetAndExeOnInit(listParams.Count, (UnityEngine.Transform tran, int index) =>
                    {
                        InitItemData(tran, index);
                    });
                }
                else
                    mMulItemController.SetAndExeOnInit(0, null);
            }

            string title = mParam.SubTitle1;
            // Only a null subtitle hides its text and background; an empty string keeps both
            // visible.
            bool hasTitleContent = !ReferenceEquals(null, title);
            mSubTitleNote1.SetText(title);
            mSubTitleNote1.gameObject.SetActive2(hasTitleContent);
            mSubTitle1Bg.SetActive2(hasTitleContent);

            title = mParam.SubTitle2;
            hasTitleContent = !ReferenceEquals(null, title);
            mSubTitleNote2.SetText(title);
            mSubTitleNote2.gameObject.SetActive2(hasTitleContent);
            mSubTitle2Bg.SetActive2(hasTitleContent);

            title = mParam.NoteContent;

            mNoteContent = mParam.NoteContent;
            SetContent(mNoteForType2, mNoteContent);

            // hasTitleContent now reflects SubTitle2 only, because it was reassigned above: the
            // note sits at local Y 240 when SubTitle2 is non-null and at 300 otherwise.
            float noteY = hasTitleContent ? 240 : 300;
            mNoteForType2.transform.SetLocalPositionY(noteY);

            string txt = string.Empty;
            if (string.IsNullOrEmpty(mParam.BtnTips))
            {
                txt = ExtensionMethods.GetStringById(11010);
            }
            else
            {
                txt = mParam.BtnTips;
            }

            mBtnText.SetTextByUpperChar(txt);
        }

        /// <summary>
        /// The rune layout shows child "3", sets the note as plain text without SetContent and its
        /// link handling, and labels the rune button instead of the OK button.
        /// </summary>
        private void ShowType4()
        {
            mType2.SetActive2(false);
            mType1.SetActive2(false);
            mType3.SetActive2(true);
            mType4.SetActive2(false);
            mType3Text.SetText(mParam.NoteContent);
            string txt = string.Empty;
            if (string.IsNullOrEmpty(mParam.BtnTips))
            {
                txt = ExtensionMethods.GetStringById(11010);
            }
            else
            {
                txt = mParam.BtnTips;
            }

            mRuneText.SetTextByUpperChar(txt);
        }

        /// <summary>
        /// Like ShowType2, this plays the panel sound and starts an effect, but it fills the cells
        /// of child "4" through mMoreItemMultp, leaves the frame size unchanged, and does not store
        /// the effect in mEffTrans.
        /// </summary>
        private void ShowType5()
        {
            mType2.SetActive2(false);
            mType1.SetActive2(false);
            mType3.SetActive2(false);
            mType4.SetActive2(true);
            int panelid = GetPanelID();
            TBL.X_UIPanel.Data.Values panelData;
            if (TBL.X_UIPanel.Data.map.TryGetValue(panelid, out panelData))
            {
                SimpleSingleton<MAudioManager>.Instance.Play(panelData.AudioResConfigId, GameLogic.Instance.transform);
            }
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.TipsWithBtnEffect1, m_tran,Vector3.zero,Vector3.zero,Vector3.zero,string.Empty,true);

            listParams = mParam.Items;
            if (null != mMoreItemMultp && listParams != null)
            {
                mListItems.Clear();
                mMoreItemMultp.SetAndExeOnInit(listParams.Count, (UnityEngine.Transform tran, int index) =>
                {
                    InitItemData(tran, index);
                });
            }

            string txt = string.Empty;
            if (string.IsNullOrEmpty(mParam.BtnTips))
            {
                txt = ExtensionMethods.GetStringById(11010);
            }
            else
            {
                txt = mParam.BtnTips;
            }

            mBtnText.SetTextByUpperChar(txt);
        }

        /// <summary>
        /// Icon objects of the filled item cells, collected without duplicates so that Dispose can
        /// unregister each small-tip handler.
        /// </summary>
        XList<GameObject> mListItems = new XList<GameObject>();
        private GameObject mEffectRedeemSuc1;
        private GameObject mEffectRedeemSuc2;
        private GameObject mBtnClose;
        private MultplyItem mMulItemController;
        /// <summary>
        /// Items of the current show, which InitItemData indexes by cell index.
        /// </summary>
        private List<ItemdataInfo> listParams; 

        /// <summary>
        /// A MultplyItem controller calls this once per cell, passing the cell's transform and its
        /// index into listParams, so the index must be below listParams.Count. Cells without a
        /// UIDescInfo are skipped.
        /// </summary>
        private void InitItemData(Transform tran , int index)
        {
            
            var data = listParams[index];

            UIDescInfo mline = tran.GetComponent<UIDescInfo>();
            if (null != mline )
            {
                mline.Count.SetText("x" + data.ItemCnt);
                if (!mListItems.Contains(mline.Icon.gameObject))
                {
                    mListItems.Add(mline.Icon.gameObject);
                }
                TBL.X_Item.Data.Values item_dt;
                Sprite ic = null;
                string name = string.Empty;
                // These defaults apply when the item id is absent from X_Item: no sprite, an empty
                // name and quality 1.
                int quality = 1;
                if (TBL.X_Item.Data.map.TryGetValue((int)data.ItemId, out item_dt))
                {
                    ic = UIGlobalFunction.Instance.GetIconByItemId((int)data.ItemId);
                    name = ExtensionMethods.GetStringById(item_dt.name);
                    quality = item_dt.quality;
                    //修正了英雄的显示是国际化的
                    mline.Name.gameObject.SetActive2(false);
                    if (item_dt.features_type == 21)//表示英雄类型
                    {
                        mline.Name.gameObject.SetActive2(true);
                        TBL.X_Hero.Data.Values hero_dt;
                        if (TBL.X_Hero.Data.map.TryGetValue(item_dt.features_cnt[0], out hero_dt))
                        {
                            name = ExtensionMethods.GetStringById(hero_dt.hero_name_e);
                        }
                    }
                    
                    // features_type 7 and 16 each get a corner badge sprite, and any other type
                    // hides the badge.
                    if (item_dt.features_type == 7) //表示类型 7，就是英雄
                    {
                        mline.labrl.gameObject.SetActive(true);
                        mline.labrl.sprite = UIGlobalFunction.Instance.GetSpriteBackPack("bag_icon_hero");
                    }
                    else if (item_dt.features_type == 16)
                    {
                        mline.labrl.gameObject.SetActive(true);
                        mline.labrl.sprite = UIGlobalFunction.Instance.GetSpriteBackPack("bag_icon_skin");
                    }
                    else
                    {
                        mline.labrl.gameObject.SetActive(false);
                    }
                }
                
                mline.Icon.sprite = ic;
                mline.Name.SetText(name);
                // Frame artwork is loaded according to the item's quality through mIconLoader.
                mIconLoader.AddLoadQuality(mline.Frame, quality);

                // Registers a small tip on the icon that carries the item id and the sprite just
                // assigned.
                StateEnum.SmallTipsPanelParam para = new StateEnum.SmallTipsPanelParam();
                para.obj = mline.Icon.gameObject;
                para.ItemId = (int)data.ItemId;
                para.IconSprite = mline.Icon.sprite;
                UIGlobalFunction.Instance.RegistShowSamllTipHandler(para);
            }
        }

        /// <summary>
        /// 设置内容
        /// </summary>
        /// <param name="note"></param>
        /// <param name="content"></param>
        private void SetContent(Text note, string content)
        {
            // A null target or empty content returns at once, leaving the old text and its click
            // handlers unchanged.
            if (null == note || string.IsNullOrEmpty(content))
            {
                return;
            }
            //setp.1先处理点击事件
            UGUIClickHandler.Get(note.gameObject).RemoveAllHandler();
            // Existing handlers on the text were removed first, so repeated shows do not add
            // ClickURL more than once. When a link is found, the text becomes clickable and the
            // <a>…</a> wrapper is replaced by the bare link text.
            string urlText = Util.GetHyperlink(content);
            if (!string.IsNullOrEmpty(urlText))
            {
                UGUIClickHandler.Get(note.gameObject).onPointerClick += ClickURL;
                content = content.Replace("<a>" + urlText + "</a>", urlText);
            }
            note.SetText(content);
        }


        //点击请求地址
        private bool ClickURL(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (!string.IsNullOrEmpty(mNoteContent))
            {
                // Reads the link from mNoteContent rather than the displayed text, which no longer
                // has the anchor tags, and trims it before opening it with the system's URL
                // handler.
                string urlText = Util.GetHyperlink(mNoteContent);
                urlText = urlText.Trim();
                if (!string.IsNullOrEmpty(urlText))
                {
                    Application.OpenURL(urlText);
                }
            }
            return true;
        }

        /// <summary>
        /// Public hook that turns on the two optional redeem effects; OnHide turns them off again.
        /// </summary>
        public void ShowEffect()
        {
            if (null != mEffectRedeemSuc1)
            {
                mEffectRedeemSuc1.SetActive2(true);
            }
            if (null != mEffectRedeemSuc2)
            {
                mEffectRedeemSuc2.SetActive2(true);
            }
        }

        /// <summary>
        /// Runs on every hide. It deactivates the effects, runs CloseCallback, asks the effect
        /// manager to stop TipsWithBtnEffect1 by this panel's transform, and then stops ShowType2's
        /// stored effect and nulls it so that SetUISenderOrder skips it.
        /// </summary>
        public override void OnHide()
        {
            if (null != mEffectRedeemSuc1)
            {
                mEffectRedeemSuc1.SetActive2(false);
            }
            if (null != mEffectRedeemSuc2)
            {
                mEffectRedeemSuc2.SetActive2(false);
            }
            if (null != mysteryEffect)
            {
                mysteryEffect.gameObject.SetActive2(false);
            }
            if(mCloseCallback != null)
            {
                mCloseCallback();
            }
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(m_tran, eUIEffectType.TipsWithBtnEffect1);
            if (null != mEffTrans)
            {
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(mEffTrans);
                mEffTrans = null;
            }
        }

        /// <summary>
        /// Clears the handlers on the OK, close and cancel buttons, drops the two button callbacks
        /// and stops the stored effect.
        /// </summary>
        public override void OnDestroy()
        {
            mListItems = null;
            UGUIClickHandler.Get(mBtn).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
            UGUIClickHandler.Get(mLeftBtn).RemoveAllHandler();
            mBtnCallback = null;
            mBtnCloseCallback = null;
            if (null != mEffTrans)
            {
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(mEffTrans);
                mEffTrans = null;
            }
        }

        /// <summary>
        /// Fixed id used to find this panel's row in X_UIPanel for its open sound.
        /// </summary>
        public override int GetPanelID()
        {
            return 56;
        }

        private TipParams mParam = null;

        private Image mItemFrameIcon;

        /// <summary>
        /// Raw text of the last shown note, anchor tags included, which ClickURL reads.
        /// </summary>
        private string mNoteContent = string.Empty;
        /// <summary>
        /// Guards Dispose so that its body runs at most once.
        /// </summary>
        bool mDisposed = false;
        /// <summary>
        /// Effect created by ShowType2. SetUISenderOrder sorts its renderers, and OnHide or
        /// OnDestroy stops it.
        /// </summary>
        Transform mEffTrans = null;
        /// <summary>
        /// Calls the base cleanup first, then removes the small-tip handler from each collected
        /// icon while UIGlobalFunction.Instance exists. It then removes the click handlers from the
        /// OK, close and rune buttons and stores back into each field whatever TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
            base.Dispose();
            if (mListItems != null)
            {
                for (int i = 0; i < mListItems.Count; i++)
                {
                    GameObject obj = mListItems[i];
                    if (null != obj && UIGlobalFunction.Instance != null)
                    {
                        UIGlobalFunction.Instance.RemoveShowSamllTipHandler(obj);
                    }
                }
            }
            if (null != mBtn)
            {
                UGUIClickHandler.Get(mBtn).RemoveAllHandler();
            }
            if (null != mBtnClose)
            {
                UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
            }
            if (null != mRuneBtn)
            {
                UGUIClickHandler.Get(mRuneBtn).RemoveAllHandler();
            }
            this.mBtnCallback = mBtnCallback.TryDispose();
            this.mBtnCloseCallback = mBtnCloseCallback.TryDispose();
            this.mNoticeType1 = mNoticeType1.TryDispose();
            this.mTopText = mTopText.TryDispose();
            this.mNoteForType2Container = mNoteForType2Container.TryDispose();
            this.mNoteForType2 = mNoteForType2.TryDispose();
            this.mSubTitleNote1 = mSubTitleNote1.TryDispose();
            this.mSubTitleNote2 = mSubTitleNote2.TryDispose();
            this.mSubTitle1Bg = mSubTitle1Bg.TryDispose();
            this.mSubTitle2Bg = mSubTitle2Bg.TryDispose();
            this.mBtnText = mBtnText.TryDispose();
            this.mBtn = mBtn.TryDispose();
            this.mType1 = mType1.TryDispose();
            this.mType2 = mType2.TryDispose();
            this.mType1Rect = mType1Rect.TryDispose();
            this.mContainerRectTrans = mContainerRectTrans.TryDispose();
            this.mEffectRedeemSuc1 = mEffectRedeemSuc1.TryDispose();
            this.mEffectRedeemSuc2 = mEffectRedeemSuc2.TryDispose();
            this.mBtnClose = mBtnClose.TryDispose();
            this.mMulItemController = mMulItemController.TryDispose();
            this.mListItems = mListItems.TryDispose();
            this.mParam = mParam.TryDispose();
            this.mItemFrameIcon = mItemFrameIcon.TryDispose();
            this.mType3 = mType3.TryDispose();
            this.mType3Text = mType3Text.TryDispose();
            this.mRuneBtn = mRuneBtn.TryDispose();
            this.mRuneText = mRuneText.TryDispose();

        }
    }
}
