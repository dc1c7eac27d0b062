using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Wraps each supply depot of the spawn layout as an entity with the kernel's uids: team B's
    /// depots are 20 plus their index, team A's 22 plus their index (KThreeEscortTowerMode).
    /// </summary>
    public class VCreateSupplyDepot : VGameSceneComponent
    {
        public override bool HandlePipeMsg
        {
            get { return true; }
        }

        public override bool NeedUpdate
        {
            get { return false; }
        }

        public override E_VGameSceneComponent Type
        {
            get { return E_VGameSceneComponent.VCreateSupplyDepot; }
        }

        public override void OnPipeMsg(int msgType, SimplePipe pipe)
        {
            switch (msgType)
            {
                // Depots are built only once heroes exist, and SUPPLY_DEPOT_READY follows.
                case VGameScene.E_Msg.HERO_CREATED:
                    CreateSupplyDepots();
                    break;
            }
        }

        void CreateSupplyDepots()
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            GameViewData viewData = cache.ViewData;
            // With no view data, no depots are made and no ready message is sent.
            if (viewData == null)
            {
                return;
            }

            // The loop count comes from list A. Create skips any index past list B's end, and B
            // depots beyond A's count get no entity.
            for (int i = 0, loop = BornPos.Current.SupplyBornA.Count; i < loop; i++)
            {
                // Uids stay distinct only up to two depots per team: B gets 20 and 21, A gets 22
                // and 23.
                Create(cache, viewData, BornPos.Current.SupplyBornB, 20, i);
                Create(cache, viewData, BornPos.Current.SupplyBornA, 22, i);
            }

            Scene.Pipe.SendMsg(VGameScene.E_Msg.SUPPLY_DEPOT_READY);
        }

        void Create(VMCache cache, GameViewData viewData, List<UnityEngine.Transform> list, int uid, int index)
        {
            if (index >= list.Count)
            {
                return;
            }
            SupplyDepotEntityFactory vFactory = cache.SupplyDepotFactory;
            UnityEngine.Transform tf = list[index];
            ViewEntity entity = vFactory.Make();
            entity.SetUid(uid + index);
            entity.SetTransform(tf);
            entity.SetGameObject(tf.gameObject);

            // Supplies always use hero config 500001, as the kernel makes them.
            VMConfig.HeroInfo.Uid2HeroID.Add(entity.Uid, 500001);

            entity.SetDesc(DescInfo.GetDescInfo(tf.gameObject));
            vFactory.CreateCtrls(entity);
            viewData.mViewEntities.Add(entity.Uid, entity);
        }

        bool mDisposed = false;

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
