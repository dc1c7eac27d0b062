/*
 * Works out which grass patch each entity stands in and whether it stays hidden there, but only
 * while fog of war is not enabled. Each Update empties EntitiesInGrass, returning its lists to a
 * shared pool. It then tests every entity with UseGrassCheck against the grass rectangles through
 * KPhys.CheckGrass and records it under the first patch hit. CalculateGrassState then goes through
 * the patches one by one. It reveals entities seen by an eye-holder of the opposing team, pawns
 * whose parent in the same patch is fighting, and any entity that is itself initiative-fighting;
 * everything else in grass is hidden. Start supplies a fallback circle for entities without a
 * trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    public class KGrassLogic : KGameSceneComponent
    {
        /// <summary>
        /// Maps a patch id to the entities inside it. It is rebuilt every update, and its lists
        /// come from and go back to Pool.
        /// </summary>
        XDictionary<int, List<KernalEntity>> EntitiesInGrass = new XDictionary<int, List<KernalEntity>>();

        public override bool NeedUpdate
        {
            get
            {
                // Update runs only when the physics has grass groups loaded.
                var _grass = KernalCache.Instance.Phys.CurGrassInfo;
                if (_grass != null && _grass.GroupList.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        //--------------------------------------
        // 定义
        //--------------------------------------
        public override int Type
        {
            get
            {
                return 5;
            }
        }


        //--------------------------------------
        // 构造 摧毁
        //--------------------------------------
        private bool mDisposed;
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            //Phys 会摧毁
            TempCircle = TempCircle.TryDispose();
        }

        //--------------------------------------
        // 生命周期
        //--------------------------------------
        KCircleInfo TempCircle;
        public override void Start()
        {
            // Fallback probe for entities without TriggerInfo. CheckInGrass moves it onto each
            // such entity before testing.
            TempCircle = KCircleInfo.Get();
            TempCircle.radius = LFixed._01;
        }

        XPool<List<KernalEntity>> mPool;
        XPool<List<KernalEntity>> Pool
        {
            get
            {
                // The shared list pool is fetched from the pool manager on first use and then
                // kept.
                if (mPool == null)
                {
                    mPool = KernalCache.Instance.PoolManager.KernalEntityList_Pool;
                }
                return mPool;
            }
        }

        public void ClearEntitiesInGrass()
        {
            var _keys = EntitiesInGrass.GetList();
            var _c = _keys.Count;
            for (int i = 0; i < _c; i++)
            {
                var list = _keys[i].Value;
                // Lists are cleared before going back to the pool, so a later Get starts empty.
                list.Clear();
                Pool.Put(list);
            }
            EntitiesInGrass.Clear();
        }

        public void AddEntitiyInGrass(int GrassID, KernalEntity entity)
        {
            if (!EntitiesInGrass.ContainsKey(GrassID))
            {
                EntitiesInGrass.Add(GrassID, Pool.Get());
            }
            EntitiesInGrass[GrassID].Add(entity);
        }


        //--------------------------------------
        // 生命周期
        //--------------------------------------
        public override void Update()
        {
            // While fog of war is enabled this class does nothing, and InGrassID and
            // IsHidingInGrass keep their last values.
            if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable)
            {
                return;
            }

            // Membership must be rebuilt before grass state is computed, because
            // CalculateGrassState reads EntitiesInGrass.
            CalculateEntityInGrass();
            CalculateGrassState();
        }

        //--------------------------------------
        // Check
        //--------------------------------------

        void CalculateEntityInGrass()
        {
            ClearEntitiesInGrass();

            var total = KernalCache.Instance.EntitiesManager.AllEntity;
            var _mc = total.Count;
            for (int i = 0; i < _mc; i++)
            {
                var dict = total[i];
                var dictvalue = dict.GetList();
                var _c = dictvalue.Count;

                for (var j = 0; j < _c; j++)
                {
                    var KeyValue = dictvalue[j];
                    if (KeyValue == null)
                        continue;
                    var entity = KeyValue.value;

                    if (entity.UseGrassCheck)
                    {
                        CheckInGrass(entity);
                    }
                }
            }
        }

        void CheckInGrass(KernalEntity entity)
        {
            if (entity != null)
            {
                var entityModel = entity.Model;
                if (entityModel == null)
                    return;

                //1. 得到碰撞的碰撞体
                KCircleInfo _checker = null;
                //战场单位肯定有碰撞体
                if (entityModel.TriggerInfo != null)
                {
                    // An entity with a trigger uses its hit circle as the probe.
                    _checker = entityModel.TriggerInfo.mHitCircleInfo;
                }
                //这里可能出现为空
                else if (TempCircle != null)
                {
                    // The shared fallback circle is moved onto this entity and its points are
                    // recalculated before the test.
                    TempCircle.mLogicTransform.position = entity.Transform.position;
                    TempCircle.center = entity.Transform.position;
                    _checker = TempCircle;
                    _checker.CalculatePoints();
                }

                var hide = entityModel.HideInfo;
                //并不是所有对象都需要判定是否可以隐藏能力
                if (hide != null)
                {
                    // Only entities with HideInfo are tested and registered in a patch.
                    if (_checker != null)
                    {
                        //2.将碰撞体与grasslist对碰
                        KPhys.ContentList _list = KernalCache.Instance.Phys.CheckGrass(_checker);
                        //3.检查碰撞是否非空
                        //如果碰撞非空
                        if (_list != null && _list.Count > 0)
                        {
                            // When the probe overlaps several rectangles, only the first contact's
                            // patch counts.
                            var content = _list[0];
                            if (content != null && content.rect != null)
                            {
                                //4. 设置 hide组件的 grassID 属性
                                hide.InGrassID = content.rect.grassId;
                                // IsHidingInGrass is not set here for entities in grass;
                                // CalculateGrassState decides it in the same update.
                                AddEntitiyInGrass(content.rect.grassId, entity);
                            }
                            else
                            {
                                hide.InGrassID = 0;
                                hide.IsHidingInGrass = false;
                            }
                        }
                        //如果碰撞为空
                        else
                        {
                            hide.InGrassID = 0;
                            hide.IsHidingInGrass = false;
                        }
                    }
                    else
                    {
                        hide.InGrassID = 0;
                        hide.IsHidingInGrass = false;
                    }
                }
            }
        }




        //检查长存状态
        void CalculateGrassState()
        {
            XList<KeyValuePair<int, List<KernalEntity>>> _list = EntitiesInGrass.GetList();
            for (int i = 0, _c = _list.Count; i < _c; i++)
            {
                // Recomputed for each patch. HasEye is set by an eye-holder of team 0, and
                // HasEnemyEye by an eye-holder of any other team.
                bool HasEye = false;
                bool HasEnemyEye = false;

                int EyeTeamID = 0;
                // The second loop reveals team 0 when HasEnemyEye is set and team 1 when HasEye is
                // set. Entities of any other team go on to the fighting checks. Example: a team 0
                // eye-holder and a team 1 hero in one patch make HasEye true, so the team 1 hero
                // is revealed, while the team 0 entity stays hidden unless it is fighting.
                int enemyTeamID = 1;
                var keyvalue = _list[i];
                var entitiesIn = keyvalue.Value;

                for (var j = 0; j < entitiesIn.Count; j++)
                {
                    var _entity = entitiesIn[j];
                    var entityModel = _entity.Model;
                    var hide = entityModel.HideInfo;
                    //找到其 team eyes
                    if (entityModel.TeamID == EyeTeamID)
                    {
                        if (hide != null && hide.HasEye)
                            HasEye = true;
                    }
                    else
                    {
                        if (hide != null && hide.HasEye)
                            HasEnemyEye = true;
                    }
                }


                //对所有经过的判断

                for (var j = 0; j < entitiesIn.Count; j++)
                {
                    var _entity = entitiesIn[j];
                    var entityModel = _entity.Model;
                    KHideInfo hide = entityModel.HideInfo;

                    if (hide != null)
                    {
                        //自身 TeamID == EyeTeamID 且 其他人有眼
                        if (entityModel.TeamID == EyeTeamID && HasEnemyEye)
                        {
                            hide.IsHidingInGrass = false;
                        }
                        //自身 TeamID == enemyTeamID 且 其他人有眼
                        else if (entityModel.TeamID == enemyTeamID && HasEye)
                        {
                            hide.IsHidingInGrass = false;
                        }
                        //if the entity is monster and monster's parent teammate is trigger enable 
                        else
                        {
                            if (_entity.EntityType == E_KernalEntityType.PAWN)
                            {
                                var parentEntity = (KernalEntity)_entity.ParentEntity;
                                if (parentEntity != null)
                                {
                                    var parentEntityModel = parentEntity.Model;
                                    if (parentEntityModel != null)
                                    {
                                        // If the parent has no HideInfo, this entity is skipped,
                                        // so its IsHidingInGrass keeps its previous value.
                                        if (parentEntityModel.HideInfo == null)
                                            continue;

                                        // A pawn is revealed when its parent is in the same patch
                                        // id and is initiative-fighting.
                                        if ((entityModel.HideInfo.InGrassID == parentEntityModel.HideInfo.InGrassID) &&
                                            parentEntityModel.FightStatus.IsInitiativeFighting)
                                        {
                                            hide.IsHidingInGrass = false;
                                            continue;
                                        }
                                    }
                                }
                            }

                            //强制进入战斗状态 显示
                            KFightStatusInfo fightStatus = entityModel.FightStatus;
                            // An entity that is itself initiative-fighting is shown even inside
                            // grass.
                            if (fightStatus != null && fightStatus.IsInitiativeFighting)
                            {
                                hide.IsHidingInGrass = false;
                                continue;
                            }

                            // Anything in the patch that was not revealed above is hidden.
                            hide.IsHidingInGrass = true;
                        }
                    }
                }
            }
        }
    }
}
