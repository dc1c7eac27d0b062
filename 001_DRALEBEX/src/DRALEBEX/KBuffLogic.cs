/*
 * Places fixed buff zones read from the spawn data. Every few frames each zone grants its buff
 * list to one living hero standing inside it, then stays idle for its refresh time. Start builds
 * one Unit per zone config, and the scene's Update calls each Unit's OnUpdate once per frame. A
 * Unit switches between two states on mIsCoolDown: while it is true the unit scans its circle
 * through KPhys.CheckHero, and after a grant it is false while mElapsedTime counts up to
 * mRefreshTime. Units copy the parent's radius and read its frame span, so those are loaded before
 * any unit is configured.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
namespace DRALEBEX
{
    public class KBuffLogic : KGameSceneComponent
    {
        //--------------------------------------
        // 配置
        //--------------------------------------
        //每个单元两次检测之间间隔的帧数
        public int mFrameSpan = 3;

        /// 半径，存储每个单元的半径
        public LFixed mRadius;

        //--------------------------------------
        // 数据
        //--------------------------------------
        XDictionary<int, Unit> mUnitList = new XDictionary<int, Unit>();

        //--------------------------------------
        // 定义
        //--------------------------------------
        public static KBuffLogic Current
        {
            get
            {
                // Resolves to whichever instance last registered itself in the constructor.
                return KernalCache.Instance.BuffLogic;
            }
        }

        public override bool NeedUpdate
        {
            get
            {
                return true;
            }
        }

        //--------------------------------------
        // 构造
        //--------------------------------------
        public KBuffLogic()
        {
            // Registration happens at construction, so Current points at this instance even before
            // Start has run.
            KernalCache.Instance.SetBuffLogic(this);
        }

        //--------------------------------------
        // 定义
        //--------------------------------------
        public override int Type
        {
            get
            {
                return 4;
            }
        }

        //--------------------------------------
        // 构造 摧毁
        //--------------------------------------
        private bool mDisposed;
        /// <summary>
        /// Only marks the component disposed; the units and their check circles are not touched.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
        }

        //--------------------------------------
        // 生命周期
        //--------------------------------------
        public override void Start()
        {
            //筛选的半径
            mRadius = E_ConstantValue.GetFloatLFixedValue(91);
            // The constant table overrides the field default. A Unit scans only when its frame
            // counter exceeds this span, so a span of 3 gives one scan every fifth update.
            mFrameSpan = E_ConstantValue.GetIntValue(89);
            //出生点的数据
            var list = KernalCache.Instance.BornPosData.BuffLogicList;
            // Units are rebuilt from the spawn data on each Start, so earlier units are dropped
            // first.
            mUnitList.Clear();

            //初始化数据
            var _c = list.Count;
            for (var i = 0; i < _c; i++)
            {
                var config = list[i];
                Unit _unit = new Unit();
                // mParent must be set before SetConfig, which copies mParent.mRadius into the
                // unit's circle. For the same reason mRadius is loaded above, before this loop.
                _unit.mParent = this;
                _unit.SetConfig(config);

                // Units are keyed by the instID from their config.
                mUnitList.Add(_unit.InstID, _unit);
            }
        }

        //--------------------------------------
        // 生命周期
        //--------------------------------------
        public override void Update()
        {
            // Each unit advances once per update. The value returned by OnUpdate is ignored.
            var _list = mUnitList.GetList();
            var _s = _list.Count;
            for (var i = 0; i < _s; i++)
            {
                var value = _list[i].Value;

                value.OnUpdate();
            }
        }

        public XDictionary<int, Unit> GetUnitList()
        {
            return mUnitList;
        }

        //--------------------------------------
        // 单元
        //--------------------------------------
        public class Unit : IUpdateItemLogic
        {
            //--------------------------------------
            // 配置
            //--------------------------------------
            public KBuffLogic mParent;

            //--------------------------------------
            // 数据
            //--------------------------------------
            KPhys mPhys;
            //配置 可以使用那些buff
            public LFixed mRefreshTime;
            /// <summary>
            /// Idle time since the last grant. It grows by GameConfig.FTime per idle update and
            /// goes back to zero when it reaches mRefreshTime.
            /// </summary>
            public LFixed mElapsedTime; //动态
            public bool CheckHpFull; //是否需要英雄满血才能使用

            /// <summary>
            /// True means armed and scanning. Calculate clears it after a grant, and OnUpdate sets
            /// it again once the refresh time has passed.
            /// </summary>
            public bool mIsCoolDown; //动态 是否在CD中
            /// <summary>
            /// Holds the same list object as the config, so both see any change made to it.
            /// </summary>
            public List<int> BuffList;
            /// <summary>
            /// Only x and z come from the config; y keeps its default.
            /// </summary>
            public Vec3 Center;
            public int InstID;

            //--------------------------------------
            // 构造
            //--------------------------------------
            public Unit()
            {
                // KPhys.Current is read once here, so the unit keeps the physics instance that
                // existed when it was built.
                mPhys = KPhys.Current;
                mChecker = KCircleInfo.Get();
                // Units start armed, so a hero can be buffed on the first scan.
                mIsCoolDown = true;
            }

            //--------------------------------------
            // 配置
            //--------------------------------------
            public void SetConfig(BornPosInfo.BuffLogicData config)
            {
                InstID = config.instID;
                BuffList = config.mBuffID;
                mRefreshTime = config.refreshTime;
                CheckHpFull = config.CheckHpFull;
                Center.x = config.x;
                Center.z = config.z;
                mChecker.center = Center;
                //得到x 和 y 轴
                mChecker.mLogicTransform.position = Center; //不需要 y 设置
                mChecker.radius = mParent.mRadius;

                // Called after center, position and radius are set, so the circle's points match
                // them.
                mChecker.CalculatePoints();
            }

            /// <summary>
            /// Starts far above the usual span, so the first armed update scans at once. Each scan
            /// resets it to 0.
            /// </summary>
            int mElapsedFrame = 9999999;

            //--------------------------------------
            // LOOP
            //--------------------------------------
            public bool OnUpdate()
            {
                // Armed branch, with mFrameSpan 3: after a scan the counter goes 0, 1, 2, 3
                // without scanning, then reaches 4 and the next update scans. The counter stays at
                // 0 while idle, so after re-arming the unit again waits those updates before
                // scanning.
                if (mIsCoolDown)
                {
                    if (mElapsedFrame > mParent.mFrameSpan)
                    {
                        Calculate();
                        mElapsedFrame = 0;
                        //每次大于某个时间点才进行计算
                    }
                    else
                    {
                        mElapsedFrame++;
                    }
                }
                else
                {
                    // Idle branch. Raw fixed-point values are summed and compared. When the total
                    // reaches the refresh time it is set to 0, and the remainder is not carried
                    // over.
                    mElapsedTime.L += GameConfig.FTime.L;
                    if (mElapsedTime.L >= mRefreshTime.L)
                    {
                        mElapsedTime.L = 0;
                        mIsCoolDown = true;
                    }
                }
                return false;
            }

            //--------------------------------------
            // Tools
            //--------------------------------------
            KCircleInfo mChecker;

            public void Calculate()
            {
                var _phys = mPhys;
                var _checker = mChecker;
                // CheckHero returns the contacts overlapping this zone's circle. Each contact is
                // filtered in turn.
                var _list = _phys.CheckHero(_checker);
                var _c = _list.Count;
                if (_c > 0)
                {
                    for (var i = 0; i < _c; i++)
                    {
                        var _cont = _list[i];
                        var target = _cont.Target;
                        if (target == null)
                            continue;
                        if (target.Entity == null)
                            continue;
                        var _entity = target.Entity;
                        if (_entity.EntityType != E_KernalEntityType.HERO)
                            continue;
                        //英雄死掉则不加buff
                        if (_entity.Model.HP.IsDead)
                            continue;
                        //英雄血量满则不加buff
                        if (CheckHpFull && _entity.Model.HP.IsFull)
                            continue;
                        AddBuff(target.Entity);
                        mIsCoolDown = false;
                        // Stops at the first eligible hero, so each scan buffs at most one hero
                        // and then puts the unit into its idle time.
                        break;
                    }
                }
            }

            void AddBuff(KernalEntity entity)
            {
                // A null list grants nothing, but Calculate still marks the unit idle after
                // calling this.
                if (BuffList != null)
                {
                    var current_as = KActionRoot.Current;
                    var _c = BuffList.Count;
                    for (var i = 0; i < _c; i++)
                    {
                        var buffId = BuffList[i];
                        // Each id is applied to the hero in list order through
                        // KActionRoot.Current.
                        current_as.AddBuff(buffId, entity, null, null, true);
                    }
                }
            }
        }
    }
}
