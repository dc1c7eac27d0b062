/*
 * Listens on a target entity's notifier for message "24". When the carried buff's ID is in
 * Model.mCheckBuffs, it stacks a configured buff on that target up to Model.TierLimit. Start
 * resolves the target, falling back to the skill's entity, and registers the listener. Reset
 * unregisters it before the base reset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KOpHuamulanAttackHero : KBaseAction
    {
        public HuamulanAttackHeroInfo Model;
        KernalEntity targetEntity;
        /// <summary>
        /// Assigned only when Model.BuffId is non-zero; otherwise it keeps whatever value it
        /// already held.
        /// </summary>
        private int buffID;
        /// <summary>
        /// Reused buffer that GetBuffs fills, so each call avoids allocating a list.
        /// </summary>
        List<KOpBuff> mCache = new List<KOpBuff>();

        public KOpHuamulanAttackHero() : base()
        {
            Model = new HuamulanAttackHeroInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpHuamulanAttackHero>(4014, "花木兰卡牌1");
        }

        /// <summary>
        /// Every existing instance of buffID first gets its elapsed time reset to zero. At
        /// TierLimit only HaveBuff fires; below it, the buff is replaced by a new one one stack
        /// higher and Start fires. Example: with TierLimit 3, stack 2 becomes a new buff at 3, and
        /// the next call only fires HaveBuff.
        /// </summary>
        int AddBuff()
        {
            int buffCount = 0;
            if (targetEntity == null)
                return buffCount;
            KBuffData Datas = targetEntity.Model.AllBuffs;
            Datas.GetBuffs(buffID, mCache);
            for (int i = 0, count = mCache.Count; i < count; ++i)
            {
                mCache[i].mElapsedTime = LFixed.zero;
            }

            KOpBuff curBuff = Datas.GetBuff(buffID);
            int stackCount = curBuff == null ? 0 : curBuff.OverLyingCount;

            if (stackCount >= Model.TierLimit)
            {
                EventTiming((int)E_Execute.HaveBuff);
                return buffCount;
            }

            // The old buff is removed and a fresh one added, so the stack count has to be carried
            // over by hand on the next line.
            KActionRoot.Current.RemoveBuff(targetEntity, buffID);
            KOpBuff newBuff = KActionRoot.Current.AddBuff(buffID, targetEntity, null);
            newBuff.SetOverLyingCount(stackCount + 1);
            EventTiming((int)E_Execute.Start);
            return buffCount;
        
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                // Other message types are ignored. The buff in e.param is matched against each
                // check ID, and AddBuff runs at most once per message.
                case "24":
                    KOpBuff buff = e.param as KOpBuff;
                    if (buff != null)
                    {
                        for (int i = 0, count = Model.mCheckBuffs.Count; i < count; ++i)
                        {
                            if (buff.BuffId == Model.mCheckBuffs[i])
                            {
                                AddBuff();
                                break;
                            }
                        }
                    }
                    break;
            }
        }


        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = this.EditorInfo as HuamulanAttackHeroInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            if (Model.TargetDesc.Filled2())
            {
                SetParamValue(prevNode, Model.TargetDesc, out targetEntity);
            }
            else
            {
                targetEntity = SkillInfo.Entity;
            }
            if (Model.BuffId != 0)
                buffID = Model.BuffId;
            // Registration is skipped when no target was found, and Reset undoes it.
            if (targetEntity != null)
            {
                targetEntity.KNotifier.Regist("24", this);
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();
            return rParam;
        }

        protected override void Reset()
        {
            if (targetEntity != null)
            {
                targetEntity.KNotifier.Remove("24", this);
                targetEntity = null;
            }
            base.Reset(); //always called last
        }




    }
}
