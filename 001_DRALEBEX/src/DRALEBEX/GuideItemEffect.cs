/*
 * Places a highlight overlay over a target UI element for a guide step and picks which tip box and
 * pointer effect to show from a guide config row. GuideItemEffect copies the target's size, pivot
 * and anchors, moves onto the target's world position plus an offset, and switches between five
 * GuideItemTips boxes and four effect objects. Each GuideItemTips wraps one tip object and two
 * Text labels that get the same string. The expected order is: construct with the overlay object,
 * then Setup, then ShowTips or ShowWeakTips, with Reset to hide it and Dispose once at the end.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ProtoBuf;
using TBL;
using X_NewGuide = TBL.X_NewGuide;

namespace DRALEBEX
{
    /// <summary>
    /// Owns the overlay's RectTransform, its tip boxes and its effect objects, and keeps their
    /// visibility consistent for each config row.
    /// </summary>
    public class GuideItemEffect : System.IDisposable
    {
        RectTransform mRect;
        GuideItemTips mLeftTop;
        GuideItemTips mRightTop;  
        GuideItemTips mLeftDown;
        GuideItemTips mRightDown;
        GuideItemTips mTwoActiveObj;
        Transform mHandEffect;
        bool mIsDisposed;

        private GameObject mGuideCircle;
        private GameObject mPuGongEffect;
        private GameObject mPuGongClickEffect;

        /// <summary>
        /// Every child is found by name under the given object. If any of the six children read
        /// through .gameObject is missing, Find returns null and construction throws. HandContent
        /// is kept as a Transform, so if it is missing the failure only shows up later, when its
        /// scale is set.
        /// </summary>
        public GuideItemEffect(GameObject go)
        {
            mRect = go.GetComponent<RectTransform>();
            mLeftTop = new GuideItemTips(go.transform.Find("LeftTopTips").gameObject);
            mRightTop = new GuideItemTips(go.transform.Find("RightTopTips").gameObject);
            mLeftDown = new GuideItemTips(go.transform.Find("LeftDownTips").gameObject);
            mRightDown = new GuideItemTips(go.transform.Find("RightDownTips").gameObject);
            mTwoActiveObj = new GuideItemTips(go.transform.Find("TwoActiveTips").gameObject);
            mHandEffect = go.transform.Find("HandContent");

            mGuideCircle = go.transform.Find("Guide_Circle").gameObject;
            mPuGongEffect = go.transform.Find("GuideFireButton").gameObject;
            mPuGongClickEffect = go.transform.Find("GuideClickFireButton").gameObject;
        }
        /// <summary>
        /// Activates the overlay before placing it. SetAsLastSibling moves it to the end of its
        /// parent's child list, so it draws above its siblings.
        /// </summary>
        public void Setup(GameObject target,Vector3  gapPos)
        {
            SetActive(true);
            mRect.SetAsLastSibling();
            SetPos(target,gapPos);
        }
        public void SetPos(GameObject target,Vector3 gapPos)
        {
            // If the target has no RectTransform, only the position below is applied, and size,
            // pivot and anchors keep whatever they held before.
            RectTransform targetRect = target.GetComponent<RectTransform>();
            if (targetRect != null)
            {
                Vector2 size = targetRect.sizeDelta;
                mRect.sizeDelta = size;
                mRect.pivot = targetRect.pivot;
                mRect.anchorMin = targetRect.anchorMin;
                mRect.anchorMax = targetRect.anchorMax;
            }
            // Because the pivot was copied first, the two pivots line up. For example, a target at
            // (100,200,0) with gapPos (0,10,0) puts the overlay's pivot at (100,210,0).
            mRect.position = target.transform.position + gapPos;
        }
        /// <summary>
        /// All five tip boxes are hidden first, so at most one is visible afterwards.
        /// show_item_tips values 1 to 5 pick a box, and any other value shows none. On Steam the
        /// text comes from Steam_desc_id, otherwise from desc_id, with additionalNote passed to the
        /// lookup.
        /// </summary>
        public void ShowTips(X_NewGuide.Data.Values config, string additionalNote = null)
        {
            mLeftTop.SetActive(false);
            mRightTop.SetActive(false);
            mLeftDown.SetActive(false);
            mRightDown.SetActive(false);
            mTwoActiveObj.SetActive(false);
            GuideItemTips showTips = null;
            switch (config.show_item_tips)
            {
                case 1:
                    showTips = mLeftTop;
                    break;
                case 2:
                    showTips = mRightTop;
                    break;
                case 3:
                    showTips = mLeftDown;
                    break;
                case 4:
                    showTips = mRightDown;
                    break;
                case 5:
                    showTips = mTwoActiveObj;
                    break;
            }
            if (showTips != null)
            {
                showTips.SetActive(true);
                showTips.SetText(SystemSetModel.IsSteam
                    ? config.Steam_desc_id.GetStringById(additionalNote)
                    : config.desc_id.GetStringById(additionalNote));
            }
            // effect_arrow mirrors the hand with negative scale. 1 flips both axes, 2 flips only
            // y, 3 flips only x, and 4 restores the normal scale. A nonzero value outside 1 to 4
            // keeps the previous scale but still runs the visibility choice below.
            if (config.effect_arrow != 0)
            {
                switch (config.effect_arrow)
                {
                    case 1:
                        mHandEffect.localScale = new Vector3(-1f, -1f, 1f);
                        break;
                    case 2:
                        mHandEffect.localScale = new Vector3(1f, -1f, 1f);
                        break;
                    case 3:
                        mHandEffect.localScale = new Vector3(-1f, 1f, 1f);
                        break;
                    case 4:
                        mHandEffect.localScale = Vector3.one;
                        break;
                }
                // When skill_pos is 1, the hand and circle are replaced by one of two fire-button
                // effects. Which one depends on GuideManager's IsCanDragPuGong flag, read at the
                // moment this method is called.
                if (config.skill_pos == 1 && SimpleSingleton<GuideManager>.Instance.IsCanDragPuGong)
                {
                    mHandEffect.gameObject.SetActive2(false);
                    mGuideCircle.SetActive2(false);
                    mPuGongEffect.SetActive2(true);
                    mPuGongClickEffect.SetActive2(false);
                }
                else if (config.skill_pos == 1 && !SimpleSingleton<GuideManager>.Instance.IsCanDragPuGong)
                {
                    mHandEffect.gameObject.SetActive2(false);
                    mGuideCircle.SetActive2(false);
                    mPuGongEffect.SetActive2(false);
                    mPuGongClickEffect.SetActive2(true);
                }
                else
                {
                    // In every other case the hand and circle are shown together and both
                    // fire-button effects are hidden.
                    mHandEffect.gameObject.SetActive2(true);
                    mGuideCircle.SetActive2(true);
                    mPuGongEffect.SetActive2(false);
                    mPuGongClickEffect.SetActive2(false);
                }
            }
            else
            {
                // With effect_arrow 0, all four effect objects are hidden whatever skill_pos is.
                mHandEffect.gameObject.SetActive2(false);
                mGuideCircle.gameObject.SetActive2(false);
                mPuGongEffect.SetActive2(false);
                mPuGongClickEffect.SetActive2(false);
            }
        }

        /// <summary>
        /// Follows the same steps as ShowTips, with three differences: only the four corner boxes
        /// are hidden and selectable, no additional note is passed to the text lookup, and
        /// mTwoActiveObj is not touched. A show_item_tips of 5 therefore shows no box and leaves
        /// the two-active box as it was.
        /// </summary>
        public void ShowWeakTips(X_NewGuide.Data.Values config)
        {
            mLeftTop.SetActive(false);
            mRightTop.SetActive(false);
            mLeftDown.SetActive(false);
            mRightDown.SetActive(false);
            GuideItemTips showTips = null;
            switch (config.show_item_tips)
            {
                case 1:
                    showTips = mLeftTop;
                    break;
                case 2:
                    showTips = mRightTop;
                    break;
                case 3:
                    showTips = mLeftDown;
                    break;
                case 4:
                    showTips = mRightDown;
                    break;
            }
            if (showTips != null)
            {
                showTips.SetActive(true);
                showTips.SetText(SystemSetModel.IsSteam
                    ? config.Steam_desc_id.GetStringById()
                    : config.desc_id.GetStringById());
            }
            if (config.effect_arrow != 0)
            {
                switch (config.effect_arrow)
                {
                    case 1:
                        mHandEffect.localScale = new Vector3(-1f, -1f, 1f);
                        break;
                    case 2:
                        mHandEffect.localScale = new Vector3(1f, -1f, 1f);
                        break;
                    case 3:
                        mHandEffect.localScale = new Vector3(-1f, 1f, 1f);
                        break;
                    case 4:
                        mHandEffect.localScale = Vector3.one;
                        break;
                }
                if (config.skill_pos == 1 && SimpleSingleton<GuideManager>.Instance.IsCanDragPuGong)
                {
                    mHandEffect.gameObject.SetActive2(false);
                    mGuideCircle.SetActive2(false);
                    mPuGongEffect.SetActive2(true);
                    mPuGongClickEffect.SetActive2(false);
                }
                else if (config.skill_pos == 1 && !SimpleSingleton<GuideManager>.Instance.IsCanDragPuGong)
                {
                    mHandEffect.gameObject.SetActive2(false);
                    mGuideCircle.SetActive2(false);
                    mPuGongEffect.SetActive2(false);
                    mPuGongClickEffect.SetActive2(true);
                }
                else
                {
                    mHandEffect.gameObject.SetActive2(true);
                    mGuideCircle.SetActive2(true);
                    mPuGongEffect.SetActive2(false);
                    mPuGongClickEffect.SetActive2(false);
                }
            }
            else
            {
                mHandEffect.gameObject.SetActive2(false);
                mGuideCircle.SetActive2(false);
                mPuGongEffect.SetActive2(false);
                mPuGongClickEffect.SetActive2(false);
            } 
        }


        /// <summary>
        /// Hides the overlay and sets it back to a centred pivot, stretched full-parent anchors and
        /// a zero anchored position. sizeDelta is left at the last target's size. Under stretched
        /// anchors, Unity reads that value as a difference from the parent's size.
        /// </summary>
        public void Reset(GameObject parent)
        {
            SetActive(false);
            mRect.pivot = Vector2.one * 0.5f;
            mRect.anchorMin = Vector2.zero;
            mRect.anchorMax = Vector2.one;
            mRect.anchoredPosition = Vector2.zero;
        }

        public void SetActive(bool value)
        {
            mRect.gameObject.SetActive2(value);
        }

        public bool IsActive()
        {
            // Reads activeSelf, so this returns true even when a parent object is inactive. If
            // mRect is null it returns false.
            return mRect != null? mRect.gameObject.activeSelf: false;
        }

        #region Dispose

        /// <summary>
        /// The mIsDisposed flag makes repeat calls return at once. Each field is reassigned to the
        /// value TryDispose returns.
        /// </summary>
        public virtual void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;
            mRect = mRect.TryDispose();
            mLeftTop = mLeftTop.TryDispose();
            mRightTop = mRightTop.TryDispose();
            mLeftDown = mLeftDown.TryDispose();
            mRightDown = mRightDown.TryDispose();
            mHandEffect = mHandEffect.TryDispose();
            mGuideCircle = mGuideCircle.TryDispose();
            mPuGongEffect = mPuGongEffect.TryDispose();
            mPuGongClickEffect = mPuGongClickEffect.TryDispose();
        }

        #endregion
    }
    /// <summary>
    /// Wraps one tip object and its two labels.
    /// </summary>
    class GuideItemTips : System.IDisposable
    {
        GameObject Content;
        Text TextExtContent;
        Text TipsText;
        private bool mIsDisposed;
        public GuideItemTips(GameObject go)
        {

            Content = go;
            // Both paths are relative to the tip object. RealTxt sits under TextExt/TipsBg.
            TextExtContent = go.GetChildUIScript<Text>("TextExt");
            TipsText = go.GetChildUIScript<Text>("TextExt/TipsBg/RealTxt");
        }

        public void SetText(string txt)
        {
            // Writes the same string to both labels so that they always match.
            TextExtContent.text = txt;
            TipsText.text = txt;
        }

        /// <summary>
        /// Toggles the whole tip object, labels included.
        /// </summary>
        public void SetActive(bool value)
        {
            Content.SetActive2(value);
        }

        #region Dispose

        /// <summary>
        /// Guarded like GuideItemEffect.Dispose: a second call does nothing, and each field is
        /// reassigned to the value TryDispose returns.
        /// </summary>
        public virtual void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;
            Content = Content.TryDispose();
            TextExtContent = TextExtContent.TryDispose();
            TipsText = TipsText.TryDispose();
        }

        #endregion
    }
}
