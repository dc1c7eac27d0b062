/*
 * Lists tournaments from a PanelTipsGameOnListParam given as the first show parameter. Each
 * tournament gets one cloned row showing its title, remaining time and a join button. OnShow
 * clones the template row for each entry, names each button after its list index and wires only
 * tournaments not yet entered to onJoin. onJoin turns the clicked button's name back into an index
 * and hands that tournament to the parameter's BtnOkAction. A JOIN_TOURNAMENT_SUCCESS
 * notification, registered in InitEvent and removed in Dispose, finds the row with the matching
 * tournament id, then relabels and grays its button and detaches onJoin. OnHide destroys the rows,
 * and OnDestroy forwards to Dispose.
 */
namespace DRALEBEX
{
    using proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelTipsWithGameOnList : BasePanel
    {
        private GameObject mBtnClose;
        private GameObject mListContent;
        private GameObject mItem;
        private Text mTextTitle;
        private Text mTextName;
        private Text mTextTime;
        /// <summary>
        /// Rows built by the latest OnShow. Entry i here matches tournament i and the button named
        /// with the string of i.
        /// </summary>
        private List<GameObject> items = new List<GameObject>();
        private List<GameonTournamentInfo> mTournament;
        private StateEnum.PanelTipsGameOnListParam mParam;
        private Action<GameonTournamentInfo> mBtnCallback;
        public Sprite sp;
        private bool mDisposed;

        public PanelTipsWithGameOnList()
        {
            this.panelType = EPanelType.ContentTips;
            base.SetPanelPrefabPath("UI/UIpanel/Tips/Prefab/PanelGameOnList");
        }

        public override void Dispose()
        {
            if (this.mDisposed)
            {
            }
            else
            {
                this.mDisposed = true;
                base.Dispose();
                PanelEvents.notifier.Remove("JOIN_TOURNAMENT_SUCCESS", new Notifier.Eventhandler(this.OnAddSuccess));
                UGUIClickHandler.Get(this.mBtnClose).RemoveAllHandler(true);
            }
        }

        public override int GetPanelID()
        {
            return 0x40;
        }

        public override void Init()
        {
            this.mBtnClose = base.FindChildObj("Root/BtnClose");
            this.mListContent = base.FindChildObj("Root/ScrollView/Viewport/Content");
            this.mItem = base.FindChildObj("Root/ScrollView/Viewport/Content/Item");
            this.mTextTitle = base.GetChildUIScript<Text>("Root/Title");
            this.mTextName = base.GetChildUIScript<Text>("Root/Name");
            this.mTextTime = base.GetChildUIScript<Text>("Root/Time");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(this.mBtnClose).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.Close);
            PanelEvents.notifier.Regist("JOIN_TOURNAMENT_SUCCESS", new Notifier.Eventhandler(this.OnAddSuccess));
        }

        private bool Close(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        /// <summary>
        /// The button name is the only link back to the tournament. OnShow names the buttons "0",
        /// "1" and so on, so a click on button "2" reads mTournaments[2] when at least three
        /// entries exist. A name that does not parse is logged and rethrown. An out-of-range index,
        /// or a missing callback or list, makes the click do nothing but still return true.
        /// </summary>
        private bool onJoin(GameObject obj, PointerEventData data)
        {
            int index = 0;
            try
            {
                index = int.Parse(obj.name);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
            if (((this.mBtnCallback != null) && (this.mParam.mTournaments != null)) && (this.mParam.mTournaments.Count > index))
            {
                GameonTournamentInfo tournament = this.mParam.mTournaments[index];
                this.mBtnCallback(tournament);
            }
            return true;
        }

        /// <summary>
        /// e.param is expected to be the tournament id string and is compared with each row's
        /// GameOnListItem.mID. Only the first matching row is changed, and rows without that
        /// component never match. Once onJoin is removed, that button no longer reacts to clicks.
        /// </summary>
        private void OnAddSuccess(ref EventArguments e)
        {
            if (e.param != null)
            {
                string tournamentId = e.param as string;
                for (int i = 0; i < this.items.Count; i++)
                {
                    if (this.items[i] != null)
                    {
                        GameOnListItem component = this.items[i].GetComponent<GameOnListItem>();
                        if ((component != null) && (component.mID == tournamentId))
                        {
                            ExtensionMethods.GetChildUIScript<Text>(((Component) component.buttonTransform).gameObject, "Text").SetTextByUpperChar(0x3aaf, false);
                            GrayUtils.SetObjAndChildsGrayForMask(((Component) component.buttonTransform).gameObject, true);
                            UGUIClickHandler.Get(((Component) component.buttonTransform).gameObject).onPointerClick -= new UGUIClickHandler.PointerEvetCallBackFunc(this.onJoin);
                            break;
                        }
                    }
                }
            }
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            this.Dispose();
        }

        /// <summary>
        /// Each row is destroyed at once, but the list keeps the destroyed references until the
        /// next OnShow clears it.
        /// </summary>
        public override void OnHide()
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                UnityEngine.Object.DestroyImmediate(this.items[i]);
            }
        }

        public override void OnShow()
        {
            if ((base.m_params != null) && (base.m_params.Length != 0))
            {
                this.mTextTitle.SetTextByUpperChar(0x3aa0, false);
                this.mTextName.SetTextByUpperChar(0x3aa7, false);
                this.mTextTime.SetTextByUpperChar(0x3aa8, false);
                this.mParam = base.m_params[0] as StateEnum.PanelTipsGameOnListParam;
                this.mTournament = this.mParam.mTournaments;
                this.mBtnCallback = this.mParam.BtnOkAction;
                Transform parent = this.mListContent.transform;
                // Server time is read once, so every row's remaining time is measured from the
                // same moment.
                uint curServerTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
                if (this.items != null)
                {
                    // Clearing before building drops references to rows from a previous show,
                    // whose objects OnHide has already destroyed.
                    this.items.Clear();
                }
                for (int i = 0; i < this.mTournament.Count; i++)
                {
                    // Each row is a clone of the template found under Content. The template itself
                    // is untouched, and the clone is activated below.
                    GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.mItem);
                    GameOnListItem component = item.GetComponent<GameOnListItem>();
                    this.items.Add(item);
                    RectTransform rectTransform = item.GetComponent<RectTransform>();
                    // Rows are parented under Content and moved to the end, so they appear in list
                    // order. The scale is reset to one after reparenting.
                    rectTransform.SetParent(parent);
                    rectTransform.transform.SetAsLastSibling();
                    rectTransform.localScale = Vector3.one;
                    item.SetActive2(true);
                    Text titleText = item.GetChildUIScript<Text>("Text1");
                    Text timeText = item.GetChildUIScript<Text>("Text2");
                    titleText.SetText(this.mTournament[i].tournament_title);
                    // Remaining time is the tournament end time minus the current server time. For
                    // example, an end of 1000 with a server time of 400 passes 600 to
                    // TimeUtil.GetActiveTime.
                    timeText.SetText(string.Empty + TimeUtil.GetActiveTime(this.mTournament[i].tournament_etime - curServerTime));
                    GameObject button = item.FindChildObj("Button");
                    button.name = i.ToString();
                    // Without a GameOnListItem the row has no stored id, so OnAddSuccess can never
                    // update it.
                    if (component != null)
                    {
                        component.mID = this.mTournament[i].tournament_id;
                        component.buttonTransform = button.transform;
                    }
                    // Tournaments already entered get the alternate button sprite and label and no
                    // click handler, so they cannot be joined again from this list.
                    if (this.mTournament[i].had_enter)
                    {
                        button.GetComponent<Image>().sprite = UIGlobalFunction.Instance.GetGameOnIcon("competitive_Amazon_gameon_button_2");
                        button.GetChildUIScript<Text>("Text").SetTextByUpperChar(0x3aaf, false);
                    }
                    else
                    {
                        UGUIClickHandler.Get(button).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.onJoin);
                        button.GetChildUIScript<Text>("Text").SetTextByUpperChar(0x3aaa, false);
                    }
                }
            }
        }

        public override void Update()
        {
        }
    }
}
