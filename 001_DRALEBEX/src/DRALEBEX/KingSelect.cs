/*
 * Drives the king-mode prompt inside a parent panel: it offers a join or decline choice, sends the
 * answer to the match server, and later plays an effect that travels from an effect point to a
 * chosen target. The constructor finds the KingMode, KingMode_Mask and Start children, fills in
 * the texts and wires the button clicks. ShowKingSelect swaps the prompt with the Start object,
 * ShowWaiting swaps the buttons for a waiting label, and ShowResult builds a DOTween sequence
 * whose callback reveals the hit effect and closes the prompt. Dispose kills that sequence,
 * removes the click handlers and releases the references.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using proto;

namespace DRALEBEX
{
    public class KingSelect : IDisposable
    {
        private GameObject mContent;
        private GameObject mMask;
        private GameObject mStart;

        private Text mTextWait;
        private Text mTextMode;
        private Text mTextJoin;
        private Text mTextNotJoin;

        private GameObject mBtnJoin;
        private GameObject mBtnNotJoin;

        /// <summary>
        /// The effect transforms are created by the first ShowResult and reused after that;
        /// mEffectLoaded records whether they exist.
        /// </summary>
        private GameObject mEffectPoint;
        private GameObject mEffectTop;
        private GameObject mTargetPoint;
        private Transform mEffectStr;
        private Transform mEffectFlo;
        private Transform mEffectHit;
        private bool mEffectLoaded = false;
        /// <summary>
        /// Held so Dispose can kill a result animation that is still running.
        /// </summary>
        private Sequence mSeq;

        private bool mDisposed = false;

        public KingSelect(BasePanel parentView)
        {
            mContent = parentView.FindChildObj("KingMode");
            mMask = parentView.FindChildObj("KingMode_Mask");
            mStart = parentView.FindChildObj("Start");

            // InitView must run before InitEvents because the click handlers attach to the buttons
            // that InitView looks up.
            InitView();
            InitEvents();
        }

        private void InitView()
        {
            // The buttons are found under KingMode, and their labels are then read from each
            // button's own "Text" child.
            mBtnJoin = mContent.FindChildObj("BtnYes");
            mBtnNotJoin = mContent.FindChildObj("BtnNo");

            mTextWait = mContent.GetChildUIScript<Text>("Waiting");
            mTextMode = mContent.GetChildUIScript<Text>("ModeName");
            mTextJoin = mBtnJoin.GetChildUIScript<Text>("Text");
            mTextNotJoin = mBtnNotJoin.GetChildUIScript<Text>("Text");

            mEffectPoint = mContent.FindChildObj("EffectPoint");
            mEffectTop = mContent.FindChildObj("EffectTop");

            mTextWait.SetTextById(200002);
            mTextMode.SetTextById(200003);
            mTextJoin.SetTextById(200004);
            mTextNotJoin.SetTextById(200005);
        }

        private void DisposeView()
        {
            mBtnJoin = mBtnJoin.TryDispose();
            mBtnNotJoin = mBtnNotJoin.TryDispose();

            mTextWait = mTextWait.TryDispose();
            mTextMode = mTextMode.TryDispose();
            mTextJoin = mTextJoin.TryDispose();
            mTextNotJoin = mTextNotJoin.TryDispose();

            mEffectPoint = mEffectPoint.TryDispose();
            mEffectTop = mEffectTop.TryDispose();
            // mTargetPoint comes from ShowResult's caller, so it is only cleared and is not passed
            // to TryDispose.
            mTargetPoint = null;
            mEffectStr = mEffectStr.TryDispose();
            mEffectFlo = mEffectFlo.TryDispose();
            mEffectHit = mEffectHit.TryDispose();
            // Clearing the flag means a later ShowResult would create the effects again.
            mEffectLoaded = false;
        }

        public void ShowKingSelect(bool isShow)
        {
            mContent.SetActive2(isShow);
            mMask.SetActive2(isShow);
            // Start is shown exactly when the prompt is hidden, so the two never appear together.
            mStart.SetActive2(!isShow);
        }

        public void ShowWaiting(bool isShow)
        {
            mTextWait.gameObject.SetActive2(isShow);
            mBtnJoin.SetActive2(!isShow);
            mBtnNotJoin.SetActive2(!isShow);
        }

        public void ShowResult(GameObject targetGameObject)
        {
            mTargetPoint = targetGameObject;

            // The effects are created once under mContent's parent, which keeps the hit effect
            // visible after ShowKingSelect(false) hides mContent; later calls reuse them.
            if(!mEffectLoaded)
            {
                UIEffectManager mEffectManager = SimpleSingleton<UIEffectManager>.Instance;
                mEffectLoaded = true;
                Transform parentTransform = mContent.transform.parent;
                mEffectStr = mEffectManager.CreateEffect(eUIEffectType.KingModeEnd1, parentTransform, default(Vector3), default(Vector3), default(Vector3), "",true,false,true);
                mEffectFlo = mEffectManager.CreateEffect(eUIEffectType.KingModeEnd2, parentTransform, default(Vector3), default(Vector3), default(Vector3), "",true,false,true);
                mEffectHit = mEffectManager.CreateEffect(eUIEffectType.KingModeEnd3, parentTransform, default(Vector3), default(Vector3), default(Vector3), "", true, false, true);
            }

            mBtnJoin.SetActive2(false);
            mBtnNotJoin.SetActive2(false);

            // Only the start effect is snapped to the effect point here, because the tweens below
            // position the floating effect.
            mEffectStr.position = mEffectPoint.transform.position;
            mEffectStr.gameObject.SetActive2(true);
            mEffectFlo.gameObject.SetActive2(true);
            mEffectHit.gameObject.SetActive2(false);

            // After a 2 s delay the floating effect rises to EffectTop in 0.2 s and then falls to
            // the target's Y in 0.3 s, while the X tween inserted at time 0 with the same delay
            // slides across for 0.5 s, so both axes finish at about 2.5 s.
            Sequence seq = mSeq = DOTween.Sequence();

            seq.Append(mEffectFlo.transform.DoMovePosY(mEffectPoint.transform.position.y, mEffectTop.transform.position.y, 0.2f).SetDelay(2));
            seq.Append(mEffectFlo.transform.DoMovePosY(mEffectTop.transform.position.y, mTargetPoint.transform.position.y, 0.3f));
            seq.Insert(0,mEffectFlo.transform.DoMovePosX(mEffectPoint.transform.position.x, mTargetPoint.transform.position.x, 0.5f).SetDelay(2));

            // Runs after the last appended tween, when the floating effect has reached the target.
            seq.AppendCallback(EffectFloMoveFinished);

        }

        /// <summary>
        /// Replaces the travelling effects with the hit effect placed on the target, then hides the
        /// prompt and mask and shows Start again.
        /// </summary>
        private void EffectFloMoveFinished()
        {
            mEffectStr.gameObject.SetActive2(false);
            mEffectFlo.gameObject.SetActive2(false);
            mEffectHit.position = mTargetPoint.transform.position;
            mEffectHit.gameObject.SetActive2(true);
            ShowKingSelect(false);
        }

        private bool JoinKingSelect(GameObject obj, PointerEventData data)
        {
            SendSelectKing(true);
            return true;
        }

        private bool NotJoinKingSelect(GameObject obj, PointerEventData data)
        {
            SendSelectKing(false);
            return true;
        }

        private void SendSelectKing(bool isSelect)
        {
            GameSelectKing req = new GameSelectKing();
            req.result = new SelectKingResult();
            req.result.is_select = isSelect;
            // The request carries only is_select, set to the player's choice, and goes through the
            // match network manager.
            SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd((ushort)1023,req);
        }
        private void InitEvents()
        {
            UGUIClickHandler.Get(mBtnJoin).onPointerClick += JoinKingSelect;
            UGUIClickHandler.Get(mBtnNotJoin).onPointerClick += NotJoinKingSelect;
        }

        private void RemoveEvents()
        {
            UGUIClickHandler.Get(mBtnJoin).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnNotJoin).RemoveAllHandler(true);
        }


        #region IDisposable

        public void Dispose()
        {
            // Any call after the first returns at once.
            if (!mDisposed)
                mDisposed = true;
            else
                return;

            // Killing the sequence first stops its pending callback from running against fields
            // that DisposeView is about to release.
            if (mSeq != null)
                mSeq.Kill();
            RemoveEvents();
            DisposeView();
        }
       
        #endregion
       
    }
}
