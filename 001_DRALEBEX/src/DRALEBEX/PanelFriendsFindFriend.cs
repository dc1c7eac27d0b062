/*
 * Runs the friend-search sub-page of a friends panel: it fills filter dropdowns and toggles, takes
 * an exact-search text, and shows matching roles in a recycled scrolling list with an add-friend
 * button per row. The search button sends the input text as a SearchRoleReq, and the results come
 * back through UpdateSearchResult. That method rebinds the scroller, clears the row-button map and
 * the invite cooldowns, and registers a per-frame timer handler. Each row's button is mapped in
 * mDicObj2Data to the role it shows, so AddFriend can find that role. AddFriend checks for self,
 * an existing friend and a per-uid cooldown in mInvitateCd, which UpdateInvitaFriendCD counts down
 * once per elapsed second. Init must run first because it resolves every component the other
 * methods use, and OnDestroy unhooks handlers and nulls all references.
 */
namespace DRALEBEX
{
    using proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelFriendsFindFriend : BasePanelSubPageView
    {
        private UIScroller mSearchResultItemCreator;
        private Text mSearchResultNote;
        private Text mFindNote;
        private Text mPeriodNote;
        private Text mSegmentNote;
        private Dropdown mTypeDropdown;
        private Dropdown mPeriodDayDropdown;
        private Dropdown mPeriodDropdown;
        private Dropdown mSegmentDropdown;
        private Text mToggleSexManNote;
        private Text mToggleSexWomanNote;
        private Toggle mToggleSexMan;
        private Toggle mToggleSexWoman;
        private Text mSameCityNote;
        private Toggle mToggleSameCity;
        private Text mAccurateSearchNote;
        private Text mAccurateSearchPlaceholder;
        private UGUIInputFieldExtern mAccurateSearchInput;
        private GameObject mBtnReset;
        private GameObject mBtnSearch;
        private PanelFriendsView mParentView;
        /// <summary>
        /// Accumulates frame delta seconds; UpdateInvitaFriendCD drains it one whole second at a
        /// time, so fractional time carries over between frames.
        /// </summary>
        private float mAddFriendDetalTime;
        /// <summary>
        /// Remaining invite cooldown in seconds, keyed by role uid; an entry starts at 10 on the
        /// first invite and is removed on the tick after it reaches 0.
        /// </summary>
        private XDictionary<ulong, int> mInvitateCd = new XDictionary<ulong, int>();
        /// <summary>
        /// Maps each row's add button to the role currently shown on it; the scroller recycles
        /// rows, so SetSearchResult overwrites the value on every bind.
        /// </summary>
        private XDictionary<GameObject, PbRoleIconInfo> mDicObj2Data = new XDictionary<GameObject, PbRoleIconInfo>();
        /// <summary>
        /// Upper bound on the counted characters of the search text, checked by OnInput; it is
        /// separate from the input field's characterLimit set in InitData.
        /// </summary>
        private int mMaxCharCount;
        private List<PbRoleIconInfo> mSearchResult;
        /// <summary>
        /// Cached delegate so the exact instance given to the timer can later be removed; non-null
        /// means it is registered.
        /// </summary>
        private Func<float, bool> mUpdateInvitaFriendCD;
        /// <summary>
        /// Makes Dispose run its teardown only once.
        /// </summary>
        private bool mDisposed;

        public PanelFriendsFindFriend(GameObject tran, PanelFriendsView parentView)
        {
            // RootObj must be set before Init, because every child lookup in Init is relative to
            // it.
            this.RootObj = tran;
            this.mParentView = parentView;
            this.Init();
        }

        public override void Dispose()
        {
            // A second Dispose call returns here without touching the already-released fields.
            if (!this.mDisposed)
            {
                this.mDisposed = true;
            }
            else
            {
                return;
            }

            this.mSearchResultItemCreator = this.mSearchResultItemCreator.TryDispose();
            this.mSearchResultNote = this.mSearchResultNote.TryDispose();
            this.mFindNote = this.mFindNote.TryDispose();
            this.mPeriodNote = this.mPeriodNote.TryDispose();
            this.mSegmentNote = this.mSegmentNote.TryDispose();
            this.mTypeDropdown = this.mTypeDropdown.TryDispose();
            this.mPeriodDayDropdown = this.mPeriodDayDropdown.TryDispose();
            this.mPeriodDropdown = this.mPeriodDropdown.TryDispose();
            this.mSegmentDropdown = this.mSegmentDropdown.TryDispose();
            this.mToggleSexManNote = this.mToggleSexManNote.TryDispose();
            this.mToggleSexWomanNote = this.mToggleSexWomanNote.TryDispose();
            this.mToggleSexMan = this.mToggleSexMan.TryDispose();
            this.mToggleSexWoman = this.mToggleSexWoman.TryDispose();
            this.mSameCityNote = this.mSameCityNote.TryDispose();
            this.mToggleSameCity = this.mToggleSameCity.TryDispose();
            this.mAccurateSearchNote = this.mAccurateSearchNote.TryDispose();
            this.mAccurateSearchPlaceholder = this.mAccurateSearchPlaceholder.TryDispose();
            this.mAccurateSearchInput = this.mAccurateSearchInput.TryDispose();
            this.mBtnReset = this.mBtnReset.TryDispose();
            this.mBtnSearch = this.mBtnSearch.TryDispose();
            this.mInvitateCd = this.mInvitateCd.TryDispose();
            this.mDicObj2Data = this.mDicObj2Data.TryDispose();
            // Unregisters the per-frame cooldown handler so the global timer stops calling into
            // this page, and base.Dispose runs last, after this page's own fields are released.
            this.SetUpdate_UpdateInvitaFriendCD(false);
            base.Dispose();
        }

        public override void Init()
        {
            this.mFindNote = base.RootObj.GetChildUIScript<Text>("ViewZone/FindNote");
            this.mPeriodNote = base.RootObj.GetChildUIScript<Text>("ViewZone/Period");
            this.mSegmentNote = base.RootObj.GetChildUIScript<Text>("ViewZone/SegmentNote");
            this.mTypeDropdown = base.RootObj.GetChildUIScript<Dropdown>("ViewZone/TypeDropDown");
            this.mPeriodDayDropdown = base.RootObj.GetChildUIScript<Dropdown>("ViewZone/PeriodDayDropDown");
            this.mPeriodDropdown = base.RootObj.GetChildUIScript<Dropdown>("ViewZone/PeriodDropDown");
            this.mSegmentDropdown = base.RootObj.GetChildUIScript<Dropdown>("ViewZone/SegmentDropDown");
            this.mToggleSexManNote = base.RootObj.GetChildUIScript<Text>("ViewZone/SexMan/Label");
            this.mToggleSexWomanNote = base.RootObj.GetChildUIScript<Text>("ViewZone/SexWoMan/Label");
            this.mToggleSexMan = base.RootObj.GetChildUIScript<Toggle>("ViewZone/SexMan");
            this.mToggleSexWoman = base.RootObj.GetChildUIScript<Toggle>("ViewZone/SexWoMan");
            this.mSameCityNote = base.RootObj.GetChildUIScript<Text>("ViewZone/SameCity/Label");
            this.mToggleSameCity = base.RootObj.GetChildUIScript<Toggle>("ViewZone/SameCity");
            this.mAccurateSearchNote = base.RootObj.GetChildUIScript<Text>("ViewZone/AccurateSearchNote");
            this.mAccurateSearchInput = base.RootObj.GetChildUIScript<UGUIInputFieldExtern>("ViewZone/AccurateSearchInputField");
            // Shows the placeholder only while the field is empty; see OnInputChanged.
            this.mAccurateSearchInput.onValueChanged.AddListener(new UnityAction<string>(this.OnInputChanged));
            UGUIInputFieldExtern mAccurateSearchInput = this.mAccurateSearchInput;
            // Delegate.Combine appends OnInput to any validator already set, and OnDestroy removes
            // it again with Delegate.Remove, which matches because both delegates target the same
            // instance method.
            mAccurateSearchInput.onValidateInput = (InputField.OnValidateInput) Delegate.Combine(mAccurateSearchInput.onValidateInput, new InputField.OnValidateInput(this.OnInput));
            this.mBtnReset = base.RootObj.FindChildObj("ViewZone/BtnReset");
            this.mBtnSearch = base.RootObj.FindChildObj("ViewZone/BtnSearch");
            this.mSearchResultItemCreator = base.RootObj.GetChildUIScript<UIScroller>("Result/List");
            this.mSearchResultNote = base.RootObj.GetChildUIScript<Text>("Result/ResultNote");
            this.mAccurateSearchPlaceholder = base.RootObj.GetChildUIScript<Text>("ViewZone/AccurateSearchInputField/Placeholder");
            // Read once here; changing GameConfig later does not affect a page that is already
            // built.
            this.mMaxCharCount = GameConfig.MAX_LENGTH_CHAR_NAME;
            // Texts are set before InitData fills options, and click events are attached last,
            // once every component reference exists.
            this.InitComponentText();
            this.InitData();
            this.InitEvent();
        }

        /// <summary>
        /// Every dropdown starts with the same first option, string 0x16a, and value 0 selects it;
        /// ResetSearchOptions returns to that state. The segment dropdown gets only this one
        /// option.
        /// </summary>
        private void InitData()
        {
            List<string> list = new List<string>();
            list.Add(ExtensionMethods.GetStringById(0x16a));
            list.Add(ExtensionMethods.GetStringById(0x16b));
            list.Add(ExtensionMethods.GetStringById(0x16c));
            list.Add(ExtensionMethods.GetStringById(0x16d));
            this.mTypeDropdown.ClearOptions();
            this.mTypeDropdown.AddOptions(list);
            this.mTypeDropdown.value = 0;
            list.Clear();
            list.Add(ExtensionMethods.GetStringById(0x16a));
            list.Add(ExtensionMethods.GetStringById(0x16e));
            list.Add(ExtensionMethods.GetStringById(0x16f));
            list.Add(ExtensionMethods.GetStringById(0x170));
            this.mPeriodDayDropdown.ClearOptions();
            this.mPeriodDayDropdown.AddOptions(list);
            this.mPeriodDayDropdown.value = 0;
            list.Clear();
            list.Add(ExtensionMethods.GetStringById(0x16a));
            list.Add(ExtensionMethods.GetStringById(0x171));
            list.Add(ExtensionMethods.GetStringById(0x172));
            list.Add(ExtensionMethods.GetStringById(0x173));
            list.Add(ExtensionMethods.GetStringById(0x174));
            this.mPeriodDropdown.ClearOptions();
            this.mPeriodDropdown.AddOptions(list);
            this.mPeriodDropdown.value = 0;
            list.Clear();
            list.Add(ExtensionMethods.GetStringById(0x16a));
            this.mSegmentDropdown.ClearOptions();
            this.mSegmentDropdown.AddOptions(list);
            this.mSegmentDropdown.value = 0;
            this.mToggleSexMan.isOn = false;
            this.mToggleSexWoman.isOn = false;
            this.mToggleSameCity.isOn = false;
            this.mAccurateSearchInput.text = string.Empty;
            // characterLimit caps the raw length the field accepts, while OnInput separately caps
            // the count returned by GetCharCount.
            this.mAccurateSearchInput.characterLimit = UIGlobalFunction.Instance.GetNameMaxLengthLimit();
        }

        private void InitComponentText()
        {
            this.mBtnReset.GetComponentInChildren<Text>().SetTextById(0x160);
            this.mBtnSearch.GetComponentInChildren<Text>().SetTextById(0x161);
            this.mFindNote.SetTextById(0x162);
            this.mPeriodNote.SetTextById(0x163);
            this.mSegmentNote.SetTextById(0x164);
            this.mToggleSexManNote.SetTextById(0x165);
            this.mToggleSexWomanNote.SetTextById(0x166);
            this.mSameCityNote.SetTextById(0x167);
            this.mAccurateSearchNote.SetTextById(360);
            this.mSearchResultNote.SetTextById(0x169);
            this.mAccurateSearchPlaceholder.SetTextById(0x17d);
        }

        public override void InitEvent()
        {
            // Both handlers return bool to match the click handler's callback type and always
            // return true.
            UGUIClickHandler.Get(this.mBtnReset).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ResetSearchOptions);
            UGUIClickHandler.Get(this.mBtnSearch).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.StartSearch);
        }

        /// <summary>
        /// Restores the same defaults InitData sets and empties the visible list with a zero-count
        /// scroll. mSearchResult and the cooldowns are left as they are.
        /// </summary>
        private bool ResetSearchOptions(GameObject obj, PointerEventData data)
        {
            this.mTypeDropdown.value = 0;
            this.mPeriodDayDropdown.value = 0;
            this.mPeriodDropdown.value = 0;
            this.mSegmentDropdown.value = 0;
            this.mToggleSexMan.isOn = false;
            this.mToggleSexWoman.isOn = false;
            this.mToggleSameCity.isOn = false;
            this.mAccurateSearchInput.text = string.Empty;
            // The null check protects against a reset click arriving after OnDestroy has nulled
            // the scroller.
            if (null != this.mSearchResultItemCreator)
            {
                this.mSearchResultItemCreator.CreateScroll(0, 0, null, true, null, null);
            }
            return true;
        }

        private bool StartSearch(GameObject obj, PointerEventData data)
        {
            // Only non-empty text is sent; empty text shows a tip using string 0x17d, the same
            // string used for the placeholder.
            if (!ExtensionMethods.IsNullOrEmpty(this.mAccurateSearchInput.text))
            {
                SearchRoleReq req = new SearchRoleReq {
                    search_string = this.mAccurateSearchInput.text
                };
                NetworkManagerSend.Instance.SendCmd(0xc0008, 0xc0009, req);
            }
            else
            {
                string stringById = ExtensionMethods.GetStringById(0x17d);
                UIPanelManager.ShowTipsWithText(stringById);
            }
            return true;
        }

        /// <summary>
        /// Scroller callback run for each visible row, where index points into mSearchResult. A row
        /// without a FriendListItemDesc is left untouched.
        /// </summary>
        private void SetSearchResult(UIScrollIndex tranItem, int index)
        {
            Transform transform = tranItem.transform;
            FriendListItemDesc component = transform.GetComponent<FriendListItemDesc>();
            if (null != component)
            {
                PbRoleIconInfo info = this.mSearchResult[index];
                component.Icon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int) info.image_id);
                component.Level.SetText(info.level);
                component.Name.SetText(UIGlobalFunction.Instance.GetEffectiveStr(component.Name, info.name));
                component.BtnAgreeText.SetTextById(0x175);
                this.SetRankData(component, info);
                // agreeDesc is made sure to exist on the button, but AddFriend finds the role
                // through mDicObj2Data, not through this component.
                UIDescInfo agreeDesc = component.BtnAgree.gameObject.GetComponent<UIDescInfo>();
                if (null == agreeDesc)
                {
                    agreeDesc = component.BtnAgree.gameObject.AddComponent<UIDescInfo>();
                }
                // The first bind of a button inserts its key, and the indexer then rebinds a
                // recycled button to this row's role, so a click always resolves to the role
                // currently displayed.
                if (!this.mDicObj2Data.ContainsKey(component.BtnAgree.gameObject))
                {
                    this.mDicObj2Data.Add(component.BtnAgree.gameObject, info);
                }
                this.mDicObj2Data[component.BtnAgree.gameObject] = info;
                // Clearing existing handlers before subscribing keeps a recycled row from
                // collecting several AddFriend subscriptions, which would make one click send
                // several requests.
                UGUIClickHandler.Get(component.BtnAgree.gameObject).RemoveAllHandler(true);
                UGUIClickHandler.Get(component.BtnAgree.gameObject).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.AddFriend);
            }
        }

        /// <summary>
        /// The listener runs now and again when the language changes, so the rank text is localized
        /// again. The lambda captures desc and data, so it always shows this row's role.
        /// </summary>
        private void SetRankData(FriendListItemDesc desc, PbRoleIconInfo data)
        {
            desc.RankName.AddLansChangeListenerAndInvoke(delegate (Text text) {
                string divitionName = ExtensionMethods.GetStringById(0xf676);
                TBL.X_Rank.Data.Values values = UIGlobalFunction.Instance.GetRankData(data.rank_level);
                // If rank data is found, the icon is shown, the name moves to x 235 and the
                // division name is used. Otherwise the icon is hidden, the name sits at x 170 and
                // fallback string 0xf676 stays.
                if (values != null)
                {
                    desc.RankIcon.gameObject.SetActive2(true);
                    desc.RankIcon.sprite = UIGlobalFunction.Instance.GetDivitionIcon(values.icon);
                    desc.RankName.transform.SetAnchoridPositionX(235f);
                    divitionName = UIGlobalFunction.Instance.GetDivitionName(data.rank_level);
                }
                else
                {
                    desc.RankName.transform.SetAnchoridPositionX(170f);
                    desc.RankIcon.gameObject.SetActive2(false);
                }
                text.SetText(divitionName);
            });
        }

        /// <summary>
        /// Returns false after a tip when the role is the player or already a friend; in every
        /// other case, including a button missing from the map, it returns true.
        /// </summary>
        private bool AddFriend(GameObject obj, PointerEventData data)
        {
            UIDescInfo component = obj.GetComponent<UIDescInfo>();
            if (this.mDicObj2Data.ContainsKey(obj))
            {
                PbRoleIconInfo info = this.mDicObj2Data[obj];
                ulong uid = info.uid;
                if (uid == GameConfig.uid)
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(0x17b));
                    return false;
                }
                if (SimpleSingleton<DataManager>.Instance.PlayerInfo.IsFriend(uid))
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(0xb0));
                    return false;
                }
                bool canInvite = false;
                // The first click on a uid inserts 10 and sends at once; later clicks send only if
                // the counter is at or below 0. For example, a second click 3 seconds after the
                // first finds 7 and shows a tip with 7.
                if (!this.mInvitateCd.ContainsKey(uid))
                {
                    this.mInvitateCd.Add(uid, 10);
                    canInvite = true;
                }
                else
                {
                    canInvite = this.mInvitateCd[uid] <= 0;
                }
                if (canInvite)
                {
                    SimpleSingleton<GlobalFunction>.Instance.SendAddFriendCmd(info, false);
                }
                else
                {
                    // The format string receives the remaining seconds for this uid.
                    string tipsWithText = string.Format(ExtensionMethods.GetStringById(0xaf), this.mInvitateCd[uid]);
                    UIPanelManager.ShowTipsWithText(tipsWithText);
                }
            }
            return true;
        }

        /// <summary>
        /// mDicObj2Data is cleared before CreateScroll because binding the rows fills it again.
        /// Cooldowns and the second accumulator restart for each new result set. If the scroller is
        /// null, nothing changes, including mSearchResult.
        /// </summary>
        public void UpdateSearchResult(List<PbRoleIconInfo> role_list)
        {
            if (null != this.mSearchResultItemCreator)
            {
                this.mDicObj2Data.Clear();
                this.mSearchResult = role_list;
                // The row count comes from role_list.Count, and SetSearchResult indexes
                // mSearchResult, which is assigned first so the rows bind to the new list.
                this.mSearchResultItemCreator.CreateScroll(role_list.Count, 10, new Action<UIScrollIndex, int>(this.SetSearchResult), true, null, null);
                this.mAddFriendDetalTime = 0f;
                this.mInvitateCd.Clear();
                this.SetUpdate_UpdateInvitaFriendCD(true);
            }
        }

        /// <summary>
        /// Calling with add=true while already registered does nothing, and removing sets the field
        /// to null so a later add registers again. The timer therefore never holds two copies of
        /// the handler.
        /// </summary>
        private void SetUpdate_UpdateInvitaFriendCD(bool add)
        {
            if (add)
            {
                if (null == this.mUpdateInvitaFriendCD)
                {
                    this.mUpdateInvitaFriendCD = new Func<float, bool>(this.UpdateInvitaFriendCD);
                    GlobalLogic.gTimer.AddUpdateHandler(this.mUpdateInvitaFriendCD);
                }
            }
            else if (null != this.mUpdateInvitaFriendCD)
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(this.mUpdateInvitaFriendCD);
                this.mUpdateInvitaFriendCD = null;
            }
        }

        /// <summary>
        /// Subtracting 1 instead of resetting to 0 keeps the remainder: 0.6 plus 0.6 gives 1.2, one
        /// tick, and 0.2 carried. At most one tick happens per call, so a t of 2.5 ticks once and
        /// carries 1.5 into the next call.
        /// </summary>
        private bool UpdateInvitaFriendCD(float t)
        {
            this.mAddFriendDetalTime += t;
            if (this.mAddFriendDetalTime >= 1f)
            {
                this.mAddFriendDetalTime -= 1f;
                List<KeyValuePair<ulong, int>> list = this.mInvitateCd.GetList();
                for (int i = 0; i < list.Count; i++)
                {
                    // Positive counters drop by one; a counter already at 0 is removed, so a uid
                    // stays blocked for 10 ticks after its first invite and its entry is gone one
                    // tick later.
                    if (this.mInvitateCd[list[i].Key] > 0)
                    {
                        this.mInvitateCd[list[i].Key] = this.mInvitateCd[list[i].Key] - 1;
                    }
                    else
                    {
                        this.mInvitateCd.Remove(list[i].Key);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The parent's no-friend note is hidden only when this page's root is active. Every show
        /// starts with an empty list and an empty search field.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            if (base.RootObj.activeSelf)
            {
                this.mParentView.SetNoFriendNote(false);
            }
            this.mSearchResultItemCreator.CreateScroll(0, 0, null, true, null, null);
            this.mAccurateSearchInput.text = string.Empty;
        }

        /// <summary>
        /// Stops the cooldown countdown while hidden, and the accumulator restarts from zero.
        /// Existing entries stay in mInvitateCd until the next UpdateSearchResult clears them.
        /// </summary>
        public override void OnHide()
        {
            this.mAddFriendDetalTime = 0f;
            this.SetUpdate_UpdateInvitaFriendCD(false);
            base.OnHide();
        }

        private void OnInputChanged(string value)
        {
            if (value.Length == 0)
            {
                this.mAccurateSearchInput.placeholder.gameObject.SetActive2(true);
            }
            else
            {
                this.mAccurateSearchInput.placeholder.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// The candidate text is input plus the new character. With a limit of 12, text counting 12
        /// plus one more character counts 13 and is rejected: a tip names the limit, the text is
        /// restored, and returning '\0' tells the InputField not to insert the character.
        /// </summary>
        private char OnInput(string input, int charIndex, char addedChar)
        {
            string text = input + addedChar;
            int charCount = UIGlobalFunction.Instance.GetCharCount(text);
            if (charCount > this.mMaxCharCount)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(0xbc0, new string[] { this.mMaxCharCount.ToString() }));
                this.mAccurateSearchInput.text = input;
                return '\0';
            }
            return addedChar;
        }

        /// <summary>
        /// Unhooks the button, input and row-button handlers, then nulls every reference.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(this.mBtnReset).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mBtnSearch).RemoveAllHandler(true);
            this.mAccurateSearchInput.onValueChanged.RemoveAllListeners();
            UGUIInputFieldExtern mAccurateSearchInput = this.mAccurateSearchInput;
            mAccurateSearchInput.onValidateInput = (InputField.OnValidateInput) Delegate.Remove(mAccurateSearchInput.onValidateInput, new InputField.OnValidateInput(this.OnInput));
            // Only the buttons currently in mDicObj2Data are unhooked, which are the ones bound
            // since the last UpdateSearchResult cleared the map.
            List<KeyValuePair<GameObject, PbRoleIconInfo>> list = this.mDicObj2Data.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                KeyValuePair<GameObject, PbRoleIconInfo> pair = list[i];
                if (null != pair.Key)
                {
                    UGUIClickHandler.Get(pair.Key).RemoveAllHandler(true);
                }
            }
            this.mSearchResultItemCreator = null;
            this.mSearchResultNote = null;
            this.mFindNote = null;
            this.mPeriodNote = null;
            this.mSegmentNote = null;
            this.mTypeDropdown = null;
            this.mPeriodDayDropdown = null;
            this.mPeriodDropdown = null;
            this.mSegmentDropdown = null;
            this.mToggleSexManNote = null;
            this.mToggleSexWomanNote = null;
            this.mToggleSexMan = null;
            this.mToggleSexWoman = null;
            this.mSameCityNote = null;
            this.mToggleSameCity = null;
            this.mAccurateSearchNote = null;
            this.mAccurateSearchPlaceholder = null;
            this.mAccurateSearchInput = null;
            this.mBtnReset = null;
            this.mBtnSearch = null;
            this.mInvitateCd = null;
            this.mDicObj2Data = null;
            this.mSearchResult = null;
        }

        public override void UpdateRedPointer()
        {
        }

        /// <summary>
        /// Only forwards to the base class; cooldown ticking runs through the global timer handler,
        /// not here.
        /// </summary>
        public override void Update()
        {
            base.Update();
        }
    }
}
