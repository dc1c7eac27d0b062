/*
 * Runs every frame and fires output events ID_1 and ID_2 on each update until an optional time
 * limit passes. Start resets the timer and fills actionParamDic from CacheParam_Split, whose
 * entries are numeric event ids. GetParentActionParam serves those cached params back by id.
 * m_EventTiming sends events through the parent chain or to KCache.ActionRoot, depending on
 * IsTransmitParent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpUpdateAction : KBaseAction
    {
        public UpdateActionActionInfo Model;
        protected Dictionary<int, CommonActionParam> actionParamDic = new Dictionary<int, CommonActionParam>();
        private LFixed mElapsedTime = LFixed.zero;

        public KOpUpdateAction()
        {

            Model = new UpdateActionActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpUpdateAction>(ActionIndex.UPDATE_ACTION, "每帧更新原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as UpdateActionActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            // On a miss, TryGetValue overwrites param with the type's default, so an unknown id
            // does not get the freshly created instance.
            if (actionParamDic.TryGetValue(id, out param))
            {
                return param;
            }
            return param;
        }

        protected override void Reset()
        {
            base.Reset();
            mElapsedTime = LFixed.zero;
            actionParamDic.Clear();
        }

        protected override void OnBeforeReset()
        {
            // This final ID_1 always goes to the action root, whatever IsTransmitParent says.
            EventTiming(ActionEvent.EVENT_ACT_UPDATEACTION_OUTPOUT_ID_1, KCache.ActionRoot);
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            mElapsedTime = LFixed.zero;
            InitParam(prevNode);
        }

        private void InitParam(KBaseAction parent)
        {
            if (this.Model.CacheParam_Split != null)
            {
                int eventID = 0;
                for (int i = 0; i < Model.CacheParam_Split.Length; i++)
                {
                    string key = Model.CacheParam_Split[i];

                    // One non-numeric entry discards every param cached so far. For example,
                    // entries "3","x","5" leave the dictionary empty.
                    if (!int.TryParse(key, out eventID))
                    {
                        actionParamDic.Clear();
                        return;
                    }
                    // A duplicate id overwrites the earlier entry.
                    actionParamDic[eventID] = GetThisActionParam(parent, key);
                }
            }
        }
        protected override KActionResult UpdateSelf()
        {
            if (Model.TimeLimited)
            {
                // For example, with Duration 1 and a step of 0.25, the fourth update reaches 1 and
                // finishes without firing that frame's events.
                mElapsedTime += GameConfig.FTime;
                if (mElapsedTime >= Model.Duration)
                {
                    return KActionResult.FINISHED;
                }
            }
            m_EventTiming(ActionEvent.EVENT_ACT_UPDATEACTION_OUTPOUT_ID_1);
            m_EventTiming(ActionEvent.EVENT_ACT_UPDATEACTION_OUTPOUT_ID_2);
            return KActionResult.CONTINUE;
        }

        private void m_EventTiming(int id)
        {
            if (Model.IsTransmitParent)
            {
                EventTiming(id);
            }
            else
            {
                EventTiming(id, KCache.ActionRoot);
            }
        }
    }
}
