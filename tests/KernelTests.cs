using DRALEBEX;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The battle kernel's collision world on the path KCreatePhysWorld takes: the cache set up,
    /// the map's walk grid, the scene's map id, the map's collider file in the form MapColliderInfo.GetColliders2 reads,
    /// then BuildStaticGrid; a hero's circle moves with ScaneMove as the move component does.
    /// </summary>
    public class KernelTests
    {
        [Fact]
        public void MoveIntoWallIsStoppedByKPhys()
        {
            const string map = "kerneltest";
            string file = string.Format("{0}/{1}_Colliders.bytes", DirTool.PersistantPath, map);
            // A wall 4 wide and 1 deep, its near face at z = 4.5.
            MapColliderInfo wall = new MapColliderInfo();
            wall.IsBox = true;
            wall.Position = new Vec3(0, 0, 5);
            wall.LocalScale = Vec3.one;
            wall.Size = new Vec3(4, 0, 1);
            wall.Tag = E_TagI.WALL;
            using (StreamTool st = new StreamTool(file, true))
            {
                st.Clear();
                st.Out.Write(1);
                wall.Encode(st.Out);
                st.Out.Write(0);
                new BornPosInfo().Encode(st.Out);
                st.Out.Write(0);
                st.Flush();
            }
            Encryption.EncodeFile(file);

            // The map's walk grid, which MapConfigData.LoadMapConfig loads before the kernel is set up.
            MapInfo grid = new MapInfo();
            grid.boxSize = MapInfo.BOX_SIZE;
            grid.mapName = map;
            grid.nCols = 10;
            grid.nRows = 10;
            for (int i = 0; i < grid.nCols * grid.nRows; i++)
            {
                grid.mList.Add(new MapInfo.Record(grid, i));
            }
            MapConfigData.mapInfo = grid;

            KernalCache.CreateInstance();
            KernalCache.Instance.SetUp(E_GAME_MODE.TRAINED, null, null);
            KGameScene scene = new KGameScene();
            KernalCache.Instance.SetScene(scene);
            scene.CurMapID = map;
            KPhys phys = new KPhys();
            KernalCache.Instance.SetPhys(phys);
            phys.BuildStaticGrid();

            KCircleInfo hero = new KCircleInfo();
            hero.radius = LFixed.half;
            LFixed step = Fix.ToFix(0.1d);

            // Straight at the wall: stopped one step short of touching it (z = 4).
            Vec3 reached = phys.ScaneMove(hero, Vec3.zero, new Vec3(0, 0, 10), null, step, false);
            Assert.True(reached.z <= Fix.ToFix(4d) && reached.z >= Fix.ToFix(3.9d), "stopped at " + reached.z);

            // Beside the wall: the whole way.
            Vec3 clear = phys.ScaneMove(hero, new Vec3(3, 0, 0), new Vec3(3, 0, 10), null, step, false);
            Assert.Equal(Fix.ToFix(10d), clear.z);

            // Inside the wall, CheckMove names the wall.
            hero.mLogicTransform.position = new Vec3(0, 0, 5);
            hero.CalculatePoints();
            KPhys.ContentList hits = phys.CheckMove(hero, false);
            Assert.Equal(1, hits.Count);
            Assert.Same(phys.GetStaticRectByIndex(0), hits[0].Target);
            hits.Release();
        }

        // The car mode's view snapshot: the current segment's distance and the whole path's, each from its own field.
        [Fact]
        public void CarSnapshotKeepsSegmentAndTotalDistanceApart()
        {
            KernalCache.CreateInstance();
            KernalEntity car = new KernalEntity();
            car.Model.CarData = new KCarData();
            car.Model.CarData.mCurPathDistance = Fix.ToFix(30d);
            car.Model.CarData.mTotalPathDistance = Fix.ToFix(90d);
            KernalCache.Instance.SetCarEntity(car);
            VMCarSceneData data = new VMCarSceneData();
            data.CopyFrom(new KOccupyGameMode());
            KernalCache.Instance.SetCarEntity(null);
            Assert.Equal(30f, data.SingleDistance);
            Assert.Equal(90f, data.TotalDistance);
        }
    }
}
