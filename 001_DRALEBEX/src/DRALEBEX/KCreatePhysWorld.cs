/*
 * Scene component that, when started, creates the physics engine, builds its static grid, loads
 * the map info for the current map and registers both objects with KernalCache. It does no
 * per-frame work.
 */
using System;

namespace DRALEBEX
{
    public class KCreatePhysWorld : KGameSceneComponent
    {
        private bool mDisposed = false;

        public KCreatePhysWorld()
        {
        }

        public override bool NeedUpdate
        {
            get { return false; }
        }

        public override int Type
        {
            get { return E_KGameSceneComponentType.KCreatePhysWorld; }
        }

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
        }

        public override void Start()
        {
            KernalCache KernalCache = KernalCache.Instance;

            // 创建物理引擎
            KPhys kPhys = new KPhys();
            KernalCache.SetPhys(kPhys);
            //构建静态网格
            kPhys.BuildStaticGrid();
            // KGameScene.Create sets the cached scene and CurMapID before it adds this component,
            // so the map ID is already valid here.
            string MapID = KGameScene.Current.CurMapID;

            MapInfoV mapInfo = MapInfoV.Create(MapID);
            KernalCache.SetMapInfoV(mapInfo);
        }
    }
}
