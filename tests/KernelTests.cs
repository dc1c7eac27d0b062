using System.Collections.Generic;
using DRALEBEX;
using DRALEBEX.Fernado;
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

            WalkGrid(map);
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

        // The map's walk grid, which MapConfigData.LoadMapConfig loads before the kernel is set up.
        static void WalkGrid(string map)
        {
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
        }

        [Fact]
        public void BuffMissingFromTheTableKillsNoOneWhateverTypeThePoolLeft()
        {
            KernalCache.CreateInstance();
            KernalEntity target = new KernalEntity();
            target.Model.CreateHp().SetCurrent(Fix.ToFix(100d));
            KOpBuff buff = new KOpBuff();
            buff.BuffId = 990038;
            // The type a pooled buff keeps from its last use.
            buff.BuffType = E_BuffType.CLIFF_KILL;
            buff.DefenderInfo = target;
            buff.InvokeStart(null);
            Assert.False(buff.TargetDead);
            Assert.Equal(Fix.ToFix(100d), target.Model.HP.Current);
        }

        // A caster with a skill as the ops read it: the caster's model, an empty action sequence.
        static KSkillInfo Skill(KernalEntity caster)
        {
            KernalCache.CreateInstance();
            KSkillInfo skill = new KSkillInfo();
            skill.Parent = caster.Model;
            skill.SetSkillSequence(new KBaseSequence());
            return skill;
        }

        [Fact]
        public void AcceptEventEndsWhenAnyListedCardIsMissing()
        {
            KernalEntity caster = new KernalEntity();
            caster.Model.CardInfo = new KCardInfo();
            caster.Model.CardInfo.Cards.Add(new KBattleCardRecord { CardID = 2 });
            KOpCommonAcceptEvent op = new KOpCommonAcceptEvent();
            op.Model.CardID = "1,2";
            op.Model.CardIds = new List<int> { 1, 2 };
            op.SetSkillInfo(Skill(caster));
            op.InvokeStart(null);
            Assert.Equal(KActionResult.FINISHED, op.Update());
        }

        [Fact]
        public void MultyPhasePressWithSignBuffAndNoWindowLeftOpensAFullWindow()
        {
            TBL.X_Buff.Data.Values sign = new TBL.X_Buff.Data.Values();
            sign.id = 990037;
            TBL.X_Buff.Data.Add(sign);
            KernalEntity caster = new KernalEntity();
            KOpBuff buff = new KOpBuff();
            buff.BuffId = sign.id;
            caster.Model.CreateBuffData().Add(buff);
            KOpMultyPhase op = new KOpMultyPhase();
            op.Model.SignBuffId = sign.id;
            op.Model.EndCount = 3;
            op.Model.IntervalTime = LFixed.one;
            KSkillInfo skill = Skill(caster);
            skill.mParent = new KSkillStatusInfo();
            op.SetSkillInfo(skill);
            op.InvokeStart(null);
            Assert.Equal(KActionResult.CONTINUE, op.Update());
            Assert.True(skill.PhaseInfo.RemainTime > LFixed.zero);
        }

        /// <summary>
        /// Skill atoms' editor records saved again: the typed create-sequence id stays, and a buff
        /// field emptied since the last save leaves no buff ids behind.
        /// </summary>
        [Fact]
        public void SavedAtomRecordsFollowTheirFields()
        {
            CreateSkillActionInfo create = new CreateSkillActionInfo();
            create.CreateActionID = 5;
            create.OnSave();
            Assert.Equal(5, create.CreateActionID);

            ImpactActionInfo impact = new ImpactActionInfo();
            impact.HitBuff = "12";
            impact.OnSave();
            impact.HitBuff = string.Empty;
            impact.OnSave();
            Assert.Empty(impact.HitBuffList);

            FireBallBullectHitInfo fireBall = new FireBallBullectHitInfo();
            fireBall.DelayBuff = "101,102";
            fireBall.OnSave();
            fireBall.DelayBuff = string.Empty;
            fireBall.OnSave();
            Assert.Empty(fireBall.DelayBuffIdList);
        }

        // An update action that joined the command pipe leaves it when it goes back to its pool.
        [Fact]
        public void UpdateActionLeavesTheCommandPipeWhenRemoved()
        {
            KSkillStatusInfo status = new KSkillStatusInfo();
            KSkUpdate update = new KSkUpdate();
            update.UpdateCmd = true;
            update.mStatus = status;
            update.mPool = new XPool<KSkUpdate>();
            update.InvokeStart();
            update.InvokeRemove();
            status.mPipe.Dispatch(new CmdSkillCtrl());
            Assert.DoesNotContain(update, status.mPipe.mMap[(int)ESkillPerformCtrlState.UPDATE]);
        }

        // A disposed action root is ticked no more: the recycle list it would empty keeps its action.
        [Fact]
        public void DisposedActionRootLeavesTheDriverTimer()
        {
            MapConfigData.mapInfo = new MapInfo(); // the walk grid SetUp's path finder reads
            KernalCache.CreateInstance();
            KernalCache.Instance.SetUp(E_GAME_MODE.TRAINED, null, null);
            KernalCache.Instance.ActionRoot.Dispose();
            KBaseAction recycled = new KBaseAction();
            recycled.mPool = new XPool<KBaseAction>();
            KernalCache.Instance.CycleList.Add(recycled);
            ((IUpdateItemLogic)KernalCache.Instance.DriverTimer).OnUpdate();
            Assert.Single(KernalCache.Instance.CycleList);
            KernalCache.Instance.CycleList.Clear();
            KActionRoot.Create();
        }

        // The power controller the local player's factory creates is the one handed back.
        [Fact]
        public void CreateVPowerCtrlReturnsThePowerController()
        {
            ViewEntity.Cache.VPowerCtrlPool = new XPool<VPowerCtrl>();
            ViewEntity entity = new ViewEntity();
            Assert.Same(entity.CreateVPowerCtrl(), entity.mVPowerCtrl);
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

        // A hunter that moved onto a prey since the last tick meets it there: the last sample is its new position; the
        // samples before it step along the path.
        [Fact]
        public void GridHunterMeetsPreyAtItsNewPosition()
        {
            KPhys phys = new KPhys();
            phys.Min = new Vec3(-10, 0, -10);
            phys.mRows = phys.mCols = 4;
            KGrid grid = new KGrid(new[] { new KGrid.TriggerInfo(0, new[] { 1 }) }, null);
            KernalEntity bullet = new KernalEntity();
            bullet.CreateTransform();
            KernalEntity target = new KernalEntity();
            target.CreateTransform().position = new Vec3(2, 0, 0);
            int hits = 0;
            KGrid.AbstractHunter hunter = new KGrid.AbstractHunter();
            hunter.Init(bullet, Fix.ToFix(0.05d), (prey, at) => hits++);
            hunter.SetTag(0);
            grid.GetHunters().Add(hunter);
            KGrid.AbstractPrey victim = new KGrid.AbstractPrey();
            victim.Init(target, Fix.ToFix(0.05d), (other, at) => hits++);
            victim.SetTag(1);
            grid.GetPreys().Add(victim);
            bullet.Transform.position = new Vec3(2, 0, 0);
            grid.Tick();
            Assert.Equal(2, hits);
            // A long move that passes the prey on its way meets it there too (a tick a frame).
            bullet.Transform.position = new Vec3(-4, 0, 0);
            FrameInfo.CurFrame++;
            grid.Tick();
            target.Transform.position = new Vec3(-1, 0, 0);
            hits = 0;
            bullet.Transform.position = new Vec3(4, 0, 0);
            FrameInfo.CurFrame++;
            grid.Tick();
            Assert.NotEqual(0, hits);
        }

        // The kernel's physics world, its pools set up, for the range ops' Check.
        static KPhys World()
        {
            WalkGrid("kerneltest");
            KernalCache.Instance.SetUp(E_GAME_MODE.TRAINED, null, null);
            KPhys phys = new KPhys();
            KernalCache.Instance.SetPhys(phys);
            return phys;
        }

        // An entity standing in the kernel's physics world: a dynamic circle at x, as the factories register it.
        static KernalEntity InWorld(KPhys phys, byte type, int team, int x)
        {
            KernalEntity entity = new KernalEntity();
            entity.SetEntityType(type);
            entity.Model.TeamID = team;
            entity.CreateTransform().position = new Vec3(x, 0, 0);
            KCircleInfo circle = KCircleInfo.Get();
            circle.SetEntity(entity);
            circle.SetTransform(entity.Transform);
            circle.SetTag(E_TagI.ENTITY);
            circle.SetEnabled(true);
            circle.radius = LFixed.half;
            circle.CalculatePoints();
            phys.mDynamicCircleItems.Add(circle);
            return entity;
        }

        // The ids of the events an op fires, in order.
        class EventLog : List<int>, IKActionEventHandle
        {
            public void EventTiming(KBaseAction action, int actionId, int eventId) { Add(eventId); }
        }

        // An enemy hero in the circle is a hero hit and an enemy hit, not a monster hit.
        [Fact]
        public void CircleRangeEnemyHeroIsNoMonsterHit()
        {
            KernalEntity caster = new KernalEntity();
            KSkillInfo skill = Skill(caster);
            skill.Record = new TBL.X_Skill.Data.Values { select_radius = 5 };
            InWorld(World(), E_KernalEntityType.HERO, 1, 1);
            KOpInstantCircleRangeForEvie op = new KOpInstantCircleRangeForEvie();
            op.Model.CircleRadius = Fix.ToFix(5d);
            op.Model.PierceSheld = true;
            op.Model.HitEnemyHero = true;
            EventLog events = new EventLog();
            op.SetEventHandle(events);
            op.SetSkillInfo(skill);
            op.InvokeStart(null);
            Assert.Equal(new[] { (int)E_Execute.Hit_Hero, (int)E_Execute.Hit_Enemy }, events);
        }

        // A rune's crit chance and damage count in the hit's roll: a full chance always crits, at 200 + 100 percent.
        [Fact]
        public void RuneCritCountsInTheRoll()
        {
            KernalCache.CreateInstance();
            KernalCache.Instance.SetRandom(new XRandom(1));
            KCriticleInfo crit = new KernalEntity().Model.CreateCriticleInfo();
            crit.SetRuneRand(LFixed.one);
            crit.SetRunePow(LFixed.one);
            Assert.Equal(300, crit.Cal(100));
        }

        // Index 0 with no earlier instance creates no effect; a node after it still reads param 1.
        [Fact]
        public void SelectEffectWithoutEffectAnswersItsPosition()
        {
            KSkillInfo skill = Skill(new KernalEntity());
            // The skill's user status, where the op keeps its instance.
            _ = skill.UserInfo;
            KOpSelectEffect op = new KOpSelectEffect();
            op.SetSkillInfo(skill);
            op.InvokeStart(null);
            Assert.Equal(Vec3.zero, (Vec3)op.GetParentActionParam(1));
        }

        // The look-at angle points from the caster to the free spot chosen beside the target.
        [Fact]
        public void SurroundPosLooksAtTheChosenSpot()
        {
            KernalEntity caster = new KernalEntity();
            caster.CreateTransform().position = new Vec3(3, 0, 7);
            KSkillInfo skill = Skill(caster);
            World();
            KernalEntity master = new KernalEntity();
            master.CreateTransform();
            caster.SetParentEntity(master);
            KOpSelectSurroundPos op = new KOpSelectSurroundPos();
            op.Model.ParamID_Target = "Skill:" + (int)E_SequenceValueType.E_SKILL_USER_MASTER;
            op.SetSkillInfo(skill);
            op.InvokeStart(null);
            Vec3 dir = (Vec3)op.GetParentActionParam(1) - caster.Transform.position;
            dir.Normalize();
            Assert.Equal(Vec3.CalAngle2(ref dir), (int)op.GetParentActionParam(4));
        }
    }
}
