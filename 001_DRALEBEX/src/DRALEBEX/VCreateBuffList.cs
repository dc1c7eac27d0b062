/*
 * On HERO_CREATED, creates one VBuffCtrl for each BuffLogic listed in the current MapColliders. It
 * initializes each one from the buff's transform and stores it in the view data's mBuffList under
 * the buff's instID. Unlike the other creators shown, it sends no ready message afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class VCreateBuffList : VGameSceneComponent
    {



        public override bool NeedUpdate
        {
            get { return false; }
        }

        public override E_VGameSceneComponent Type
        {
            get { return E_VGameSceneComponent.VCreateBuffList; }
        }

        public override bool HandlePipeMsg
        {
            get
            {
                return true;
            }
        }

        public override void OnPipeMsg(int msgType, SimplePipe pipe)
        {
            switch (msgType)
            {
                case VGameScene.E_Msg.HERO_CREATED:
                    {
                        CreateBuffs();
                        break;
                    }

            }
        }

        /// <summary>
        /// When MapColliders.Current is null, no buff controllers are created and nothing is
        /// reported.
        /// </summary>
        private void CreateBuffs()
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            GameViewData viewData = cache.ViewData;
            MapColliders colliders = MapColliders.Current;
            if (colliders != null)
            {
                List<BuffLogic> buffs = colliders.Buffs;
                for (int i = 0, loop = buffs.Count; i < loop; i++)
                {
                    BuffLogic item = buffs[i];
                    VBuffCtrl buffCtrl = new VBuffCtrl();
                    buffCtrl.Init(item.transform);
                    buffCtrl.mInstID = item.instID;
                    // The key is the buff's instID, so each buff object is reached by the same id
                    // it carries in the scene.
                    viewData.mBuffList.Add(item.instID, buffCtrl);
                }
            }
        }

        bool mDisposed = false;

        /// <summary>
        /// Only sets the flag; the created buff controllers stay in mBuffList.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;


        }

        public override void Start()
        {

        }

    }
}
