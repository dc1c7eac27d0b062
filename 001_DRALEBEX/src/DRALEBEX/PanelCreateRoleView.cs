/*
 * Runs the role-creation panel, where the player picks a gender, types or draws a random name, and
 * submits both to the server. Init finds the child widgets and fills static texts and head icons,
 * and InitEvent then attaches the click and text handlers. The random-name button walks a cached
 * list of server-approved names. When that list runs out, QueryActiveName sends a new batch of
 * candidates for the current gender, and GetActiveName takes the reply and refills the list. Once
 * a random name has been requested, switching gender fetches a fresh batch. Confirming sends a
 * name request followed by an image request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;
using proto;
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelCreateRoleView : BasePanelAdapter
    {
        private GameObject mBtnManRole;
        private GameObject mBtnFemaleRole;
        private GameObject mBtnOk;
        private GameObject mBtnCreateARandomName;
        private GameObject mTopRightIcon;
        private GameObject mSelectedTag;
        private Image mManIcon;
        private Image mFemaleIcon;
        private Text mCreateRoleNote;
        private InputField mInputFieldPlayerName;
        private Text mInputFiledPlaceholder;

        
        /// <summary>
        /// Gender flag, where true means male. It picks the gender value sent with the name, the
        /// image id, and which random names are generated.
        /// </summary>
        private bool isMan = true;
        /// <summary>
        /// Set the first time a random name is drawn. From then on, gender switches fetch
        /// candidates for the newly chosen gender.
        /// </summary>
        private bool isRequestedName;
        /// <summary>
        /// Position in mActiveNames of the name currently shown. GetActiveName resets it to 0 when
        /// a new list arrives.
        /// </summary>
        private int mCurSelectedNameIndex;
        /// <summary>
        /// Counts replies with no valid names, so retries can be capped. OnHide clears it.
        /// </summary>
        private int requestNameCount;
        private string mCurName = string.Empty;
        /// <summary>
        /// Replaced wholesale by each server reply in GetActiveName, never appended to.
        /// </summary>
        private List<string> mActiveNames = new List<string>();
        private bool mIsDisposed = false;

        public PanelCreateRoleView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_CREATE_ROLE);
        }

        public override void Init()
        {
            mBtnManRole = FindChildObj("Man");
            mManIcon = this.GetChildUIScript<Image>("Man");
            mBtnFemaleRole = FindChildObj("Female");
            mFemaleIcon = this.GetChildUIScript<Image>("Female");
            mBtnOk = FindChildObj("Bg/BtnOK");
            mSelectedTag = FindChildObj("SelectedTag");
            mCreateRoleNote = this.GetChildUIScript<Text>("Bg/root/Title");
            mBtnCreateARandomName = FindChildObj("NameFiled/BtnCreateName");
            mInputFieldPlayerName = this.GetChildUIScript<InputField>("NameFiled/InputFieldName");
            // Kept so OnShow can reset the placeholder's text each time the panel appears.
            mInputFiledPlaceholder = mInputFieldPlayerName.placeholder.GetComponent<Text>();
            mCreateRoleNote.SetTextById(11009);
            mBtnOk.GetComponentInChildren<Text>().SetTextById(11010);
            SetSexIcon();
        }

        /// <summary>
        /// Both head icons come from configured constants read as ints and looked up by their
        /// string form.
        /// </summary>
        private void SetSexIcon()
        {
            int imgManId = E_ConstantValue.GetIntValue(126);
            mManIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIcon(imgManId.ToString());
            int imgFemaleId = E_ConstantValue.GetIntValue(127);
            mFemaleIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIcon(imgFemaleId.ToString());
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnManRole).onPointerClick += SelectManRole;
            UGUIClickHandler.Get(mBtnFemaleRole).onPointerClick += SelectFemaleRole;
            UGUIClickHandler.Get(mBtnOk).onPointerClick += CreatRole;
            UGUIClickHandler.Get(mBtnCreateARandomName).onPointerClick += CreateARandomName;
            mInputFieldPlayerName.onValueChanged.AddListener(OnValueChange);
        }
        
        /// <summary>
        /// Trims the typed text to GameConfig.MAX_LENGTH_CHAR_NAME using GetActiveContent and
        /// writes the result back into the field.
        /// </summary>
        private void OnValueChange(string content)
        {
            string activeContent = UIGlobalFunction.Instance.GetActiveContent(content, GameConfig.MAX_LENGTH_CHAR_NAME);
            mInputFieldPlayerName.SetText(activeContent);
        }
        
        /// <summary>
        /// Acts only when the gender actually changes, so a second click on the selected button
        /// neither moves the tag nor sends a query.
        /// </summary>
        bool SelectManRole(GameObject obj, PointerEventData data)
        {
            if (!isMan)
            {
                isMan = true;
                mSelectedTag.transform.localPosition = obj.transform.localPosition;
                if(isRequestedName)
                {
                    QueryActiveName();
                }
            }
            return true;
        }

        bool SelectFemaleRole(GameObject obj, PointerEventData data)
        {
            if (isMan)
            {
                isMan = false;
                mSelectedTag.transform.localPosition = obj.transform.localPosition;
                if (isRequestedName)
                {
                    QueryActiveName();
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every newline, space, tab and carriage return before checking for emptiness, so
        /// whitespace-only input shows a tip and sends nothing. PlayerPrefs gets the raw text, but
        /// the request gets the stripped text. For example, " Ab c" is sent as "Abc" but saved as "
        /// Ab c".
        /// </summary>
        private bool CreatRole(GameObject obj, PointerEventData data)
        {
            string selectedName = mInputFieldPlayerName.text.Replace("\n", string.Empty).Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty);
            if(string.IsNullOrEmpty(selectedName))
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(11004), true, false, 0);
                return true;
            }
            PlayerPrefs.SetString("PlayerName", mInputFieldPlayerName.text);

            uint maleImageID = E_ConstantValue.GetUIntValue(108);
            uint femaleImageID = E_ConstantValue.GetUIntValue(109);

            SetNameReq req = new SetNameReq();
            req.name = selectedName;
            // The server receives 1 for male and 2 for female.
            req.gender = isMan ? 1 : 2;
            req.channel = (int) VersionInfo.LoginChannel;

            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.SET_NAME_REQ, E_NetZoneCmd.SET_NAME_RSP, req);
			
			// Sent right after the name request, with no wait for its reply. The image id is one
			// of the two constants read above, chosen by the same gender flag.
			SetImageReq imageSetReq = new SetImageReq();
			imageSetReq.image_id = isMan ? maleImageID : femaleImageID;

            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.SET_IMAGE_REQ, E_NetZoneCmd.SET_IMAGE_RSP, imageSetReq);

            return true;
        }

        bool CreateARandomName(GameObject obj, PointerEventData data)
        {
            CreateName();
            return true;
        }

        /// <summary>
        /// Advances the index before reading it, because GetActiveName already showed index 0. With
        /// 3 cached names, clicks show indices 1 and 2, and the third click reaches 3, which is not
        /// less than 3, so a new batch is queried. On the first click the list is empty, so the
        /// query happens at once.
        /// </summary>
        void CreateName()
        {
            isRequestedName = true;
            ++mCurSelectedNameIndex;
            if (mCurSelectedNameIndex >= mActiveNames.Count)
            {
                QueryActiveName();
                return;
            }
            mInputFieldPlayerName.SetText(mActiveNames[mCurSelectedNameIndex]);
        }
        
        /// <summary>
        /// Clears the click and up/down handlers on both gender buttons and the click handlers on
        /// the other two buttons. It then detaches the text listener and drops the field reference.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnManRole).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnManRole).RemoveAllHandler(true);
            UGUIUpDownHandler.Get(mBtnFemaleRole).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnFemaleRole).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnOk).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCreateARandomName).RemoveAllHandler(true);
            
            if (null != mInputFieldPlayerName)
            {
                if (null != mInputFieldPlayerName.onValueChanged)
                {
                    mInputFieldPlayerName.onValueChanged.RemoveListener(OnValueChange);
                }
                mInputFieldPlayerName = null;
            }
        }

        /// <summary>
        /// Gives each showing of the panel a fresh retry budget for name queries.
        /// </summary>
        public override void OnHide()
        {
            requestNameCount = 0;
        }
        
        /// <summary>
        /// Every showing starts on male, with the tag under the male button. The drawn-name state
        /// and cached list are left as they were.
        /// </summary>
        public override void OnShow()
        {
            isMan = true;
            mSelectedTag.transform.localPosition = mBtnManRole.transform.localPosition;
            mInputFiledPlaceholder.SetTextById(9564);
        }

        /// <summary>
        /// Draws 8 random names for the current gender, retrying each draw until it is non-empty.
        /// Duplicates are dropped, so the request can hold fewer than 8 names.
        /// </summary>
        void QueryActiveName()
        {
            QueryNameDuplicationReq req = new QueryNameDuplicationReq();
            for (int i = 0; i < 8; i++)
            {
                string name = UIGlobalFunction.Instance.GetARandomName(isMan);
                while (string.IsNullOrEmpty(name))
                {
                    name = UIGlobalFunction.Instance.GetARandomName(isMan);
                }

                if (!req.names.Contains(name))
                    req.names.Add(name);
            }

            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.QUERY_NAME_DUPLICATION_REQ, E_NetZoneCmd.QUERY_NAME_DUPLICATION_RSP, req);
        }

        /// <summary>
        /// An empty valid_names triggers a new query for the first 5 empty replies. On the 6th,
        /// requestNameCount is 6, which is greater than 5, so the names that were submitted are
        /// used as they are.
        /// </summary>
        public void GetActiveName(QueryNameDuplicationRsp rsp)
        {
            List<string> validNames = rsp.valid_names;
            if (validNames.Count == 0)
            {
                requestNameCount++;
                if (requestNameCount > 5)
                    validNames = rsp.submit_names;
                else
                {
                    QueryActiveName();
                    return;
                }
            }
            mActiveNames = validNames;
            mCurSelectedNameIndex = 0;

            // The fallback list may also be empty, so the field is set only when at least one name
            // exists.
            if (mActiveNames.Count > 0)
            {
                mInputFieldPlayerName.SetText(mActiveNames[mCurSelectedNameIndex]);
            }
        }

        /// <summary>
        /// Runs once, guarded by mIsDisposed. After base.Dispose it removes the same handlers as
        /// OnDestroy, checking each widget for null first, then replaces each reference with the
        /// result of TryDispose.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;
            base.Dispose();
            if (null != mBtnManRole)
            {
                UGUIClickHandler.Get(mBtnManRole).RemoveAllHandler(true);
                UGUIUpDownHandler.Get(mBtnManRole).RemoveAllHandler(true);
            }
            if (null != mBtnFemaleRole)
            {
                UGUIUpDownHandler.Get(mBtnFemaleRole).RemoveAllHandler(true);
                UGUIClickHandler.Get(mBtnFemaleRole).RemoveAllHandler(true);
            }
          
            if (null != mBtnOk)
            {
                UGUIClickHandler.Get(mBtnOk).RemoveAllHandler(true);
            }
            if (null != mBtnCreateARandomName)
            {
                UGUIClickHandler.Get(mBtnCreateARandomName).RemoveAllHandler(true);
            }
            if (null != mInputFieldPlayerName)
            {
                if (null != mInputFieldPlayerName.onValueChanged)
                {
                    mInputFieldPlayerName.onValueChanged.RemoveListener(OnValueChange);
                }
            }
            mBtnManRole = mBtnManRole.TryDispose();
            mBtnFemaleRole = mBtnFemaleRole.TryDispose();
            mBtnOk = mBtnOk.TryDispose();
            mBtnCreateARandomName = mBtnCreateARandomName.TryDispose();
            mSelectedTag = mSelectedTag.TryDispose();
            mCreateRoleNote = mCreateRoleNote.TryDispose();
            mInputFieldPlayerName = mInputFieldPlayerName.TryDispose();

        }
    }
}
