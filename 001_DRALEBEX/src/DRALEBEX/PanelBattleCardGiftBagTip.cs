/*
 * Shows a tip offering the compensation purchase of the current battle pass. Init finds the child
 * widgets, reads the current pass from the battle card model and fills in the title, description,
 * price count and price icon. InitEvent then wires the buy and close buttons. Buying hides this
 * tip, looks for the package row whose id equals the pass's production id, and opens the buy list
 * panel with the price, the shown title and description, that package and the pass. Dispose runs
 * once and detaches the buy button handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelBattleCardGiftBagTip : BasePanel
    {
        private BattleCardModel m_Model;
        /// <summary>
        /// The first read fetches the model singleton and caches it in m_Model, so later reads skip
        /// the lookup.
        /// </summary>
        private BattleCardModel mModel
        {
            get
            {
                if (m_Model == null)
                {
                    m_Model = SimpleSingleton<BattleCardModel>.Instance;
                }

                return m_Model;
            }
        }

        private GameObject mBtnClose;
        private GameObject button;
        private Text title;
        private Sprite item;
        private Text des;
        private Image icon;
        private Text num;

        List<TBL.X_Package.Data.Values> plist = new List<TBL.X_Package.Data.Values>();
        /// <summary>
        /// Set in Init. InitComponentText and Purchase both read it, so neither may run before
        /// Init.
        /// </summary>
        TBL.X_BattlePass.Data.Values bplist;
        /// <summary>
        /// Set by the first Dispose call so that later calls return at once.
        /// </summary>
        private bool mDisposed = false;
        public PanelBattleCardGiftBagTip()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLECARDGIFBAG_TIP_PATH);
        }

        public override void Init()
        {
            button = FindChildObj("Image/bg/Button");
            mBtnClose = FindChildObj("Image/ButtonClose");
            title = GetChildUIScript<Text>("Image/bg/Title/TitleText");
            item = GetChildUIScript<Image>("Image/bg/itemBg/item").sprite;
            des = GetChildUIScript<Text>("Image/bg/Des/DesText");
            icon = GetChildUIScript<Image>("Image/bg/Button/IconBg/Icon");
            num = GetChildUIScript<Text>("Image/bg/Button/Text");
            bplist = SimpleSingleton<BattleCardModel>.Instance.GetCurBattlePass();
            InitComponentText();
        }

        private void InitComponentText()
        {
            title.SetTextById(5072);
            des.SetTextById(250145);
            // Appending an empty string turns the number into text; a count of 30 shows as "30".
            num.text = bplist.compensation_buy_consume_count + string.Empty;
            icon.sprite = UIGlobalFunction.Instance.GetIconByItemId(bplist.compensation_buy_consume_id);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(button).onPointerClick += Purchase;
            UGUIClickHandler.Get(mBtnClose).onPointerClick += Close;
        }

        private bool Close(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }
        private bool Purchase(GameObject obj, PointerEventData data)
        {
            // The tip leaves the panel stack before the buy list panel is opened.
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            plist = TBL.X_Package.Data.list;
            TBL.X_Item.Data.Values values = null;
            // Scans every package row. The inner loop runs once per item id, so a row with an
            // empty item_id array is never matched even when its id is right. The break leaves
            // only the inner loop, and the outer scan carries on with the next row.
            for (int i = 0, iLen = plist.Count; i < iLen; i++)
            {
                for (int j = 0; j < plist[i].item_id.Length; j++)
                {
                    if (bplist.compensation_buy_production_id == plist[i].id)
                    {
                        TBL.X_Item.Data.map.TryGetValue(bplist.compensation_buy_production_id, out values);
                        // The title and description are read back from the labels, so the buy list
                        // repeats the texts this tip already shows.
                        string titile = title.text;
                        string text = des.text;
                        UIPanelManager.ShowPanel("PaneBattleCardBuyList", bplist.compensation_buy_consume_count.ToString(), titile, text, plist[i], null, bplist);
                        break;
                    }
                }
            }
            return true;
        }

        private void RemoveEvents()
        {
            UGUIClickHandler.Get(button).RemoveAllHandler(true);
        }

        public override void OnShow()
        {
        }

        public override void OnHide()
        {
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
        }

        public override void Update()
        {
        }

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            base.Dispose();
            RemoveEvents();
        }
    }
}
