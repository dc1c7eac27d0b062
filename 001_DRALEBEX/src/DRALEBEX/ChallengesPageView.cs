/*
 * Shows one battle-pass challenge page. SetInfo(pLv) reads the page's config and server data from
 * the BattleCardModel singleton, and CreateChallenge fills the header: title, reward icon and
 * count, and the lock or claim state. SetInfo then wraps each server mission in an ItemModel
 * paired with its config row and sorts the list by state, then id. The multi-scroller gets that
 * list, and its CreateItem callback initialises each row. ButtonClaim sends the reward request for
 * the stored page id, and OnDestroy runs Dispose to release the text fields.
 */
using System.Collections.Generic;

using System.Linq;

using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class ChallengesPageView : MonoBehaviour
    {
        /// <summary>
        /// Pairs one server mission with its config row, looked up by the mission id; when the id
        /// has no entry, configData keeps its default value.
        /// </summary>
        public class ItemModel
        {
            public proto.PbRoleMission svrData;
            public TBL.X_BattlePassChallenge.Data.Values configData;
            public ItemModel(proto.PbRoleMission svr)
            {
                this.svrData = svr;
                int index = (int)svrData.id;
                if(!TBL.X_BattlePassChallenge.Data.map.TryGetValue(index, out configData))
                {
                }
            }
            
        }

        private BattleCardModel m_Model;
        /// <summary>
        /// Fetches the singleton on first access and caches it in m_Model.
        /// </summary>
        private BattleCardModel mModel
        {
            get
            {
                if (null == m_Model)
                {
                    m_Model = SimpleSingleton<BattleCardModel>.Instance;
                }
                return m_Model;
            }
        }

        public Text mTitle_tex;//章节标题
        public Text mRewards_tex;
        public GameObject mbtnClaim;
        public Text mReceive;
        public Image mShowReward;
        public Text mEXP;
        public GameObject mUnlockObj;
        public Text mLock_tex;
        public Text mReceived;
        private UIMultiScroller m_MultScrller;

        private BattleCardChallengeData m_Data;
        private proto.PbChallenge m_ServerData;
        List<ItemModel> mVecModel = new List<ItemModel>();
        /// <summary>
        /// Set by CreateChallenge and passed to every row in CreateItem, so rows share the page's
        /// lock state.
        /// </summary>
        bool challengeIsUnlock;
        
        /// <summary>
        /// Page id given to SetInfo; ButtonClaim uses it as the reward request id and ignores
        /// clicks while it is 0.
        /// </summary>
        int nowID;

        public Image image1;
        public Image image2;
        public Image image3;
        public Image image4;
        public Image image5;

        public void SetInfo(int pLv)
        {
            UIGlobalFunction uifun = UIGlobalFunction.Instance;

            m_Data = mModel.GetChanllengeData(pLv);
            m_ServerData = mModel.GetChallengeSeverData(pLv);

            m_MultScrller = gameObject.GetChildUIScript<UIMultiScroller>("image/Scroll View (1)");

            this.nowID = pLv;
             
            CreateChallenge(m_Data, m_ServerData);
            
            List<proto.PbRoleMission> L = m_ServerData.mission_list;
            // The model list is rebuilt from scratch on every SetInfo call, replacing the previous
            // page's rows.
            mVecModel = L.Select(x => new ItemModel(x)).ToList();
            //各种排序规则,根据需要再做扩展
            mVecModel.Sort((item1, item2)=>{
                // Lower state comes first, and ties go by ascending id; for example, (state 2, id
                // 3), (state 1, id 9) and (state 1, id 4) sort as id 4, id 9, id 3.
                var I1 = item1.svrData; var I2 = item2.svrData;
                if(I1.state != I2.state) return (int)(I1.state - I2.state);
                else return (int)(I1.id - I2.id);
            });

            if(null != m_MultScrller)
            {                
                // The row count comes from the sorted list, and the scroller calls CreateItem back
                // with each row index.
                m_MultScrller.CreateScroll(mVecModel.Count, 5, CreateItem);
            }
        }

        /// <summary>
        /// Logs each mission's id and state on its own line as one combined message.
        /// </summary>
        void PrintDebugInfo(List<proto.PbRoleMission> L)
        {
            var S = new System.Text.StringBuilder();
            for(int i = 0, imax = L.Count; i < imax; ++i)
            {
                var mm = L[i];
                S.Append("id:").Append(mm.id).Append(" state:").Append(mm.state).AppendLine();
            }
            Debug.Log(S.ToString());
        }

        /// <summary>
        /// Same ordering as the inline comparer in SetInfo: state first, then id.
        /// </summary>
        int SortReg(ItemModel x, ItemModel y)
        {
            if (x.svrData.state!= y.svrData.state) return (int)(x.svrData.state - y.svrData.state);
            else return (int)(x.svrData.id - y.svrData.id);
        }

        private void CreateChallenge(BattleCardChallengeData cData, proto.PbChallenge sData)
        {
            mTitle_tex.SetTextById(cData.RewardCfg.Challenge_Name);
            mRewards_tex.SetTextById(63109);
            mShowReward.sprite = UIGlobalFunction.Instance.GetIconByItemId(cData.RewardCfg.Reward_Type);
            mReceive.AddLansChangeListenerAndInvoke((txt) =>
            {
                string mrewardStr = string.Format(ExtensionMethods.GetStringById(4007) + string.Empty);
                txt.SetText(mrewardStr);
            });
            mEXP.text = "x" + cData.RewardCfg.Reward_Count + string.Empty;                          

            // The page counts as unlocked once the model level reaches the unlock level; for
            // example, level 10 against Unlock_Level 10 unlocks it.
            challengeIsUnlock = mModel.Level >= (cData.RewardCfg.Unlock_Level);
            mUnlockObj.SetActive(!challengeIsUnlock);
            // The button starts grayed and visible with the received label hidden; only reward
            // state 2 below un-grays it and wires the click.
            GrayUtils.SetObjAndChildsGrayForMask(mbtnClaim, true);
            mbtnClaim.SetActive(true);
            mReceived.gameObject.SetActive(false);

            if(challengeIsUnlock)
            {
                // Clearing old handlers first keeps repeated SetInfo calls from stacking several
                // ButtonClaim subscriptions on the same button.
                UGUIClickHandler.Get(mbtnClaim).RemoveAllHandler(true);
                // State 1 keeps the grayed, unclickable default set above.
                if (sData.get_rewards_state == 1)
                {

                }
                else if (sData.get_rewards_state == 2)
                {
                    GrayUtils.SetObjAndChildsGrayForMask(mbtnClaim, false);
                    mbtnClaim.SetActive(true);
                    mReceived.gameObject.SetActive(false);
                    UGUIClickHandler.Get(mbtnClaim).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(ButtonClaim);
                }
                else if (sData.get_rewards_state == 3)
                {
                    // State 3 swaps the button for the localised received label.
                    mbtnClaim.SetActive(false);
                    mReceived.gameObject.SetActive(true);   
                    mReceived.AddLansChangeListenerAndInvoke((txt) =>
                    {
                        string mrewardStr = string.Format(ExtensionMethods.GetStringById(62006) + string.Empty);
                        txt.SetText(mrewardStr);
                    });
                }
                else
                {
                }
            }
            else
            {
                // When the page is locked, the lock text is formatted with the required unlock
                // level and refreshed whenever the language changes.
                mLock_tex.AddLansChangeListenerAndInvoke((txt)=>{
                    string mrewardStr = string.Format(ExtensionMethods.GetStringById(250121), cData.RewardCfg.Unlock_Level);
                    txt.SetText(mrewardStr);
                });
            }

        }
        
        void CreateItem(UIMultiScrollIndex pScroll, int pIndex)
        {
            var script = pScroll.GetComponent<ChallengeItemview>();
            proto.PbRoleMission svr = null;
            if(pIndex < m_ServerData.mission_list.Count)
                svr = m_ServerData.mission_list[pIndex];
            // Rows read from the sorted mVecModel, so pIndex refers to the sorted order rather
            // than the server list order.
            script.InitItem(challengeIsUnlock, mVecModel[pIndex].configData, mVecModel[pIndex].svrData);
        }

        public bool ButtonClaim(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            if (this.nowID == 0) return false;
            // When this constant is anything other than "0", the claim is sent at once; otherwise
            // the claim needs has_specially_card.
            var value = E_ConstantValue.GetValue(10100);
            if(value!="0"){
                // Handlers are removed and the button is grayed and hidden before the request goes
                // out, so the same page cannot be claimed twice.
                UGUIClickHandler.Get(obj).RemoveAllHandler(true);
                GrayUtils.SetObjAndChildsGrayForMask(obj, true);
                obj.SetActive(false);
                GameLogic.Instance.mUILogic.mBattleCardLogic.SendGetBattleCardRewardsReq((int)proto.EBattleCardRewardType.BATTLE_CARD_REWARD_TYPE_CHALLENGE, nowID);
                return true;
            }
            if (mModel.BcData.has_specially_card)
            {
                UGUIClickHandler.Get(obj).RemoveAllHandler(true);
                GrayUtils.SetObjAndChildsGrayForMask(obj, true);
                obj.SetActive(false);
                GameLogic.Instance.mUILogic.mBattleCardLogic.SendGetBattleCardRewardsReq((int)proto.EBattleCardRewardType.BATTLE_CARD_REWARD_TYPE_CHALLENGE, nowID);
            }
            else
            {
                // Without the special card, a tip panel opens and the button stays active for a
                // later try.
                UIPanelManager.ShowPanelByCanvas2("PanelNotPurchasedTip", null);
            }
            return true;
        }

        #region dispose
        private bool mIsDisposed = false;

        public virtual void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            // Text components are released through TryDispose, while the two GameObjects are only
            // dropped.
            mIsDisposed = true;
            mTitle_tex = mTitle_tex.TryDispose();
            mRewards_tex = mRewards_tex.TryDispose();
            mReceive = mReceive.TryDispose();
            mEXP = mEXP.TryDispose();
            mLock_tex = mLock_tex.TryDispose();
            mReceived = mReceived.TryDispose();

            mbtnClaim = null;
            mUnlockObj = null;
        }
        private void OnDestroy()
        {
            Dispose();
        }
        #endregion
    }
}
