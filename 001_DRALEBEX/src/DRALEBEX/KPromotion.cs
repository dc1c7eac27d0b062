/*
 * Builds and drives the promotion handlers for the running game mode. Start runs Init once. Init
 * looks up the mode's table row, splits its PromoteRegular text on commas into ids, and asks
 * PromotionFactory for a handler per id. It keeps the non-null ones and calls Init(this) on each
 * after adding it. Update then forwards to every handler in list order each frame, and Dispose
 * disposes each handler and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



namespace DRALEBEX
{
    public class KPromotion : KGameSceneComponent
    {
        public override int Type
        {
            get
            {
                return E_KGameSceneComponentType.KPromotion;
            }
        }

        public override bool NeedUpdate
        {
            get
            {
                return true;
            }
        }

        bool mDisposed = false;

        /// <summary>
        /// Guarded so the handlers are disposed only once, even if Dispose is called again.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                int count = this.mHandlers.Count;
                for (int i = 0; i < count; i++)
                {
                    IPromoteHandler handler = mHandlers[i];
                    handler.Dispose();
                }
                mHandlers.Clear();
            }
        }

        bool mStarted = false;

        public override void Start()
        {
            if (!mStarted)
            {
                mStarted = true;
                // The guard stops a second Start from rebuilding the handler list.
                Init(KGameScene.Current.CurGameMode);
            }
        }

        List<IPromoteHandler> mHandlers = new List<IPromoteHandler>();

        public override void Update()
        {
            for (int j = 0, m = mHandlers.Count; j < m; j++)
            {
                var handler = this.mHandlers[j];
                handler.Update();
            }
        }

        void Init(int curGameModel)
        {
            this.mHandlers.Clear();
            int gameMode = KGameScene.Current.CurGameMode;
            var gameModeTable = TBL.X_Mode.Data.map;
            // The row is looked up by the scene's current mode, while the parameter only goes to
            // the factory; both come from the same value when Init is called from Start.
            TBL.X_Mode.Data.Values cGameModeData = gameModeTable[gameMode];
            string list = cGameModeData.PromoteRegular;
            List<int> ls = KernalCache.Instance.SplitManager.GetListInt(list, ',');
            for (int i = 0, c = ls.Count; i < c; i++)
            {
                IPromoteHandler hander = PromotionFactory.Make(ls[i],curGameModel);
                // Ids the factory has no handler for come back null and are skipped, so the list
                // can be shorter than the id list.
                if (hander != null)
                {
                    mHandlers.Add(hander);
                    hander.Init(this);
                }
            }
        }
    }
}
