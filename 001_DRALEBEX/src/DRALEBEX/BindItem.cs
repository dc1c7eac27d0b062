/*
 * Shows and drives one account-binding row for a single account type. The constructor caches the
 * row's name label, state label and connect button, and hooks the state refresh to language
 * changes. CheckBindState asks the login manager's current login for a platform bound to that
 * type. When one is bound, the button is hidden and the state shows a localized prefix followed by
 * the bound account; otherwise the button is shown and the state is cleared. Init sets the label
 * texts, and InitEvent wires the button click to ClickEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using proto;

namespace DRALEBEX
{
    public class BindItem
    {
        private GameObject mRoot;
        private EAccountType mTargetType;
        Text mName;
        Text mState;
        GameObject mTarget;
        Text mTargetDesc;

        public BindItem(EAccountType targetType, GameObject root)
        {
            mTargetType = targetType;
            mRoot = root;

            mName = root.FindChildObj("Name").GetComponent<Text>();
            mState = root.FindChildObj("State").GetComponent<Text>();

            mTarget = root.FindChildObj("ConnectBtn");
            mTargetDesc = mTarget.FindChildObj("Text").GetComponent<Text>();

            // Rebuilding through CheckBindState keeps the localized prefix in the state text in
            // step with the active language.
            mState.AddLansChangeListenerAndInvoke((Text text) =>
            {
                CheckBindState();
            });
        }
            

        public void Init(int nameTextId)
        { 
            mName.SetTextById(nameTextId);
            mTargetDesc.SetTextById(11022);
        }

        public void InitEvent()
        {
            // Call once per item, since each call adds one more subscription and each click then
            // runs ClickEvent once per subscription.
            UGUIClickHandler.Get(mTarget).onPointerClick += ClickEvent;
        }

        public void OnShow()
        {
            CheckBindState();
        }

        public void CheckBindState()
        {
            // With no current login nothing is touched, so the row keeps its previous button and
            // state text.
            if (SimpleSingleton<LoginMgr>.Instance.CurrentLogin != null)
            {
                Platform bindplatform = SimpleSingleton<LoginMgr>.Instance.CurrentLogin.GetBindPlatform(mTargetType);
                if (bindplatform != null)
                {
                    mTarget.SetActive(false);
                    mState.text = ExtensionMethods.GetStringById(2066) + bindplatform.Account;
                }
                else
                {
                    mTarget.SetActive(true);
                    mState.text = string.Empty;
                }
            }
        }

        public void Hide()
        {
            mRoot.SetActive(false);
        }

        private bool ClickEvent(GameObject target, PointerEventData eventData)
        {
            // Game Center is not bound from here; the click only opens a tip panel with a note.
            if (mTargetType == EAccountType.AT_IOS_GAME_CENTER)
            {
                PanelTipsWithBtn.TipParams p = new PanelTipsWithBtn.TipParams();
                p.PanelType = 0;
                p.NoteContent = ExtensionMethods.GetStringById(14025);
                UIPanelManager.ShowPanelByCanvas2("PanelTipsWithBtn",p);
                
            }
            else
            {
            	SimpleSingleton<LoginMgr>.Instance.Bind(mTargetType);
            }

            return true;
        }
    }
}
