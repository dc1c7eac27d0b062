/*
 * Shows an in-battle chat bubble above one player's life bar for six seconds. ShowTalkMsg accepts
 * a talk event only when the talker's ID matches this entity's match record ID. It then clears any
 * bubble already shown, takes a fresh bubble prefab from the VMCache pool, sizes it to the message
 * and registers a late-timer handler. The handler counts whole seconds. When the count runs out,
 * RemoveShowTalkCD unregisters the handler and returns the bubble to the pool. Dispose unregisters
 * the handler and drops references.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarChatNote : IDisposable
    {
        private ViewEntity mPlayerEntity;
        private GameObject mLifeBar;

        private GameObject mObjTalk;
        private Image mImgTalk;
        private Text mTextTalk;
        private int mTalkTime;
        private float mTalkCD;
        /// <summary>
        /// Local position given to the bubble under the life bar each time a bubble is fetched.
        /// </summary>
        private Vector3 mGoInitPos = new Vector3(137f, 1.6f, 0.0f);
        private GameObject noteGo;
        private bool bAdd;

        public LifeBarChatNote(ViewEntity playerEntity, GameObject lifebar)
        {
            mPlayerEntity = playerEntity;
            mLifeBar = lifebar;
            Init();
        }

        private void Init()
        {
            mObjTalk = null;
            mImgTalk = null;
            mTextTalk = null;
            noteGo = null;
            bAdd = false;
        }
        public void ShowTalkMsg(ref EventArguments e)
        {
            ChatModel.InFightPlayerTalkInfo talkInfo = (ChatModel.InFightPlayerTalkInfo)e.param;
            if (talkInfo == null)
            {
                return;
            }
            if (mPlayerEntity == null)
            {
                return;
            }
            MatchHeroInfo.Record record = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(mPlayerEntity.Model.Uid);
            if (record == null || record.ID != talkInfo.sPlayerId)
            {
                return;
            }

            // 每次更新消息，归0重新刷新
            RemoveShowTalkCD();

            // RemoveShowTalkCD above has already pooled any earlier bubble and cleared bAdd, so
            // each accepted message fetches a new bubble. If the pool returns null, nothing is
            // shown and no timer is running.
            if (!bAdd)
            {
                var vmCache = SimpleSingleton<VMCache>.Instance;
                noteGo = vmCache.GetFromPool(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_CHATNOTE);
                if (noteGo == null)
                {
                    return;
                }
                mObjTalk = noteGo;
                mImgTalk = noteGo.FindChildObj("ImgTalk").GetComponent<Image>();
                mTextTalk = noteGo.FindChildObj("ImgTalk/Text").GetComponent<Text>();
                noteGo.transform.SetParent(mLifeBar.transform);
                noteGo.SetActive2(true);
                noteGo.transform.localPosition = mGoInitPos;
                noteGo.transform.localScale = Vector3.one;
                bAdd = true;
            }
            mTalkTime = 6;
            mTalkCD = 0;
            // Moving the life bar to the last sibling makes Unity draw it after its siblings, and
            // so on top of them.
            mLifeBar.transform.SetAsLastSibling();
            mTextTalk.text = talkInfo.msg;
            // Both sizes follow the text's preferred size: a 100 by 30 message gets a 100 by 31
            // text box and a 170 by 50 bubble image.
            mTextTalk.rectTransform.sizeDelta = new Vector2(mTextTalk.preferredWidth, mTextTalk.preferredHeight + 1f);
            mImgTalk.rectTransform.sizeDelta = new Vector2(mTextTalk.preferredWidth + 70f, mTextTalk.preferredHeight + 20f);
            mObjTalk.SetActive(true);

            SetUpdateShowTalkCD(true);
        }

        private Func<float, bool> mShowTalkTimerHandle;

        /// <summary>
        /// Called with elapsed time. Leftover time carries over, so three calls of 0.4 make one
        /// tick and keep 0.2. After six ticks the bubble is removed and true is returned; every
        /// other call returns false.
        /// </summary>
        bool OnShowTalkTimerHandler(float t)
        {
            mTalkCD += t;
            if (mTalkCD >= 1.0f)
            {
                mTalkCD -= 1.0f;
                mTalkTime--;
                if (mTalkTime <= 0)
                {
                    RemoveShowTalkCD();
                    return true;
                }
                return false;
            }
            return false;
        }

        private void RemoveShowTalkCD()
        {
            SetUpdateShowTalkCD(false);
            mTalkCD = 0;
            mTalkTime = 0;

            if (noteGo != null)
            {
                if (mObjTalk != null)
                {
                    mObjTalk.SetActive(false);
                }
                var vmCache = SimpleSingleton<VMCache>.Instance;
                vmCache.PutToPool(noteGo, false);
                noteGo.transform.SetParent(null);
                noteGo.transform.localPosition = Vector3.zero;
                noteGo.transform.localScale = Vector3.one;
                noteGo.SetActive2(false);
                mObjTalk = null;
                mImgTalk = null;
                mTextTalk = null;
                noteGo = null;
                bAdd = false;
            }
            //如果没有被hide，也隐藏
            if (mObjTalk != null)
            {
                mObjTalk.SetActive(false);
            }
        }

        /// <summary>
        /// A handler is registered only while no handle is held, so repeated shows don't add
        /// duplicates. Removing always clears the handle, so the next show registers again.
        /// </summary>
        private void SetUpdateShowTalkCD(bool add)
        {
            if (add)
            {
                if (mShowTalkTimerHandle == null)
                {
                    mShowTalkTimerHandle = OnShowTalkTimerHandler;
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(mShowTalkTimerHandle);
                }
            }
            else
            {
                if (mShowTalkTimerHandle != null)
                {
                    BattleTimer.TryRemoveLateTimerHandler(mShowTalkTimerHandle);
                }
                mShowTalkTimerHandle = null;
            }
        }

        #region IDisposable Support

        bool mDispose;

        /// <summary>
        /// Unlike RemoveShowTalkCD, Dispose gives no bubble back to the pool.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDispose)
                return;
            mDispose = true;
            SetUpdateShowTalkCD(false);
            mPlayerEntity = null;
            mLifeBar = null;
            mObjTalk = null;
            mTextTalk = null;
            mImgTalk = null;
            bAdd = false;
            noteGo = null;
        }

        #endregion
    }
}
