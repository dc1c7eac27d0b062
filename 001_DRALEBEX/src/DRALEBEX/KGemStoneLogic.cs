/*
 * Gems spawn on a timer at the map origin. A battle notification also spawns one gem for each gem
 * a removed pawn carried, and then sets that pawn's count to zero. Each new gem joins
 * groundedStoneList and gets a parabolic move animation keyed by its model ID, and it cannot be
 * picked up while that animation runs. Each Update checks pickups first, then advances animations,
 * then the spawn timer, so a gem spawned in one Update first animates in the next. When living
 * heroes stand within a gem's hit radius, the nearest one gains a gem and the gem is released to
 * the factory. Init must run before Update.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 宝石发电机逻辑
    /// </summary>
    public class KGemStoneLogic : IDisposable, IObserver
    {
        /// <summary>
        /// These are passed as the second and third arguments of KEntityParabolaAnim.Calculate for
        /// every spawn animation, with LFixed.one as the first.
        /// </summary>
        private LFixed R2 = Fix.ToFix(2.5);
        private LFixed H = Fix.ToFix(1.5);

        /// <summary>
        /// Set by Init; Update spawns a gem each time createStoneTimer reaches it.
        /// </summary>
        private LFixed stoneGenerateIntervalTime;//默认生产宝石关卡初始化时配置)
        /// <summary>
        /// Adds GameConfig.FTime on each Update and goes back to zero when a gem spawns, so any
        /// time beyond the interval is dropped. With an interval of 1 and FTime 0.3, it spawns at
        /// 1.2 and restarts from 0.
        /// </summary>
        private LFixed createStoneTimer;//计时器

        /// <summary>
        /// This list also holds gems whose animation is still running; CheckPickUpStones skips
        /// those until their animation entry is gone.
        /// </summary>
        public List<KernalEntity> groundedStoneList;//当前关卡生成的宝石实体(根据生产时间结算)，供奇术创建

        //动画相关
        private XDictionary<int, KEntityParabolaAnim> animationDictionary;
        /// <summary>
        /// Collects the finished keys during one UpdateStoneAnimations pass so the dictionary is
        /// not changed while its list is being walked.
        /// </summary>
        private XList<int> animNeedRemoveKeyList;

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool mIsDisposed;

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="refreshTime"></param>
        public void Init(LFixed refreshTime)
        {
            stoneGenerateIntervalTime = refreshTime;
            groundedStoneList = new List<KernalEntity>();
            animationDictionary = new XDictionary<int, KEntityParabolaAnim>();
            animNeedRemoveKeyList = new XList<int>();
            // Subscribes to battle message "1", which OnMessage handles; Dispose unsubscribes with
            // the same key.
            KernalCache.Instance.BattleNotifier.Regist("1",this);
        }

        public void Update()
        {
            CheckPickUpStones();
            UpdateStoneAnimations();
            // The timer advances after pickups and animations, so a gem spawned here is neither
            // animated nor checked for pickup until the next Update.
            createStoneTimer += GameConfig.FTime;
            if(createStoneTimer >= stoneGenerateIntervalTime)
            {
                createStoneTimer = LFixed.zero;
                // Vec3.zero has y equal to zero, so CreateStone replaces y with the terrain height
                // at x 0, z 0.
                CreateStone(Vec3.zero);//创建宝石
            }    
        }

        //以转换阶段为位置创建宝石
        private void CreateStone(Vec3 startPos)
        {
            // A y of exactly zero means no height was given, and the terrain height at (x, z) is
            // used instead.
            if(startPos.y == LFixed.zero)
            {
                startPos.y = KGameScene.Current.mMapHypsogramInfo.GetHeight(startPos.x, startPos.z);
            }
            var stoneEntity = KernalCache.Instance.Factory.CreateStone(startPos);
            // The animation is registered before the gem is listed, so CheckPickUpStones skips the
            // gem until its animation finishes.
            PlayStoneAnimation(stoneEntity);//播放宝石移动动画
            groundedStoneList.Add(stoneEntity);//新添加的宝石还没有播放动画,累积数量还不会去判定
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            switch(e.type)
            {
                case "1":
                    // RemoveStones reads the entity carried in e.param.
                    RemoveStones(e.param as KernalEntity);
                    break;
            }
        }

        //移除宝石
        private void RemoveStones(KernalEntity entity)
        {
            // Only pawns drop gems; all other entity types are ignored.
            if(entity.EntityType == E_KernalEntityType.PAWN)
            {
                var entityModel = entity.Model;
                if(entityModel != null)
                {
                    var gemStoneInfo = entityModel.GemStoneInfo;
                    if(gemStoneInfo != null)
                    {
                        var stoneCount = gemStoneInfo.StoneCount;
                        var position = entity.Transform.position;
                        // Each carried gem becomes its own entity with its own animation, all
                        // starting at the pawn's position; a StoneCount of 3 spawns three gems
                        // there.
                        for(int i = 0; i < stoneCount; i++) //执行删除操作前记录下buff携带宝石数，创建对应数量的宝石实体
                        {
                            CreateStone(position);
                        }
                        // The count is zeroed after spawning, so a repeated message for the same
                        // pawn drops nothing more.
                        gemStoneInfo.StoneCount = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 更新宝石动画
        /// </summary>
        private void UpdateStoneAnimations()
        {
            // The list is cleared at the start of each pass, so keys from an earlier frame are
            // never removed twice.
            animNeedRemoveKeyList.Clear();
            var animList = animationDictionary.GetList();
            // Walks the list in reverse. Nothing is removed in this loop, because removal waits
            // for the second loop.
            for(int i = animList.Count - 1; i > -1; --i)
            {
                var item = animList[i];
                var data = animList[i].Value;
                //true 表示完成
                if(data.Update())
                {
                    // A finished animation goes back through Release, and its key is queued so the
                    // gem becomes eligible for pickup.
                    data.Release();
                    animNeedRemoveKeyList.Add(item.Key);
                }
            }
            for(int i = animNeedRemoveKeyList.Count - 1; i > -1; --i)
            {
                animationDictionary.Remove(animNeedRemoveKeyList[i]);
            }

        }

        //生成宝石动画播放
        private void PlayStoneAnimation(KernalEntity entity)
        {
            // The object comes from KEntityParabolaAnim.Get and is returned with Release when it
            // finishes, when its gem is picked up, or on Dispose.
            var newData = KEntityParabolaAnim.Get();
            newData.Setup(entity, LFixed._03);
            newData.Calculate(LFixed.one, R2, H);
            // The entry is keyed by the gem's model ID; pickup checks and removals look it up the
            // same way.
            animationDictionary.Add(entity.Model.ID, newData);
        }

        //拾取宝石动画播放
        private void RemoveStoneAnimation(KernalEntity entity)
        {
            // Releases and removes any animation still keyed to this gem; it does nothing when
            // there is none.
            var entityID = entity.Model.ID;
            if(animationDictionary.ContainsKey(entityID))
            {
                var item = animationDictionary[entityID];
                item.Release();
                animationDictionary.Remove(entityID);
            }
        }

        private void CheckPickUpStones()
        {
            var kernalCache = KernalCache.Instance;
            var heroList = kernalCache.EntitiesManager.Heros.GetList();
            var factory = kernalCache.Factory;
            // The loop runs in reverse so that RemoveAt does not shift gems that have not been
            // checked yet.
            for(int i = groundedStoneList.Count - 1; i >= 0 ; --i)
            {
                var stone = groundedStoneList[i];
                // A gem is skipped while its spawn animation still runs.
                if(animationDictionary.ContainsKey(stone.Model.ID)) {
                    continue;
                }
                if(CheckHeroPickUp(heroList, stone))
                {
                    // The gem leaves the list first, then any animation is released, then the
                    // entity goes back to the factory.
                    groundedStoneList.RemoveAt(i);
                    RemoveStoneAnimation(stone);
                    factory.ReleaseStone(stone);
                }
            }
        }

        /// <summary>
        /// 检查是否有英雄拾取宝石
        /// </summary>
        /// <param name="heroList">英雄列表</param>
        /// <param name="stone">宝石实体</param>
        private bool CheckHeroPickUp(XFragmentList<KeyValue<int, KernalEntity>> heroList, KernalEntity stone)
        {
            // Squared distances are compared so no square root is needed. With radius 2, radiusSqr
            // is 4, and a hero 1.5 away gives 2.25, which counts as in range.
            LFixed radius = stone.Model.TriggerInfo.mHitCircleInfo.radius;
            LFixed radiusSqr = radius * radius;
            Vec3 stonePos = stone.Transform.position;
            KernalEntity targetHero = null;
            // Starting at the maximum value makes the first hero in range always become the
            // nearest.
            LFixed nearestDistanceSqr = LFixed.maxValue;
            for(int i = 0; i < heroList.Count; i++)
            {
                KernalEntity entity = heroList[i].value;
                if(entity != null)
                {
                    //已经死亡的英雄不参与判断
                    var entityModel = entity.Model;
                    // Heroes with no model, no HP or a dead HP are skipped.
                    if(entityModel == null || entityModel.HP == null || entityModel.HP.IsDead)
                    {
                        continue;
                    }
                    //比较距离的平方，排除大于配置的距离
                    Vec3 position = entity.Transform.position;
                    Vec3 xDiff = stonePos - position;
                    LFixed checkDiffSqr = xDiff.fastSqrMagnitude;

                    // Only distances greater than the radius are rejected, so a hero exactly on
                    // the radius can pick up the gem.
                    if(checkDiffSqr > radiusSqr)
                        continue;
                    //记录并取得距离最近的英雄
                    if(checkDiffSqr < nearestDistanceSqr)
                    {
                        // A strict less-than keeps the earliest listed hero when two are at the
                        // same distance.
                        nearestDistanceSqr = checkDiffSqr;
                        targetHero = entity;
                    }
                }
            }
            if(targetHero != null)
            {
                var tmpEntityMode = targetHero.Model;
                // If the nearest hero has no GemStoneInfo, the method returns false and the gem
                // stays, even when another hero in range could take it.
                if(tmpEntityMode != null && tmpEntityMode.GemStoneInfo != null)
                {
                    tmpEntityMode.GemStoneInfo.StoneCount++;
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            if(mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;

            var kCache = KernalCache.Instance;
            if(kCache != null && kCache.BattleNotifier != null)
            {
                // Before unsubscribing, this checks that the cache and its notifier still exist,
                // because they may already be gone at teardown.
                kCache.BattleNotifier.Remove("1",this);
            }
            groundedStoneList = null;
            animNeedRemoveKeyList = null;
            if(animationDictionary != null)
            {
                // Animations that are still running are released before the dictionary is cleared,
                // so their pooled objects are returned.
                var tmpList = animationDictionary.GetList();
                for(int i = 0, max = tmpList.Count; i < max; ++i)
                {
                    tmpList[i].Value.Release();
                }
                animationDictionary.Clear();
                animationDictionary = null;
            }
        }
    }
}
